using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    partial class ViewLogWork
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox logWorkListBox;
        private System.Windows.Forms.Label header;
        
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
            this.logWorkListBox = new System.Windows.Forms.ListBox();
            this.header = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // logWorkListBox
            // 
            this.logWorkListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logWorkListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.logWorkListBox.FormattingEnabled = true;
            this.logWorkListBox.HorizontalScrollbar = true;
            this.logWorkListBox.Location = new System.Drawing.Point(0, 42);
            this.logWorkListBox.Name = "logWorkListBox";
            this.logWorkListBox.Size = new System.Drawing.Size(622, 243);
            this.logWorkListBox.TabIndex = 0;
            this.logWorkListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.LogWorkListBox_DrawItem);
            this.logWorkListBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.LogWorkListBox_MeasureItem);
            // 
            // header
            // 
            this.header.AutoSize = true;
            this.header.Location = new System.Drawing.Point(11, 7);
            this.header.Name = "header";
            this.header.Size = new System.Drawing.Size(0, 17);
            this.header.TabIndex = 1;
            // 
            // ViewLogWork
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 289);
            this.Controls.Add(this.header);
            this.Controls.Add(this.logWorkListBox);
            this.Name = "ViewLogWork";
            this.ShowIcon = false;
            this.Text = translate.ViewWorklogsTitle;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ViewLogWork_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
