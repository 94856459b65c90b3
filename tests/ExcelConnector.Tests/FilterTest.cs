/*
 * Drives the ribbon's filter drop-down and get-results button against the fixture's test server.
 * FiltersInDropDown raises the box's loading event and requires that no dialog appear. It renders
 * each item as its label plus the JQL of the Filter kept in its Tag, so whole lists can be
 * compared as strings. The tests cover which filters are listed with and without the
 * shared-filters setting, and how results land on the sheet: replaced, appended, and grouped by
 * parent or not. They also cover what stops a load: bad or empty JQL, no hits, or unsaved edits
 * the user will not discard.
 */
using System.Linq;
using ExcelConnector.Models;
using ExcelConnector.Properties;
using ExcelConnector.Translations;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace ExcelConnector
{
    [Collection("AddIn")]
    public class FilterTest
    {
        /// <summary>
        /// This order differs from the plain DEMO-1 to DEMO-9 order that the same filter gives once
        /// GroupSubtaskOption is off, and that difference is how the grouping is observed.
        /// </summary>
        private static readonly string[] Grouped = { "DEMO-1", "DEMO-2", "DEMO-4", "DEMO-3", "DEMO-5", "DEMO-9", "DEMO-6", "DEMO-7", "DEMO-8" };

        private readonly AddInFixture fixture;

        public FilterTest(AddInFixture fixture)
        {
            this.fixture = fixture;
        }

        private JIRARibbon Ribbon => fixture.Ribbon;

        private string[] FiltersInDropDown()
        {
            // The test expects Dialogs.Answer to return no dialog texts here, so any message shown
            // while the items load fails the test.
            Dialogs.Answer(() => Ribbon.cbFilters.RaiseItemsLoading()).Should().BeEmpty();
            return Ribbon.cbFilters.Items.Select(item => item.Label + ": " + ((Filter)item.Tag).Jql).ToArray();
        }

        [Fact]
        public void DropDownListsTheFavouriteOrAllSharedFiltersThenTheTwoBuiltIns()
        {
            fixture.LogIn();
            string mine = translate.FilterActionsMyOpenIssues + ": assignee = currentUser() AND resolution = Unresolved ORDER BY updatedDate DESC";
            string reported = translate.FilterActionsReportedByMe + ": reporter = currentUser() ORDER BY createdDate DESC";
            // Without the shared-filters setting, the favourite filters come first and the two
            // built-in filters come last, mine before reported.
            FiltersInDropDown().Should().Equal(
                "My open issues: assignee = currentUser() AND resolution = Unresolved ORDER BY updatedDate DESC",
                "All Demo issues: project = DEMO ORDER BY key ASC", mine, reported);

            // All filters shared with the user: also jsmith's shared one, not his private one.
            Settings.Default.EnableAllFiltersSharedWithYou = true;
            // Only the count, the one shared filter and the two built-ins at the end are pinned,
            // so the order of the other entries is left free.
            FiltersInDropDown().Should().HaveCount(5).And.Contain("Support bugs: project = 'Support Desk' AND issuetype in (Bug, Task) ORDER BY priority DESC")
                .And.EndWith(new[] { mine, reported });

            Ribbon.DoLogOut();
            // Once logged out, loading the list shows only the login-required message.
            Dialogs.Answer(() => Ribbon.cbFilters.RaiseItemsLoading()).Should().Equal("MessageBoxForm: " + translate.FilterActionsLoginRequired + " | OK");
        }

        [Theory]
        [InlineData(false, "jsmith")]
        [InlineData(true, "John Smith")]
        public void ResultsReplaceOrAppendWithSubTasksUnderTheirParentsBySetting(bool cloud, string assignee)
        {
            // Each case gets its own server, started here and stopped in the finally block so a
            // failed assertion does not leave it running. The cloud flag decides whether the
            // assignee column shows jsmith or John Smith.
            var server = new JiraServer.Server(port: 0, cloud: cloud);
            server.Start();
            try
            {
                fixture.LogIn(server);
                // Row 4 holds the headers and row 5 the first issue. Row 6 is therefore the second
                // key in Grouped, DEMO-2, whose summary is Login page.
                fixture.GetResults("All Demo issues").Should().BeEmpty();
                fixture.Keys().Should().Equal(Grouped);
                Worksheet sheet = fixture.Sheet;
                ((string)sheet.Cells[4, 2].Value).Should().Be("Summary");
                ((string)sheet.Cells[6, 2].Value).Should().Be("Login page");
                ((string)sheet.Cells[6, 6].Value).Should().Be(assignee);
                Ribbon.JIRAGroup.Visible.Should().BeTrue();

                // append: true keeps the nine Demo rows and adds the four SUP keys after them.
                fixture.GetResults("project = SUP", append: true).Should().BeEmpty();
                fixture.Keys().Should().Equal(Grouped.Concat(new[] { "SUP-1", "SUP-2", "SUP-3", "SUP-4" }));

                Settings.Default.GroupSubtaskOption = false;
                fixture.GetResults("All Demo issues").Should().BeEmpty();
                // With grouping off, the same filter lists the keys in plain order, DEMO-1 through
                // DEMO-9.
                fixture.Keys().Should().Equal(Enumerable.Range(1, 9).Select(n => "DEMO-" + n));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void WrongJqlNoResultsAndAChangedSheetStopTheLoad()
        {
            fixture.LogIn();
            // An unknown project gives one error dialog, an empty query gives a warning, and a
            // query with no hits gives a confirmation. None of them writes keys to the sheet.
            fixture.GetResults("project = NOPE").Should().ContainSingle().Which.Should().Contain(translate.FilterActionsUnableToGetIssues);
            fixture.GetResults("").Should().Equal("MessageBoxForm: " + translate.Warning + " | " + translate.FilterActionsJqlEmpty + " | OK");
            fixture.GetResults("project = SUP AND issuetype = Epic")
                .Should().Equal("MessageBoxForm: " + translate.Confirmation + " | " + translate.FilterActionsNoIssuesFound + " | OK");
            fixture.Keys().Should().BeEmpty();

            fixture.GetResults("All Demo issues");
            Worksheet sheet = fixture.Sheet;
            // The cell is selected before it is edited, as a user would do, so the edit of row 5
            // counts as an unsaved change.
            sheet.UserSelect(sheet.Cells[5, 2]);
            sheet.UserEdit(sheet.Cells[5, 2], "Changed");
            Ribbon.cbFilters.Text = "project = SUP";
            // Answering No to the discard question leaves all nine rows as they were. Answering
            // Yes then replaces them with the four SUP keys.
            Dialogs.Answer(() => Ribbon.btnGetFilterResults.RaiseClick(), form => Dialogs.Press(form, "No"))
                .Should().ContainSingle().Which.Should().Contain(translate.SheetProviderDiscardChanges);
            fixture.Keys().Should().Equal(Grouped);
            Dialogs.Answer(() => Ribbon.btnGetFilterResults.RaiseClick(), form => Dialogs.Press(form, "Yes"));
            fixture.Keys().Should().Equal("SUP-1", "SUP-2", "SUP-3", "SUP-4");
        }
    }
}
