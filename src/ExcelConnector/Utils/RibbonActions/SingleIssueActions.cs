/*
 * Drives the ribbon's single-issue tab. InitializeIssueTab takes an issue key, where "%" marks a
 * new, unsent issue, and a project name. It stores both in issueTab.Tag as a PassDataInRibbon and
 * then builds the transition, assignee, reporter, issue-type and action controls. The later
 * handlers read that Tag back, so InitializeIssueTab must have run before them. The assignee and
 * reporter combo boxes page through a substring-filtered list of labels. Sentinel items carry Tag
 * 999999 and real items carry their index in the filtered list. Choices are written into sheet
 * cells through the ribbon helpers. Sending, state changes and deletion go through the API facade
 * and then refresh or remove the sheet rows.
 */
using ExcelConnector.Api;
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using ExcelConnector.Extensions;
using ExcelConnector.Forms;
using ExcelConnector.Models;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.Metas;
using ExcelConnector.Properties;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using log4net;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Ninject;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ExcelConnector.Utils.RibbonActions
{
    /// <summary>
    /// Keeps no issue state in its own fields. The current issue lives in the ribbon's
    /// issueTab.Tag, and the assignee and reporter lists and filters live on the ribbon object, so
    /// every call works against that shared ribbon.
    /// </summary>
    public class SingleIssueActions
    {
        /// <summary>
        /// One logger for the class, named after the declaring type that reflection finds at type
        /// initialization.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IApiFacade apiFacade;
        private readonly IMetaService metaService;
        private readonly IIssueUtilsService issueUtilsService;
        private readonly IUserService userService;
        private readonly ISheetService sheetService;
        private readonly IWorkbookService workbookService;
        private readonly IEventsService eventsService;
        private readonly IActiveSheetService activeSheetService;
        private readonly ILocationService locationService;
        private readonly IUserPermissionService userPermissionService;
        private readonly IUserFieldMetaData userFieldMetaData;

        /// <summary>
        /// Resolved through Globals on every access, so each method reads and changes the same
        /// ExcelConnectorRibbon instance.
        /// </summary>
        private JIRARibbon JiraRibbon => Globals.Ribbons.ExcelConnectorRibbon;

        /// <summary>
        /// Built by Ninject, which supplies each service. The constructor only stores them and does
        /// no work.
        /// </summary>
        [Inject]
        public SingleIssueActions(IApiFacade apiFacade, IMetaService metaService, IIssueUtilsService issueUtilsService,
            IUserService userService, ISheetService sheetService, IWorkbookService workbookService, IEventsService eventsService,
            IActiveSheetService activeSheetService, ILocationService locationService, IUserPermissionService userPermissionService,
            IUserFieldMetaData userFieldMetaData)
        {
            this.apiFacade = apiFacade;
            this.metaService = metaService;
            this.issueUtilsService = issueUtilsService;
            this.userService = userService;
            this.sheetService = sheetService;
            this.workbookService = workbookService;
            this.eventsService = eventsService;
            this.activeSheetService = activeSheetService;
            this.locationService = locationService;
            this.userPermissionService = userPermissionService;
            this.userFieldMetaData = userFieldMetaData;
        }

        /// <summary>
        /// Rebuilds the tab for the given issue. When the tab already holds the same real key, it
        /// returns early and nothing is refreshed. For example, Tag "ABC-1" and key "ABC-1" return
        /// at once, while "%" on either side always causes a full rebuild.
        /// </summary>
        public void InitializeIssueTab(string issueKey, string projectName)
        {
            // When logged off, the tab is hidden and nothing else is touched, including the Tag.
            if (!JiraRibbon.LoggedOn)
            {
                JiraRibbon.issueTab.Visible = false;
                return;
            }
            if (JiraRibbon.issueTab.Tag != null &&
                issueKey != "%" && ((PassDataInRibbon) JiraRibbon.issueTab.Tag).IssueKey != "%")
            {
                // Equals is an ordinal, case-sensitive comparison, so "abc-1" and "ABC-1" count as
                // different issues.
                if (issueKey.Equals(((PassDataInRibbon)JiraRibbon.issueTab.Tag).IssueKey))
                {
                    return;
                }
            }
            if (issueKey.Equals("%"))
            {
                JiraRibbon.issueTab.Label = translate.SingleIssueActionsNewIssue;
            }
            else
            {
                JiraRibbon.issueTab.Label = translate.SingleIssueActionsIssue + issueKey;
            }

            // The Tag must be assigned before the sub-initializers run, because
            // InitializeUserManagementTab and InitializeIssueTypeTab read the project and key back
            // from it.
            PassDataInRibbon passData = new PassDataInRibbon { ProjectName = projectName, IssueKey = issueKey };
            JiraRibbon.issueTab.Tag = passData;
            // The tab is only switched to when it was hidden before. Moving between issues while
            // the tab is already shown leaves the active ribbon tab alone.
            if (!JiraRibbon.issueTab.Visible)
            {
                this.ChangeIssueTabVisibility(true);
                if (Settings.Default.AutoSelectSingleIssueRibbon)
                {
                    JiraRibbon.RibbonUI.ActivateTab("issueTab");
                }
            }
            // "%" takes the new-issue path, which has no transitions, comments, refresh or worklog
            // controls.
            if (issueKey.Equals("%"))
            {
                this.InitializeIssueTabForNewIssue(issueKey, projectName);
            }
            else
            {
                this.InitializeIssueTabForExistingIssue(issueKey, projectName);
            }
        }

        private void ChangeIssueTabVisibility(bool state)
        {
            JiraRibbon.issueTab.Visible = state;
        }

        /// <summary>
        /// Switches to the main JIRATab before hiding, so the ribbon isn't left on a hidden tab.
        /// Clearing the Tag makes the next InitializeIssueTab do a full rebuild even for the same
        /// key.
        /// </summary>
        public void HideIssueTab()
        {
            if (JiraRibbon.issueTab.Visible)
            {
                JiraRibbon.RibbonUI.ActivateTab("JIRATab");
            }
            this.ChangeIssueTabVisibility(false);
            if (JiraRibbon.issueTab.Tag != null)
            {
                JiraRibbon.issueTab.Tag = null;
            }
        }

        /// <summary>
        /// Order for an existing issue: transitions, then user pickers, then issue type, then the
        /// refresh and worklog actions, with the comments group shown.
        /// </summary>
        private void InitializeIssueTabForExistingIssue(string issueKey, string projectName)
        {
            this.InitializeTransitionTab(issueKey);
            this.InitializeUserManagementTab(issueKey, projectName);
            this.InitializeIssueTypeTab(issueKey);
            this.InitializeActionsTab(true);

            JiraRibbon.commentGroup.Visible = true;
        }

        /// <summary>
        /// Shows the date group only when the active cell's column holds a date field. The field
        /// name is read from row 3 of that column and looked up in the meta fields. For example, if
        /// Cells[3, 5] holds a field whose schema type is "date" or "datetime", selecting any cell
        /// in column 5 shows the group.
        /// </summary>
        public void RefreshIssueTab()
        {
            Range worksheetActiveCell = Globals.ThisAddIn.Application.ActiveCell;
            string fieldName = Globals.ThisAddIn.Application.Cells[3, worksheetActiveCell.Column].Value;
            Dictionary<string, MetaField> metaFields = metaService.GetAllFields();

            // A null header, a name unknown to the meta fields, or any other schema type hides the
            // group.
            if (fieldName != null && metaFields.ContainsKey(fieldName) && (metaFields[fieldName].Schema.Type.Equals("date") || metaFields[fieldName].Schema.Type.Equals("datetime")))
            {
                this.JiraRibbon.dateGroup.Visible = true;
            }
            else
            {
                this.JiraRibbon.dateGroup.Visible = false;
            }
        }

        /// <summary>
        /// New issues have no server-side transitions or comments yet, so those groups and the
        /// issue-only actions are hidden.
        /// </summary>
        private void InitializeIssueTabForNewIssue(string issueKey, string projectName)
        {
            JiraRibbon.selectedIssueTransitions.Visible = false;
            this.InitializeUserManagementTab(issueKey, projectName);
            this.InitializeIssueTypeTab(issueKey);
            this.InitializeActionsTab(false);

            JiraRibbon.commentGroup.Visible = false;
        }

        /// <summary>
        /// One flag drives both the single-issue refresh button and the new-worklog group.
        /// </summary>
        private void InitializeActionsTab(bool show)
        {
            JiraRibbon.refreshSingleIssueButton.Visible = show;
            JiraRibbon.newWorkLogGroup.Visible = show;
        }

        /// <summary>
        /// Fills the state dropdown with the transitions available for the issue. The first item is
        /// a blank entry and is left selected, so no transition is picked on load.
        /// </summary>
        private void InitializeTransitionTab(string issueKey)
        {
            JiraRibbon.selectedIssueTransitions.Visible = true;

            List<Transition> transitions = this.metaService.GetTransitionsForIssue(issueKey);
            var issueState = JiraRibbon.GetValueFromCell(issueKey, "status");
            RibbonDropDownItem item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
            JiraRibbon.selectStateDropdown.Items.Clear();
            item.Label = "";
            JiraRibbon.selectStateDropdown.Items.Add(item);
            JiraRibbon.selectStateDropdown.SelectedItem = item;
            // The current-state label comes from the issue's status cell in the sheet.
            JiraRibbon.CurrentStateLabel.Label = translate.SingleIssueActionsCurrentState + issueState;
            foreach (var transition in transitions)
            {
                item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                item.Label = transition.Name;
                // Each transition item keeps its Transition in Tag.
                // SelectStateDropdown_SelectionChanged matches by label, though, not by this Tag.
                item.Tag = transition;
                JiraRibbon.selectStateDropdown.Items.Add(item);
            }
        }

        /// <summary>
        /// Fills the issue-type selector with the project's types from the meta file and selects
        /// the one whose name equals the issuetype cell. When no types come back (null), the
        /// selector is hidden and the parent box is left unchanged.
        /// </summary>
        private void InitializeIssueTypeTab(string issueKey)
        {
            PassDataInRibbon data = (PassDataInRibbon)JiraRibbon.issueTab.Tag;
            var issueTypes = metaService.GetIssueTypesForProjectFromMetaFile(metaService.GetProjectKeyByName(data.ProjectName));

            JiraRibbon.issueTypeSelect.Items.Clear();
            var issueType = JiraRibbon.GetValueFromCell(data.IssueKey, "issuetype");
            if (issueTypes == null)
            {
                JiraRibbon.issueTypeSelect.Visible = false;
            }
            else
            {
                JiraRibbon.issueTypeSelect.Visible = true;
                foreach (IssueType it in issueTypes)
                {
                    RibbonDropDownItem item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                    item.Label = it.Name;

                    JiraRibbon.issueTypeSelect.Items.Add(item);
                    // The comparison is exact and case-sensitive. When several types share the
                    // name, the last one becomes the selected item.
                    if (it.Name == issueType)
                    {
                        JiraRibbon.issueTypeSelect.SelectedItem = item;
                    }
                }
                // The parent key box is shown only for the literal type name "Sub-task". It is
                // filled from the issue's parent column.
                JiraRibbon.issueParentProvide.Visible = JiraRibbon.issueTypeSelect.SelectedItem.Label.Equals("Sub-task");
                JiraRibbon.issueParentProvide.Text = issueUtilsService.GetColumValueFromIssue(data.IssueKey, "parent");
            }
        }

        /// <summary>
        /// Shows the assignee and reporter pickers based on the user's permissions in the project.
        /// An unknown project name falls back to an empty project key for the permission checks.
        /// </summary>
        private void InitializeUserManagementTab(string issueKey, string projectName)
        {
            PassDataInRibbon data = (PassDataInRibbon)JiraRibbon.issueTab.Tag;
            string projectKey = metaService.GetProjectKeyByName(projectName) ?? "";

            if (userPermissionService.HavePermission("ASSIGN_ISSUES", projectKey))
            {
                this.ToggleAssigneeSelectVisibility(true);
                // The assignee list is built only when the picker is shown. Without ASSIGN_ISSUES
                // the old items stay but are hidden.
                this.RefreshAssignees(data);
            }
            else
            {
                this.ToggleAssigneeSelectVisibility(false);
            }

            if (userPermissionService.HavePermission("MODIFY_REPORTER", projectKey))
            {
                this.ToggleReporterSelectVisibility(true);
                this.RefreshReporters(issueKey, data);
            }
            else
            {
                this.ToggleReporterSelectVisibility(false);
            }
        }

        private void ToggleAssigneeSelectVisibility(bool visible)
        {
            JiraRibbon.assigneSelect.Visible = visible;
        }

        private void ToggleReporterSelectVisibility(bool visible)
        {
            JiraRibbon.reporterSelect.Visible = visible;
        }

        /// <summary>
        /// Builds the reporter labels from userService.Reporters and skips users with an empty
        /// display name. On cloud the label comes from userFieldMetaData. Otherwise it is
        /// "DisplayName [name]", so GetKeyFromBrackets can later recover the name.
        /// </summary>
        private void RefreshReporters(string issueKey, PassDataInRibbon data)
        {
            List<string> reporters = new List<string>();
            foreach (UserField u in userService.Reporters)
            {
                if (!u.DisplayName.Equals(""))
                {
                    var entry = ServerInfo.isCloudPlatform() ? userFieldMetaData.GetDisplayNameByUserField(u) : $"{u.DisplayName} [{u.Name}]";
                    reporters.Add(entry);
                }
            }

            // For a new issue this is the create meta of the chosen issue type. For an existing
            // issue it is the issue's edit meta.
            var editMeta = GetEditMetaForIssue(issueKey, data);

            // Stored on the ribbon before PopulateReporterSelect runs, because that method filters
            // this list.
            JiraRibbon.reportersForIssue = reporters;
            // When the field isn't editable for this issue, the picker is hidden and the error is
            // logged, while the label list stays stored.
            if (!editMeta.ContainsKey("reporter"))
            {
                log.Error("Cannot render reporters dropdown - edit meta does not contain 'reporter' entry");
                JiraRibbon.reporterSelect.Visible = false;
            }
            else
                this.PopulateReporterSelect(data, JiraRibbon.GetValueFromCell(data.IssueKey, "reporter"));
        }

        /// <summary>
        /// Returns the field meta that decides whether reporter is editable. For "%", it walks the
        /// create meta and takes the fields of the issue type whose name equals the issuetype cell,
        /// within the project named in the Tag. If several match, the last one wins. If nothing
        /// matches, an empty dictionary is returned.
        /// </summary>
        private Dictionary<string, MetaField> GetEditMetaForIssue(string issueKey, PassDataInRibbon data)
        {
            Dictionary<string, MetaField> editMeta = new Dictionary<string, MetaField>();
            if (issueKey.Equals("%"))
            {
                Meta createMeta = metaService.GetCreateMeta();
                try
                {
                    foreach (Project p in createMeta.Projects)
                    {
                        if (p.Name == data.ProjectName)
                        {
                            foreach (IssueType i in p.IssueTypes)
                            {
                                if (i.Name == JiraRibbon.GetValueFromCell(issueKey, "issuetype"))
                                {
                                    editMeta = i.Fields;
                                }
                            }
                        }
                    }
                }
                catch (KeyNotFoundException ex)
                {
                    log.Error("Unexpected error: " + ex.Message);
                    log.ErrorStackTrace(ex);
                }
            }
            else
                editMeta = metaService.GetEditMetaForIssue(issueKey);
            return editMeta;
        }

        /// <summary>
        /// Builds the assignee labels for the issue's project, using a per-project cache in
        /// userService. On a cache miss the users come from the API and that same list is stored in
        /// the cache. On a hit, a copy of the cached list is used.
        /// </summary>
        private void RefreshAssignees(PassDataInRibbon data)
        {
            string projectKey = metaService.GetProjectKeyByName(data.ProjectName);

            JiraRibbon.assignableUsersForIssue = new List<string>();
            List<UserField> asigneeList;
            if (userService.AssignableUsersPerProject.ContainsKey(projectKey))
            {
                asigneeList = new List<UserField>(userService.AssignableUsersPerProject[projectKey]);

            }
            else
            {
                asigneeList = apiFacade.GetAssignableUsersFields(projectKey);
                userService.AssignableUsersPerProject.Add(projectKey, asigneeList);
            }
            foreach (UserField u in asigneeList)
            {
                // On cloud the label comes from the account id lookup. On server it is
                // "DisplayName [name]", which matches the format that
                // SelectValueFromDataForDropdown parses.
                var entry = ServerInfo.isCloudPlatform() ? userFieldMetaData.GetDisplayNameByAccountId(u.AccountId) : $"{u.DisplayName} [{u.Name}]";
                JiraRibbon.assignableUsersForIssue.Add(entry);
            }
            // "Unassigned" is added as the first label after formatting. It appears in the
            // dropdown like any other entry whenever it passes the filter.
            JiraRibbon.assignableUsersForIssue.Insert(0, "Unassigned");
            // The current assignee cell becomes the initial filter, so the dropdown first shows
            // the entries containing that text.
            JiraRibbon.assigneeFilter = JiraRibbon.GetValueFromCell(data.IssueKey, "assignee");
            this.PopulateAssigneeDropdown(data, JiraRibbon.assigneeFilter);
        }

        /// <summary>
        /// Rebuilds the assignee combo box from assignableUsersForIssue. The selected text either
        /// sets the substring filter or, for a sentinel, drives paging. Layout: item 0 is "&lt;&lt;
        /// show all &gt;&gt;". When 997 or more labels match, item 1 is "&lt;&lt; previous
        /// &gt;&gt;", then up to 997 labels, then "&lt;&lt; next &gt;&gt;". Otherwise every match
        /// follows item 0.
        /// </summary>
        private void PopulateAssigneeDropdown(PassDataInRibbon data, string selectedUser = "")
        {
            if (selectedUser == null)
            {
                selectedUser = "";
            }
            int indexOfPrevious = 0;
            int indexOfNext = 0;
            // Page bounds are read from the items still on screen, before they are cleared.
            // Items[2].Tag is the filtered index of the first label on a paged list. Items[Count -
            // 2].Tag is the index of the last label, just before "<< next >>".
            if (JiraRibbon.assigneSelect.Items.Count > 2)
            {
                indexOfPrevious = (int)JiraRibbon.assigneSelect.Items.ElementAt(2).Tag;
                indexOfNext = (int)JiraRibbon.assigneSelect.Items.ElementAt(JiraRibbon.assigneSelect.Items.Count - 2).Tag;
            }

            // Paging keeps the current filter, so previous and next move within the same filtered
            // list.
            if (selectedUser.Equals("<< next >>") || selectedUser.Equals("<< previous >>"))
            {
                //no need to overwrite filter to avoid bug
            }
            else if (selectedUser.Equals("<< show all >>"))
            {
                JiraRibbon.assigneeFilter = "";
            }
            else
            {
                JiraRibbon.assigneeFilter = selectedUser;
            }

            // The match is a case-sensitive substring test, and null labels are skipped. An empty
            // filter keeps every label.
            List<string> filteredAssignableUsersByFilter = JiraRibbon.assignableUsersForIssue
                .Where(assigneeName => assigneeName != null && assigneeName.Contains(JiraRibbon.assigneeFilter))
                .ToList();

            JiraRibbon.assigneSelect.Items.Clear();
            InsertAssigneeToCombobox("<< show all >>", 999999);

            if (filteredAssignableUsersByFilter.Count < 997)
            {
                foreach (string user in filteredAssignableUsersByFilter)
                {
                    // Each label is kept when it contains the selected text, or when the selection
                    // is empty or "<< show all >>".
                    if (user.Contains(selectedUser) || selectedUser.Equals("") || selectedUser.Equals("<< show all >>"))
                    {
                        // IndexOf returns the first occurrence, so duplicate labels all carry the
                        // index of the first copy.
                        this.InsertAssigneeToCombobox(user, filteredAssignableUsersByFilter.IndexOf(user));
                    }
                }
            }
            else
            {
                InsertAssigneeToCombobox("<< previous >>", 999999);

                switch (selectedUser)
                {
                    case "<< previous >>":
                        // Shows the 997 labels ending at the first label of the current page. For
                        // example, if Items[2].Tag is 997, indices 1 through 997 are inserted, and
                        // indices below 0 are skipped near the start.
                        for (int i = indexOfPrevious - 996;
                            i <= indexOfPrevious;
                            i++)
                        {
                            if (i >= 0)
                            {
                                this.InsertAssigneeToCombobox(filteredAssignableUsersByFilter[i], i);
                            }
                        }
                        break;
                    case "<< next >>":
                        // Starts at the last label of the current page and shows up to 997 labels.
                        // For example, a page ending at index 996 is followed by indices 996
                        // through 1992, stopping at the end of the list.
                        for (int i = indexOfNext;
                            i < indexOfNext + 997 && i < filteredAssignableUsersByFilter.Count;
                            i++)
                        {
                            this.InsertAssigneeToCombobox(filteredAssignableUsersByFilter[i], i);
                        }
                        break;
                    case "<< show all >>":
                        for (int i = 0; i < 997; i++)
                        {
                            this.InsertAssigneeToCombobox(filteredAssignableUsersByFilter[i], i);
                        }
                        break;
                    default:
                        // Any other text shows the first 997 labels that contain it, each tagged
                        // with its filtered index.
                        IEnumerable<AssigneNameWithIndex> newAssigneeList = from newAssignee in filteredAssignableUsersByFilter
                                                                where (newAssignee.Contains(selectedUser))
                                                                select newAssignee into assignee
                                                                select new AssigneNameWithIndex(assignee, filteredAssignableUsersByFilter.IndexOf(assignee));
                        foreach (AssigneNameWithIndex tmpAssignee in newAssigneeList.Take(997))
                        {
                            this.InsertAssigneeToCombobox(tmpAssignee.name, tmpAssignee.assingneeIndex);
                        }
                        break;
                }
                this.InsertAssigneeToCombobox("<< next >>", 999999);
            }

            // Counting the 999999 sentinels tells the layout apart. One sentinel means an unpaged
            // list, whose first real label is item 1. Three sentinels mean a paged list, whose
            // first real label is item 2. That label becomes the combo box text.
            var showMoreItems = JiraRibbon.assigneSelect.Items.Where(project => (int) project.Tag == 999999).ToList();
            if (showMoreItems.Count == 1)
            {
                if (JiraRibbon.assigneSelect.Items.Count > 1)
                 {
                     JiraRibbon.assigneSelect.Text = JiraRibbon.assigneSelect.Items[1].Label;
                 }
            }
            else if (showMoreItems.Count == 3)
            {
                if (JiraRibbon.assigneSelect.Items.Count > 3)
                {
                      JiraRibbon.assigneSelect.Text = JiraRibbon.assigneSelect.Items[2].Label;
                }
            }
        }



        /// <summary>
        /// Rebuilds the reporter combo box from reportersForIssue with the same layout, filter and
        /// paging rules as the assignee dropdown. The page bounds are taken from the current items
        /// before they are cleared. Unlike the assignee filter, this filter does not skip null
        /// labels.
        /// </summary>
        public void PopulateReporterSelect(PassDataInRibbon data, string selectedReporter = "")
        {
            if (selectedReporter == null)
            {
                selectedReporter = "";
            }
            int indexOfPrevious = 0;
            int indexOfNext = 0;
            if (JiraRibbon.reporterSelect.Items.Count > 2)
            {
                indexOfPrevious = (int)JiraRibbon.reporterSelect.Items.ElementAt(2).Tag;
                indexOfNext = (int)JiraRibbon.reporterSelect.Items.ElementAt(JiraRibbon.reporterSelect.Items.Count - 2).Tag;
            }

            if (selectedReporter.Equals("<< next >>") || selectedReporter.Equals("<< previous >>"))
            {
                //no need to overwrite filter to avoid bug
            }
            else if (selectedReporter.Equals("<< show all >>"))
            {
                JiraRibbon.reportersFilter = "";
            }
            else
            {
                JiraRibbon.reportersFilter = selectedReporter;
            }
            // Case-sensitive substring filter on reportersFilter. An empty filter keeps all
            // labels.
            List<string> filteredReportersByFilter = JiraRibbon.reportersForIssue
                .Where(reporterName => reporterName.Contains(JiraRibbon.reportersFilter))
                .ToList();

            JiraRibbon.reporterSelect.Items.Clear();
            InsertReporterToCombobox("<< show all >>", 999999);

            if (filteredReportersByFilter.Count < 997)
            {
                foreach (string reporter in filteredReportersByFilter)
                {
                    // A label is kept when it contains the selected text, when the label itself is
                    // empty, or when the selection is "<< show all >>".
                    if (reporter.Contains(selectedReporter) || reporter.Equals("") || selectedReporter.Equals("<< show all >>"))
                    {
                        this.InsertReporterToCombobox(reporter, filteredReportersByFilter.IndexOf(reporter));
                    }
                }
            }
            else
            {
                InsertReporterToCombobox("<< previous >>", 999999);

                switch (selectedReporter)
                {
                    case "<< previous >>":
                        // Steps back one page, ending at the first label shown now. For example,
                        // first tag 997 gives indices 1 to 997, and negative indices are skipped.
                        for (int i = indexOfPrevious - 996;
                            i <= indexOfPrevious;
                            i++)
                        {
                            if (i >= 0)
                            {
                                this.InsertReporterToCombobox(filteredReportersByFilter[i], i);
                            }
                        }
                        break;
                    case "<< next >>":
                        // Steps forward from the last label shown now, up to 997 labels or the end
                        // of the list.
                        for (int i = indexOfNext;
                            i < indexOfNext + 997 && i < filteredReportersByFilter.Count;
                            i++)
                        {
                            this.InsertReporterToCombobox(filteredReportersByFilter[i], i);
                        }
                        break;
                    case "<< show all >>":
                        for (int i = 0; i < 997; i++)
                        {
                            this.InsertReporterToCombobox(filteredReportersByFilter[i], i);
                        }
                        break;
                    default:
                        // Free text shows the first 997 labels containing it, each tagged with its
                        // first index in the filtered list.
                        IEnumerable<ReporterNameWithIndex> newReporterList = from newReporter in filteredReportersByFilter
                                                                             where (newReporter.Contains(selectedReporter))
                                                                             select new ReporterNameWithIndex(newReporter, filteredReportersByFilter.IndexOf(newReporter));
                        foreach (ReporterNameWithIndex tmpReporter in newReporterList.Take(997))
                        {
                            this.InsertReporterToCombobox(tmpReporter.name, tmpReporter.reporterIndex);
                        }
                        break;
                }
                this.InsertReporterToCombobox("<< next >>", 999999);
            }

            // One sentinel means an unpaged list, whose first real label (item 1) becomes the
            // text. Three sentinels mean a paged list, whose first real label is item 2.
            var showMoreItems = JiraRibbon.reporterSelect.Items.Where(project => (int)project.Tag == 999999).ToList();
            if (showMoreItems.Count == 1)
            {
                if (JiraRibbon.reporterSelect.Items.Count > 1)
                {
                    JiraRibbon.reporterSelect.Text = JiraRibbon.reporterSelect.Items[1].Label;
                }
            }
            else if (showMoreItems.Count == 3)
            {
                if (JiraRibbon.reporterSelect.Items.Count > 3)
                {
                    JiraRibbon.reporterSelect.Text = JiraRibbon.reporterSelect.Items[2].Label;
                }
            }
            // This check runs after the items are built. With two or fewer reporter labels the
            // picker is hidden and the method returns.
            if (JiraRibbon.reportersForIssue.Count <= 2)
            {
                log.Warn("Cannot render reporters dropdown - no reporters found in cached memory");
                JiraRibbon.reporterSelect.Visible = false;
                return;
            }

            if (selectedReporter == null && workbookService.IsCurrentWorksheetInState(SheetState.Online) && data.IssueKey.Equals("%"))
            {
                selectedReporter = apiFacade.GetLoggedInUserFullName();
                JiraRibbon.InsertValueToCell("reporter", selectedReporter, data.IssueKey);
            }
            JiraRibbon.reporterSelect.Visible = true;
        }

        /// <summary>
        /// Every item's Tag must be an int, because PopulateAssigneeDropdown casts each Tag to int
        /// when reading page bounds and counting the 999999 sentinels.
        /// </summary>
        private void InsertAssigneeToCombobox(string label, int index)
        {
            RibbonDropDownItem item = JiraRibbon.Factory.CreateRibbonDropDownItem();
            item.Label = label;
            item.Tag = index;

            JiraRibbon.assigneSelect.Items.Add(item);
        }

        /// <summary>
        /// The same int-Tag rule as the assignee items applies here for PopulateReporterSelect.
        /// </summary>
        private void InsertReporterToCombobox(string label, int index)
        {
            RibbonDropDownItem item = JiraRibbon.Factory.CreateRibbonDropDownItem();
            item.Label = label;
            item.Tag = index;

            JiraRibbon.reporterSelect.Items.Add(item);
        }

        /// <summary>
        /// Handles a pick in the state dropdown. It needs a logged-in user, finds the transition
        /// whose name equals the selected label, and asks for confirmation before changing the
        /// state.
        /// </summary>
        public void SelectStateDropdown_SelectionChanged()
        {
            if (!JiraRibbon.LoggedOn)
            {
                MessageBox.Show(translate.SingleIssueActionsLoginToChangeState,
                                translate.Warning,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }
            PassDataInRibbon data = (PassDataInRibbon)JiraRibbon.issueTab.Tag;
            var issueState = JiraRibbon.GetValueFromCell(data.IssueKey, "status");
            var transitionsForIssue = this.metaService.GetTransitionsForIssue(data.IssueKey);
            var selectedTransition = new Transition();
            // Transitions are fetched again and matched by name. If several share a name, the last
            // one wins.
            foreach (var transition in transitionsForIssue)
            {
                if (transition.Name.Equals(JiraRibbon.selectStateDropdown.SelectedItem.Label))
                {
                    selectedTransition = transition;
                }
            }

            // A new Transition has no To, so the blank first item or an unmatched label returns
            // here without any prompt.
            if (selectedTransition.To == null)
            {
                return;
            }

            var result = MessageBox.Show(
                string.Format(translate.SingleIssueActionsChangingState, data.IssueKey, issueState, selectedTransition.To.Name),
                translate.SingleIssueActionsChangingStatus,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result.Equals(DialogResult.Yes))
            {
                // The transition itself is carried out by the TransitionForm that Ninject
                // resolves. The row is then refreshed from the server.
                Ninjector.ninject.Get<TransitionForm>().Initialize(data.IssueKey, JiraRibbon.selectStateDropdown.SelectedItem.Label, data.ProjectName);

                List<string> selectedKeys = new List<string>() { data.IssueKey };
                this.issueUtilsService.RefreshSelectedIssues(selectedKeys);

                JiraRibbon.CurrentStateLabel.Label = translate.SingleIssueActionsCurrentState + JiraRibbon.selectStateDropdown.SelectedItem.Label;
                // Clearing the selection lets the same transition be picked again. The rebuild
                // below also restores the blank item and reloads the transitions for the new
                // state.
                JiraRibbon.selectStateDropdown.SelectedItem = null;
                InitializeIssueTabForExistingIssue(data.IssueKey, data.ProjectName);
            }
            else
            {
                JiraRibbon.selectStateDropdown.SelectedItem = null;
            }
        }

        /// <summary>
        /// Sends the pending changes of the selected issue after a yes/no confirmation. Nothing
        /// happens while sheetService reports the sheet as being edited.
        /// </summary>
        public void SendSingleIssueToJira()
        {
            if (sheetService.IsSheetCurrentlyEdited())
            {
                return;
            }

            PassDataInRibbon data = (PassDataInRibbon)JiraRibbon.issueTab.Tag;
            IssueToSend[] issuesToSend = issueUtilsService.GetIssueToSend();

            // With nothing to send, a new issue gets its empty required fields marked, and an
            // existing issue gets a message instead.
            if (issuesToSend == null || issuesToSend.Length == 0)
            {
                if (data.IssueKey.Equals("%"))
                {
                    issueUtilsService.MarkEmptyRequiredFieldForSelectedIssue();
                }
                else
                {
                    MessageBox.Show(translate.SingleIssueActionsNothingToSend);
                }

                return;
            }
            try
            {
                var confirmationText = "";
                if (data.IssueKey.Equals("%"))
                {
                    confirmationText = translate.SingleIssueActionsConfirmCreate;
                }
                else
                {
                    confirmationText = string.Format(translate.SingleIssueActionsConfirmChanges, data.IssueKey);
                }
                var result = MessageBox.Show(
                    confirmationText,
                    translate.SingleIssueActionsSending,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result.Equals(DialogResult.Yes))
                {
                    // Updated issues are refreshed from the server by key. Created issues are
                    // written into the sheet.
                    CreateUpdateIssueResponse apiResponse = apiFacade.CreateOrUpdate(issuesToSend);
                    if (apiResponse.updatedIssues.Any())
                    {
                        issueUtilsService.RefreshSelectedIssues(apiResponse.updatedIssues.Select(issue => issue.key).ToList());
                    }

                    if (apiResponse.createdIssues.Any())
                    {
                        issueUtilsService.InsertNewIssuesToSheet(apiResponse.createdIssues);
                    }
                    // A selection-changed event is raised over the sheet's used range, so the
                    // ribbon state is re-evaluated after the rows change.
                    this.eventsService.SelectionChangedEvent(this.activeSheetService.Sheet.UsedRange);
                }
            }
            catch (System.Exception ex)
            {
                log.Error("Unexpected error: " + ex.Message);
                log.ErrorStackTrace(ex);
            }

        }

        /// <summary>
        /// Subtasks are found from the rows in the sheet, not from the server.
        /// </summary>
        public List<string> GetSubtasks(string parentKey)
        {
            return issueUtilsService.GetSubtasksFromSheet(parentKey);
        }

        /// <summary>
        /// The server delete runs first. If it throws, the sheet rows are left in place.
        /// </summary>
        public void DeleteIssueFromJira(string issueKey, List<string> subtasks)
        {
            apiFacade.Delete(issueKey);
            DeleteIssueFromSheet(issueKey, subtasks);
        }

        /// <summary>
        /// Removes the issue's row and its edit-meta entry, then does the same for each subtask
        /// still present in the sheet. The row number is looked up again for every key, because
        /// each deletion shifts the rows below it up.
        /// </summary>
        private void DeleteIssueFromSheet(string issueKey, List<string> subtasks)
        {
            var rowNumber = locationService.GetRowNumberByIssueKey(issueKey);
            Range row = activeSheetService.Sheet.Rows[rowNumber];
            row.Delete();
            metaService.DeleteIssueFromEditMeta(issueKey);

            // Keys are read after the parent row is gone, and subtasks that aren't in the sheet
            // are skipped.
            string[] issueKeysFromSheet = sheetService.GetIssueKeysFromSheet();
            subtasks.Where(subtask => issueKeysFromSheet.Contains(subtask)).ToList().ForEach(subtask =>
            {
                rowNumber = locationService.GetRowNumberByIssueKey(subtask);
                activeSheetService.Sheet.Rows[rowNumber].Delete();
                metaService.DeleteIssueFromEditMeta(subtask);
            });
        }

        /// <summary>
        /// Writes the chosen assignee into the issue's cell, then rebuilds the dropdown with the
        /// current text as filter or paging command. "Unassigned" writes an empty value. Sentinels
        /// and unresolved text leave the cell unchanged.
        /// </summary>
        public void AssigneSelectTextChange()
        {
            PassDataInRibbon data = (PassDataInRibbon)JiraRibbon.issueTab.Tag;
            if (JiraRibbon.assigneSelect.Text == "Unassigned")
            {
                JiraRibbon.InsertValueToCell("assignee", "", data.IssueKey);
            }
            else
            {
                string key = SelectValueFromDataForDropdown(JiraRibbon.assignableUsersForIssue, JiraRibbon.assigneSelect.Text);
                if (key != null)
                {
                    JiraRibbon.InsertValueToCell("assignee", key, data.IssueKey);
                }
            }

            this.PopulateAssigneeDropdown(data, JiraRibbon.assigneSelect.Text);
        }

        /// <summary>
        /// Same flow as the assignee handler, but there is no "Unassigned" case for reporters.
        /// </summary>
        public void ReporterSelectTextChange()
        {
            PassDataInRibbon data = (PassDataInRibbon)JiraRibbon.issueTab.Tag;
            string key = SelectValueFromDataForDropdown(JiraRibbon.reportersForIssue, JiraRibbon.reporterSelect.Text);
            if (key != null)
            {
                JiraRibbon.InsertValueToCell("reporter", key, data.IssueKey);
            }

            this.PopulateReporterSelect(data, JiraRibbon.reporterSelect.Text);
        }

        /// <summary>
        /// Turns dropdown text into the value stored in the cell. Sentinels return null. An exact
        /// label match returns the label itself on cloud, or the text in brackets on server, while
        /// "Unassigned" returns null. Otherwise the first label that contains the text, compared
        /// case-insensitively, gives its bracket content. For example, "user o" matches "User One
        /// [user1]" and returns "user1".
        /// </summary>
        private string SelectValueFromDataForDropdown(List<string> possibleChoices, string choice)
        {
            if (!choice.Equals("<< previous >>")
                && !choice.Equals("<< next >>")
                && !choice.Equals("<< show all >>"))
            {
                if (possibleChoices.IndexOf(choice) != -1)
                {
                    if (!choice.Equals("Unassigned"))
                    {
                        return ServerInfo.isCloudPlatform() ? choice : GetKeyFromBrackets(choice);
                    }
                }
                else
                {
                    foreach (string tmpUser in possibleChoices)
                    {
                        // Both sides are lowercased for this fallback only. The exact-match branch
                        // above is case-sensitive.
                        string tmpUserToSmall = tmpUser.ToLower();
                        string choiceToSmall = choice.ToLower();
                        if (tmpUserToSmall.Contains(choiceToSmall))
                        {
                            string name = GetKeyFromBrackets(tmpUser);
                            if (name != null)
                            {
                                return name;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the text between the first "[" and the first "]". For example, "User One
        /// [user1]" has "[" at 9 and "]" at 15, so Substring(10, 5) gives "user1".
        /// </summary>
        private string GetKeyFromBrackets(string tmpUser)
        {
            int indexOfOpeningBracket = tmpUser.IndexOf("[") + 1;
            int indexOfClosingBracket = tmpUser.IndexOf("]");
            if (indexOfOpeningBracket != -1 && indexOfClosingBracket != -1)
            {
                return tmpUser.Substring(indexOfOpeningBracket, indexOfClosingBracket - indexOfOpeningBracket);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Opens the comments window for the selected issue with its summary and the comments
        /// fetched from the API. Show opens the form modeless, so Excel stays usable while it is
        /// open.
        /// </summary>
        public void InitComments()
        {
            string issueKey = issueUtilsService.GetSelectedIssueKey();
            string summary = issueUtilsService.GetSelectedIssueSummary();
            ViewCommentsForm form = Ninjector.ninject.Get<ViewCommentsForm>().Initialize(issueKey, summary, apiFacade.GetComments(issueKey));
            form.Show();
        }
    }
}
