using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using Excel2JIRA.Constants;
using Excel2JIRA.Properties;
using Excel2JIRA.REST;
using Excel2JIRA.Ribbon;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Newtonsoft.Json.Linq;
using Xunit;
using Forms = System.Windows.Forms;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// The add-in started once, as the host starts it (Globals take one Mainframe per process), on a
    /// workbook whose active sheet (the one whose edits the add-in tracks) each test lays out as the
    /// add-in lays out a sheet: the JIRA link in A2, the issue count in A3, the headers in row 4, the
    /// issues from row 5 and one more row below them.
    /// </summary>
    public class AddInFixture
    {
        public const string Credentials = "YWRtaW46YWRtaW4="; // admin:admin

        public AddInFixture()
        {
            Application = new Application();
            Application.Workbooks.Add();
            Sheet = (Worksheet)Application.ActiveSheet;
            AddIn = new Mainframe(new ApplicationFactory(), Application);
            AddIn.Load();
            Ribbon = AddIn.Ribbons.OfType<JIRARibbon>().Single();
        }

        public Application Application { get; }

        public Worksheet Sheet { get; }

        public Mainframe AddIn { get; }

        public JIRARibbon Ribbon { get; }

        /// <summary>
        /// Empties the sheet and lays it out for the server at baseUrl (no link when null): the given
        /// headers and one row per key, white as a refresh leaves them. The settings (kept across runs) are set to
        /// their defaults, but for the connection prompt, which is skipped.
        /// </summary>
        public void LayOut(string baseUrl, string[] headers, params string[] keys)
        {
            Settings settings = Settings.Default;
            settings.SkipInternetConnMessage = true;
            settings.ShowSubtasks = settings.AppendIssues = settings.OriginalEstimate = settings.RemainingEstimate = settings.TimeSpent = false;
            settings.DateFormat = "d\\/MMM\\/yy";
            settings.DateTimeFormat = "dd\\/MMM\\/yy h:mm tt";
            // The add-in writes its sheet with events off (ExcelWorker.UnProtectSheet); so does this layout.
            Application.EnableEvents = false;
            Sheet.AutoFilterMode = false;
            Sheet.Cells.Delete();
            // The add-in keeps which headers its sheet has; this is a new sheet.
            foreach (string header in ExcelConstants.LocaleUserFields.Values)
            {
                ExcelConstants.SetHeaderUnavailable(header);
            }
            if (baseUrl != null)
            {
                Sheet.Hyperlinks.Add(Sheet.Cells[2, 1], baseUrl + "/secure/IssueNavigator.jspa");
            }
            Sheet.Cells[3, 1].Value = "Issues: " + keys.Length + " found";
            for (int c = 0; c < headers.Length; c++)
            {
                Sheet.Cells[4, c + 1].Value = headers[c];
            }
            for (int r = 0; r < keys.Length; r++)
            {
                Sheet.Cells[5 + r, 1].Value = keys[r];
                Sheet.Range[Sheet.Cells[5 + r, 1], Sheet.Cells[5 + r, headers.Length]].Interior.ColorIndex = 2;
            }
            Sheet.Cells[5 + keys.Length, 1].Value = "Search url:";
            Application.EnableEvents = true;
            Sheet.UserSelect(Sheet.Cells[1, 1]);
        }

        /// <summary>
        /// A user's edit of a cell: selecting it, then typing the value.
        /// </summary>
        public void Edit(int row, int column, string value)
        {
            Sheet.UserSelect(Sheet.Cells[row, column]);
            Sheet.UserEdit(Sheet.Cells[row, column], value);
        }

        /// <summary>
        /// Starts a fresh JIRA stand-in, lays the sheet out for it and logs in as admin BEHIND the
        /// licence check, which the stand-in always refuses: the connector gets the state its Login
        /// sets before that check (user, credentials, REST client on the A2 address), then the steps
        /// the ribbon's Login runs after the check are run as it runs them (but for its message that a
        /// new sheet gets refreshed). refreshed marks the sheet as refreshed before (A2 bold), so that
        /// it is populated rather than refreshed. Dispose locks the ribbon again and stops the server.
        /// </summary>
        public Session LogIn(string[] headers, string[] keys, bool refreshed = false)
        {
            var server = new JiraServer.Server(port: 0, cloud: false);
            server.Start();
            LayOut(server.BaseUrl, headers, keys);
            Sheet.Cells[2, 1].Font.Bold = refreshed;
            JiraConnector connector = InstanceManager.Instance.JiraConnector;
            foreach (var field in new Dictionary<string, object> { { "username", "admin" }, { "base64Credentials", Credentials }, { "rest", new RestMethods(Credentials) } })
            {
                typeof(JiraConnector).GetField(field.Key, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(connector, field.Value);
            }

            ExcelPopulator populator = InstanceManager.Instance.ExcelPopulator;
            ExcelConstants.InitExcelConstants();
            Application.EnableEvents = true;
            InstanceManager.Instance.LoginState = true;
            RibbonUIHelper.ShowRibbonAfterLoggin(Ribbon);
            foreach (string projectKey in populator.GetListOfProjects())
            {
                InstanceManager.Instance.CachedDataProcessor.AddProjectCache(projectKey);
            }
            if (populator.IsNewSheet)
            {
                new RefreshWindow().ShowDialog();
                populator.SetSheetAsRefreshed();
            }
            else
            {
                populator.PopulateSheet();
            }
            return new Session(this, server);
        }

        public class Session : IDisposable
        {
            private readonly AddInFixture fixture;

            public Session(AddInFixture fixture, JiraServer.Server server)
            {
                this.fixture = fixture;
                Server = server;
            }

            public JiraServer.Server Server { get; }

            /// <summary>The issue as JIRA now has it (its fields, rendered by the REST API).</summary>
            public JObject Issue(string key)
            {
                var client = new WebClient();
                client.Headers[HttpRequestHeader.Authorization] = "Basic " + Credentials;
                return (JObject)JObject.Parse(client.DownloadString(Server.BaseUrl + "/rest/api/2/issue/" + key))["fields"];
            }

            public void Dispose()
            {
                JIRARibbon ribbon = fixture.Ribbon;
                RibbonUIHelper.EnableControls(ribbon);
                RibbonUIHelper.HideRibbon(ribbon);
                ribbon.btnSearch.Enabled = false;
                Server.Stop();
            }
        }
    }

    [CollectionDefinition("add-in")]
    public class AddInCollection : ICollectionFixture<AddInFixture>
    {
    }

    /// <summary>
    /// Answers the modal forms an action opens, as a user would: a WinForms timer on the test thread
    /// hands each one (but the refresh window, which closes itself) to answer, or else closes it. The
    /// answer runs after the timer's tick, so that a form it opens in turn is answered as well.
    /// </summary>
    public static class Dialogs
    {
        public static List<string> Answer(Action action, Func<Forms.Form, bool> answer = null)
        {
            var seen = new List<string>();
            var handled = new HashSet<Forms.Form>();
            var timer = new Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Forms.Form form in Forms.Application.OpenForms.Cast<Forms.Form>().Where(f => f.Modal && f.Visible && !(f is RefreshWindow) && handled.Add(f)).ToList())
                {
                    seen.Add(Text(form));
                    form.BeginInvoke(new Action(() =>
                    {
                        if (answer == null || !answer(form))
                        {
                            form.Close();
                        }
                    }));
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
            }
            return seen;
        }

        /// <summary>The texts a form shows, its title first.</summary>
        public static string Text(Forms.Control control)
        {
            var message = control.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return string.Join(" | ", new[] { control.Text, message?.GetValue(control) as string }
                .Concat(control.Controls.Cast<Forms.Control>().Select(Text)).Where(t => !string.IsNullOrEmpty(t)));
        }

        /// <summary>The form's control of type T named name.</summary>
        public static T Find<T>(Forms.Form form, string name) where T : Forms.Control
        {
            return form.Controls.Find(name, true).OfType<T>().First();
        }

        /// <summary>A click on the form's button named name (or, for a message box, with that text).</summary>
        public static void Click(Forms.Form form, string name)
        {
            form.Controls.Find(name, true).Concat(form.Controls.Cast<Forms.Control>().Where(c => c.Text == name))
                .OfType<Forms.Button>().First().PerformClick();
        }
    }
}
