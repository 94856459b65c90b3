using ExcelConnector.Api.REST.Exceptions.ECExceptions;
using ExcelConnector.Constants;
using ExcelConnector.Extensions;
using ExcelConnector.Forms;
using Microsoft.Office.Tools.Ribbon;
using Ninject;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ExcelConnector.Utils.RibbonActions;
using static ExcelConnector.Constants.Constraints;
using ExcelConnector.Models;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Metas;
using ExcelConnector.Models.Worklog;
using ExcelConnector.Models.Exceptions;
using ExcelConnector.Utils;
using log4net;
using System.Reflection;


namespace ExcelConnector
{
    public partial class JIRARibbon : RibbonBase
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private bool loggedOn;

        public bool LoggedOn
        {
            set
            {
                loggedOn = value;
            }
            get
            {
                return loggedOn;
            }
        }

        #region ManageColumns

        private void BtnManageColumns_Click(object sender, RibbonControlEventArgs e)
        {
            ManageColumnsForm f = Ninjector.ninject.Get<ManageColumnsForm>();
        }

        #endregion

        #region Filter

        private void CbFilters_ItemsLoading(object sender, RibbonControlEventArgs e)
        {
            Ninjector.ninject.Get<FilterActions>().RefreshFiltersInDropdown();
        }

        private void BtnGetFilterResults_Click(object sender, RibbonControlEventArgs e)
        {
            Ninjector.ninject.Get<FilterActions>().GetAndInsertFilterResultToSheet();
        }

        #endregion

        #region Sort
        private void BtnShiftLeft_Click(object sender, RibbonControlEventArgs e)
        {
            globalVariables.columnService.MoveColumn(false);
        }

        private void BtnShiftRight_Click(object sender, RibbonControlEventArgs e)
        {
            globalVariables.columnService.MoveColumn(true);
        }

        #endregion

        #region Login

        private void JIRARibbon_Load(object sender, RibbonUIEventArgs e)
        {

        }

        private void StartOffline_Click(object sender, RibbonControlEventArgs e)
        {
            if (globalVariables.sheetService.IsGeneratedByEC())
            {
                // Column locations are refreshed before the offline groups appear, so later
                // actions use the current column positions. The sheet is marked Offline before its
                // event handlers are added.
                globalVariables.locationService.RefreshAndGetColumnLocations();
                startOffline.Visible = false;
                newIssueGroup.Visible = true;
                grFilter.Visible = true;
                optionsGroup.Visible = true;
                IssueTypeGroup.Visible = false;
                legendGroup.Visible = true;
                logOutGroup.Visible = true;
                multipleWorkLogGroup.Visible = true;
                SetProjectComboboxItems(Globals.Ribbons.ExcelConnectorRibbon);
                globalVariables.workbookService.SetCurrentSheetState(SheetState.Offline);
                globalVariables.eventsService.AddEventHandlerToSheet();

            }
            else
            {
                // Offline work is allowed only on sheets that IsGeneratedByEC reports as
                // generated.
                MessageBox.Show(Translations.translate.RibbonStartOfflineOnlyOnGenerated);
            }
        }

        #endregion

        #region Sort

        private void BtnAsc_Click(object sender, RibbonControlEventArgs e)
        {
            globalVariables.rowsService.Sort(true, preserveGrouping.Checked);
        }

        private void BtnDesc_Click(object sender, RibbonControlEventArgs e)
        {
            globalVariables.rowsService.Sort(false, preserveGrouping.Checked);
        }

        #endregion

        #region Refresh

        private void RefreshSheetButton_Click(object sender, RibbonControlEventArgs e)
        {
            Ninjector.ninject.Get<RefreshActions>().RefreshIssuesOnSheet();
        }

        private void RefreshSingleIssueButton_Click(object sender, RibbonControlEventArgs e)
        {
            // issueTab.Tag must hold a PassDataInRibbon, or the cast throws.
            Ninjector.ninject.Get<RefreshActions>().RefreshSingleIssue(((PassDataInRibbon)issueTab.Tag).IssueKey);
        }

        private void BtnRefreshSelected_Click(object sender, RibbonControlEventArgs e)
        {
            Ninjector.ninject.Get<RefreshActions>().RefreshSelectedIssue();
        }

        #endregion

        #region Search

        private void TbSearch_TextChanged(object sender, RibbonControlEventArgs e)
        {
            // Empty or whitespace text shows every row, and the clear button is enabled only while
            // a search filter is active.
            if (String.IsNullOrWhiteSpace(tbSearch.Text))
            {
                globalVariables.rowsService.ShowAllRows();
                btnSearch.Enabled = false;

            }
            else
            {
                globalVariables.rowsService.Search(tbSearch.Text);
                btnSearch.Enabled = true;
            }
        }

        private void BtnSearch_Click(object sender, RibbonControlEventArgs e)
        {
            ClearSearch();
        }

        public void ClearSearch()
        {
            // Rows are shown and the button disabled here directly, giving the same end state as
            // an empty search.
            tbSearch.Text = "";
            globalVariables.rowsService.ShowAllRows();
            btnSearch.Enabled = false;
        }


        #endregion

        #region SendToJira

        private void SendToJiraButton_Click(object sender, RibbonControlEventArgs e)
        {

            // Nothing is sent while the sheet reports being edited.
            if (globalVariables.sheetService.IsSheetCurrentlyEdited())
            {
                return;
            }
            int[] issueRows = globalVariables.issueUtilsService.GetIssueRowsToSend();
            if (issueRows.Length < 1)
            {
                MessageBox.Show(Translations.translate.RibbonNoIssuesToSend);
                return;
            }

            try
            {
                ProgressDialog fetchingScreen = new ProgressDialog(Translations.translate.RibbonCheckingForChanges, showWorkingMarquee: true);
                (new Thread(() => fetchingScreen.ShowDialog())).Start();
                IssueToSend[] issues;
                // The progress dialog runs on its own thread. Closing it in finally keeps it from
                // staying open when reading the sheet throws.
                try
                {
                    issues = globalVariables.issueUtilsService.GetIssuesFromSheet(issueRows);
                }
                finally
                {
                    fetchingScreen.BeginInvokeIfRequired(fetchingScreen.Close);
                }

                // A null result means the sheet could not be turned into issues to send. Nothing
                // is sent, and empty required fields are marked instead.
                if (issues != null)
                {
                    // Rows whose key is "%" are creations and all others are updates. For example,
                    // 5 issues with 2 "%" keys give countNew 2 and countUpdates 3.
                    int countNew = (from issue in issues where issue.key.Equals("%") select issue).ToList().Count;
                    int countUpdates = issues.Length - countNew;

                    if (MessageBox.Show(
                        String.Format(Translations.translate.RibbonYouMadeFollowingChanges, "\n", countUpdates, "\n", countNew, "\n"),
                        Translations.translate.Confirmation,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question).
                            Equals(DialogResult.Yes))
                    {

                        ProgressDialog sendingIssuesProgressDialog =
                            new ProgressDialog(Translations.translate.RibbonSendingChangesToJira, showWorkingMarquee: true);
                        (new Thread(() => sendingIssuesProgressDialog.ShowDialog())).Start();
                        // The sending dialog is closed even when CreateOrUpdate throws, and the
                        // outer catch then logs and shows the error.
                        try
                        {
                            CreateUpdateIssueResponse response = globalVariables.apiFacade.CreateOrUpdate(issues);

                            #region update issues
                            // Updated issues are re-read by key, while created ones are inserted
                            // as rows. The response lists decide which rows change.
                            if (response.updatedIssues.Any())
                            {
                                var updatedIssues = response.updatedIssues
                                    .Select(issue => issue.key)
                                    .ToList();
                                globalVariables.issueUtilsService.RefreshSelectedIssues(updatedIssues);
                            }
                            #endregion

                            #region create new issues
                            if (response.createdIssues.Any())
                            {
                                globalVariables.issueUtilsService.InsertNewIssuesToSheet(response.createdIssues);
                            }
                            #endregion
                        }
                        finally
                        {
                            sendingIssuesProgressDialog.BeginInvokeIfRequired(sendingIssuesProgressDialog.Close);
                        }
                    }
                }
                else
                {
                    globalVariables.issueUtilsService.MarkEmptyRequiredField();
                }
            }
            catch (Exception exception)
            {
                log.Error("Unexpected error: " + exception.Message);
                log.ErrorStackTrace(exception);
                MessageBox.Show(exception.Message, Translations.translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region DeleteMultipleIssuesFromJira
        /// <summary>
        /// Handles delete of multiple issues.
        /// </summary>
        public void DeleteMultipleIssuesFromJiraButton_Click(object sender, RibbonControlEventArgs e)
        {
            List<string> issueKeys = globalVariables.issueUtilsService.GetSelectedIssueKeys();
            if (issueKeys.Count < 1)
            {
                MessageBox.Show(Translations.translate.RibbonNoIssuesToDelete);
                return;
            }

            // The dialog is created before try so finally can reach it, whether or not the user
            // confirms and it is shown.
            ProgressDialog deletingIssuesProgressDialog =
                            new ProgressDialog(Translations.translate.RibbonDeletingIssuesToJira, showWorkingMarquee: true);
            try
            {
                SingleIssueActions singleIssueActions = Ninjector.ninject.Get<SingleIssueActions>();

                //GetSubtask for issues that are not subtask
                Dictionary<string, List<string>> issueSubtasksDict = new Dictionary<string, List<string>>();
                int subtasksNumber = 0;
                // The loop walks a copy from ToList() because subtask keys are removed from
                // issueKeys inside it, and removing from the list being enumerated would throw.
                // Each removed subtask is then deleted together with its parent through
                // issueSubtasksDict instead of on its own. A key listed twice makes Dictionary.Add
                // throw, which the catch below reports.
                issueKeys.ToList().ForEach(key =>
                {
                    List<string> subtasks = singleIssueActions.GetSubtasks(key);
                    subtasks.ForEach(s => issueKeys.Remove(s));
                    issueSubtasksDict.Add(key, subtasks);
                    subtasksNumber += subtasks.Count;
                });

                // Worked example: selected A, A-1 and B, where A has subtasks and the
                // others have none. issueKeys ends as A and B, subtasksNumber is 2, and total is
                // 4.
                int total = subtasksNumber+issueKeys.Count;

                if (MessageBox.Show(
                    String.Format(Translations.translate.RibbonYouDeletedIssues, total, subtasksNumber),
                    Translations.translate.Confirmation,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question).
                        Equals(DialogResult.Yes))
                {
                    //Progress window will open when the deletion button is pressed and confirmation is ok
                    (new Thread(() => deletingIssuesProgressDialog.ShowDialog())).Start();
                    // Sheet change handlers stay off while rows are deleted and meta saved.
                    // Selection data is refreshed by hand before the handlers are added back.
                    globalVariables.eventsService.DisableEventHandlerOnSheet(); //Disable event handler on sheet to prevent trigger from Globals.ThisAddIn.Application.Worksheet_Change
                    try
                    {
                        issueKeys.ForEach(key => singleIssueActions.DeleteIssueFromJira(key, issueSubtasksDict[key]));

                        globalVariables.metaService.SaveEditMetaToFile();

                        globalVariables.eventsService.SelectionChangedEvent(Globals.ThisAddIn.Application.ActiveCell);   //Refresh data on sheet
                    }
                    finally
                    {
                        globalVariables.eventsService.AddEventHandlerToSheet();  //Reenable event handler on sheet
                    }
                               
                }
            }
            catch (Exception exception)
            {
                log.Error("Unexpected error: " + exception.Message);
                log.ErrorStackTrace(exception);
                MessageBox.Show(exception.Message, Translations.translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                deletingIssuesProgressDialog.BeginInvokeIfRequired(() => deletingIssuesProgressDialog.Close());
            }
        }

        #endregion

        #region AddWorkLog

        private void AddWorkLogButton_Click(object sender, RibbonControlEventArgs e)
        {
            string selectedIssueKey = globalVariables.issueUtilsService.GetSelectedIssueKey();
            string selectedIssueSummary = globalVariables.issueUtilsService.GetSelectedIssueSummary();
            // Null, empty and "%" keys are ignored with no message, since a row not yet sent has
            // no issue to log work on.
            if (selectedIssueKey != null && !selectedIssueKey.Equals("") && !selectedIssueKey.Equals("%"))
            {
                List<string> issueKeys = new List<string>() { selectedIssueKey };
                InitializeWorkLogForm(issueKeys, selectedIssueSummary);
            }
        }

        private void AddMultipleWorkLogButton_Click(object sender, RibbonControlEventArgs e)
        {
            List<string> issueKeys = globalVariables.issueUtilsService.GetSelectedIssueKeys();
            if (issueKeys.Count < 1)
            {
                // Same empty-selection check as delete, but the message is a fixed English text.
                MessageBox.Show("No selected issues.");
                return;
            }
            InitializeWorkLogForm(issueKeys, string.Empty);
        }

        private void InitializeWorkLogForm(List<string> issueKeys, string summary)
        {
            LogWorkForm form = Ninjector.ninject.Get<LogWorkForm>();
            form.Initialize(issueKeys, summary);
            form.ShowDialog();
        }
        #endregion

        #region ViewWorklogs

        private void ViewWorkLogButton_Click_1(object sender, RibbonControlEventArgs e)
        {
            string issueKey = globalVariables.issueUtilsService.GetSelectedIssueKey();
            string issueSummary = globalVariables.issueUtilsService.GetSelectedIssueSummary();
            IssueWorklogs wl = globalVariables.apiFacade.GetWorkLog(issueKey);
            ViewLogWork form = new ViewLogWork(wl, issueKey, issueSummary);
            form.Show();
        }

        #endregion

        #region ColorLegend
        private void ColorLegend_Click(object sender, RibbonControlEventArgs e)
        {
            ColorLegend f = new ColorLegend();
        }
        #endregion

        #region Date
        //button => calls select date
        private void DateBtn_Click(object sender, RibbonControlEventArgs e)
        {
            //get selectedissuekey
            string selectedIssueKey = globalVariables.issueUtilsService.GetSelectedIssueKey();
            //active cell
            Microsoft.Office.Interop.Excel.Range activeRange = Globals.ThisAddIn.Application.ActiveCell;
            //get field name from the header row of the active column
            string fieldName = globalVariables.activeSheetService.Sheet.Cells[3, activeRange.Column].Value;
            //wanted form values
            Dictionary<string, MetaField> fields = globalVariables.metaService.GetAllFields();
            //open selectedate form
            SelectDate datePicker = Ninjector.ninject.Get<SelectDate>();
            // Row 3 is the header row. A header that is not a known field name makes the
            // dictionary lookup throw KeyNotFoundException.
            datePicker.Initialize(selectedIssueKey, fieldName, fields[fieldName].Schema.Type);
            datePicker.ShowDialog();
            
        }
        #endregion
        #region LogOut
        //call logout method
        private void LogOutBtn_Click(object sender, RibbonControlEventArgs e)
        {
            // A logout click without a session only writes a debug entry.
            if (!loggedOn)
            {
                log.Debug("Attempted to log out without being logged in first");
                return;
            }

            if (ConfirmLogOut())
            {
                DoLogOut();
                // The filter text is cleared only after an actual logout, not when the user
                // declines.
                cbFilters.Text = "";
            }
        }
        //confirmation for logout
        private bool ConfirmLogOut()
        {
            string currentUser = globalVariables.apiFacade.GetLoggedInUserFullName();
            return MessageBox.Show(
                String.Format(Translations.translate.RibbonConfirmLogout, currentUser),
                Translations.translate.Confirmation,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question).
                    Equals(DialogResult.Yes);
        }

        public bool CanLogout()
        {
            return !loginButton.Visible && loggedOn;
        }

        public void DoLogOut()
        {
            // Logout only proceeds when the login button is hidden and loggedOn is set. After it,
            // the sheet has no handlers, its state is Off and the issue tab is hidden.
            if (!CanLogout())
            {
                return;
            }
            // The ribbon is reset before the sheet state changes, and loggedOn is cleared last.
            SetRibbonItemsVisiblityForLogOut(false);
            globalVariables.eventsService.DisableEventHandlerOnSheet();
            globalVariables.workbookService.SetCurrentSheetState(SheetState.Off);
            Ninjector.ninject.Get<SingleIssueActions>().HideIssueTab();
            loggedOn = false;
        }
        #endregion

        #region Login

        private void LoginButton_Click(object sender, RibbonControlEventArgs e)
        {
            LoginActions loginActions = Ninjector.ninject.Get<LoginActions>();
            // A second login while loggedOn is set is refused, and LoginActions is not called.
            if (loggedOn)
            {
                MessageBox.Show(Translations.translate.MoreThanOneInstancion, Translations.translate.RibbonLoginError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                try
                {
                    loginActions.LoginButtonClick(sender, e);
                }
                catch (ECConnectionErrorException ex)
                {
                    // The message includes the url carried by the exception.
                    string connectionErrorMessage = string.Format(Translations.translate.LoginConnectionError, ex.url);
                    MessageBox.Show(connectionErrorMessage, Translations.translate.RibbonLoginError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (UnauthorizedErrorResponseException)
                {
                    MessageBox.Show(Translations.translate.LoginFailedBadCredits, Translations.translate.RibbonLoginError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (ForbiddenErrorResponseException)
                {
                    MessageBox.Show(Translations.translate.LoginFailedCaptcha, Translations.translate.RibbonLoginError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException runtimeException)
                {
                    log.Error("Unexpected Error: " + runtimeException.Message);
                    log.ErrorStackTrace(runtimeException);
                    MessageBox.Show(Translations.translate.RibbonConfirmSheetType, Translations.translate.RibbonLoginError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    log.Error("Unexpected Error: " + ex.Message);
                    log.ErrorStackTrace(ex);
                    MessageBox.Show(
                        String.Format(Translations.translate.RibbonUnexpectedError, ex.Message, ex.StackTraceFormatted()),
                        Translations.translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region IssueType set
        //the wanted issue type from the selected issue is displayed and can be changed or deleted with the ribbon combobox
        private void IssueTypeSelect_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            PassDataInRibbon passedData = (PassDataInRibbon)issueTab.Tag;
            InsertValueToCell("issuetype", issueTypeSelect.SelectedItem.Label, passedData.IssueKey);
            //if the selected type is subtask, the parent can be set
            issueParentProvide.Visible = issueTypeSelect.SelectedItem.Label.Equals("Sub-task");
        }
        #endregion

        #region IssueParent set
        //the wanted issue parent from the selected issue is displayed
        private void IssueParentProvide_TextChanged(object sender, RibbonControlEventArgs e)
        {
            PassDataInRibbon passedData = (PassDataInRibbon)issueTab.Tag;
            InsertValueToCell("parent", issueParentProvide.Text, passedData.IssueKey);
        }
        #endregion

        #region FormPopup buttons
        //license form button
        private void LicenseBtn_Click(object sender, RibbonControlEventArgs e)
        {
            LicenseAbout l = Ninjector.ninject.Get<LicenseAbout>();
        }

        //settings form button
        private void SettingsBtn_Click(object sender, RibbonControlEventArgs e)
        {
            SettingsForm settingsForm = new SettingsForm();
        }
        #endregion

        #region State
        //when the wanted state is changed a method is called to change the state
        private void SelectStateDropdown_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            Ninjector.ninject.Get<SingleIssueActions>().SelectStateDropdown_SelectionChanged();
        }

        #endregion

        #region SendSingleIssueToJIRA

        //method to change the issue of the selected rom in JIRA
        private void SendSingleIssueToJIRA_Click(object sender, RibbonControlEventArgs e)
        {
            Ninjector.ninject.Get<SingleIssueActions>().SendSingleIssueToJira();
        }

        #endregion

        #region filters

        private void CbFilters_TextChanged(object sender, RibbonControlEventArgs e)
        { }
        #endregion

        #region CreateNewIssue

        private void CreateNewIssueButton_Click(object sender, RibbonControlEventArgs e)
        {
        }

        private void CbProject_TextChanged(object sender, RibbonControlEventArgs e)
        {
            SetProjectComboboxItems(this, cbProject.Text);
        }

        private void AssigneSelect_TextChanged(object sender, RibbonControlEventArgs e)
        {
            Ninjector.ninject.Get<SingleIssueActions>().AssigneSelectTextChange();
        }

        private void ReporterSelect_TextChanged(object sender, RibbonControlEventArgs e)
        {
            Ninjector.ninject.Get<SingleIssueActions>().ReporterSelectTextChange();
        }

        //method to create a new issue line in the sheet
        public void CreateNewIssueButtonClick(object s, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            //set the selected project in dropdown menu in ribbon as meta for new issue
            Dropdowns dropdowners = Ninjector.ninject.Get<Dropdowns>();
            string projectNameAndKey = jiraRibbon.cbProject.Text;
            // The combo text must have the "Name (Key)" form built in SetProjectComboboxItems. For
            // example, with "Sales Team (SAL)" the "(" is at 11, the name is Substring(0, 10) =
            // "Sales Team", and the key is "SAL". Text without "(" makes Substring throw
            // ArgumentOutOfRangeException. A name that itself contains "(" is cut at its first
            // one.
            string projectName = jiraRibbon.cbProject.Text.Substring(0, projectNameAndKey.IndexOf("(") - 1);
            projectNameAndKey = jiraRibbon.cbProject.Text.Substring(projectNameAndKey.IndexOf("(") + 1);
            string projectKey = projectNameAndKey.Substring(0, projectNameAndKey.IndexOf(")"));
            // This set carries the project name, and that is what both the meta fill and column
            // insertion below receive.
            HashSet<string> projectKeys = new HashSet<string>
            {
                projectName
            };
            globalVariables.metaService.FillCreateMetaDetailsForProject(projectKeys);

            //if meta is not present, set it
            if (!jiraRibbon.globalVariables.sheetService.HasColumns())
            {
                jiraRibbon.globalVariables.columnService.InsertColumnsToSheet(new List<Issue>(), projectKeys, false);
            }

            //get new empty line from sheet
            int newLine = globalVariables.locationService.GetFirstEmptyRow(3);

            //format the new empty line (color and cells)
            Project proj = FindProjectByKey(jiraRibbon, projectKey);

            globalVariables.activeSheetService.Sheet.Cells[newLine, globalVariables.locationService.GetIndexOfColumnByHeader("issueKey")].Interior.ColorIndex = SheetColors.NEW_ISSUE_COLOR;
            // "%" in the issue key column marks the row as not yet created. Send counts it as new,
            // and InsertValueToCell and GetValueFromCell route it by selected row.
            globalVariables.activeSheetService.Sheet.Cells[newLine, globalVariables.locationService.GetIndexOfColumnByHeader("issueKey")].Value = "%";
            globalVariables.activeSheetService.Sheet.Cells[newLine, globalVariables.locationService.GetIndexOfColumnByHeader("project")].Value = proj.Name;
            globalVariables.activeSheetService.Sheet.Cells[newLine, globalVariables.locationService.GetIndexOfColumnByHeader("issuetype")].Value = proj.GetIssueTypesName().First();
            // Dropdowns go into columns 1 up to, but not including, the last header column.
            for (int i = 1; i < globalVariables.locationService.FindLastColumn(3); i++)
            {
                dropdowners.InsertDropDown(newLine, i, projectName, proj.GetIssueTypesName().First(), "");
            }
            // Column 1 of the new row is selected so entry starts there.
            globalVariables.activeSheetService.Sheet.Cells[newLine, 1].Select();
        }

        //method to find the project selected in the dropdown menu by its key
        private Project FindProjectByKey(JIRARibbon jiraRibbon, string cbProjectKey)
        {
            List<Project> projects = globalVariables.metaService.GetProjects();
            foreach (Project project in projects)
            {
                if (project.Key.Equals(cbProjectKey))
                {
                    return project;
                }
            }
            log.Debug("CreateNewIssueButtonClick - no project selected in the dropdown!");
            // An empty Project is returned instead of null when no key matches.
            return new Project();
        }
        #endregion 

        #region CancelCreation

        //method to cancel the creation by deleting the active sheet and making the next one active
        public void CancelCreateButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheetToRemove = Globals.ThisAddIn.Application.ActiveSheet;
            // Alerts are off only around Delete so Excel asks nothing. The sheet Excel activates
            // next becomes the tracked sheet before alerts are turned back on.
            Globals.ThisAddIn.Application.DisplayAlerts = false;  //alerts are turned off, no window may open that changes something in sheet, =sheet.Delete
            sheetToRemove.Delete();
            jiraRibbon.globalVariables.activeSheetService.Sheet = Globals.ThisAddIn.Application.ActiveSheet;
            Globals.ThisAddIn.Application.DisplayAlerts = true;
        }


        #endregion

        #region project's issue management

        public void SetProjectComboboxItems(JIRARibbon jiraRibbon, string partOfProjectName = "")
        {
            List<Project> projects = globalVariables.metaService.GetProjects();
            string projectComboBoxFilter = "";
            int ddIndex;
            int prevIndex = 0, nextIndex = 0;
            // In paged layout the items are "show all", "previous", the projects, then "next". So
            // the tag at index 2 is the list position of the first shown project, and the tag at
            // Count-2 is that of the last one. Both are read before Items.Clear() wipes them.
            if (jiraRibbon.cbProject.Items.Count > 2)
            {
                prevIndex = jiraRibbon.cbProject.Items.ElementAt(2).Tag;
                nextIndex = jiraRibbon.cbProject.Items.ElementAt(jiraRibbon.cbProject.Items.Count - 2).Tag;
            }

            // For the three paging labels projectComboBoxFilter stays empty, so paging always runs
            // over the full project list. Only "show all" resets it explicitly.
            if (partOfProjectName.Equals("<< previous >>") || partOfProjectName.Equals("<< next >>") || partOfProjectName.Equals("<< show all >>"))
            {
                if (partOfProjectName.Equals("<< show all >>"))
                {
                    projectComboBoxFilter = "";
                }
            }
            else
            {
                projectComboBoxFilter = partOfProjectName;
            }

            List<Project> filteredProjects = (from project in projects
                                              where project.Name.Contains(projectComboBoxFilter)
                                              select project).ToList();

            jiraRibbon.cbProject.Items.Clear();
            // The tag 999999 marks control entries rather than project positions. The count below
            // tells the layouts apart: one such entry means unpaged and three means paged.
            InsertItemtoCombobox(jiraRibbon, "<< show all >>", ProjectComboBox.NO_PROJ_TAG);
            List<RibbonDropDownItem> displayedProjects;
            // Fewer than 997 matches are listed in one go. Otherwise pages of up to 997 projects
            // plus the three control entries keep the dropdown at 1000 items at most.
            if (filteredProjects.Count < ProjectComboBox.MAX_AMOUNT_OF_ELEMENTS)
            {   //projects will be displayed from <0, 996>
                foreach (Project project in filteredProjects)
                {
                    string s = project.Name + " (" + project.Key + ")";

                    if (!s.Contains(partOfProjectName) && !partOfProjectName.Equals("") && !partOfProjectName.Equals("<< show all >>"))
                    {
                        continue;
                    }
                    InsertItemtoCombobox(jiraRibbon, s, filteredProjects.IndexOf(project));
                }
            }
            else
            {
                InsertItemtoCombobox(jiraRibbon, "<< previous >>", ProjectComboBox.NO_PROJ_TAG);
                switch (partOfProjectName)
                {
                    case "<< previous >>":
                        {
                            // The previous page ends with the former first project, so it is shown
                            // again. For example, prevIndex 997 shows positions 1 through 997.
                            // Negative positions are skipped near the start of the list.
                            for (ddIndex = prevIndex - 996; ddIndex <= prevIndex; ddIndex++)
                            {
                                if (ddIndex >= 0)
                                {
                                    string s = filteredProjects[ddIndex].Name + " (" + filteredProjects[ddIndex].Key + ")";
                                    InsertItemtoCombobox(jiraRibbon, s, ddIndex);
                                }
                            }
                            break;
                        }
                    case "<< next >>":
                        {
                            // The next page starts at the former last project, so it repeats. For
                            // example, nextIndex 1993 shows 1993 through 2989, capped at the list
                            // end.
                            for (ddIndex = nextIndex; ddIndex < nextIndex + ProjectComboBox.MAX_AMOUNT_OF_ELEMENTS && ddIndex < filteredProjects.Count; ddIndex++)
                            {
                                string s = filteredProjects[ddIndex].Name + " (" + filteredProjects[ddIndex].Key + ")";
                                InsertItemtoCombobox(jiraRibbon, s, ddIndex);
                            }
                            break;
                        }
                    case "<< show all >>":
                        {
                            // This branch only runs with at least 997 filtered projects, so
                            // positions 0 through 996 exist.
                            for (ddIndex = 0; ddIndex < ProjectComboBox.MAX_AMOUNT_OF_ELEMENTS; ddIndex++)
                            {
                                string s = filteredProjects[ddIndex].Name + " (" + filteredProjects[ddIndex].Key + ")";
                                InsertItemtoCombobox(jiraRibbon, s, ddIndex);
                            }
                            break;
                        }
                    default:
                        {
                            // A typed search in paged mode keeps the first 997 matches on "Name
                            // (Key)". Their tags are positions in the full projects list.
                            IEnumerable<ProjectMatch<string, string, int>> projs = (from project in filteredProjects
                                                                         where (project.Name + " (" + project.Key + ")").Contains(partOfProjectName)
                                                                         select (new ProjectMatch<string, string, int>(project.Key, project.Name, projects.IndexOf(project)))).Take(ProjectComboBox.MAX_AMOUNT_OF_ELEMENTS);
                            foreach (ProjectMatch<string, string, int> proj in projs)
                            {
                                string s = proj.Name + " (" + proj.Key + ")";
                                InsertItemtoCombobox(jiraRibbon, s, proj.ProjIndex);
                            }
                            break;
                        }
                }
                InsertItemtoCombobox(jiraRibbon, "<< next >>", ProjectComboBox.NO_PROJ_TAG);

            }
            displayedProjects = (from project in jiraRibbon.cbProject.Items
                                 where project.Tag == ProjectComboBox.NO_PROJ_TAG
                                 select project).ToList();
            // The combo text is set to the first project entry: index 1 when unpaged, index 2 when
            // paged.
            if (displayedProjects.Count == 1)
            {
                if (jiraRibbon.cbProject.Items.Count > 1)
                {
                    jiraRibbon.cbProject.Text = jiraRibbon.cbProject.Items[1].Label;
                }
            }
            else if (displayedProjects.Count == 3)
            {
                if (jiraRibbon.cbProject.Items.Count > 3)
                {
                    jiraRibbon.cbProject.Text = jiraRibbon.cbProject.Items[2].Label;
                }
            }

        }

        private void InsertItemtoCombobox(JIRARibbon jiraRibbon, string label, int index)
        {
            RibbonDropDownItem item1 = jiraRibbon.Factory.CreateRibbonDropDownItem();
            item1.Label = label;
            item1.Tag = index;
            jiraRibbon.cbProject.Items.Add(item1);
        }

        #endregion

        #region hidele loginbutton
        //the login button is hidden when the user is logged offline
        public void HideLoginButton()
        {
            loginButton.Visible = false;
            startOffline.Visible = false;
        }

        // panels that depend on certain columns need to be hidden when those columns are not present
        public void HideColumnDependantPanels()
        {
            JIRAGroup.Visible = false;
            grFilter.Visible = false;
            optionsGroup.Visible = false;
            multipleWorkLogGroup.Visible = false;
        }

        public void ShowColumnDepentantPanels()
        {
            JIRAGroup.Visible = true;
            grFilter.Visible = true;
            optionsGroup.Visible = true;
            multipleWorkLogGroup.Visible = true;
        }


        #endregion

        #region ViewComments
        //button => calls ManageComments to display comments of selected issue
        private void ViewCommentBtn_Click(object sender, RibbonControlEventArgs e)
        {
            Ninjector.ninject.Get<SingleIssueActions>().InitComments();

        }
        #endregion

        #region InsertValueToCell
        //insert value into the cell of the selected issue and column name
        public void InsertValueToCell(string column, string value, string issueKey)
        {
            // "%" marks a new row with no key yet, so the value goes to the selected row instead
            // of a row found by key.
            if (issueKey == "%")
            {
                globalVariables.issueUtilsService.SetColumnValueForSelectedRow(value, column);
            }
            else
            {
                globalVariables.issueUtilsService.SetColumnValueForIssue(issueKey, value, column);
            }
        }
        #endregion

        #region GetValueFromCell
        //returns the string value of the cell of the column of the selected issue
        public string GetValueFromCell(string issueKey, string column)
        {
            // Same routing as InsertValueToCell: "%" reads the selected row and any other key
            // finds its row.
            if (issueKey == "%")
            {
                return globalVariables.issueUtilsService.GetColumValueFromSelectedRow(column);
            }
            else
            {
                return globalVariables.issueUtilsService.GetColumValueFromIssue(issueKey, column);
            }

        }
        #endregion

        //sets the visible items on the ribbon to be in the beginning state depending on the sheet state (offline, online, off)
        public void SetRibbonItemsVisiblity(SheetState sheetState)
        {
            switch (sheetState)
            {
                case SheetState.Online:
                    SetRibbonItemsVisiblityForLogOut(true);
                    break;
                // Offline starts from the logged-out layout and re-shows the groups that work
                // without a server. The issue type group stays hidden.
                case SheetState.Offline:
                    SetRibbonItemsVisiblityForLogOut(false);
                    newIssueGroup.Visible = true;
                    grFilter.Visible = true;
                    optionsGroup.Visible = true;
                    IssueTypeGroup.Visible = false;
                    legendGroup.Visible = true;
                    logOutGroup.Visible = true;
                    break;
                case SheetState.Off:
                    SetRibbonItemsVisiblityForLogOut(false);
                    break;
            }
        }

        //sets the visible items on the ribbon to be in the beginning state depending on if the user is logged in online or offline
        public void SetRibbonItemsVisiblityForLogOut(bool isVisible)
        {
            loginButton.Visible = !isVisible;
            refreshSheetButton.Visible = isVisible;
            btnRefreshSelected.Visible = isVisible;
            sendToJiraButton.Visible = isVisible;
            deleteMultipleIssuesFromJiraButton.Visible = isVisible;
            newIssueGroup.Visible = isVisible;
            filterGroup.Visible = isVisible;
            grFilter.Visible = isVisible;
            optionsGroup.Visible = isVisible;
            IssueTypeGroup.Visible = isVisible;
            legendGroup.Visible = isVisible;
            logOutGroup.Visible = isVisible;
            multipleWorkLogGroup.Visible = isVisible;
            dateGroup.Visible = isVisible;
            // When hiding the online items, JIRAGroup is forced visible. When showing them, it is
            // left as it is.
            if (!this.JIRAGroup.Visible && !isVisible)
            {
                this.JIRAGroup.Visible = !isVisible;
            }
        }

        private void EC365Btn_Click(object sender, RibbonControlEventArgs e)
        {
            var url = "https://wiki.vendor.example/wiki/spaces/ECSD/pages/1592295425/Excel+365+Connector+for+Jira";
            OpenLink(url);
        }

        private void EOLbtn_Click(object sender, RibbonControlEventArgs e)
        {
            var url = "https://wiki.vendor.example/wiki/spaces/ECSD/pages/2609283077/End-of-Life+Announcement";
            OpenLink(url);
        }

        private void OpenLink(string link)
        {
            System.Diagnostics.Process.Start(link);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
