namespace Excel2JIRA
{
    public partial class JIRARibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private System.ComponentModel.IContainer components;

        public JIRARibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            this.InitializeComponent();

            eventsHelper = new Excel2JIRA.Ribbon.RibbonEventsHelper();

            this.loginButton.Click += (s, e) => eventsHelper.LoginButtonClick(s, e, this);

            this.sendToJiraButton.Click += (s, e) => eventsHelper.SendToJIRAButtonClick(s, e, this);

            this.refreshSheetButton.Click += (s, e) => eventsHelper.RefreshSheetButtonClick(s, e, this);

            this.btnRefreshSelected.Click += (s, e) => eventsHelper.RefreshSelectedButtonClick(s, e, this);

            this.createNewIssueButton.Click += (s, e) => eventsHelper.CreateNewIssueButtonClick(s, e, this);

            this.btnCreateNew.Click += (s, e) => eventsHelper.ConfirmCreateButtonClick(s, e, this);

            this.btnCancelCreating.Click += (s, e) => eventsHelper.CancelCreateButtonClick(s, e, this);

            this.btnRefreshFilters.Click += (s, e) => eventsHelper.RefreshFiltersButtonClick(s, e, this);

            this.btnGetFilterResults.Click += (s, e) => eventsHelper.GetFilterResultsButtonClick(s, e, this);

            this.cbAppendIssues.Click += (s, e) => eventsHelper.AppendIssuesCheckBoxClick(s, e, this);

            this.btnSearch.Click += (s, e) => eventsHelper.SearchButtonClick(s, e, this);

            this.btnAsc.Click += (s, e) => eventsHelper.SortAscButtonClick(s, e, this);

            this.btnDesc.Click += (s, e) => eventsHelper.SortDescButtonClick(s, e, this);

            this.btnShiftLeft.Click += (s, e) => eventsHelper.ShiftLeftButtonClick(s, e, this);

            this.btnShiftRight.Click += (s, e) => eventsHelper.ShiftRightButtonClick(s, e, this);

            this.tbSearch.TextChanged += (s, e) => eventsHelper.SearchTextChanged(s, e, this);

            this.btnAddColumn.Click += (s, e) => eventsHelper.AddColumnsButtonClick(s, e, this);

            this.btnRemoveColumn.Click += (s, e) => eventsHelper.RemoveColumnsButtonClick(s, e, this);

            this.licenseButton.Click += (s, e) => eventsHelper.LicenseInfoButtonClick(s, e, this);

            this.cbSubtasks.Click += (s, e) => eventsHelper.ShowSubtasksCheckBoxClick(s, e, this);

            this.cbBlockWorkLog.Click += (s, e) => eventsHelper.BlockWorkLogCheckBoxClick(s, e, this);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup JIRAGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton loginButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton sendToJiraButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton refreshSheetButton;
        public const bool DEBUG_MODE = true;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup newIssueGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton createNewIssueButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup aboutGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton licenseButton;
        private Excel2JIRA.Ribbon.RibbonEventsHelper eventsHelper;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup optionsGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox cbSubtasks;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox cbBlockWorkLog;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnRefreshSelected;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox cbRefresh;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grFilter;
        internal Microsoft.Office.Tools.Ribbon.RibbonEditBox tbSearch;
        internal Microsoft.Office.Tools.Ribbon.RibbonBox box2;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton btnSearch;
        internal Microsoft.Office.Tools.Ribbon.RibbonBox box1;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel label1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAsc;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnDesc;
        internal Microsoft.Office.Tools.Ribbon.RibbonBox boxColumns;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAddColumn;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnRemoveColumn;
        internal Microsoft.Office.Tools.Ribbon.RibbonBox box3;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnShiftLeft;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnShiftRight;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel label2;
        internal Microsoft.Office.Tools.Ribbon.RibbonBox box4;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel label3;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cbProject;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCancelCreating;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCreateNew;
        internal Microsoft.Office.Tools.Ribbon.RibbonButtonGroup buttonGroup1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grLegend;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button3;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup filterGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cbFilters;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnGetFilterResults;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnRefreshFilters;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox cbAppendIssues;
        internal Microsoft.Office.Tools.Ribbon.RibbonButtonGroup buttonGroup2;
    }
}
