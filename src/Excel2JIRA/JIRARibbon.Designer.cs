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
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.JIRATab = this.Factory.CreateRibbonTab();
            this.JIRAGroup = this.Factory.CreateRibbonGroup();
            this.loginButton = this.Factory.CreateRibbonButton();
            this.cbRefresh = this.Factory.CreateRibbonCheckBox();
            this.sendToJiraButton = this.Factory.CreateRibbonButton();
            this.refreshSheetButton = this.Factory.CreateRibbonButton();
            this.btnRefreshSelected = this.Factory.CreateRibbonButton();
            this.newIssueGroup = this.Factory.CreateRibbonGroup();
            this.box4 = this.Factory.CreateRibbonBox();
            this.label3 = this.Factory.CreateRibbonLabel();
            this.cbProject = this.Factory.CreateRibbonComboBox();
            this.createNewIssueButton = this.Factory.CreateRibbonButton();
            this.filterGroup = this.Factory.CreateRibbonGroup();
            this.cbFilters = this.Factory.CreateRibbonComboBox();
            this.buttonGroup2 = this.Factory.CreateRibbonButtonGroup();
            this.btnGetFilterResults = this.Factory.CreateRibbonButton();
            this.btnRefreshFilters = this.Factory.CreateRibbonButton();
            this.cbAppendIssues = this.Factory.CreateRibbonCheckBox();
            this.grFilter = this.Factory.CreateRibbonGroup();
            this.box1 = this.Factory.CreateRibbonBox();
            this.label1 = this.Factory.CreateRibbonLabel();
            this.tbSearch = this.Factory.CreateRibbonEditBox();
            this.btnSearch = this.Factory.CreateRibbonToggleButton();
            this.box2 = this.Factory.CreateRibbonBox();
            this.label2 = this.Factory.CreateRibbonLabel();
            this.btnAsc = this.Factory.CreateRibbonButton();
            this.btnDesc = this.Factory.CreateRibbonButton();
            this.box3 = this.Factory.CreateRibbonBox();
            this.btnShiftLeft = this.Factory.CreateRibbonButton();
            this.btnShiftRight = this.Factory.CreateRibbonButton();
            this.optionsGroup = this.Factory.CreateRibbonGroup();
            this.cbSubtasks = this.Factory.CreateRibbonCheckBox();
            this.cbBlockWorkLog = this.Factory.CreateRibbonCheckBox();
            this.boxColumns = this.Factory.CreateRibbonBox();
            this.btnAddColumn = this.Factory.CreateRibbonButton();
            this.btnRemoveColumn = this.Factory.CreateRibbonButton();
            this.grLegend = this.Factory.CreateRibbonGroup();
            this.buttonGroup1 = this.Factory.CreateRibbonButtonGroup();
            this.btnCreateNew = this.Factory.CreateRibbonButton();
            this.btnCancelCreating = this.Factory.CreateRibbonButton();
            this.button1 = this.Factory.CreateRibbonButton();
            this.button2 = this.Factory.CreateRibbonButton();
            this.button3 = this.Factory.CreateRibbonButton();
            this.aboutGroup = this.Factory.CreateRibbonGroup();
            this.licenseButton = this.Factory.CreateRibbonButton();
            // 
            // JIRATab
            // 
            this.JIRATab.Groups.Add(this.JIRAGroup);
            this.JIRATab.Groups.Add(this.newIssueGroup);
            this.JIRATab.Groups.Add(this.filterGroup);
            this.JIRATab.Groups.Add(this.grFilter);
            this.JIRATab.Groups.Add(this.optionsGroup);
            this.JIRATab.Groups.Add(this.grLegend);
            this.JIRATab.Groups.Add(this.aboutGroup);
            this.JIRATab.Label = "JIRA";
            this.JIRATab.Name = "JIRATab";
            // 
            // JIRAGroup
            // 
            this.JIRAGroup.Items.Add(this.loginButton);
            this.JIRAGroup.Items.Add(this.cbRefresh);
            this.JIRAGroup.Items.Add(this.sendToJiraButton);
            this.JIRAGroup.Items.Add(this.refreshSheetButton);
            this.JIRAGroup.Items.Add(this.btnRefreshSelected);
            this.JIRAGroup.Label = "JIRA";
            this.JIRAGroup.Name = "JIRAGroup";
            // 
            // loginButton
            // 
            this.loginButton.Image = global::Excel2JIRA.Properties.Resources.credentialsButton_Image;
            this.loginButton.Label = "Login";
            this.loginButton.Name = "loginButton";
            // 
            // cbRefresh
            // 
            this.cbRefresh.Label = "Refresh sheet after login";
            this.cbRefresh.Name = "cbRefresh";
            // 
            // sendToJiraButton
            // 
            this.sendToJiraButton.Image = global::Excel2JIRA.Properties.Resources.processButton_Image;
            this.sendToJiraButton.Label = "Send changes";
            this.sendToJiraButton.Name = "sendToJiraButton";
            this.sendToJiraButton.Visible = false;
            // 
            // refreshSheetButton
            // 
            this.refreshSheetButton.Image = global::Excel2JIRA.Properties.Resources.updateDataButton_Image;
            this.refreshSheetButton.Label = "Refresh sheet";
            this.refreshSheetButton.Name = "refreshSheetButton";
            this.refreshSheetButton.Visible = false;
            // 
            // btnRefreshSelected
            // 
            this.btnRefreshSelected.Image = global::Excel2JIRA.Properties.Resources.updateDataButton_Image;
            this.btnRefreshSelected.Label = "Refresh selected";
            this.btnRefreshSelected.Name = "btnRefreshSelected";
            this.btnRefreshSelected.Visible = false;
            // 
            // newIssueGroup
            // 
            this.newIssueGroup.Items.Add(this.box4);
            this.newIssueGroup.Items.Add(this.createNewIssueButton);
            this.newIssueGroup.Label = "New issue";
            this.newIssueGroup.Name = "newIssueGroup";
            this.newIssueGroup.Visible = false;
            // 
            // box4
            // 
            this.box4.Items.Add(this.label3);
            this.box4.Items.Add(this.cbProject);
            this.box4.Name = "box4";
            // 
            // label3
            // 
            this.label3.Label = "Project:";
            this.label3.Name = "label3";
            // 
            // cbProject
            // 
            this.cbProject.Label = "";
            this.cbProject.Name = "cbProject";
            // 
            // createNewIssueButton
            // 
            this.createNewIssueButton.Image = global::Excel2JIRA.Properties.Resources.newIssueButton_Image;
            this.createNewIssueButton.Label = "New issue";
            this.createNewIssueButton.Name = "createNewIssueButton";
            // 
            // filterGroup
            // 
            this.filterGroup.Items.Add(this.cbFilters);
            this.filterGroup.Items.Add(this.buttonGroup2);
            this.filterGroup.Items.Add(this.cbAppendIssues);
            this.filterGroup.Label = "Filters";
            this.filterGroup.Name = "filterGroup";
            this.filterGroup.Visible = false;
            // 
            // cbFilters
            // 
            this.cbFilters.Label = "Filter:";
            this.cbFilters.Name = "cbFilters";
            // 
            // buttonGroup2
            // 
            this.buttonGroup2.Items.Add(this.btnGetFilterResults);
            this.buttonGroup2.Items.Add(this.btnRefreshFilters);
            this.buttonGroup2.Name = "buttonGroup2";
            // 
            // btnGetFilterResults
            // 
            this.btnGetFilterResults.Image = global::Excel2JIRA.Properties.Resources.jiraIssuesButton_Image;
            this.btnGetFilterResults.Label = "Get issues";
            this.btnGetFilterResults.Name = "btnGetFilterResults";
            // 
            // btnRefreshFilters
            // 
            this.btnRefreshFilters.Label = "Reload filters";
            this.btnRefreshFilters.Name = "btnRefreshFilters";
            // 
            // cbAppendIssues
            // 
            this.cbAppendIssues.Label = "Append issues";
            this.cbAppendIssues.Name = "cbAppendIssues";
            // 
            // grFilter
            // 
            this.grFilter.Items.Add(this.box1);
            this.grFilter.Items.Add(this.box2);
            this.grFilter.Items.Add(this.box3);
            this.grFilter.Label = "Search and sort";
            this.grFilter.Name = "grFilter";
            this.grFilter.Visible = false;
            // 
            // box1
            // 
            this.box1.Items.Add(this.label1);
            this.box1.Items.Add(this.tbSearch);
            this.box1.Items.Add(this.btnSearch);
            this.box1.Name = "box1";
            // 
            // label1
            // 
            this.label1.Label = "Search:";
            this.label1.Name = "label1";
            // 
            // tbSearch
            // 
            this.tbSearch.Label = "";
            this.tbSearch.Name = "tbSearch";
            // 
            // btnSearch
            // 
            this.btnSearch.Enabled = false;
            this.btnSearch.Label = "Filter";
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.OfficeImageId = "Filters";
            // 
            // box2
            // 
            this.box2.Items.Add(this.label2);
            this.box2.Items.Add(this.btnAsc);
            this.box2.Items.Add(this.btnDesc);
            this.box2.Name = "box2";
            // 
            // label2
            // 
            this.label2.Label = "Sort:";
            this.label2.Name = "label2";
            // 
            // btnAsc
            // 
            this.btnAsc.Label = "Ascending";
            this.btnAsc.Name = "btnAsc";
            // 
            // btnDesc
            // 
            this.btnDesc.Label = "Descending";
            this.btnDesc.Name = "btnDesc";
            // 
            // box3
            // 
            this.box3.Items.Add(this.btnShiftLeft);
            this.box3.Items.Add(this.btnShiftRight);
            this.box3.Name = "box3";
            // 
            // btnShiftLeft
            // 
            this.btnShiftLeft.Label = "Move column left";
            this.btnShiftLeft.Name = "btnShiftLeft";
            // 
            // btnShiftRight
            // 
            this.btnShiftRight.Label = "Move column right";
            this.btnShiftRight.Name = "btnShiftRight";
            // 
            // optionsGroup
            // 
            this.optionsGroup.Items.Add(this.cbSubtasks);
            this.optionsGroup.Items.Add(this.cbBlockWorkLog);
            this.optionsGroup.Items.Add(this.boxColumns);
            this.optionsGroup.Label = "Options";
            this.optionsGroup.Name = "optionsGroup";
            // 
            // cbSubtasks
            // 
            this.cbSubtasks.Label = "Show sub-tasks";
            this.cbSubtasks.Name = "cbSubtasks";
            this.cbSubtasks.Visible = false;
            // 
            // cbBlockWorkLog
            // 
            this.cbBlockWorkLog.Label = "Block work log";
            this.cbBlockWorkLog.Name = "cbBlockWorkLog";
            this.cbBlockWorkLog.Visible = false;
            // 
            // boxColumns
            // 
            this.boxColumns.Items.Add(this.btnAddColumn);
            this.boxColumns.Items.Add(this.btnRemoveColumn);
            this.boxColumns.Name = "boxColumns";
            this.boxColumns.Visible = false;
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.Label = "Add columns";
            this.btnAddColumn.Name = "btnAddColumn";
            // 
            // btnRemoveColumn
            // 
            this.btnRemoveColumn.Label = "Remove columns";
            this.btnRemoveColumn.Name = "btnRemoveColumn";
            // 
            // grLegend
            // 
            this.grLegend.Items.Add(this.buttonGroup1);
            this.grLegend.Items.Add(this.button1);
            this.grLegend.Items.Add(this.button2);
            this.grLegend.Items.Add(this.button3);
            this.grLegend.Label = "New issue";
            this.grLegend.Name = "grLegend";
            this.grLegend.Visible = false;
            // 
            // buttonGroup1
            // 
            this.buttonGroup1.Items.Add(this.btnCreateNew);
            this.buttonGroup1.Items.Add(this.btnCancelCreating);
            this.buttonGroup1.Name = "buttonGroup1";
            // 
            // btnCreateNew
            // 
            this.btnCreateNew.Label = "Create";
            this.btnCreateNew.Name = "btnCreateNew";
            this.btnCreateNew.Visible = false;
            // 
            // btnCancelCreating
            // 
            this.btnCancelCreating.Label = "Cancel";
            this.btnCancelCreating.Name = "btnCancelCreating";
            this.btnCancelCreating.Visible = false;
            // 
            // button1
            // 
            this.button1.Image = global::Excel2JIRA.Properties.Resources.available;
            this.button1.Label = "Field available";
            this.button1.Name = "button1";
            // 
            // button2
            // 
            this.button2.Image = global::Excel2JIRA.Properties.Resources.not_avaialable;
            this.button2.Label = "Field not available";
            this.button2.Name = "button2";
            // 
            // button3
            // 
            this.button3.Image = global::Excel2JIRA.Properties.Resources.required;
            this.button3.Label = "Field required";
            this.button3.Name = "button3";
            // 
            // aboutGroup
            // 
            this.aboutGroup.Items.Add(this.licenseButton);
            this.aboutGroup.Label = "About";
            this.aboutGroup.Name = "aboutGroup";
            this.aboutGroup.Visible = false;
            // 
            // licenseButton
            // 
            this.licenseButton.Image = global::Excel2JIRA.Properties.Resources.licenseInformation_Image;
            this.licenseButton.Label = "License info";
            this.licenseButton.Name = "licenseButton";
            // 
            // JIRARibbon
            // 
            this.Name = "JIRARibbon";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.JIRATab);
        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab JIRATab;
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
