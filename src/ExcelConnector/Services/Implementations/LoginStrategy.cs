/*
 * Chooses and runs one of four login flows depending on workbook and sheet state. If another sheet
 * is already online, its URL is reused and the sheet is generated with no login form. Otherwise an
 * empty sheet prompts for URL and credentials, logs in, refreshes caches and generates the sheet.
 * A sheet generated by this add-in logs in with its stored URL or a prompted one. Any other sheet
 * is treated as a Jira export and rebuilt: its visible columns and issue keys are captured, the
 * sheet is cleared and regenerated, and the issues are fetched again and written back. Each long
 * step runs behind a ProgressDialog shown on its own thread and closed in a finally block.
 */
using ExcelConnector.Api;
using ExcelConnector.Constants;
using ExcelConnector.Extensions;
using ExcelConnector.Forms;
using ExcelConnector.Models.Issues;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using log4net;
using Ninject;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
namespace ExcelConnector.Services.Implementations
{
    public class LoginStrategy : ILoginStrategy
    {

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IWorkbookService workbookService;
        private readonly ISheetService sheetService;
        private readonly IApiFacade apiFacade;
        private readonly IMetaService metaService;
        private readonly IUserService userService;
        private readonly IRowsService rowsService;
        private readonly IColumnService columnService;
        private readonly ILocationService locationService;
        private readonly IEventsService eventsService;
        private readonly IIssueUtilsService issueUtilsService;
        /// <summary>
        /// Read from the global ribbon on each access, so LoggedOn and the license label change the
        /// live ribbon.
        /// </summary>
        private JIRARibbon JiraRibbon
        {
            get
            {
                return Globals.Ribbons.ExcelConnectorRibbon;
            }
        }

        /// <summary>
        /// Ninject supplies all ten services; the class keeps no other state.
        /// </summary>
        [Inject]
        public LoginStrategy(IWorkbookService workbookService, ISheetService sheetService, IApiFacade apiFacade, IMetaService metaService, IUserService userService, IRowsService rowsService, IColumnService columnService, ILocationService locationService, IEventsService eventsService, IIssueUtilsService issueUtilsService)
        {
            this.workbookService = workbookService;
            this.sheetService = sheetService;
            this.apiFacade = apiFacade;
            this.metaService = metaService;
            this.userService = userService;
            this.rowsService = rowsService;
            this.columnService = columnService;
            this.locationService = locationService;
            this.eventsService = eventsService;
            this.issueUtilsService = issueUtilsService;
        }

        /// <summary>
        /// Redirects to right login method based on sheets state
        /// </summary>
        /// <returns>Boolean based on login result</returns>
        public bool LoginToSheet()
        {
            // Checked first, so an existing online sheet wins even when the active sheet is empty.
            if (workbookService.IsAnySheetOnline())
            {
                return LoginToAnotherSheet();
            }

            if (sheetService.IsSheetEmpty())
            {
                return LoginToEmptySheet();
            }

            // A non-empty sheet not generated by this add-in is taken to be a Jira export.
            return sheetService.IsGeneratedByEC() ? LoginToEcSheet() : LoginToJiraSheet();
        }

        /// <summary>
        /// Copies and generates sheet from an existing EC Sheet which has URL defined 
        /// </summary>
        /// <returns>Boolean based on login result</returns>
        private bool LoginToAnotherSheet()
        {
            ProgressDialog fetchingScreen = new ProgressDialog(translate.LoginActionsLoggingIn, true);
            // ShowDialog blocks, so the dialog runs its modal loop on a separate thread while the
            // work below continues on this one.
            new Thread(() => fetchingScreen.ShowDialog()).Start();
            try
            {
                // Only this flow catches exceptions: any failure is logged and reported as false.
                // No login form is shown and apiFacade.Login is not called here.
                sheetService.GenerateSheet(sheetService.GetURLFromSheet(workbookService.GetAnyOnlineSheet()));
                return true;
            }
            catch (System.Exception ex)
            {
                log.Error("Cannot login to another Sheet.");
                log.ErrorStackTrace(ex);
                return false;
            }
            finally
            {
                fetchingScreen.BeginInvokeIfRequired(() => fetchingScreen.Close());
            }
        }

        /// <summary>
        /// Generates new sheet and logs in
        /// </summary>
        /// <returns>Boolean based on login result</returns>
        private bool LoginToEmptySheet()
        {
            // false is passed where the sheet has no stored URL; the EC flow passes true when a
            // URL exists.
            LoginForm login = Ninjector.ninject.Get<LoginForm>().Initialize(false);
            login.ShowDialog();
            // Closing the form ends the flow before the server is contacted.
            if (login.isUserClosedLoginForm)
            {
                return false;
            }
            else
            {
                // Whitespace is removed everywhere, not only at the ends, and then one trailing
                // slash is dropped: " host / " becomes "host/", then "host". Only one slash goes,
                // so "host//" ends as "host/".
                login.url = RemoveWhitespacesFromString(login.url);
                if (login.url[login.url.Length - 1].ToString().Equals("/"))
                {
                    login.url = login.url.Substring(0, login.url.Length - 1);
                }

                ProgressDialog fetchingScreen = new ProgressDialog(translate.LoginActionsLoggingIn, true);
                new Thread(() => fetchingScreen.ShowDialog()).Start();
                try
                {

                    bool loggedIn = apiFacade.Login(login.url, login.username, login.password);
                    // Set before the check, so a failed attempt also leaves the ribbon marked as
                    // logged off.
                    JiraRibbon.LoggedOn = loggedIn;

                    if (!loggedIn)
                    {
                        return false;
                    }
                    JiraRibbon.LicenseBtn.Label = string.Format(translate.RibbonAboutEC, apiFacade.GetAddInVersion());

                    // Reporters and metadata are refreshed only after a successful login and
                    // before the sheet is generated from the URL.
                    userService.UpdateCachedReporters();
                    metaService.UpdateMeta();
                    sheetService.GenerateSheet(login.url);
                    return true;
                }
                finally
                {
                    fetchingScreen.BeginInvokeIfRequired(() => fetchingScreen.Close());
                }
            }
        }

        /// <summary>
        /// Logs in to generated EC sheet
        /// </summary>
        /// <returns>Boolean based on login result</returns>
        private bool LoginToEcSheet()
        {
            // A sheet generated by this add-in may lack a stored URL. In that case the form asks
            // for one, and the sheet is regenerated after login.
            string url = sheetService.GetURLFromActiveSheet();
            bool generateSheet = false;
            LoginForm login;

            if (string.IsNullOrEmpty(url))
            {
                login = Ninjector.ninject.Get<LoginForm>().Initialize(false);
                login.ShowDialog();
                url = login.url;
                generateSheet = true;
            }
            else
            {
                // With a stored URL, login.url is never read; the stored value is used.
                login = Ninjector.ninject.Get<LoginForm>().Initialize(true);
                login.ShowDialog();
            }
            if (login.isUserClosedLoginForm)
            {
                return false;
            }
            else
            {
                // Both branches go through the same cleanup as the empty-sheet flow.
                url = RemoveWhitespacesFromString(url);
                if (url[url.Length - 1].ToString().Equals("/"))
                {
                    url = url.Substring(0, url.Length - 1);
                }

                ProgressDialog fetchingScreen = new ProgressDialog(translate.LoginActionsLoggingIn, true);
                new Thread(() => fetchingScreen.ShowDialog()).Start();
                try
                {
                    // Column numbers are recorded from the current sheet before login and before
                    // any regeneration.
                    locationService.RememberColumnNumbersFromSheet();
                    bool loggedIn = apiFacade.Login(url, login.username, login.password);
                    JiraRibbon.LoggedOn = loggedIn;

                    if (!loggedIn)
                    {
                        return false;
                    }
                    JiraRibbon.LicenseBtn.Label = string.Format(translate.RibbonAboutEC, apiFacade.GetAddInVersion());

                    userService.UpdateCachedReporters();
                    metaService.UpdateMeta();
                    // Runs after UpdateMeta. UserService resolves the sheet's project names to
                    // keys through metaService.GetProjects.
                    userService.UpdateAssignableUsersPerProjectsFromSheet();

                    // Only a URL from the form triggers regeneration and autofit; a sheet with a
                    // stored URL keeps its content.
                    if (generateSheet)
                    {
                        sheetService.GenerateSheet(url);
                        columnService.AutoFitVisibleColumns();
                    }

                    return true;
                }
                finally
                {
                    fetchingScreen.BeginInvokeIfRequired(() => fetchingScreen.Close());
                }
            }
        }

        /// <summary>
        /// Regenerates Jira sheet with updated issues data
        /// </summary>
        /// <returns>Boolean based on login result</returns>
        private bool LoginToJiraSheet()
        {
            // Unlike the other flows, the stored URL is passed to Login without whitespace or
            // trailing-slash cleanup.
            sheetService.RemoveShapes();
            string url = sheetService.GetURLFromActiveSheet();


            LoginForm login = Ninjector.ninject.Get<LoginForm>().Initialize(true);
            login.ShowDialog();
            if (login.isUserClosedLoginForm)
            {
                return false;
            }
            else
            {
                // Declared outside the try so the values captured inside it are still available
                // once the first dialog has closed.
                string[] downloadedColumnNames;
                string[] issueKeys;

                ProgressDialog fetchingScreen = new ProgressDialog(translate.LoginActionsLoggingIn, true);
                new Thread(() => fetchingScreen.ShowDialog()).Start();
                try
                {

                    bool loggedIn = apiFacade.Login(url, login.username, login.password);
                    JiraRibbon.LoggedOn = loggedIn;

                    if (!loggedIn)
                    {
                        return false;
                    }

                    userService.UpdateCachedReporters();
                    JiraRibbon.LicenseBtn.Label = string.Format(translate.RibbonAboutEC, apiFacade.GetAddInVersion());

                    // Headers and issue keys are captured before ClearSheet wipes them. The
                    // headers later decide which columns are shown again, and the keys decide
                    // which issues are fetched.
                    downloadedColumnNames = columnService.GetColumnNamesFromJiraSheet(SheetConstants.SHEET_HEADER_ROW);
                    issueKeys = sheetService.GetIssueKeysFromJiraGeneratedSheet();
                    sheetService.ClearSheet();
                    metaService.UpdateMeta();
                    sheetService.GenerateSheet(url);
                }
                finally
                {
                    fetchingScreen.BeginInvokeIfRequired(() => fetchingScreen.Close());
                }


                // The fetch runs with its own dialog after the first dialog is closed. If it
                // throws, the method exits with the sheet regenerated but empty of issues.
                List<Issue> issues = GetIssuesFromJIRA(issueKeys);

                ProgressDialog loadingIssuesScreen = new ProgressDialog(translate.LoginActionsRendering);
                new Thread(() => loadingIssuesScreen.ShowDialog()).Start();
                // One progress step per issue, matching the increment in the insert loop.
                loadingIssuesScreen.SetProgressBar(issues.Count);
                try
                {
                    metaService.UpdateEditMetaAndTransitions(issues);

                    // A set removes duplicate names: five issues across two projects give two
                    // entries, so create meta is filled once per project.
                    HashSet<string> issueProjects = new HashSet<string>();
                    foreach (Issue issue in issues)
                    {
                        issueProjects.Add(issue.Fields["project"].ViewableContent);
                    }

                    metaService.FillCreateMetaDetailsForProject(issueProjects);
                    // All inserted headers are hidden here, and the loop further down shows only
                    // those the original sheet had. The visible layout therefore follows the
                    // user's former columns.
                    columnService.InsertColumnsToSheet(issues, issueProjects, false);
                    string[] availableColumns = columnService.GetColumnNamesFromJiraSheet(SheetConstants.SHEET_HEADER_ROW);
                    columnService.HideColumns(availableColumns);

                    // The empty row is found on the header keys row (3), not the header row.
                    int firstCleanRow = locationService.GetFirstEmptyRow(SheetConstants.SHEET_HEADER_KEYS_ROW);

                    metaService.RefreshCreateMetaForIssues(issues);
                    foreach (Issue issue in issues)
                    {
                        // Each issue takes the next row: starting at 5, three issues land on rows
                        // 5, 6 and 7.
                        issueUtilsService.InsertIssueToSheet(issue, firstCleanRow);
                        firstCleanRow += 1;
                        loadingIssuesScreen.BeginInvokeIfRequired(() => loadingIssuesScreen.IncrementProgressBar());
                    }
                    foreach (string columnName in downloadedColumnNames)
                    {
                        columnService.ToggleColumnVisibility(columnName, true);
                    }
                    eventsService.DisableEventHandlerOnSheet();
                    // Runs after the issues are written, so the sheet's project names can be read
                    // from the new rows.
                    userService.UpdateAssignableUsersPerProjectsFromSheet();
                }
                finally
                {
                    loadingIssuesScreen.BeginInvokeIfRequired(() => loadingIssuesScreen.Close());
                }
                // These final steps run outside the try, so they are skipped if rendering throws.
                // Column numbers are remembered last, after autofit and sub-task grouping.
                columnService.AutoFitVisibleColumns();
                rowsService.GroupSubTasksUnderIssue(true, false);
                eventsService.DisableEventHandlerOnSheet();
                locationService.RememberColumnNumbersFromSheet();

                return true;
            }
        }

        /// <summary>
        /// Drops every character for which char.IsWhiteSpace is true, including tabs, newlines and
        /// inner spaces. The output is never longer than the input, so the builder capacity never
        /// needs to grow.
        /// </summary>
        private string RemoveWhitespacesFromString(string str)
        {
            var sb = new System.Text.StringBuilder(str.Length);
            for (int i = 0; i < str.Length; i++)
            {
                var c = str[i];
                if (!char.IsWhiteSpace(c))
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets issues from jira extracted from regenerated sheet
        /// </summary>
        /// <param name="issueKeys">issue keys that will be downloaded</param>
        /// <returns></returns>
        private List<Issue> GetIssuesFromJIRA(string[] issueKeys)
        {

            ProgressDialog fetchIssuesProgressDialog = new ProgressDialog(translate.LoginActionsFetching, true);
            new Thread(() => fetchIssuesProgressDialog.ShowDialog()).Start();
            try
            {
                // The key array is copied into a new List; an empty array still goes through the
                // call.
                return issueUtilsService.GetIssuesFromJira(new List<string>(issueKeys), false);
            }
            finally
            {
                fetchIssuesProgressDialog.BeginInvokeIfRequired(() => fetchIssuesProgressDialog.Close());
            }
        }
    }
}
