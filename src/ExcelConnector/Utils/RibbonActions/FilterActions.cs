/*
 * Loads the issues of a saved filter, or of query text typed into the ribbon combo box, into the
 * active sheet. GetAndInsertFilterResultToSheet is the entry point. It refreshes agile data,
 * resolves the combo text to JQL, and passes it to SearchAndInsertIssues. That method checks for
 * unsaved edits, an empty query and the issue count before FetchAndInsertIssues downloads, clears,
 * parses and renders. Each remote or long step shows a ProgressDialog on its own thread and closes
 * it in a finally block. The shouldRestoreGroupingSettings field carries state from
 * VerifyIssueCount, which may switch subtask grouping off for a large result, back to
 * SearchAndInsertIssues, which switches it on again after insertion.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ninject;
using ExcelConnector.Api;
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using ExcelConnector.Forms;
using ExcelConnector.Models;
using ExcelConnector.Models.Issues;
using ExcelConnector.Services.Interfaces;
using log4net;
using Microsoft.Office.Tools.Ribbon;
using Thread = System.Threading.Thread;
using ThreadStart = System.Threading.ThreadStart;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using Settings = ExcelConnector.Properties.Settings;
using System.Net;
using ExcelConnector.Extensions;

namespace ExcelConnector.Utils.RibbonActions
{
    public class FilterActions
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IApiFacade apiFacade;
        private readonly IIssueUtilsService issueUtilsService;
        private readonly IAgileService agileService;
        private readonly IUserService userService;
        private readonly IRowsService rowsService;
        private readonly IColumnService columnService;
        private readonly ISheetService sheetService;
        private readonly IIssueFiltersStrategy issueFiltersStrategy;
        private readonly IUserFieldMetaData userFieldMetaData;

        /// <summary>
        /// Read from Globals on every access rather than cached, so each call works with the ribbon
        /// instance currently registered there.
        /// </summary>
        private JIRARibbon JiraRibbon
        {
            get { return Globals.Ribbons.ExcelConnectorRibbon; }
        }

        /// <summary>
        /// Set only by VerifyIssueCount when it turns GroupSubtaskOption off after the user
        /// confirms a large download. Cleared by SearchAndInsertIssues once it has set the option
        /// back to true.
        /// </summary>
        private bool shouldRestoreGroupingSettings = false;

        [Inject]
        public FilterActions(IApiFacade apiFacade, IIssueUtilsService issueUtilsService, IAgileService agileService, IUserService userService, IRowsService rowsService, IColumnService columnService, ISheetService sheetService, IIssueFiltersStrategy issueFiltersStrategy, IUserFieldMetaData userFieldMetaData)
        {
            this.apiFacade = apiFacade;
            this.issueUtilsService = issueUtilsService;
            this.agileService = agileService;
            this.userService = userService;
            this.rowsService = rowsService;
            this.columnService = columnService;
            this.sheetService = sheetService;
            this.issueFiltersStrategy = issueFiltersStrategy;
            this.userFieldMetaData = userFieldMetaData;
        }

        /// <summary>
        /// Rebuilds the dropdown from issueFiltersStrategy plus two built-in queries appended at
        /// the end. Each item carries its Filter in Tag. JiraRibbon.filters is replaced, so
        /// GetJqlFromSelectedFilter later matches names against this same list, built-ins included.
        /// </summary>
        public void RefreshFiltersInDropdown()
        {
            if (JiraRibbon.LoggedOn)
            {
                // Cleared first so repeated refreshes do not leave duplicate entries in the combo
                // box.
                JiraRibbon.cbFilters.Items.Clear();
                JiraRibbon.filters = issueFiltersStrategy.GetFilters();
                // The built-ins are added to the list returned by the strategy itself, so they
                // appear after the user's own filters.
                JiraRibbon.filters.Add(new Filter(Translations.translate.FilterActionsMyOpenIssues, "assignee = currentUser() AND resolution = Unresolved ORDER BY updatedDate DESC"));
                JiraRibbon.filters.Add(new Filter(Translations.translate.FilterActionsReportedByMe, "reporter = currentUser() ORDER BY createdDate DESC"));
                foreach (Filter filter in JiraRibbon.filters)
                {
                    RibbonDropDownItem newItem = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                    newItem.Label = filter.Name;
                    newItem.Tag = filter;
                    JiraRibbon.cbFilters.Items.Add(newItem);
                }
            }
            else
            {
                // When not logged on, the dropdown and the filters list are left as they were.
                System.Windows.Forms.MessageBox.Show(Translations.translate.FilterActionsLoginRequired);
            }
        }

        /// <summary>
        /// Any exception is contained here and never rethrown. A TimeoutException from the REST
        /// models shows a message; any other exception is only logged with its stack trace.
        /// </summary>
        public void GetAndInsertFilterResultToSheet()
        {
            try
            {
                // Agile data is refreshed before the search, so it is current when the issues are
                // parsed and inserted.
                agileService.Refresh();
                SearchAndInsertIssues(GetJqlFromSelectedFilter());
                // Runs only on non-cloud servers, after the search, so it reads the sheet as just
                // loaded. It also runs when SearchAndInsertIssues returned early.
                if (!ServerInfo.isCloudPlatform()) userService.UpdateAssignableUsersPerProjectsFromSheet();
            }
            catch (ExcelConnector.Api.REST.Models.TimeoutException)
            {
                MessageBox.Show(Translations.translate.FilterActionsOperationTimedOut);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected Error occurred while getting issues: " + ex.Message);
                log.ErrorStackTrace(ex);
            }
        }

        /// <summary>
        /// Matches the combo text against filter names using exact, case-sensitive equality, and
        /// the first match wins. If nothing matches, the text itself is returned as raw JQL; for
        /// example, typing "project = ABC" matches no name and is sent unchanged.
        /// </summary>
        private string GetJqlFromSelectedFilter()
        {
            Filter selectedFilter = null;

            // The list is null when RefreshFiltersInDropdown has never run. Favourites are then
            // loaded from the API so that names can still resolve, but this list lacks the two
            // built-in entries.
            if (JiraRibbon.filters == null)
            {
                JiraRibbon.filters = apiFacade.GetUserFavouriteFilters();
            }

            foreach (Filter filter in JiraRibbon.filters)
            {
                if (filter.Name == JiraRibbon.cbFilters.Text)
                {
                    selectedFilter = filter;
                    break;
                }
            }

            return selectedFilter != null ? selectedFilter.Jql : JiraRibbon.cbFilters.Text;
        }

        /// <summary>
        /// Runs the guards in order (unsaved edits, empty query, count check) and fetches only if
        /// all pass. The grouping option is restored only after a fetch that completed without an
        /// exception.
        /// </summary>
        private void SearchAndInsertIssues(string jql)
        {
            // Checked before any server call, so nothing is requested when the user chooses to
            // keep edits.
            if (KeepChangesIfAny())
            {
                log.Debug("Stopped fetching issues as the user decided to keep his changes");
                return;
            }

            // Only null or empty text is rejected here; whitespace-only text goes on to the count
            // query.
            if (string.IsNullOrEmpty(jql))
            {
                MessageBox.Show(Translations.translate.FilterActionsJqlEmpty, Translations.translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // VerifyIssueCount shows its own messages, so a false result just stops here.
            if (!VerifyIssueCount(jql)) return;
            FetchAndInsertIssues(jql);

            if (shouldRestoreGroupingSettings)
            {
                Settings.Default.GroupSubtaskOption = true;
                shouldRestoreGroupingSettings = false;
            }
        }

        /// <summary>
        /// The download happens before ClearSheet, so if it throws, the sheet is left untouched.
        /// Parsing precedes rendering, and the ribbon search is cleared last.
        /// </summary>
        private void FetchAndInsertIssues(string jql)
        {
            List<Issue> issues = FetchIssuesFromJira(jql);
            ClearSheet();
            issueUtilsService.ParseJiraResponse(issues);
            RenderIssues(issues);
            JiraRibbon.ClearSearch();
        }

        /// <summary>
        /// Returns true only when append mode is off and the sheet reports changes. In append mode
        /// the existing rows are not cleared, so changes are not checked at all.
        /// </summary>
        private bool KeepChangesIfAny()
        {
            bool appendIssues = JiraRibbon.cbAppendIssues.Checked;

            if (!appendIssues)
            {
                return sheetService.IsSheetChanged();
            }

            return false;
        }

        /// <summary>
        /// Loads/Fetches Issues by making use of Api(), a progressive dialog is shown while issues are being loaded
        /// </summary>
        /// <returns>Issues to insert into the sheet given the filter parameters</returns>
        /// <param name="jql">jql, the jql query to be sent to JIRA.</param>
        private List<Issue> FetchIssuesFromJira(string jql)
        {
            // ShowDialog blocks, so the dialog runs on its own thread while this thread makes the
            // blocking API call. The finally block closes it through BeginInvokeIfRequired whether
            // the call returns or throws.
            ProgressDialog fetchIssuesProgressDialog = new ProgressDialog(Translations.translate.FilterActionsFetching, true);
            var fetchingLaunchThread = new Thread(new ThreadStart(() => fetchIssuesProgressDialog.ShowDialog()));
            fetchingLaunchThread.Start();
            try
            {
                return apiFacade.GetIssuesFromJql(jql);
            }
            finally
            {
                fetchIssuesProgressDialog.BeginInvokeIfRequired(new MethodInvoker(() => fetchIssuesProgressDialog.Close()));
            }
        }

        /// <summary>
        /// Verifies the issue count from a JQL, a progressive dialog is shown while JQL is being verified.
        /// </summary>
        /// <param name="jql">jql, the jql query to be sent to JIRA.</param>
        /// <returns>true to fetch issues from JQL, false to cancel fetching issues</returns>
        private bool VerifyIssueCount(string jql)
        {
            // Same dialog pattern as FetchIssuesFromJira, wrapped around the count query.
            ProgressDialog fetchIssueCountProgressDialog = new ProgressDialog(Translations.translate.FilterActionsValidating, true);
            var fetchingLaunchThread = new Thread(new ThreadStart(() => fetchIssueCountProgressDialog.ShowDialog()));
            fetchingLaunchThread.Start();
            int issueCount;
            try
            {
                issueCount = apiFacade.GetCountOfIssuesInFilter(jql);
            }
            catch (ErrorResponseException e)
            {
                // A 400 response is reported as errors in the JQL. Any other status code is shown
                // together with the server's error text.
                if (e.StatusCode == HttpStatusCode.BadRequest)
                {
                    // The progress dialog is passed as the owner, so this message is parented to
                    // that dialog.
                    MessageBox.Show(fetchIssueCountProgressDialog, string.Format(Translations.translate.FilterActionsErrorsInJql, "\n\n", e.ErrorResponse.ToHumanReadableString()), Translations.translate.FilterActionsUnableToGetIssues, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(fetchIssueCountProgressDialog, string.Format(Translations.translate.FilterActionsGotResponsesFromJira, e.StatusCode, "\n\n", e.ErrorResponse.ToHumanReadableString(), Translations.translate.FilterActionsUnableToGetIssues));
                }

                // Returning false from inside the catch still runs the finally block, so the
                // dialog is closed before the caller sees the result.
                return false;
            }
            finally
            {
                fetchIssueCountProgressDialog.BeginInvokeIfRequired(new MethodInvoker(() => fetchIssueCountProgressDialog.Close()));
            }

            // No matching issues ends the operation with an informational message; the sheet is
            // not cleared.
            if (issueCount == 0)
            {
                MessageBox.Show(Translations.translate.FilterActionsNoIssuesFound, Translations.translate.Confirmation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // Only a count strictly greater than MAX_ISSUES_BEFORE_WARNING asks for confirmation;
            // a count equal to the limit loads silently. The wording differs depending on whether
            // subtask grouping is on.
            if (issueCount > DownloadingIssues.MAX_ISSUES_BEFORE_WARNING)
            {
                DialogResult confirmation;
                // Settings.Default is null-checked before its option is read.
                if (Settings.Default != null && Settings.Default.GroupSubtaskOption)
                {
                    confirmation = MessageBox.Show(string.Format(Translations.translate.FilterActionsTimeConsumingSubtasks, issueCount, "\n\n"), Translations.translate.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                }
                else
                {
                    confirmation = MessageBox.Show(string.Format(Translations.translate.FilterActionsTimeConsuming, issueCount, "\n\n"), Translations.translate.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                }

                if (confirmation.Equals(DialogResult.No))
                {
                    return false;
                }

                // Reached only after Yes. Grouping is switched off for this load, and the flag
                // lets SearchAndInsertIssues switch it back on afterwards.
                if (Settings.Default != null && Settings.Default.GroupSubtaskOption)
                {
                    Settings.Default.GroupSubtaskOption = false;
                    shouldRestoreGroupingSettings = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the sheet if the Append Issues checkbox is unchecked and the sheet has columns
        /// </summary>
        private void ClearSheet()
        {
            if (sheetService.HasColumns() && !JiraRibbon.cbAppendIssues.Checked)
            {
                issueUtilsService.ClearIssuesFromSheet();
            }
        }

        /// <summary>
        /// Renders Issues fetched from the Jira query, a progressive dialog is shown while issues are being rendered.
        /// </summary>
        /// <param name="issues">List of issues fetched from a JQL</param>
        private void RenderIssues(List<Issue> issues)
        {
            // Same dialog pattern, wrapped around writing the issues into the sheet.
            ProgressDialog renderingProgressDialog = new ProgressDialog(Translations.translate.FilterActionsRendering, true);
            var renderingLaunchThread = new Thread(new ThreadStart(() => renderingProgressDialog.ShowDialog()));
            renderingLaunchThread.Start();
            try
            {
                issueUtilsService.InsertIssuesToSheet(issues);
            }
            finally
            {
                renderingProgressDialog.BeginInvokeIfRequired(new MethodInvoker(() => renderingProgressDialog.Close()));
            }

            // Runs after the dialog is closed. If the insert throws, grouping and auto-fit are
            // skipped and the exception propagates.
            rowsService.GroupSubTasksUnderIssue(true, false);
            columnService.AutoFitVisibleColumns();
        }
    }
}
