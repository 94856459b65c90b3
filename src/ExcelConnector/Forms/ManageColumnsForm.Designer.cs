using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    partial class ManageColumnsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Label hiddenLabel;
        private System.Windows.Forms.ListBox hiddenListBox;
        private System.Windows.Forms.Button showColumnButton;
        private System.Windows.Forms.Button hideColumnButton;
        private System.Windows.Forms.Label visibleLabel;
        private System.Windows.Forms.ListBox visibleListBox;
        private System.Windows.Forms.Button upButton;
        private System.Windows.Forms.Button downButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button closeColumnsButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.hiddenLabel = new System.Windows.Forms.Label();
            this.hiddenListBox = new System.Windows.Forms.ListBox();
            this.showColumnButton = new System.Windows.Forms.Button();
            this.hideColumnButton = new System.Windows.Forms.Button();
            this.visibleLabel = new System.Windows.Forms.Label();
            this.visibleListBox = new System.Windows.Forms.ListBox();
            this.upButton = new System.Windows.Forms.Button();
            this.downButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.closeColumnsButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(12, 9);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(560, 80);
            this.descriptionLabel.TabIndex = 0;
            this.descriptionLabel.Text = translate.ManageColumnsDescription;
            // 
            // hiddenLabel
            // 
            this.hiddenLabel.AutoSize = true;
            this.hiddenLabel.Location = new System.Drawing.Point(12, 95);
            this.hiddenLabel.Name = "hiddenLabel";
            this.hiddenLabel.TabIndex = 1;
            this.hiddenLabel.Text = translate.ManageColumnsHidden;
            // 
            // hiddenListBox
            // 
            this.hiddenListBox.DisplayMember = "Name";
            this.hiddenListBox.FormattingEnabled = true;
            this.hiddenListBox.ItemHeight = 16;
            this.hiddenListBox.Location = new System.Drawing.Point(12, 116);
            this.hiddenListBox.Name = "hiddenListBox";
            this.hiddenListBox.Size = new System.Drawing.Size(220, 260);
            this.hiddenListBox.TabIndex = 2;
            // 
            // showColumnButton
            // 
            this.showColumnButton.Location = new System.Drawing.Point(242, 200);
            this.showColumnButton.Name = "showColumnButton";
            this.showColumnButton.Size = new System.Drawing.Size(40, 28);
            this.showColumnButton.TabIndex = 3;
            this.showColumnButton.Text = ">";
            this.showColumnButton.UseVisualStyleBackColor = true;
            this.showColumnButton.Click += new System.EventHandler(this.ShowColumnButton_Click);
            // 
            // hideColumnButton
            // 
            this.hideColumnButton.Location = new System.Drawing.Point(242, 236);
            this.hideColumnButton.Name = "hideColumnButton";
            this.hideColumnButton.Size = new System.Drawing.Size(40, 28);
            this.hideColumnButton.TabIndex = 4;
            this.hideColumnButton.Text = "<";
            this.hideColumnButton.UseVisualStyleBackColor = true;
            this.hideColumnButton.Click += new System.EventHandler(this.HideColumnButton_Click);
            // 
            // visibleLabel
            // 
            this.visibleLabel.AutoSize = true;
            this.visibleLabel.Location = new System.Drawing.Point(292, 95);
            this.visibleLabel.Name = "visibleLabel";
            this.visibleLabel.TabIndex = 5;
            this.visibleLabel.Text = translate.ManageColumnsVisible;
            // 
            // visibleListBox
            // 
            this.visibleListBox.DisplayMember = "Name";
            this.visibleListBox.FormattingEnabled = true;
            this.visibleListBox.ItemHeight = 16;
            this.visibleListBox.Location = new System.Drawing.Point(292, 116);
            this.visibleListBox.Name = "visibleListBox";
            this.visibleListBox.Size = new System.Drawing.Size(220, 260);
            this.visibleListBox.TabIndex = 6;
            // 
            // upButton
            // 
            this.upButton.Location = new System.Drawing.Point(522, 200);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(40, 28);
            this.upButton.TabIndex = 7;
            this.upButton.Text = "\u2191";
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.UpButton_Click);
            // 
            // downButton
            // 
            this.downButton.Location = new System.Drawing.Point(522, 236);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(40, 28);
            this.downButton.TabIndex = 8;
            this.downButton.Text = "\u2193";
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.DownButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(366, 390);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(100, 28);
            this.saveButton.TabIndex = 9;
            this.saveButton.Text = translate.ManageColumnsSave;
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // closeColumnsButton
            // 
            this.closeColumnsButton.Location = new System.Drawing.Point(472, 390);
            this.closeColumnsButton.Name = "closeColumnsButton";
            this.closeColumnsButton.Size = new System.Drawing.Size(100, 28);
            this.closeColumnsButton.TabIndex = 10;
            this.closeColumnsButton.Text = translate.Close;
            this.closeColumnsButton.UseVisualStyleBackColor = true;
            this.closeColumnsButton.Click += new System.EventHandler(this.CloseColumnsButton_Click);
            // 
            // ManageColumnsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 430);
            this.Controls.Add(this.closeColumnsButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.downButton);
            this.Controls.Add(this.upButton);
            this.Controls.Add(this.visibleListBox);
            this.Controls.Add(this.visibleLabel);
            this.Controls.Add(this.hideColumnButton);
            this.Controls.Add(this.showColumnButton);
            this.Controls.Add(this.hiddenListBox);
            this.Controls.Add(this.hiddenLabel);
            this.Controls.Add(this.descriptionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageColumnsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = translate.ManageColumns;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
