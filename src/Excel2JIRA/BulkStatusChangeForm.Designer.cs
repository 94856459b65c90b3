namespace Excel2JIRA
{
    partial class BulkStatusChangeForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlOpDetails = new System.Windows.Forms.Panel();
            this.lbAvailableActions = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlConfirm = new System.Windows.Forms.Panel();
            this.lbAffectedIssues = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblTransition = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.pnlConfirm2 = new System.Windows.Forms.Panel();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.cbResolution = new System.Windows.Forms.ComboBox();
            this.cbFix = new System.Windows.Forms.CheckBox();
            this.cbFixList = new System.Windows.Forms.ComboBox();
            this.cbAssignee = new System.Windows.Forms.CheckBox();
            this.cbResolutionL = new System.Windows.Forms.CheckBox();
            this.cbAssigneeList = new System.Windows.Forms.ComboBox();
            this.cbComment = new System.Windows.Forms.CheckBox();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlOpDetails.SuspendLayout();
            this.pnlConfirm.SuspendLayout();
            this.pnlConfirm2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(462, 330);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlOpDetails
            // 
            this.pnlOpDetails.Controls.Add(this.lbAvailableActions);
            this.pnlOpDetails.Controls.Add(this.label1);
            this.pnlOpDetails.Location = new System.Drawing.Point(0, 0);
            this.pnlOpDetails.Name = "pnlOpDetails";
            this.pnlOpDetails.Size = new System.Drawing.Size(260, 159);
            this.pnlOpDetails.TabIndex = 2;
            // 
            // lbAvailableActions
            // 
            this.lbAvailableActions.FormattingEnabled = true;
            this.lbAvailableActions.HorizontalScrollbar = true;
            this.lbAvailableActions.Location = new System.Drawing.Point(12, 25);
            this.lbAvailableActions.Name = "lbAvailableActions";
            this.lbAvailableActions.Size = new System.Drawing.Size(245, 121);
            this.lbAvailableActions.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Available Workflow Actions:";
            // 
            // pnlConfirm
            // 
            this.pnlConfirm.Controls.Add(this.lbAffectedIssues);
            this.pnlConfirm.Controls.Add(this.label3);
            this.pnlConfirm.Controls.Add(this.lblTransition);
            this.pnlConfirm.Controls.Add(this.label2);
            this.pnlConfirm.Location = new System.Drawing.Point(24, 165);
            this.pnlConfirm.Name = "pnlConfirm";
            this.pnlConfirm.Size = new System.Drawing.Size(233, 159);
            this.pnlConfirm.TabIndex = 3;
            this.pnlConfirm.Visible = false;
            // 
            // lbAffectedIssues
            // 
            this.lbAffectedIssues.FormattingEnabled = true;
            this.lbAffectedIssues.Location = new System.Drawing.Point(49, 82);
            this.lbAffectedIssues.Name = "lbAffectedIssues";
            this.lbAffectedIssues.Size = new System.Drawing.Size(150, 56);
            this.lbAffectedIssues.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Affected issues:";
            // 
            // lblTransition
            // 
            this.lblTransition.AutoSize = true;
            this.lblTransition.Location = new System.Drawing.Point(62, 44);
            this.lblTransition.Name = "lblTransition";
            this.lblTransition.Size = new System.Drawing.Size(35, 13);
            this.lblTransition.TabIndex = 1;
            this.lblTransition.Text = "label3";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Confirmation:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(381, 330);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pnlConfirm2
            // 
            this.pnlConfirm2.Controls.Add(this.label4);
            this.pnlConfirm2.Controls.Add(this.tbComment);
            this.pnlConfirm2.Controls.Add(this.cbComment);
            this.pnlConfirm2.Controls.Add(this.cbAssigneeList);
            this.pnlConfirm2.Controls.Add(this.cbResolutionL);
            this.pnlConfirm2.Controls.Add(this.cbAssignee);
            this.pnlConfirm2.Controls.Add(this.cbFixList);
            this.pnlConfirm2.Controls.Add(this.cbFix);
            this.pnlConfirm2.Controls.Add(this.cbResolution);
            this.pnlConfirm2.Location = new System.Drawing.Point(263, 0);
            this.pnlConfirm2.Name = "pnlConfirm2";
            this.pnlConfirm2.Size = new System.Drawing.Size(283, 324);
            this.pnlConfirm2.TabIndex = 5;
            this.pnlConfirm2.Visible = false;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(300, 330);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnConfirm.TabIndex = 6;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Visible = false;
            this.btnConfirm.Click += new System.EventHandler(this.Confirm_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(381, 330);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 7;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Visible = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // cbResolution
            // 
            this.cbResolution.Enabled = false;
            this.cbResolution.FormattingEnabled = true;
            this.cbResolution.Location = new System.Drawing.Point(134, 61);
            this.cbResolution.Name = "cbResolution";
            this.cbResolution.Size = new System.Drawing.Size(140, 21);
            this.cbResolution.TabIndex = 1;
            // 
            // cbFix
            // 
            this.cbFix.AutoSize = true;
            this.cbFix.Location = new System.Drawing.Point(6, 96);
            this.cbFix.Name = "cbFix";
            this.cbFix.Size = new System.Drawing.Size(133, 17);
            this.cbFix.TabIndex = 2;
            this.cbFix.Text = "Change Fix Version/s: ";
            this.cbFix.UseVisualStyleBackColor = true;
            this.cbFix.CheckedChanged += new System.EventHandler(this.cbFix_CheckedChanged);
            // 
            // cbFixList
            // 
            this.cbFixList.Enabled = false;
            this.cbFixList.FormattingEnabled = true;
            this.cbFixList.Location = new System.Drawing.Point(134, 94);
            this.cbFixList.Name = "cbFixList";
            this.cbFixList.Size = new System.Drawing.Size(140, 21);
            this.cbFixList.TabIndex = 3;
            // 
            // cbAssignee
            // 
            this.cbAssignee.AutoSize = true;
            this.cbAssignee.Location = new System.Drawing.Point(6, 129);
            this.cbAssignee.Name = "cbAssignee";
            this.cbAssignee.Size = new System.Drawing.Size(115, 17);
            this.cbAssignee.TabIndex = 4;
            this.cbAssignee.Text = "Change Assignee: ";
            this.cbAssignee.UseVisualStyleBackColor = true;
            this.cbAssignee.CheckedChanged += new System.EventHandler(this.cbAssignee_CheckedChanged);
            // 
            // cbResolutionL
            // 
            this.cbResolutionL.AutoSize = true;
            this.cbResolutionL.Location = new System.Drawing.Point(6, 63);
            this.cbResolutionL.Name = "cbResolutionL";
            this.cbResolutionL.Size = new System.Drawing.Size(122, 17);
            this.cbResolutionL.TabIndex = 5;
            this.cbResolutionL.Text = "Change Resolution: ";
            this.cbResolutionL.UseVisualStyleBackColor = true;
            this.cbResolutionL.CheckedChanged += new System.EventHandler(this.cbResolutionL_CheckedChanged);
            // 
            // cbAssigneeList
            // 
            this.cbAssigneeList.Enabled = false;
            this.cbAssigneeList.FormattingEnabled = true;
            this.cbAssigneeList.Location = new System.Drawing.Point(134, 127);
            this.cbAssigneeList.Name = "cbAssigneeList";
            this.cbAssigneeList.Size = new System.Drawing.Size(140, 21);
            this.cbAssigneeList.TabIndex = 6;
            // 
            // cbComment
            // 
            this.cbComment.AutoSize = true;
            this.cbComment.Location = new System.Drawing.Point(6, 165);
            this.cbComment.Name = "cbComment";
            this.cbComment.Size = new System.Drawing.Size(116, 17);
            this.cbComment.TabIndex = 7;
            this.cbComment.Text = "Change Comment: ";
            this.cbComment.UseVisualStyleBackColor = true;
            this.cbComment.CheckedChanged += new System.EventHandler(this.cbComment_CheckedChanged);
            // 
            // tbComment
            // 
            this.tbComment.AcceptsReturn = true;
            this.tbComment.Enabled = false;
            this.tbComment.Location = new System.Drawing.Point(28, 188);
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.Size = new System.Drawing.Size(246, 88);
            this.tbComment.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(250, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Select and edit the fields available on this transition.";
            // 
            // BulkStatusChangeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 364);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.pnlConfirm2);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.pnlConfirm);
            this.Controls.Add(this.pnlOpDetails);
            this.Controls.Add(this.btnCancel);
            this.Name = "BulkStatusChangeForm";
            this.Text = "Status change";
            this.pnlOpDetails.ResumeLayout(false);
            this.pnlOpDetails.PerformLayout();
            this.pnlConfirm.ResumeLayout(false);
            this.pnlConfirm.PerformLayout();
            this.pnlConfirm2.ResumeLayout(false);
            this.pnlConfirm2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlOpDetails;
        private System.Windows.Forms.Panel pnlConfirm;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbAvailableActions;
        private System.Windows.Forms.Label lblTransition;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox lbAffectedIssues;
        private System.Windows.Forms.Panel pnlConfirm2;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.ComboBox cbResolution;
        private System.Windows.Forms.ComboBox cbFixList;
        private System.Windows.Forms.CheckBox cbFix;
        private System.Windows.Forms.ComboBox cbAssigneeList;
        private System.Windows.Forms.CheckBox cbResolutionL;
        private System.Windows.Forms.CheckBox cbAssignee;
        private System.Windows.Forms.TextBox tbComment;
        private System.Windows.Forms.CheckBox cbComment;
        private System.Windows.Forms.Label label4;
    }
}
