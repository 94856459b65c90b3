using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    partial class LogWorkForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label header;
        private System.Windows.Forms.Label timeSpentLabel;
        private System.Windows.Forms.TextBox timeSpentTextBox;
        private System.Windows.Forms.Label startedLabel;
        private System.Windows.Forms.DateTimePicker startedPicker;
        private System.Windows.Forms.GroupBox remainingEstimateGroup;
        private System.Windows.Forms.RadioButton autoAdjustRadio;
        private System.Windows.Forms.RadioButton existingEstimateRadio;
        private System.Windows.Forms.RadioButton setToRadio;
        private System.Windows.Forms.TextBox setToTextBox;
        private System.Windows.Forms.RadioButton reduceByRadio;
        private System.Windows.Forms.TextBox reduceByTextBox;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private System.Windows.Forms.Button logButton;
        private System.Windows.Forms.Button cancelLogButton;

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
            this.header = new System.Windows.Forms.Label();
            this.timeSpentLabel = new System.Windows.Forms.Label();
            this.timeSpentTextBox = new System.Windows.Forms.TextBox();
            this.startedLabel = new System.Windows.Forms.Label();
            this.startedPicker = new System.Windows.Forms.DateTimePicker();
            this.remainingEstimateGroup = new System.Windows.Forms.GroupBox();
            this.autoAdjustRadio = new System.Windows.Forms.RadioButton();
            this.existingEstimateRadio = new System.Windows.Forms.RadioButton();
            this.setToRadio = new System.Windows.Forms.RadioButton();
            this.setToTextBox = new System.Windows.Forms.TextBox();
            this.reduceByRadio = new System.Windows.Forms.RadioButton();
            this.reduceByTextBox = new System.Windows.Forms.TextBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.logButton = new System.Windows.Forms.Button();
            this.cancelLogButton = new System.Windows.Forms.Button();
            this.remainingEstimateGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // header
            // 
            this.header.AutoSize = true;
            this.header.Location = new System.Drawing.Point(12, 9);
            this.header.Name = "header";
            this.header.TabIndex = 0;
            // 
            // timeSpentLabel
            // 
            this.timeSpentLabel.AutoSize = true;
            this.timeSpentLabel.Location = new System.Drawing.Point(12, 43);
            this.timeSpentLabel.Name = "timeSpentLabel";
            this.timeSpentLabel.TabIndex = 1;
            this.timeSpentLabel.Text = translate.LogWorkTimeSpent;
            // 
            // timeSpentTextBox
            // 
            this.timeSpentTextBox.Location = new System.Drawing.Point(150, 40);
            this.timeSpentTextBox.Name = "timeSpentTextBox";
            this.timeSpentTextBox.Size = new System.Drawing.Size(150, 22);
            this.timeSpentTextBox.TabIndex = 2;
            // 
            // startedLabel
            // 
            this.startedLabel.AutoSize = true;
            this.startedLabel.Location = new System.Drawing.Point(12, 75);
            this.startedLabel.Name = "startedLabel";
            this.startedLabel.TabIndex = 3;
            this.startedLabel.Text = translate.LogWorkDateStarted;
            // 
            // startedPicker
            // 
            this.startedPicker.CustomFormat = "yyyy-MM-dd HH:mm";
            this.startedPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startedPicker.Location = new System.Drawing.Point(150, 72);
            this.startedPicker.Name = "startedPicker";
            this.startedPicker.Size = new System.Drawing.Size(200, 22);
            this.startedPicker.TabIndex = 4;
            // 
            // remainingEstimateGroup
            // 
            this.remainingEstimateGroup.Controls.Add(this.autoAdjustRadio);
            this.remainingEstimateGroup.Controls.Add(this.existingEstimateRadio);
            this.remainingEstimateGroup.Controls.Add(this.setToRadio);
            this.remainingEstimateGroup.Controls.Add(this.setToTextBox);
            this.remainingEstimateGroup.Controls.Add(this.reduceByRadio);
            this.remainingEstimateGroup.Controls.Add(this.reduceByTextBox);
            this.remainingEstimateGroup.Location = new System.Drawing.Point(12, 106);
            this.remainingEstimateGroup.Name = "remainingEstimateGroup";
            this.remainingEstimateGroup.Size = new System.Drawing.Size(410, 140);
            this.remainingEstimateGroup.TabIndex = 5;
            this.remainingEstimateGroup.TabStop = false;
            this.remainingEstimateGroup.Text = translate.LogWorkRemainingEstimate;
            // 
            // autoAdjustRadio
            // 
            this.autoAdjustRadio.AutoSize = true;
            this.autoAdjustRadio.Checked = true;
            this.autoAdjustRadio.Location = new System.Drawing.Point(10, 22);
            this.autoAdjustRadio.Name = "autoAdjustRadio";
            this.autoAdjustRadio.TabIndex = 0;
            this.autoAdjustRadio.TabStop = true;
            this.autoAdjustRadio.Text = translate.LogWorkAutoAdjust;
            this.autoAdjustRadio.UseVisualStyleBackColor = true;
            // 
            // existingEstimateRadio
            // 
            this.existingEstimateRadio.AutoSize = true;
            this.existingEstimateRadio.Location = new System.Drawing.Point(10, 50);
            this.existingEstimateRadio.Name = "existingEstimateRadio";
            this.existingEstimateRadio.TabIndex = 1;
            this.existingEstimateRadio.Text = translate.LogWorkExistingEstimate;
            this.existingEstimateRadio.UseVisualStyleBackColor = true;
            // 
            // setToRadio
            // 
            this.setToRadio.AutoSize = true;
            this.setToRadio.Location = new System.Drawing.Point(10, 78);
            this.setToRadio.Name = "setToRadio";
            this.setToRadio.TabIndex = 2;
            this.setToRadio.Text = translate.LogWorkSetTo;
            this.setToRadio.UseVisualStyleBackColor = true;
            // 
            // setToTextBox
            // 
            this.setToTextBox.Location = new System.Drawing.Point(138, 76);
            this.setToTextBox.Name = "setToTextBox";
            this.setToTextBox.Size = new System.Drawing.Size(150, 22);
            this.setToTextBox.TabIndex = 3;
            // 
            // reduceByRadio
            // 
            this.reduceByRadio.AutoSize = true;
            this.reduceByRadio.Location = new System.Drawing.Point(10, 106);
            this.reduceByRadio.Name = "reduceByRadio";
            this.reduceByRadio.TabIndex = 4;
            this.reduceByRadio.Text = translate.LogWorkReduceBy;
            this.reduceByRadio.UseVisualStyleBackColor = true;
            // 
            // reduceByTextBox
            // 
            this.reduceByTextBox.Location = new System.Drawing.Point(138, 104);
            this.reduceByTextBox.Name = "reduceByTextBox";
            this.reduceByTextBox.Size = new System.Drawing.Size(150, 22);
            this.reduceByTextBox.TabIndex = 5;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Location = new System.Drawing.Point(12, 256);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.TabIndex = 6;
            this.descriptionLabel.Text = translate.LogWorkDescription;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Location = new System.Drawing.Point(12, 278);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.descriptionTextBox.Size = new System.Drawing.Size(410, 90);
            this.descriptionTextBox.TabIndex = 7;
            // 
            // logButton
            // 
            this.logButton.Location = new System.Drawing.Point(216, 380);
            this.logButton.Name = "logButton";
            this.logButton.Size = new System.Drawing.Size(100, 28);
            this.logButton.TabIndex = 8;
            this.logButton.Text = translate.LogWorkLog;
            this.logButton.UseVisualStyleBackColor = true;
            this.logButton.Click += new System.EventHandler(this.LogButton_Click);
            // 
            // cancelLogButton
            // 
            this.cancelLogButton.Location = new System.Drawing.Point(322, 380);
            this.cancelLogButton.Name = "cancelLogButton";
            this.cancelLogButton.Size = new System.Drawing.Size(100, 28);
            this.cancelLogButton.TabIndex = 9;
            this.cancelLogButton.Text = translate.LogWorkCancel;
            this.cancelLogButton.UseVisualStyleBackColor = true;
            this.cancelLogButton.Click += new System.EventHandler(this.CancelLogButton_Click);
            // 
            // LogWorkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 420);
            this.Controls.Add(this.cancelLogButton);
            this.Controls.Add(this.logButton);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.remainingEstimateGroup);
            this.Controls.Add(this.startedPicker);
            this.Controls.Add(this.startedLabel);
            this.Controls.Add(this.timeSpentTextBox);
            this.Controls.Add(this.timeSpentLabel);
            this.Controls.Add(this.header);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogWorkForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = translate.LogWorkTitle;
            this.TopMost = true;
            this.remainingEstimateGroup.ResumeLayout(false);
            this.remainingEstimateGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
