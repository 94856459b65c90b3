/*
 * Each test starts the add-in's login with FixtureLogIn, which runs a fresh JIRA server and lays
 * the sheet out with the given headers and keys. The test then drives the filter controls on the
 * ribbon and checks the ribbon labels and the sheet's cells. Disposing the session stops the
 * server and locks the ribbon again for the next test.
 */
using System.Linq;
using System.Net;
using Excel2JIRA.Properties;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// The favourite filters reloaded, and a filter's issues loaded into the sheet in
    /// place of its issues or after them.
    /// </summary>
    [Collection("add-in")]
    public class FilterTest
    {
        private static readonly string[] Headers = { "Key", "Summary" };

        private readonly AddInFixture fixture;
        private readonly Worksheet sheet;

        public FilterTest(AddInFixture fixture)
        {
            this.fixture = fixture;
            sheet = fixture.Sheet;
        }

        private string[] Keys(int rows)
        {
            // Reads column A from row 5, the first issue row, for the given number of rows.
            // Keys(6) covers A5 to A10. It uses Text, the displayed string, so a cell showing an
            // error yields text such as "#N/A".
            return Enumerable.Range(5, rows).Select(r => (string)sheet.Cells[r, 1].Text).ToArray();
        }

        [Fact]
        public void ReloadedFiltersShowTheirNewCounts()
        {
            using (var session = fixture.LogIn(Headers, new[] { "SUP-1" }))
            {
                var client = new WebClient();
                client.Headers[HttpRequestHeader.Authorization] = "Basic " + AddInFixture.Credentials;
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // Reassigning DEMO-8 to jsmith takes it out of admin's open issues. The count that
                // read 5 at login must then read 4, which shows that the reload asks the server
                // again.
                client.UploadString(session.Server.BaseUrl + "/rest/api/2/issue/DEMO-8", "PUT", "{\"fields\":{\"assignee\":{\"name\":\"jsmith\"}}}");

                fixture.Ribbon.btnRefreshFilters.RaiseClick();

                fixture.Ribbon.cbFilters.Items.Select(i => i.Label).Should().Equal("My open issues (4 issue(s))", "All Demo issues (9 issue(s))");
                // The combo box keeps the first filter selected after the reload.
                fixture.Ribbon.cbFilters.Text.Should().Be("My open issues (4 issue(s))");
            }
        }

        /// <summary>
        /// The filter's issues replace the sheet's, refreshed, counted in A3 and linked.
        /// </summary>
        [Fact]
        public void FilterResultsReplaceTheIssues()
        {
            using (var session = fixture.LogIn(Headers, new[] { "SUP-1" }))
            {
                fixture.Ribbon.btnGetFilterResults.RaiseClick();

                // Six rows are read for five results, so the row just below the issues is checked
                // too.
                Keys(6).Should().Equal("DEMO-9", "DEMO-8", "DEMO-5", "SUP-2", "DEMO-1", "#N/A");
                ((string)sheet.Cells[3, 1].Value).Should().StartWith("Issues: 5 ");
                ((string)sheet.Cells[9, 2].Value).Should().Be("Website relaunch");
                ((string)sheet.Cells[6, 1].Hyperlinks[1].Address).Should().Be(session.Server.BaseUrl + "/browse/DEMO-8");
            }
        }

        /// <summary>
        /// With the append box ticked, only the filter's issues not on the sheet yet are added.
        /// </summary>
        [Fact]
        public void AppendedFilterResultsFollowTheIssues()
        {
            using (fixture.LogIn(Headers, new[] { "DEMO-5", "SUP-1" }))
            {
                // LayOut resets AppendIssues to false, so this one click turns it on, as checked
                // below.
                fixture.Ribbon.cbAppendIssues.RaiseClick();
                // Selects the filter by the label that login gave it.
                fixture.Ribbon.cbFilters.RaiseTextChanged("My open issues (5 issue(s))");
                fixture.Ribbon.btnGetFilterResults.RaiseClick();

                Settings.Default.AppendIssues.Should().BeTrue();
                // DEMO-5 is already on the sheet, so of the filter's five issues only the other
                // four follow the two existing rows.
                Keys(7).Should().Equal("DEMO-5", "SUP-1", "DEMO-9", "DEMO-8", "SUP-2", "DEMO-1", "#N/A");
                ((string)sheet.Cells[6, 2].Value).Should().Be("Printer not working");
            }
        }

        /// <summary>
        /// A filter that is no favourite (any more) loads nothing.
        /// </summary>
        [Fact]
        public void UnknownFilterLoadsNothing()
        {
            using (fixture.LogIn(Headers, new[] { "SUP-1" }))
            {
                // This label is not among the favourite filters that login loaded.
                fixture.Ribbon.cbFilters.RaiseTextChanged("Support bugs (2 issue(s))");

                var seen = Dialogs.Answer(() => fixture.Ribbon.btnGetFilterResults.RaiseClick());

                seen.Should().ContainSingle().Which.Should().Contain("either doesn't exist or was deleted");
                // The sheet is left unchanged: the one issue row, then the footer.
                Keys(2).Should().Equal("SUP-1", "Search url:");
            }
        }
    }
}
