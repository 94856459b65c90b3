using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    partial class ColorLegend
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel newIssueColor;
        private System.Windows.Forms.Label newIssueLabel;
        private System.Windows.Forms.Panel cellChangedColor;
        private System.Windows.Forms.Label cellChangedLabel;
        private System.Windows.Forms.Panel rowChangedColor;
        private System.Windows.Forms.Label rowChangedLabel;
        private System.Windows.Forms.Panel requiredMissingColor;
        private System.Windows.Forms.Label requiredMissingLabel;
        private System.Windows.Forms.Panel incorrectValueColor;
        private System.Windows.Forms.Label incorrectValueLabel;
        private System.Windows.Forms.Panel notInMetaColor;
        private System.Windows.Forms.Label notInMetaLabel;
        private System.Windows.Forms.Button closeLegendButton;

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
            this.newIssueColor = new System.Windows.Forms.Panel();
            this.newIssueLabel = new System.Windows.Forms.Label();
            this.cellChangedColor = new System.Windows.Forms.Panel();
            this.cellChangedLabel = new System.Windows.Forms.Label();
            this.rowChangedColor = new System.Windows.Forms.Panel();
            this.rowChangedLabel = new System.Windows.Forms.Label();
            this.requiredMissingColor = new System.Windows.Forms.Panel();
            this.requiredMissingLabel = new System.Windows.Forms.Label();
            this.incorrectValueColor = new System.Windows.Forms.Panel();
            this.incorrectValueLabel = new System.Windows.Forms.Label();
            this.notInMetaColor = new System.Windows.Forms.Panel();
            this.notInMetaLabel = new System.Windows.Forms.Label();
            this.closeLegendButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // newIssueColor: SheetColors.NEW_ISSUE_COLOR, colour index 35 of the default palette
            // 
            this.newIssueColor.BackColor = System.Drawing.Color.FromArgb(204, 255, 204);
            this.newIssueColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.newIssueColor.Location = new System.Drawing.Point(12, 12);
            this.newIssueColor.Name = "newIssueColor";
            this.newIssueColor.Size = new System.Drawing.Size(40, 22);
            this.newIssueColor.TabIndex = 0;
            // 
            // newIssueLabel
            // 
            this.newIssueLabel.AutoSize = true;
            this.newIssueLabel.Location = new System.Drawing.Point(62, 15);
            this.newIssueLabel.Name = "newIssueLabel";
            this.newIssueLabel.TabIndex = 1;
            this.newIssueLabel.Text = translate.ColorLegendNewIssue;
            // 
            // cellChangedColor: SheetColors.CELL_CHANGED_COLOR, colour index 40 of the default palette
            // 
            this.cellChangedColor.BackColor = System.Drawing.Color.FromArgb(255, 204, 153);
            this.cellChangedColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cellChangedColor.Location = new System.Drawing.Point(12, 44);
            this.cellChangedColor.Name = "cellChangedColor";
            this.cellChangedColor.Size = new System.Drawing.Size(40, 22);
            this.cellChangedColor.TabIndex = 2;
            // 
            // cellChangedLabel
            // 
            this.cellChangedLabel.AutoSize = true;
            this.cellChangedLabel.Location = new System.Drawing.Point(62, 47);
            this.cellChangedLabel.Name = "cellChangedLabel";
            this.cellChangedLabel.TabIndex = 3;
            this.cellChangedLabel.Text = translate.ColorLegendCellChanged;
            // 
            // rowChangedColor: SheetColors.ROW_CHANGED_COLOR, colour index 36 of the default palette
            // 
            this.rowChangedColor.BackColor = System.Drawing.Color.FromArgb(255, 255, 153);
            this.rowChangedColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rowChangedColor.Location = new System.Drawing.Point(12, 76);
            this.rowChangedColor.Name = "rowChangedColor";
            this.rowChangedColor.Size = new System.Drawing.Size(40, 22);
            this.rowChangedColor.TabIndex = 4;
            // 
            // rowChangedLabel
            // 
            this.rowChangedLabel.AutoSize = true;
            this.rowChangedLabel.Location = new System.Drawing.Point(62, 79);
            this.rowChangedLabel.Name = "rowChangedLabel";
            this.rowChangedLabel.TabIndex = 5;
            this.rowChangedLabel.Text = translate.ColorLegendRowChanged;
            // 
            // requiredMissingColor: SheetColors.REQUIRED_ISSUE_COLOR, colour index 50 of the default palette
            // 
            this.requiredMissingColor.BackColor = System.Drawing.Color.FromArgb(51, 153, 102);
            this.requiredMissingColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.requiredMissingColor.Location = new System.Drawing.Point(12, 108);
            this.requiredMissingColor.Name = "requiredMissingColor";
            this.requiredMissingColor.Size = new System.Drawing.Size(40, 22);
            this.requiredMissingColor.TabIndex = 6;
            // 
            // requiredMissingLabel
            // 
            this.requiredMissingLabel.AutoSize = true;
            this.requiredMissingLabel.Location = new System.Drawing.Point(62, 111);
            this.requiredMissingLabel.Name = "requiredMissingLabel";
            this.requiredMissingLabel.TabIndex = 7;
            this.requiredMissingLabel.Text = translate.ColorLegendWarningFieldRequired;
            // 
            // incorrectValueColor: SheetColors.INCORRECT_VALUE_COLOR, colour index 3 of the default palette
            // 
            this.incorrectValueColor.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
            this.incorrectValueColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.incorrectValueColor.Location = new System.Drawing.Point(12, 140);
            this.incorrectValueColor.Name = "incorrectValueColor";
            this.incorrectValueColor.Size = new System.Drawing.Size(40, 22);
            this.incorrectValueColor.TabIndex = 8;
            // 
            // incorrectValueLabel
            // 
            this.incorrectValueLabel.AutoSize = true;
            this.incorrectValueLabel.Location = new System.Drawing.Point(62, 143);
            this.incorrectValueLabel.Name = "incorrectValueLabel";
            this.incorrectValueLabel.TabIndex = 9;
            this.incorrectValueLabel.Text = translate.ColorLegendFieldRequired;
            // 
            // notInMetaColor: SheetColors.DISABLED_CELL_COLOR, colour index 15 of the default palette
            // 
            this.notInMetaColor.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            this.notInMetaColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.notInMetaColor.Location = new System.Drawing.Point(12, 172);
            this.notInMetaColor.Name = "notInMetaColor";
            this.notInMetaColor.Size = new System.Drawing.Size(40, 22);
            this.notInMetaColor.TabIndex = 10;
            // 
            // notInMetaLabel
            // 
            this.notInMetaLabel.AutoSize = true;
            this.notInMetaLabel.Location = new System.Drawing.Point(62, 175);
            this.notInMetaLabel.Name = "notInMetaLabel";
            this.notInMetaLabel.TabIndex = 11;
            this.notInMetaLabel.Text = translate.ColorLegendFieldNotInMeta;
            // 
            // closeLegendButton
            // 
            this.closeLegendButton.Location = new System.Drawing.Point(452, 206);
            this.closeLegendButton.Name = "closeLegendButton";
            this.closeLegendButton.Size = new System.Drawing.Size(100, 28);
            this.closeLegendButton.TabIndex = 12;
            this.closeLegendButton.Text = translate.Close;
            this.closeLegendButton.UseVisualStyleBackColor = true;
            this.closeLegendButton.Click += new System.EventHandler(this.CloseLegendButton_Click);
            // 
            // ColorLegend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 246);
            this.Controls.Add(this.closeLegendButton);
            this.Controls.Add(this.newIssueLabel);
            this.Controls.Add(this.newIssueColor);
            this.Controls.Add(this.cellChangedLabel);
            this.Controls.Add(this.cellChangedColor);
            this.Controls.Add(this.rowChangedLabel);
            this.Controls.Add(this.rowChangedColor);
            this.Controls.Add(this.requiredMissingLabel);
            this.Controls.Add(this.requiredMissingColor);
            this.Controls.Add(this.incorrectValueLabel);
            this.Controls.Add(this.incorrectValueColor);
            this.Controls.Add(this.notInMetaLabel);
            this.Controls.Add(this.notInMetaColor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorLegend";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = translate.ColorLegend;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
