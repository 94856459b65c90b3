using ExcelConnector.Constants;
using ExcelConnector.Utils;
using Ninject;
using System.Collections.Generic;

namespace ExcelConnector
{
    partial class JIRARibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The services come from the container. Creating a new issue and cancelling a new sheet
        /// take the ribbon as a third argument.
        /// </summary>
        public JIRARibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
            globalVariables = Ninjector.ninject.Get<GlobalVariables>();
            this.createNewIssueButton.Click += (s, e) => CreateNewIssueButtonClick(s, e, this);
            this.btnCancelCreating.Click += (s, e) => CancelCreateButtonClick(s, e, this);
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
            this.startOffline = this.Factory.CreateRibbonButton();
            this.refreshSheetButton = this.Factory.CreateRibbonButton();
            this.btnRefreshSelected = this.Factory.CreateRibbonButton();
            this.sendToJiraButton = this.Factory.CreateRibbonButton();
            this.deleteMultipleIssuesFromJiraButton = this.Factory.CreateRibbonButton();
            this.filterGroup = this.Factory.CreateRibbonGroup();
            this.cbFilters = this.Factory.CreateRibbonComboBox();
            this.btnGetFilterResults = this.Factory.CreateRibbonButton();
            this.cbAppendIssues = this.Factory.CreateRibbonCheckBox();
            this.newIssueGroup = this.Factory.CreateRibbonGroup();
            this.cbProject = this.Factory.CreateRibbonComboBox();
            this.createNewIssueButton = this.Factory.CreateRibbonButton();
            this.btnCancelCreating = this.Factory.CreateRibbonButton();
            this.grFilter = this.Factory.CreateRibbonGroup();
            this.tbSearch = this.Factory.CreateRibbonEditBox();
            this.btnSearch = this.Factory.CreateRibbonToggleButton();
            this.sortLabel = this.Factory.CreateRibbonLabel();
            this.btnAsc = this.Factory.CreateRibbonButton();
            this.btnDesc = this.Factory.CreateRibbonButton();
            this.preserveGrouping = this.Factory.CreateRibbonCheckBox();
            this.optionsGroup = this.Factory.CreateRibbonGroup();
            this.btnManageColumns = this.Factory.CreateRibbonButton();
            this.reorderLabel = this.Factory.CreateRibbonLabel();
            this.btnShiftLeft = this.Factory.CreateRibbonButton();
            this.btnShiftRight = this.Factory.CreateRibbonButton();
            this.multipleWorkLogGroup = this.Factory.CreateRibbonGroup();
            this.addMultipleWorkLogButton = this.Factory.CreateRibbonButton();
            this.legendGroup = this.Factory.CreateRibbonGroup();
            this.colorLegendButton = this.Factory.CreateRibbonButton();
            this.logOutGroup = this.Factory.CreateRibbonGroup();
            this.logOutBtn = this.Factory.CreateRibbonButton();
            this.aboutGroup = this.Factory.CreateRibbonGroup();
            this.LicenseBtn = this.Factory.CreateRibbonButton();
            this.settingsBtn = this.Factory.CreateRibbonButton();
            this.EC365Btn = this.Factory.CreateRibbonButton();
            this.EOLbtn = this.Factory.CreateRibbonButton();
            this.issueTab = this.Factory.CreateRibbonTab();
            this.selectedIssueTransitions = this.Factory.CreateRibbonGroup();
            this.CurrentStateLabel = this.Factory.CreateRibbonLabel();
            this.selectStateDropdown = this.Factory.CreateRibbonDropDown();
            this.userManagementGroup = this.Factory.CreateRibbonGroup();
            this.assigneSelect = this.Factory.CreateRibbonComboBox();
            this.reporterSelect = this.Factory.CreateRibbonComboBox();
            this.IssueTypeGroup = this.Factory.CreateRibbonGroup();
            this.issueTypeSelect = this.Factory.CreateRibbonDropDown();
            this.issueParentProvide = this.Factory.CreateRibbonEditBox();
            this.issueActionsGroup = this.Factory.CreateRibbonGroup();
            this.sendSingleIssueToJIRA = this.Factory.CreateRibbonButton();
            this.refreshSingleIssueButton = this.Factory.CreateRibbonButton();
            this.newWorkLogGroup = this.Factory.CreateRibbonGroup();
            this.addWorkLogButton = this.Factory.CreateRibbonButton();
            this.viewWorkLogButton = this.Factory.CreateRibbonButton();
            this.dateGroup = this.Factory.CreateRibbonGroup();
            this.dateBtn = this.Factory.CreateRibbonButton();
            this.commentGroup = this.Factory.CreateRibbonGroup();
            this.viewCommentBtn = this.Factory.CreateRibbonButton();
            // 
            // JIRATab
            // 
            this.JIRATab.Groups.Add(this.JIRAGroup);
            this.JIRATab.Groups.Add(this.filterGroup);
            this.JIRATab.Groups.Add(this.newIssueGroup);
            this.JIRATab.Groups.Add(this.grFilter);
            this.JIRATab.Groups.Add(this.optionsGroup);
            this.JIRATab.Groups.Add(this.multipleWorkLogGroup);
            this.JIRATab.Groups.Add(this.legendGroup);
            this.JIRATab.Groups.Add(this.logOutGroup);
            this.JIRATab.Groups.Add(this.aboutGroup);
            this.JIRATab.Label = Translations.translate.RibbonECForJira;
            this.JIRATab.Name = "JIRATab";
            // 
            // JIRAGroup
            // 
            this.JIRAGroup.Items.Add(this.loginButton);
            this.JIRAGroup.Items.Add(this.startOffline);
            this.JIRAGroup.Items.Add(this.refreshSheetButton);
            this.JIRAGroup.Items.Add(this.btnRefreshSelected);
            this.JIRAGroup.Items.Add(this.sendToJiraButton);
            this.JIRAGroup.Items.Add(this.deleteMultipleIssuesFromJiraButton);
            this.JIRAGroup.Label = Translations.translate.RibbonECForJira;
            this.JIRAGroup.Name = "JIRAGroup";
            // 
            // loginButton
            // 
            this.loginButton.Label = Translations.translate.RibbonLoginButton;
            this.loginButton.Name = "loginButton";
            this.loginButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.LoginButton_Click);
            // 
            // startOffline
            // 
            this.startOffline.Label = Translations.translate.RibbonStartOffline;
            this.startOffline.Name = "startOffline";
            this.startOffline.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.StartOffline_Click);
            // 
            // refreshSheetButton
            // 
            this.refreshSheetButton.Label = Translations.translate.RibbonRefreshSheetButton;
            this.refreshSheetButton.Name = "refreshSheetButton";
            this.refreshSheetButton.Visible = false;
            this.refreshSheetButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.RefreshSheetButton_Click);
            // 
            // btnRefreshSelected
            // 
            this.btnRefreshSelected.Label = Translations.translate.RibbonRefreshSelectedIssue;
            this.btnRefreshSelected.Name = "btnRefreshSelected";
            this.btnRefreshSelected.Visible = false;
            this.btnRefreshSelected.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BtnRefreshSelected_Click);
            // 
            // sendToJiraButton
            // 
            this.sendToJiraButton.Label = Translations.translate.RibbonSendIssuesToJira;
            this.sendToJiraButton.Name = "sendToJiraButton";
            this.sendToJiraButton.Visible = false;
            this.sendToJiraButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SendToJiraButton_Click);
            // 
            // deleteMultipleIssuesFromJiraButton
            // 
            this.deleteMultipleIssuesFromJiraButton.Label = Translations.translate.RibbonDeleteMultipleIssuesFromJira;
            this.deleteMultipleIssuesFromJiraButton.Name = "deleteMultipleIssuesFromJiraButton";
            this.deleteMultipleIssuesFromJiraButton.Visible = false;
            this.deleteMultipleIssuesFromJiraButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DeleteMultipleIssuesFromJiraButton_Click);
            // 
            // filterGroup
            // 
            this.filterGroup.Items.Add(this.cbFilters);
            this.filterGroup.Items.Add(this.btnGetFilterResults);
            this.filterGroup.Items.Add(this.cbAppendIssues);
            this.filterGroup.Label = Translations.translate.RibbonFetchIssues;
            this.filterGroup.Name = "filterGroup";
            this.filterGroup.Visible = false;
            // 
            // cbFilters
            // 
            this.cbFilters.Label = Translations.translate.RibbonFilters;
            this.cbFilters.Name = "cbFilters";
            this.cbFilters.ItemsLoading += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.CbFilters_ItemsLoading);
            this.cbFilters.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.CbFilters_TextChanged);
            // 
            // btnGetFilterResults
            // 
            this.btnGetFilterResults.Label = Translations.translate.RibbonGetIssues;
            this.btnGetFilterResults.Name = "btnGetFilterResults";
            this.btnGetFilterResults.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BtnGetFilterResults_Click);
            // 
            // cbAppendIssues
            // 
            this.cbAppendIssues.Label = Translations.translate.RibbonAppend;
            this.cbAppendIssues.Name = "cbAppendIssues";
            // 
            // newIssueGroup
            // 
            this.newIssueGroup.Items.Add(this.cbProject);
            this.newIssueGroup.Items.Add(this.createNewIssueButton);
            this.newIssueGroup.Items.Add(this.btnCancelCreating);
            this.newIssueGroup.Label = Translations.translate.RibbonCreateNewIssue;
            this.newIssueGroup.Name = "newIssueGroup";
            this.newIssueGroup.Visible = false;
            // 
            // cbProject
            // 
            this.cbProject.Label = Translations.translate.RibbonSelectProject;
            this.cbProject.Name = "cbProject";
            this.cbProject.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.CbProject_TextChanged);
            // 
            // createNewIssueButton
            // 
            this.createNewIssueButton.Label = Translations.translate.RibbonCreate;
            this.createNewIssueButton.Name = "createNewIssueButton";
            this.createNewIssueButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.CreateNewIssueButton_Click);
            // 
            // btnCancelCreating
            // 
            this.btnCancelCreating.Label = Translations.translate.RibbonCancel;
            this.btnCancelCreating.Name = "btnCancelCreating";
            // 
            // grFilter
            // 
            this.grFilter.Items.Add(this.tbSearch);
            this.grFilter.Items.Add(this.btnSearch);
            this.grFilter.Items.Add(this.sortLabel);
            this.grFilter.Items.Add(this.btnAsc);
            this.grFilter.Items.Add(this.btnDesc);
            this.grFilter.Items.Add(this.preserveGrouping);
            this.grFilter.Label = Translations.translate.RibbonSearchAndSort;
            this.grFilter.Name = "grFilter";
            this.grFilter.Visible = false;
            // 
            // tbSearch
            // 
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TbSearch_TextChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Enabled = false;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.OfficeImageId = "FilterClear";
            this.btnSearch.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BtnSearch_Click);
            // 
            // sortLabel
            // 
            this.sortLabel.Label = Translations.translate.RibbonSort;
            this.sortLabel.Name = "sortLabel";
            // 
            // btnAsc
            // 
            this.btnAsc.Name = "btnAsc";
            this.btnAsc.OfficeImageId = "SortUp";
            this.btnAsc.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BtnAsc_Click);
            // 
            // btnDesc
            // 
            this.btnDesc.Name = "btnDesc";
            this.btnDesc.OfficeImageId = "SortDown";
            this.btnDesc.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BtnDesc_Click);
            // 
            // preserveGrouping
            // 
            this.preserveGrouping.Label = Translations.translate.RibbonPreserveGroupingWhileSorting;
            this.preserveGrouping.Name = "preserveGrouping";
            // 
            // optionsGroup
            // 
            this.optionsGroup.Items.Add(this.btnManageColumns);
            this.optionsGroup.Items.Add(this.reorderLabel);
            this.optionsGroup.Items.Add(this.btnShiftLeft);
            this.optionsGroup.Items.Add(this.btnShiftRight);
            this.optionsGroup.Label = Translations.translate.RibbonColumns;
            this.optionsGroup.Name = "optionsGroup";
            this.optionsGroup.Visible = false;
            // 
            // btnManageColumns
            // 
            this.btnManageColumns.Label = Translations.translate.RibbonManageVisibleColumns;
            this.btnManageColumns.Name = "btnManageColumns";
            this.btnManageColumns.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BtnManageColumns_Click);
            // 
            // reorderLabel
            // 
            this.reorderLabel.Label = Translations.translate.RibbonReorderSelected;
            this.reorderLabel.Name = "reorderLabel";
            // 
            // btnShiftLeft
            // 
            this.btnShiftLeft.Label = Translations.translate.RibbonShiftLeft;
            this.btnShiftLeft.Name = "btnShiftLeft";
            this.btnShiftLeft.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BtnShiftLeft_Click);
            // 
            // btnShiftRight
            // 
            this.btnShiftRight.Label = Translations.translate.RibbonShiftRight;
            this.btnShiftRight.Name = "btnShiftRight";
            this.btnShiftRight.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BtnShiftRight_Click);
            // 
            // multipleWorkLogGroup
            // 
            this.multipleWorkLogGroup.Items.Add(this.addMultipleWorkLogButton);
            this.multipleWorkLogGroup.Label = Translations.translate.RibbonWorkLog;
            this.multipleWorkLogGroup.Name = "multipleWorkLogGroup";
            this.multipleWorkLogGroup.Visible = false;
            // 
            // addMultipleWorkLogButton
            // 
            this.addMultipleWorkLogButton.Label = Translations.translate.RibbonAdd;
            this.addMultipleWorkLogButton.Name = "addMultipleWorkLogButton";
            this.addMultipleWorkLogButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddMultipleWorkLogButton_Click);
            // 
            // legendGroup
            // 
            this.legendGroup.Items.Add(this.colorLegendButton);
            this.legendGroup.Label = Translations.translate.RibbonColorLegend;
            this.legendGroup.Name = "legendGroup";
            this.legendGroup.Visible = false;
            // 
            // colorLegendButton
            // 
            this.colorLegendButton.Label = Translations.translate.RibbonColorLegend;
            this.colorLegendButton.Name = "colorLegendButton";
            this.colorLegendButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ColorLegend_Click);
            // 
            // logOutGroup
            // 
            this.logOutGroup.Items.Add(this.logOutBtn);
            this.logOutGroup.Label = Translations.translate.RibbonLogout;
            this.logOutGroup.Name = "logOutGroup";
            this.logOutGroup.Visible = false;
            // 
            // logOutBtn
            // 
            this.logOutBtn.Label = Translations.translate.RibbonLogout;
            this.logOutBtn.Name = "logOutBtn";
            this.logOutBtn.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.LogOutBtn_Click);
            // 
            // aboutGroup
            // 
            this.aboutGroup.Items.Add(this.LicenseBtn);
            this.aboutGroup.Items.Add(this.settingsBtn);
            this.aboutGroup.Items.Add(this.EC365Btn);
            this.aboutGroup.Items.Add(this.EOLbtn);
            this.aboutGroup.Label = Translations.translate.RibbonAbout;
            this.aboutGroup.Name = "aboutGroup";
            // 
            // LicenseBtn
            // 
            this.LicenseBtn.Label = Translations.translate.RibbonLicense;
            this.LicenseBtn.Name = "LicenseBtn";
            this.LicenseBtn.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.LicenseBtn_Click);
            // 
            // settingsBtn
            // 
            this.settingsBtn.Label = Translations.translate.RibbonSettings;
            this.settingsBtn.Name = "settingsBtn";
            this.settingsBtn.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SettingsBtn_Click);
            // 
            // EC365Btn
            // 
            this.EC365Btn.Label = Translations.translate.EC365NotificationLinkTitle;
            this.EC365Btn.Name = "EC365Btn";
            this.EC365Btn.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.EC365Btn_Click);
            // 
            // EOLbtn
            // 
            this.EOLbtn.Label = "EOL";
            this.EOLbtn.Name = "EOLbtn";
            this.EOLbtn.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.EOLbtn_Click);
            // 
            // issueTab
            // 
            this.issueTab.Groups.Add(this.selectedIssueTransitions);
            this.issueTab.Groups.Add(this.userManagementGroup);
            this.issueTab.Groups.Add(this.IssueTypeGroup);
            this.issueTab.Groups.Add(this.issueActionsGroup);
            this.issueTab.Groups.Add(this.newWorkLogGroup);
            this.issueTab.Groups.Add(this.dateGroup);
            this.issueTab.Groups.Add(this.commentGroup);
            this.issueTab.Label = Translations.translate.RibbonIssue;
            this.issueTab.Name = "issueTab";
            this.issueTab.Visible = false;
            // 
            // selectedIssueTransitions
            // 
            this.selectedIssueTransitions.Items.Add(this.CurrentStateLabel);
            this.selectedIssueTransitions.Items.Add(this.selectStateDropdown);
            this.selectedIssueTransitions.Label = Translations.translate.RibbonTransition;
            this.selectedIssueTransitions.Name = "selectedIssueTransitions";
            // 
            // CurrentStateLabel
            // 
            this.CurrentStateLabel.Label = Translations.translate.RibonCurrentState;
            this.CurrentStateLabel.Name = "CurrentStateLabel";
            // 
            // selectStateDropdown
            // 
            this.selectStateDropdown.Name = "selectStateDropdown";
            this.selectStateDropdown.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SelectStateDropdown_SelectionChanged);
            // 
            // userManagementGroup
            // 
            this.userManagementGroup.Items.Add(this.assigneSelect);
            this.userManagementGroup.Items.Add(this.reporterSelect);
            this.userManagementGroup.Label = Translations.translate.RibbonUserManagement;
            this.userManagementGroup.Name = "userManagementGroup";
            // 
            // assigneSelect
            // 
            this.assigneSelect.Label = Translations.translate.RibbonChangeAssignee;
            this.assigneSelect.Name = "assigneSelect";
            this.assigneSelect.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AssigneSelect_TextChanged);
            // 
            // reporterSelect
            // 
            this.reporterSelect.Label = Translations.translate.RibbonChangeReporter;
            this.reporterSelect.Name = "reporterSelect";
            this.reporterSelect.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ReporterSelect_TextChanged);
            // 
            // IssueTypeGroup
            // 
            this.IssueTypeGroup.Items.Add(this.issueTypeSelect);
            this.IssueTypeGroup.Items.Add(this.issueParentProvide);
            this.IssueTypeGroup.Label = Translations.translate.RibbonIssueType;
            this.IssueTypeGroup.Name = "IssueTypeGroup";
            this.IssueTypeGroup.Visible = false;
            // 
            // issueTypeSelect
            // 
            this.issueTypeSelect.Label = Translations.translate.RibbonSelectType;
            this.issueTypeSelect.Name = "issueTypeSelect";
            this.issueTypeSelect.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.IssueTypeSelect_SelectionChanged);
            // 
            // issueParentProvide
            // 
            this.issueParentProvide.Label = Translations.translate.RibbonProvideParent;
            this.issueParentProvide.Name = "issueParentProvide";
            this.issueParentProvide.Visible = false;
            this.issueParentProvide.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.IssueParentProvide_TextChanged);
            // 
            // issueActionsGroup
            // 
            this.issueActionsGroup.Items.Add(this.sendSingleIssueToJIRA);
            this.issueActionsGroup.Items.Add(this.refreshSingleIssueButton);
            this.issueActionsGroup.Label = Translations.translate.RibbonIssue;
            this.issueActionsGroup.Name = "issueActionsGroup";
            // 
            // sendSingleIssueToJIRA
            // 
            this.sendSingleIssueToJIRA.Label = Translations.translate.RibbonSendIssueToJira;
            this.sendSingleIssueToJIRA.Name = "sendSingleIssueToJIRA";
            this.sendSingleIssueToJIRA.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SendSingleIssueToJIRA_Click);
            // 
            // refreshSingleIssueButton
            // 
            this.refreshSingleIssueButton.Label = Translations.translate.RibbonRefreshIssue;
            this.refreshSingleIssueButton.Name = "refreshSingleIssueButton";
            this.refreshSingleIssueButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.RefreshSingleIssueButton_Click);
            // 
            // newWorkLogGroup
            // 
            this.newWorkLogGroup.Items.Add(this.addWorkLogButton);
            this.newWorkLogGroup.Items.Add(this.viewWorkLogButton);
            this.newWorkLogGroup.Label = Translations.translate.RibbonWorkLog;
            this.newWorkLogGroup.Name = "newWorkLogGroup";
            // 
            // addWorkLogButton
            // 
            this.addWorkLogButton.Label = Translations.translate.RibbonWorkLog;
            this.addWorkLogButton.Name = "addWorkLogButton";
            this.addWorkLogButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddWorkLogButton_Click);
            // 
            // viewWorkLogButton
            // 
            this.viewWorkLogButton.Label = Translations.translate.RibbonView;
            this.viewWorkLogButton.Name = "viewWorkLogButton";
            this.viewWorkLogButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ViewWorkLogButton_Click_1);
            // 
            // dateGroup
            // 
            this.dateGroup.Items.Add(this.dateBtn);
            this.dateGroup.Label = Translations.translate.RibbonDate;
            this.dateGroup.Name = "dateGroup";
            this.dateGroup.Visible = false;
            // 
            // dateBtn
            // 
            this.dateBtn.Label = Translations.translate.RibbonDate;
            this.dateBtn.Name = "dateBtn";
            this.dateBtn.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DateBtn_Click);
            // 
            // commentGroup
            // 
            this.commentGroup.Items.Add(this.viewCommentBtn);
            this.commentGroup.Label = Translations.translate.RibbonComment;
            this.commentGroup.Name = "commentGroup";
            // 
            // viewCommentBtn
            // 
            this.viewCommentBtn.Label = Translations.translate.RibbonManageComment;
            this.viewCommentBtn.Name = "viewCommentBtn";
            this.viewCommentBtn.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ViewCommentBtn_Click);
            // 
            // JIRARibbon
            // 
            this.Name = "JIRARibbon";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.JIRATab);
            this.Tabs.Add(this.issueTab);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.JIRARibbon_Load);
        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab JIRATab;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup JIRAGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton loginButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton startOffline;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton refreshSheetButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnRefreshSelected;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton sendToJiraButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton deleteMultipleIssuesFromJiraButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup filterGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cbFilters;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnGetFilterResults;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox cbAppendIssues;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup newIssueGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cbProject;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton createNewIssueButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCancelCreating;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grFilter;
        internal Microsoft.Office.Tools.Ribbon.RibbonEditBox tbSearch;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton btnSearch;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel sortLabel;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAsc;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnDesc;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox preserveGrouping;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup optionsGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnManageColumns;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel reorderLabel;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnShiftLeft;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnShiftRight;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup multipleWorkLogGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addMultipleWorkLogButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup legendGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton colorLegendButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup logOutGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton logOutBtn;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup aboutGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton LicenseBtn;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton settingsBtn;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton EC365Btn;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton EOLbtn;
        internal Microsoft.Office.Tools.Ribbon.RibbonTab issueTab;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup selectedIssueTransitions;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel CurrentStateLabel;
        internal Microsoft.Office.Tools.Ribbon.RibbonDropDown selectStateDropdown;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup userManagementGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox assigneSelect;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox reporterSelect;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup IssueTypeGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonDropDown issueTypeSelect;
        internal Microsoft.Office.Tools.Ribbon.RibbonEditBox issueParentProvide;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup issueActionsGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton sendSingleIssueToJIRA;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton refreshSingleIssueButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup newWorkLogGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton addWorkLogButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton viewWorkLogButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup dateGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton dateBtn;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup commentGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton viewCommentBtn;
        internal GlobalVariables globalVariables;
        internal List<Models.Filter> filters;
        internal List<string> assignableUsersForIssue;
        internal List<string> reportersForIssue;
        internal string assigneeFilter;
        internal string reportersFilter;
    }

    partial class ThisRibbonCollection
    {
        internal JIRARibbon ExcelConnectorRibbon
        {
            get { return this.GetRibbon<JIRARibbon>(); }
        }
    }
}
