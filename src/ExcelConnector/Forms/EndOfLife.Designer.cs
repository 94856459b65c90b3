using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    partial class EndOfLife
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.LinkLabel endOfLifeLink;
        private System.Windows.Forms.Button closeEndOfLifeButton;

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
            this.endOfLifeLink = new System.Windows.Forms.LinkLabel();
            this.closeEndOfLifeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // endOfLifeLink
            // 
            this.endOfLifeLink.AutoSize = true;
            this.endOfLifeLink.Location = new System.Drawing.Point(12, 12);
            this.endOfLifeLink.Name = "endOfLifeLink";
            this.endOfLifeLink.TabIndex = 0;
            this.endOfLifeLink.TabStop = true;
            this.endOfLifeLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EndOfLifeLink_LinkClicked);
            // 
            // closeEndOfLifeButton
            // 
            this.closeEndOfLifeButton.Location = new System.Drawing.Point(472, 44);
            this.closeEndOfLifeButton.Name = "closeEndOfLifeButton";
            this.closeEndOfLifeButton.Size = new System.Drawing.Size(100, 28);
            this.closeEndOfLifeButton.TabIndex = 1;
            this.closeEndOfLifeButton.Text = translate.Close;
            this.closeEndOfLifeButton.UseVisualStyleBackColor = true;
            this.closeEndOfLifeButton.Click += new System.EventHandler(this.CloseEndOfLifeButton_Click);
            // 
            // EndOfLife
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 84);
            this.Controls.Add(this.closeEndOfLifeButton);
            this.Controls.Add(this.endOfLifeLink);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EndOfLife";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "End-of-Life Announcement";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
