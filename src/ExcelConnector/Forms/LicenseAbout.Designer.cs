using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    partial class LicenseAbout
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label introductionLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.GroupBox licenseGroup;
        private System.Windows.Forms.Label licenseLabel;
        private System.Windows.Forms.Button closeAboutButton;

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
            this.introductionLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.licenseGroup = new System.Windows.Forms.GroupBox();
            this.licenseLabel = new System.Windows.Forms.Label();
            this.closeAboutButton = new System.Windows.Forms.Button();
            this.licenseGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // introductionLabel
            // 
            this.introductionLabel.AutoSize = true;
            this.introductionLabel.Location = new System.Drawing.Point(12, 9);
            this.introductionLabel.Name = "introductionLabel";
            this.introductionLabel.TabIndex = 0;
            this.introductionLabel.Text = translate.AboutECIntroduction;
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new System.Drawing.Point(12, 36);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.TabIndex = 1;
            // 
            // licenseGroup
            // 
            this.licenseGroup.Controls.Add(this.licenseLabel);
            this.licenseGroup.Location = new System.Drawing.Point(12, 64);
            this.licenseGroup.Name = "licenseGroup";
            this.licenseGroup.Size = new System.Drawing.Size(420, 180);
            this.licenseGroup.TabIndex = 2;
            this.licenseGroup.TabStop = false;
            this.licenseGroup.Text = translate.AboutLicense;
            // 
            // licenseLabel
            // 
            this.licenseLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.licenseLabel.Name = "licenseLabel";
            this.licenseLabel.TabIndex = 0;
            // 
            // closeAboutButton
            // 
            this.closeAboutButton.Location = new System.Drawing.Point(332, 254);
            this.closeAboutButton.Name = "closeAboutButton";
            this.closeAboutButton.Size = new System.Drawing.Size(100, 28);
            this.closeAboutButton.TabIndex = 3;
            this.closeAboutButton.Text = translate.Close;
            this.closeAboutButton.UseVisualStyleBackColor = true;
            this.closeAboutButton.Click += new System.EventHandler(this.CloseAboutButton_Click);
            // 
            // LicenseAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 294);
            this.Controls.Add(this.closeAboutButton);
            this.Controls.Add(this.licenseGroup);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.introductionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseAbout";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = translate.About;
            this.TopMost = true;
            this.licenseGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
