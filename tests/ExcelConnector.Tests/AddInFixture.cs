using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExcelConnector.Api;
using ExcelConnector.Api.REST;
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using ExcelConnector.Forms;
using ExcelConnector.Properties;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using ExcelConnector.Utils;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Ninject;
using Xunit;
using WinForms = System.Windows.Forms;

namespace ExcelConnector
{
    /// <summary>
    /// The add-in started once per test run, as the host starts it: an Excel application with a
    /// workbook, then Load. Globals and the container live as long as the process, as in Excel.
    /// The settings (kept across runs) start from their defaults, the wiki of the update check is
    /// a stand-in server of the fixture's own.
    /// </summary>
    public class AddInFixture : IDisposable
    {
        public Application Application { get; } = new Application();

        public ThisAddIn AddIn { get; }

        /// <summary>A stand-in JIRA server (Server deployment) for tests that change no data.</summary>
        public JiraServer.Server Server { get; } = new JiraServer.Server(port: 0);

        public AddInFixture()
        {
            Server.Start();
            ResetSettings();
            Application.Workbooks.Add();
            AddIn = new ThisAddIn(new ApplicationFactory(), Application);
            AddIn.Load();
        }

        public JIRARibbon Ribbon => Globals.Ribbons.ExcelConnectorRibbon;

        public Worksheet Sheet => (Worksheet)Application.ActiveSheet;

        public static T Get<T>() => Ninjector.ninject.Get<T>();

        /// <summary>
        /// Every setting at its default, but the wiki address: the fixture's server. (Mono resets
        /// only settings already read.)
        /// </summary>
        public void ResetSettings()
        {
            Settings.Default.Timeout.ToString();
            Settings.Default.Reset();
            Settings.Default.ConfluenceBaseUrl = Server.BaseUrl;
        }

        /// <summary>
        /// The settings to their defaults, then logs out the active sheet (if logged in), opens a
        /// new empty sheet and logs it in to the
        /// server as the login code does BEHIND the licence check, which the stand-in refuses:
        /// ApiFacade.Login's steps before the check (credentials, server info, the connector), its
        /// step after it (the version check), then the rest of LoginStrategy.LoginToEmptySheet and
        /// LoginActions.LoginButtonClick. The end-of-life notice of every login is closed; the
        /// texts of the dialogs seen are returned.
        /// </summary>
        public List<string> LogIn(JiraServer.Server server = null, string user = "admin", string password = "admin")
        {
            string url = (server ?? Server).BaseUrl;
            ResetSettings();
            Ribbon.DoLogOut();
            Application.ActiveWorkbook.Worksheets.Add();
            return Dialogs.Answer(() =>
            {
                var apiFacade = (ApiFacade)Get<IApiFacade>();
                var factory = Get<IApiFacadeStrategiesFactory>();
                string credentials = JiraCredentialEncoder.GetEncodedCredentials(user, password);
                ServerInfo.CURRENT = new JiraRestClientWrapper(new RestClient(url, credentials)).RequestAndDeserialize<ServerInfo>("/rest/api/2/serverInfo", ServerInfo.UNKNOWN);
                var api = new JiraRestConnector(url, credentials, factory.GetJiraSolutionMap().GetJiraSolutionImplementation(ServerInfo.CURRENT.DeploymentType ?? "Server"),
                    factory.GetIssueCreationStrategyMap(), factory.GetIssueTypeConversionStrategy());
                Set(apiFacade, "base64Credentials", credentials);
                Set(apiFacade, "api", api);
                if (!(bool)typeof(ApiFacade).GetMethod("TestVersion", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(apiFacade, null))
                {
                    throw new InvalidOperationException("version check failed");
                }

                // LoginStrategy.LoginToEmptySheet after apiFacade.Login.
                Get<IEventsService>().DisableEventHandlerOnSheet();
                Ribbon.LoggedOn = true;
                Ribbon.LicenseBtn.Label = string.Format(translate.RibbonAboutEC, apiFacade.GetAddInVersion());
                Get<IUserService>().UpdateCachedReporters();
                Get<IMetaService>().UpdateMeta();
                Get<ISheetService>().GenerateSheet(url);

                // LoginActions.LoginButtonClick after loginStrategy.LoginToSheet.
                Get<IECSheetsService>().AddECSheetsWhenNotExists();
                Get<IUserFieldMetaData>().RecreateData();
                Get<ILocationService>().RefreshAndGetColumnLocations();
                Ribbon.SetProjectComboboxItems(Ribbon, "");
                Ribbon.HideLoginButton();
                Ribbon.SetRibbonItemsVisiblityForLogOut(true);
                Get<IEventsService>().AddEventHandlerToSheet();
                IUpdateChecker updateChecker = Get<IUpdateChecker>();
                if (updateChecker.IsUpdateAvailable())
                {
                    updateChecker.ShowNewVersionAvailableNotification();
                }
                // The update check's progress dialog closes on its thread first (Mono's ShowDialog
                // walks the open forms of every thread).
                Dialogs.Settle();
                updateChecker.ShowEndOfLifeNotification();
                if (!Get<ISheetService>().HasColumns())
                {
                    Ribbon.HideColumnDependantPanels();
                }
                Get<IWorkbookService>().SetCurrentSheetState(SheetState.Online);
                Get<ILoggedInUserService>().RefreshLoggedInUserData();
            });
        }

        /// <summary>
        /// Logs out every sheet of every workbook, one after the other as a user would, then opens
        /// a new empty sheet: the add-in as before any login.
        /// </summary>
        public void LogOutAll()
        {
            foreach (Workbook workbook in Application.Workbooks)
            {
                foreach (Worksheet sheet in workbook.Worksheets)
                {
                    if (sheet.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        sheet.Activate();
                        Ribbon.DoLogOut();
                    }
                }
            }
            Application.ActiveWorkbook.Worksheets.Add();
        }

        /// <summary>
        /// Gets the results of a saved filter (by name) or typed JQL into the sheet as the ribbon
        /// does, replacing or appended; returns the dialogs seen.
        /// </summary>
        public List<string> GetResults(string filterOrJql, bool append = false)
        {
            Ribbon.cbFilters.Text = filterOrJql;
            Ribbon.cbAppendIssues.Checked = append;
            return Dialogs.Answer(() => Ribbon.btnGetFilterResults.RaiseClick());
        }

        /// <summary>The issue keys in the sheet's first column, from row 5 down.</summary>
        public List<string> Keys()
        {
            var keys = new List<string>();
            for (int row = 5; Sheet.Cells[row, 1].Value != null; row++)
            {
                keys.Add((string)Sheet.Cells[row, 1].Value);
            }
            return keys;
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    [CollectionDefinition("AddIn")]
    public class AddInCollection : ICollectionFixture<AddInFixture>
    {
    }

    /// <summary>
    /// Answers the modal forms an action opens on the test thread, as a user would: a WinForms
    /// timer hands each one to answer (which fills it and returns true once it closed it), or
    /// closes it. Progress dialogs run on their own threads and close themselves. (Forms shown
    /// without a dialog are found in Application.OpenForms; after closing one, a test pumps the
    /// messages with Application.DoEvents, as the host's message loop would, or Mono ends the next
    /// dialog's loop early.)
    /// </summary>
    public static class Dialogs
    {
        public static List<string> Answer(Action action, Func<WinForms.Form, bool> answer = null)
        {
            var seen = new List<string>();
            var handled = new HashSet<WinForms.Form>();
            var timer = new WinForms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (WinForms.Form form in Forms()
                    .Where(f => f.Modal && f.Visible && !(f is ProgressDialog) && handled.Add(f)).ToList())
                {
                    seen.Add(form.GetType().Name + ": " + Text(form));
                    if (answer == null || !answer(form))
                    {
                        // As a user's click would, the focus leaves any text box first (see Press).
                        form.Focus();
                        form.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
                Settle();
            }
            return seen;
        }

        /// <summary>
        /// Waits until the progress dialogs have closed on their threads, as a user waits before the
        /// next click (Mono's WinForms crashes on a text box's caret drawn from two threads at once).
        /// </summary>
        public static void Settle()
        {
            for (int wait = 0; wait < 400 && Forms().Any(f => f is ProgressDialog); wait++)
            {
                System.Threading.Thread.Sleep(25);
            }
            System.Threading.Thread.Sleep(50);
            WinForms.Application.DoEvents();
        }

        /// <summary>The open forms (a copy; other threads open and close progress dialogs).</summary>
        public static List<WinForms.Form> Forms()
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return WinForms.Application.OpenForms.Cast<WinForms.Form>().ToList();
                }
                catch (InvalidOperationException) when (attempt < 100)
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// Clicks the button of a form (a message box's too) that shows text. As with a mouse click,
        /// the button takes the focus first (so a text box gives up Mono's caret, which otherwise
        /// outlives a closed form and is drawn by the next dialog).
        /// </summary>
        public static bool Press(WinForms.Form form, string text)
        {
            WinForms.Button button = form.Controls.OfType<WinForms.Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
            button?.Focus();
            button?.PerformClick();
            return button != null;
        }

        /// <summary>The texts a form shows, its title first.</summary>
        public static string Text(WinForms.Control control)
        {
            var field = control.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return string.Join(" | ", new[] { control.Text, field?.GetValue(control) as string }
                .Concat(control.Controls.Cast<WinForms.Control>().Select(Text)).Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
