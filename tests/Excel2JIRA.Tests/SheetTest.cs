using System.Linq;
using Excel2JIRA.Properties;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Xunit;
using Forms = System.Windows.Forms;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// Searching, sorting, moving, adding and removing columns, blocking the work-log
    /// columns and the licence information.
    /// </summary>
    [Collection("add-in")]
    public class SheetTest
    {
        /// <summary>
        /// Column numbers used below: 1 Key, 2 Summary, 3 Status, 4 Original Estimate, 5 Time
        /// Spent; the issues are in rows 5 to 7.
        /// </summary>
        private static readonly string[] Headers = { "Key", "Summary", "Status", "Original Estimate", "Time Spent" };
        private static readonly string[] Issues = { "DEMO-2", "DEMO-5", "SUP-1" };

        private readonly AddInFixture fixture;
        private readonly Worksheet sheet;

        public SheetTest(AddInFixture fixture)
        {
            this.fixture = fixture;
            sheet = fixture.Sheet;
        }

        /// <summary>
        /// Reads the header row 4 and then `rows` issue rows. Text gives "" for an empty cell, and
        /// rows = 0 gives only the header.
        /// </summary>
        private string[] Column(int column, int rows = 3)
        {
            return Enumerable.Range(4, rows + 1).Select(r => (string)sheet.Cells[r, column].Text).ToArray();
        }

        [Fact]
        public void SearchShowsTheMatchingRowsOfTheSelectedColumnUntilCleared()
        {
            using (fixture.LogIn(Headers, Issues))
            {
                // The search looks in the selected column, Summary; "crash" matches only DEMO-5's
                // "Crash on save" in row 6.
                sheet.UserSelect(sheet.Cells[5, 2]);
                fixture.Ribbon.tbSearch.RaiseTextChanged("crash");

                Enumerable.Range(5, 3).Select(r => (bool)sheet.Rows[r].Hidden).Should().Equal(true, false, true);
                fixture.Ribbon.btnSearch.Enabled.Should().BeTrue();
                // While a search is on, the columns cannot be moved.
                fixture.Ribbon.btnShiftLeft.Enabled.Should().BeFalse();

                // Clicking the search button clears the search and shows every row again.
                fixture.Ribbon.btnSearch.RaiseClick();

                Enumerable.Range(5, 3).Select(r => (bool)sheet.Rows[r].Hidden).Should().Equal(false, false, false);
                fixture.Ribbon.tbSearch.Text.Should().BeEmpty();
                fixture.Ribbon.btnShiftLeft.Enabled.Should().BeTrue();
            }
        }

        [Fact]
        public void SortOrdersTheIssuesByTheSelectedColumn()
        {
            using (fixture.LogIn(Headers, Issues))
            {
                sheet.UserSelect(sheet.Cells[5, 2]);
                fixture.Ribbon.btnDesc.RaiseClick();

                // Descending by Summary: "Printer not working" (SUP-1), "Login page" (DEMO-2),
                // "Crash on save" (DEMO-5).
                Column(1).Should().Equal("Key", "SUP-1", "DEMO-2", "DEMO-5");

                fixture.Ribbon.btnAsc.RaiseClick();

                Column(1).Should().Equal("Key", "DEMO-5", "DEMO-2", "SUP-1");
            }
        }

        [Fact]
        public void MovedColumnTakesItsCellsAndTheSelection()
        {
            using (fixture.LogIn(Headers, Issues))
            {
                sheet.UserSelect(sheet.Cells[5, 2]);
                // Summary swaps with Status; the drop-down lists move with their cells, and the
                // selection follows Summary.
                fixture.Ribbon.btnShiftRight.RaiseClick();

                Column(2).Should().Equal("Status", "In Progress", "To Do", "To Do");
                Column(3).Should().Equal("Summary", "Login page", "Crash on save", "Printer not working");
                ((string)sheet.Cells[5, 2].Validation.Formula1).Should().Be("In Progress,Done,To Do");
                ((int)fixture.Application.Selection.Column).Should().Be(3);

                fixture.Ribbon.btnShiftLeft.RaiseClick();

                Column(2)[0].Should().Be("Summary");
                ((int)fixture.Application.Selection.Column).Should().Be(2);
            }
        }

        [Fact]
        public void ColumnsAreAddedFilledAndRemoved()
        {
            using (fixture.LogIn(Headers, Issues))
            {
                string[] offered = null;
                Dialogs.Answer(() => fixture.Ribbon.btnAddColumn.RaiseClick(), form =>
                {
                    var list = Dialogs.Find<Forms.CheckedListBox>(form, "clbColumns");
                    offered = list.Items.Cast<string>().ToArray();
                    list.SetItemChecked(list.Items.IndexOf("Priority"), true);
                    list.SetItemChecked(list.Items.IndexOf("Severity"), true);
                    Dialogs.Click(form, "okButton");
                    return true;
                });

                // Columns already on the sheet, and Time Tracking, are not offered.
                offered.Should().Contain(new[] { "Priority", "Sub-Tasks", "Severity", "Story Points" }).And.NotContain(new[] { "Summary", "Time Tracking" });
                Column(6).Should().Equal("Priority", "High", "Highest", "High");
                // SUP-1 has no severity, so its cell is empty.
                Column(7).Should().Equal("Severity", "Major", "Critical", "");

                Dialogs.Answer(() => fixture.Ribbon.btnRemoveColumn.RaiseClick(), form =>
                {
                    var list = Dialogs.Find<Forms.CheckedListBox>(form, "clbColumns");
                    // The remove list shows the current headers in sheet order.
                    list.Items.Cast<string>().Should().Equal(Headers.Concat(new[] { "Priority", "Severity" }));
                    list.SetItemChecked(list.Items.IndexOf("Summary"), true);
                    list.SetItemChecked(list.Items.IndexOf("Severity"), true);
                    Dialogs.Click(form, "okButton");
                    return true;
                });

                // With Summary and Severity removed, the columns to the right shift left and
                // column 6 is empty.
                Column(1, 0).Concat(Enumerable.Range(2, 5).Select(c => (string)sheet.Cells[4, c].Text))
                    .Should().Equal("Key", "Status", "Original Estimate", "Time Spent", "Priority", "");
                Column(5).Should().Equal("Priority", "High", "Highest", "High");
            }
        }

        [Fact]
        public void BlockedWorkLogLocksTheEstimateAndTimeSpentCells()
        {
            using (fixture.LogIn(Headers, Issues))
            {
                // One click sets both settings and locks columns 4 and 5 in every issue row; the
                // other columns stay unlocked.
                fixture.Ribbon.cbBlockWorkLog.RaiseClick();

                Settings.Default.OriginalEstimate.Should().BeTrue();
                Settings.Default.TimeSpent.Should().BeTrue();
                ((bool)sheet.Cells[5, 4].Locked).Should().BeTrue();
                ((bool)sheet.Cells[7, 5].Locked).Should().BeTrue();
                ((bool)sheet.Cells[5, 2].Locked).Should().BeFalse();

                // A second click unlocks them again.
                fixture.Ribbon.cbBlockWorkLog.RaiseClick();

                ((bool)sheet.Cells[5, 4].Locked).Should().BeFalse();
            }
        }

        [Fact]
        public void LicenceInformationIsShownInTheAboutBox()
        {
            using (fixture.LogIn(Headers, Issues))
            {
                var seen = Dialogs.Answer(() => fixture.Ribbon.licenseButton.RaiseClick());

                // The About box shows the same licence text as at login.
                seen.Should().ContainSingle().Which.Should().Contain("Licensed to: Stand-in JIRA").And.Contain("License status: Invalid");
            }
        }
    }
}
