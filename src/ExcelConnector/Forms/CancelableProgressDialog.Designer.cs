using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    partial class CancelableProgressDialog
    {
        private System.Windows.Forms.Button cancelProgressButton;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelProgressButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cancelProgressButton
            // 
            this.cancelProgressButton.Location = new System.Drawing.Point(272, 66);
            this.cancelProgressButton.Name = "cancelProgressButton";
            this.cancelProgressButton.Size = new System.Drawing.Size(100, 28);
            this.cancelProgressButton.TabIndex = 2;
            this.cancelProgressButton.Text = translate.Cancel;
            this.cancelProgressButton.UseVisualStyleBackColor = true;
            this.cancelProgressButton.Click += new System.EventHandler(this.CancelProgressButton_Click);
            // 
            // CancelableProgressDialog
            // 
            this.ClientSize = new System.Drawing.Size(384, 106);
            this.Controls.Add(this.cancelProgressButton);
            this.Name = "CancelableProgressDialog";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
