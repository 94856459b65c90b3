using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    partial class SettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox behaviourGroup;
        private System.Windows.Forms.Label behaviourDescriptionLabel;
        private System.Windows.Forms.CheckBox autoLoginCheckBox;
        private System.Windows.Forms.CheckBox autoGroupCheckBox;
        private System.Windows.Forms.CheckBox autoResizeCheckBox;
        private System.Windows.Forms.CheckBox autoSelectIssueRibbonCheckBox;
        private System.Windows.Forms.CheckBox allFiltersSharedCheckBox;
        private System.Windows.Forms.GroupBox timeFormatGroup;
        private System.Windows.Forms.Label timeFormatDescriptionLabel;
        private System.Windows.Forms.CheckBox userFriendlyFormatCheckBox;
        private System.Windows.Forms.GroupBox performanceGroup;
        private System.Windows.Forms.Label performanceDescriptionLabel;
        private System.Windows.Forms.Label timeoutLabel;
        private System.Windows.Forms.NumericUpDown timeoutUpDown;
        private System.Windows.Forms.Label secondsLabel;
        private System.Windows.Forms.Button saveSettingsButton;
        private System.Windows.Forms.Button closeSettingsButton;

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
            this.behaviourGroup = new System.Windows.Forms.GroupBox();
            this.behaviourDescriptionLabel = new System.Windows.Forms.Label();
            this.autoLoginCheckBox = new System.Windows.Forms.CheckBox();
            this.autoGroupCheckBox = new System.Windows.Forms.CheckBox();
            this.autoResizeCheckBox = new System.Windows.Forms.CheckBox();
            this.autoSelectIssueRibbonCheckBox = new System.Windows.Forms.CheckBox();
            this.allFiltersSharedCheckBox = new System.Windows.Forms.CheckBox();
            this.timeFormatGroup = new System.Windows.Forms.GroupBox();
            this.timeFormatDescriptionLabel = new System.Windows.Forms.Label();
            this.userFriendlyFormatCheckBox = new System.Windows.Forms.CheckBox();
            this.performanceGroup = new System.Windows.Forms.GroupBox();
            this.performanceDescriptionLabel = new System.Windows.Forms.Label();
            this.timeoutLabel = new System.Windows.Forms.Label();
            this.timeoutUpDown = new System.Windows.Forms.NumericUpDown();
            this.secondsLabel = new System.Windows.Forms.Label();
            this.saveSettingsButton = new System.Windows.Forms.Button();
            this.closeSettingsButton = new System.Windows.Forms.Button();
            this.behaviourGroup.SuspendLayout();
            this.timeFormatGroup.SuspendLayout();
            this.performanceGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // behaviourGroup
            // 
            this.behaviourGroup.Controls.Add(this.behaviourDescriptionLabel);
            this.behaviourGroup.Controls.Add(this.autoLoginCheckBox);
            this.behaviourGroup.Controls.Add(this.autoGroupCheckBox);
            this.behaviourGroup.Controls.Add(this.autoResizeCheckBox);
            this.behaviourGroup.Controls.Add(this.autoSelectIssueRibbonCheckBox);
            this.behaviourGroup.Controls.Add(this.allFiltersSharedCheckBox);
            this.behaviourGroup.Location = new System.Drawing.Point(12, 12);
            this.behaviourGroup.Name = "behaviourGroup";
            this.behaviourGroup.Size = new System.Drawing.Size(440, 190);
            this.behaviourGroup.TabIndex = 0;
            this.behaviourGroup.TabStop = false;
            this.behaviourGroup.Text = translate.SettingsBehaviour;
            // 
            // behaviourDescriptionLabel
            // 
            this.behaviourDescriptionLabel.AutoSize = true;
            this.behaviourDescriptionLabel.Location = new System.Drawing.Point(10, 22);
            this.behaviourDescriptionLabel.Name = "behaviourDescriptionLabel";
            this.behaviourDescriptionLabel.TabIndex = 0;
            this.behaviourDescriptionLabel.Text = translate.SettingsBehaviourDescription;
            // 
            // autoLoginCheckBox
            // 
            this.autoLoginCheckBox.AutoSize = true;
            this.autoLoginCheckBox.Location = new System.Drawing.Point(10, 48);
            this.autoLoginCheckBox.Name = "autoLoginCheckBox";
            this.autoLoginCheckBox.TabIndex = 1;
            this.autoLoginCheckBox.Text = translate.SettingsBehaviourAutoLogin;
            this.autoLoginCheckBox.UseVisualStyleBackColor = true;
            // 
            // autoGroupCheckBox
            // 
            this.autoGroupCheckBox.AutoSize = true;
            this.autoGroupCheckBox.Location = new System.Drawing.Point(10, 74);
            this.autoGroupCheckBox.Name = "autoGroupCheckBox";
            this.autoGroupCheckBox.TabIndex = 2;
            this.autoGroupCheckBox.Text = translate.SettingsAutoGroup;
            this.autoGroupCheckBox.UseVisualStyleBackColor = true;
            // 
            // autoResizeCheckBox
            // 
            this.autoResizeCheckBox.AutoSize = true;
            this.autoResizeCheckBox.Location = new System.Drawing.Point(10, 100);
            this.autoResizeCheckBox.Name = "autoResizeCheckBox";
            this.autoResizeCheckBox.TabIndex = 3;
            this.autoResizeCheckBox.Text = translate.SettingsAutoResize;
            this.autoResizeCheckBox.UseVisualStyleBackColor = true;
            // 
            // autoSelectIssueRibbonCheckBox
            // 
            this.autoSelectIssueRibbonCheckBox.AutoSize = true;
            this.autoSelectIssueRibbonCheckBox.Location = new System.Drawing.Point(10, 126);
            this.autoSelectIssueRibbonCheckBox.Name = "autoSelectIssueRibbonCheckBox";
            this.autoSelectIssueRibbonCheckBox.TabIndex = 4;
            this.autoSelectIssueRibbonCheckBox.Text = translate.SettingsAutoSelectIssueRibbon;
            this.autoSelectIssueRibbonCheckBox.UseVisualStyleBackColor = true;
            // 
            // allFiltersSharedCheckBox
            // 
            this.allFiltersSharedCheckBox.AutoSize = true;
            this.allFiltersSharedCheckBox.Location = new System.Drawing.Point(10, 152);
            this.allFiltersSharedCheckBox.Name = "allFiltersSharedCheckBox";
            this.allFiltersSharedCheckBox.TabIndex = 5;
            this.allFiltersSharedCheckBox.Text = translate.EnableAllFiltersSharedWithYou;
            this.allFiltersSharedCheckBox.UseVisualStyleBackColor = true;
            // 
            // timeFormatGroup
            // 
            this.timeFormatGroup.Controls.Add(this.timeFormatDescriptionLabel);
            this.timeFormatGroup.Controls.Add(this.userFriendlyFormatCheckBox);
            this.timeFormatGroup.Location = new System.Drawing.Point(12, 210);
            this.timeFormatGroup.Name = "timeFormatGroup";
            this.timeFormatGroup.Size = new System.Drawing.Size(440, 80);
            this.timeFormatGroup.TabIndex = 1;
            this.timeFormatGroup.TabStop = false;
            this.timeFormatGroup.Text = translate.SettingsTimeFormat;
            // 
            // timeFormatDescriptionLabel
            // 
            this.timeFormatDescriptionLabel.AutoSize = true;
            this.timeFormatDescriptionLabel.Location = new System.Drawing.Point(10, 22);
            this.timeFormatDescriptionLabel.Name = "timeFormatDescriptionLabel";
            this.timeFormatDescriptionLabel.TabIndex = 0;
            this.timeFormatDescriptionLabel.Text = translate.SettingsTimeFormatDescription;
            // 
            // userFriendlyFormatCheckBox
            // 
            this.userFriendlyFormatCheckBox.AutoSize = true;
            this.userFriendlyFormatCheckBox.Location = new System.Drawing.Point(10, 48);
            this.userFriendlyFormatCheckBox.Name = "userFriendlyFormatCheckBox";
            this.userFriendlyFormatCheckBox.TabIndex = 1;
            this.userFriendlyFormatCheckBox.Text = translate.SettingsUserFriendlyFormat;
            this.userFriendlyFormatCheckBox.UseVisualStyleBackColor = true;
            // 
            // performanceGroup
            // 
            this.performanceGroup.Controls.Add(this.performanceDescriptionLabel);
            this.performanceGroup.Controls.Add(this.timeoutLabel);
            this.performanceGroup.Controls.Add(this.timeoutUpDown);
            this.performanceGroup.Controls.Add(this.secondsLabel);
            this.performanceGroup.Location = new System.Drawing.Point(12, 298);
            this.performanceGroup.Name = "performanceGroup";
            this.performanceGroup.Size = new System.Drawing.Size(440, 100);
            this.performanceGroup.TabIndex = 2;
            this.performanceGroup.TabStop = false;
            this.performanceGroup.Text = translate.SettingsPerformance;
            // 
            // performanceDescriptionLabel
            // 
            this.performanceDescriptionLabel.Location = new System.Drawing.Point(10, 22);
            this.performanceDescriptionLabel.Name = "performanceDescriptionLabel";
            this.performanceDescriptionLabel.Size = new System.Drawing.Size(420, 36);
            this.performanceDescriptionLabel.TabIndex = 0;
            this.performanceDescriptionLabel.Text = translate.SettingsPerformanceDescription;
            // 
            // timeoutLabel
            // 
            this.timeoutLabel.AutoSize = true;
            this.timeoutLabel.Location = new System.Drawing.Point(10, 66);
            this.timeoutLabel.Name = "timeoutLabel";
            this.timeoutLabel.TabIndex = 1;
            this.timeoutLabel.Text = translate.SettingsTimeout;
            // 
            // timeoutUpDown
            // 
            this.timeoutUpDown.Location = new System.Drawing.Point(120, 64);
            this.timeoutUpDown.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.timeoutUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.timeoutUpDown.Name = "timeoutUpDown";
            this.timeoutUpDown.Size = new System.Drawing.Size(80, 22);
            this.timeoutUpDown.TabIndex = 2;
            this.timeoutUpDown.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // secondsLabel
            // 
            this.secondsLabel.AutoSize = true;
            this.secondsLabel.Location = new System.Drawing.Point(206, 66);
            this.secondsLabel.Name = "secondsLabel";
            this.secondsLabel.TabIndex = 3;
            this.secondsLabel.Text = translate.SettingsSeconds;
            // 
            // saveSettingsButton
            // 
            this.saveSettingsButton.Location = new System.Drawing.Point(246, 408);
            this.saveSettingsButton.Name = "saveSettingsButton";
            this.saveSettingsButton.Size = new System.Drawing.Size(100, 28);
            this.saveSettingsButton.TabIndex = 3;
            this.saveSettingsButton.Text = translate.SettingsSave;
            this.saveSettingsButton.UseVisualStyleBackColor = true;
            this.saveSettingsButton.Click += new System.EventHandler(this.SaveSettingsButton_Click);
            // 
            // closeSettingsButton
            // 
            this.closeSettingsButton.Location = new System.Drawing.Point(352, 408);
            this.closeSettingsButton.Name = "closeSettingsButton";
            this.closeSettingsButton.Size = new System.Drawing.Size(100, 28);
            this.closeSettingsButton.TabIndex = 4;
            this.closeSettingsButton.Text = translate.SettingsClose;
            this.closeSettingsButton.UseVisualStyleBackColor = true;
            this.closeSettingsButton.Click += new System.EventHandler(this.CloseSettingsButton_Click);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 448);
            this.Controls.Add(this.closeSettingsButton);
            this.Controls.Add(this.saveSettingsButton);
            this.Controls.Add(this.performanceGroup);
            this.Controls.Add(this.timeFormatGroup);
            this.Controls.Add(this.behaviourGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = translate.Settings;
            this.TopMost = true;
            this.behaviourGroup.ResumeLayout(false);
            this.behaviourGroup.PerformLayout();
            this.timeFormatGroup.ResumeLayout(false);
            this.timeFormatGroup.PerformLayout();
            this.performanceGroup.ResumeLayout(false);
            this.performanceGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
