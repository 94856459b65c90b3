using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    partial class VersionUpdateNotification
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.LinkLabel allVersionsLink;
        private System.Windows.Forms.Label ec365Label;
        private System.Windows.Forms.LinkLabel ec365Link;
        private System.Windows.Forms.Button closeNotificationButton;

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
            this.allVersionsLink = new System.Windows.Forms.LinkLabel();
            this.ec365Label = new System.Windows.Forms.Label();
            this.ec365Link = new System.Windows.Forms.LinkLabel();
            this.closeNotificationButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // allVersionsLink
            // 
            this.allVersionsLink.AutoSize = true;
            this.allVersionsLink.Location = new System.Drawing.Point(12, 12);
            this.allVersionsLink.Name = "allVersionsLink";
            this.allVersionsLink.TabIndex = 0;
            this.allVersionsLink.TabStop = true;
            this.allVersionsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AllVersionsLink_LinkClicked);
            // 
            // ec365Label
            // 
            this.ec365Label.Location = new System.Drawing.Point(12, 44);
            this.ec365Label.Name = "ec365Label";
            this.ec365Label.Size = new System.Drawing.Size(460, 36);
            this.ec365Label.TabIndex = 1;
            this.ec365Label.Text = translate.EC365NotificationTitle;
            // 
            // ec365Link
            // 
            this.ec365Link.AutoSize = true;
            this.ec365Link.Location = new System.Drawing.Point(12, 84);
            this.ec365Link.Name = "ec365Link";
            this.ec365Link.TabIndex = 2;
            this.ec365Link.TabStop = true;
            this.ec365Link.Text = translate.EC365NotificationLinkTitle;
            this.ec365Link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Ec365Link_LinkClicked);
            // 
            // closeNotificationButton
            // 
            this.closeNotificationButton.Location = new System.Drawing.Point(372, 112);
            this.closeNotificationButton.Name = "closeNotificationButton";
            this.closeNotificationButton.Size = new System.Drawing.Size(100, 28);
            this.closeNotificationButton.TabIndex = 3;
            this.closeNotificationButton.Text = translate.Close;
            this.closeNotificationButton.UseVisualStyleBackColor = true;
            this.closeNotificationButton.Click += new System.EventHandler(this.CloseNotificationButton_Click);
            // 
            // VersionUpdateNotification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 152);
            this.Controls.Add(this.closeNotificationButton);
            this.Controls.Add(this.ec365Link);
            this.Controls.Add(this.ec365Label);
            this.Controls.Add(this.allVersionsLink);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionUpdateNotification";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = translate.UpdateNotificationTitle;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
