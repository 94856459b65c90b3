using System.Collections.Generic;
using System.Linq;
using Excel2JIRA.Constants;
using Excel2JIRA.Properties;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Xunit;
using Forms = System.Windows.Forms;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// The login button, and the rest of the login behind the licence check.
    /// </summary>
    [Collection("add-in")]
    public class LoginTest
    {
        private readonly AddInFixture fixture;
        private readonly Worksheet sheet;

        public LoginTest(AddInFixture fixture)
        {
            this.fixture = fixture;
            sheet = fixture.Sheet;
        }

        /// <summary>The login button clicked and its form answered as admin with the password; the dialogs seen.</summary>
        private List<string> LogInThroughTheForm(string password)
        {
            return Dialogs.Answer(() => fixture.Ribbon.loginButton.RaiseClick(), form =>
            {
                if (form is LoginForm)
                {
                    Dialogs.Find<Forms.TextBox>(form, "tbUsername").Text = "admin";
                    Dialogs.Find<Forms.TextBox>(form, "tbPassword").Text = password;
                    Dialogs.Click(form, "loginButton");
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// The user types the server's link into A2 and logs in: the date formats are stored, the
        /// server refuses the licence, the About box shows the licence information and the ribbon
        /// stays locked.
        /// </summary>
        [Fact]
        public void RefusedLicenceKeepsTheRibbonLockedAndShowsTheLicence()
        {
            var server = new JiraServer.Server(port: 0, cloud: false);
            server.Start();
            fixture.LayOut(null, new[] { "Key", "Summary" }, "DEMO-2");
            sheet.UserEdit(sheet.Cells[2, 1], server.BaseUrl + "/secure/IssueNavigator.jspa");
            Settings.Default.DateTimeFormat = "";

            var seen = LogInThroughTheForm("admin");
            server.Stop();

            seen.Should().HaveCount(3);
            seen[1].Should().Contain("Your license is expired/invalid");
            seen[2].Should().Contain("Licensed to: Stand-in JIRA").And.Contain("License status: Invalid");
            Settings.Default.DateTimeFormat.Should().Be("dd\\/MMM\\/yy h:mm tt");
            fixture.Ribbon.loginButton.Visible.Should().BeTrue();
            fixture.Ribbon.sendToJiraButton.Visible.Should().BeFalse();
            fixture.Ribbon.newIssueGroup.Visible.Should().BeFalse();
        }

        /// <summary>
        /// A wrong password fails at the first request, the date format: the error is shown and the
        /// licence is not asked for.
        /// </summary>
        [Fact]
        public void WrongPasswordStopsBeforeTheLicenceCheck()
        {
            var server = new JiraServer.Server(port: 0, cloud: false);
            server.Start();
            fixture.LayOut(server.BaseUrl, new[] { "Key", "Summary" }, "DEMO-2");

            var seen = LogInThroughTheForm("wrong");
            server.Stop();

            seen.Should().HaveCount(2);
            seen[1].Should().Contain("ERROR27").And.Contain("401");
            fixture.Ribbon.sendToJiraButton.Visible.Should().BeFalse();
        }

        /// <summary>
        /// Behind the licence check: the locale's header names, the favourite filters and projects in
        /// the ribbon, each project's metadata cached, and a new sheet refreshed with its drop-downs.
        /// </summary>
        [Fact]
        public void BehindTheLicenceCheckTheSheetIsRefreshed()
        {
            using (fixture.LogIn(new[] { "Key", "Summary", "Status", "Assignee", "Reporter", "Time Spent", "Severity" }, new[] { "DEMO-2", "SUP-1" }))
            {
                ExcelConstants.LocaleUserFieldsInv[ExcelConstants.SUM_TIME_SPENT_HEADER].Should().Be("Σ Time Spent");
                fixture.Ribbon.sendToJiraButton.Visible.Should().BeTrue();
                fixture.Ribbon.cbFilters.Items.Select(i => i.Label).Should().Equal("My open issues (5 issue(s))", "All Demo issues (9 issue(s))");
                fixture.Ribbon.cbProject.Items.Select(i => i.Label).Should().Equal("Demo Project - DEMO", "Support Desk - SUP");
                CachedDataProcessor cache = InstanceManager.Instance.CachedDataProcessor;
                cache.cachedProjects.Keys.Should().Contain(new[] { "DEMO", "SUP" });
                cache.TranslatePriorityName("DEMO", "Highest").Should().Be("1");
                cache.TranslateSecToEstimate(183900).Should().Be("1w 1d 3h 5m");

                ((string)sheet.Cells[5, 2].Value).Should().Be("Login page");
                ((string)sheet.Cells[5, 6].Value).Should().Be("1d");
                ((string)sheet.Cells[6, 4].Value).Should().Be("John Smith");
                ((string)sheet.Cells[5, 3].Validation.Formula1).Should().Be("In Progress,Done,To Do");
                ((string)sheet.Cells[6, 7].Validation.Formula1).Should().Be("Critical,Major,Minor");
                ((string)sheet.Cells[6, 5].Validation.Formula1).Should().Be("Administrator,John Smith,Anna Doe");
                new System.Action(() => _ = sheet.Cells[7, 5].Validation.Type).Should().Throw<System.Runtime.InteropServices.COMException>("the footer row gets no reporter list");
                ((bool)sheet.Cells[2, 1].Font.Bold).Should().BeTrue();
            }
        }

        /// <summary>
        /// A sheet refreshed before, logged in to with the refresh box unticked, keeps its values and
        /// only gets its drop-downs.
        /// </summary>
        [Fact]
        public void RefreshedSheetIsOnlyPopulated()
        {
            using (fixture.LogIn(new[] { "Key", "Summary", "Priority" }, new[] { "DEMO-5" }, refreshed: true))
            {
                ((string)sheet.Cells[5, 2].Value).Should().BeNull();
                ((string)sheet.Cells[5, 3].Validation.Formula1).Should().Be("Highest,High,Medium,Low,Lowest");
            }
        }
    }
}
