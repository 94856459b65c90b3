/*
 * Checks refreshing from the ribbon for the whole sheet, the selected rows and the issue shown in
 * the issue tab. Each refresh asks before it overwrites rows edited on the sheet. Edit types a new
 * summary into column 2 the way a user would, then checks that the row's first cell turned to
 * colour index 36. Stored maps a row to the server's summary through the key that fixture.Keys()
 * lists for it, with row 5 as the first issue. A second test empties the sheet and refreshes to
 * confirm the header row survives.
 */
using System.Collections.Generic;
using System.Linq;
using ExcelConnector.Models;
using ExcelConnector.Translations;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace ExcelConnector
{
    [Collection("AddIn")]
    public class RefreshTest
    {
        private readonly AddInFixture fixture;

        public RefreshTest(AddInFixture fixture)
        {
            this.fixture = fixture;
        }

        private JIRARibbon Ribbon => fixture.Ribbon;

        private void Edit(int row, string summary)
        {
            Worksheet sheet = fixture.Sheet;
            sheet.UserSelect(sheet.Cells[row, 2]);
            sheet.UserEdit(sheet.Cells[row, 2], summary);
            ((int)sheet.Cells[row, 1].Interior.ColorIndex).Should().Be(36);
        }

        private string Summary(int row) => (string)fixture.Sheet.Cells[row, 2].Value;

        /// <summary>The summary of the issue in the row, as the server has it.</summary>
        private string Stored(int row) => new Dictionary<string, string>
        {
            ["DEMO-1"] = "Website relaunch", ["DEMO-2"] = "Login page", ["DEMO-3"] = "Design the form",
            ["DEMO-4"] = "Implement validation", ["DEMO-5"] = "Crash on save",
        }[fixture.Keys()[row - 5]];

        [Fact]
        public void RefreshWholeSheetSelectedRowsAndTheIssueTabIssueAskingBeforeOverwritingChanges()
        {
            fixture.LogIn();
            fixture.GetResults("All Demo issues");
            Worksheet sheet = fixture.Sheet;

            // Answering No keeps the edit in row 5, while Yes reloads it from the server and
            // clears the colour mark.
            Edit(5, "Changed");
            Dialogs.Answer(() => Ribbon.refreshSheetButton.RaiseClick(), form => Dialogs.Press(form, "No"))
                .Should().ContainSingle().Which.Should().Contain(translate.SheetProviderDiscardChanges);
            Summary(5).Should().Be("Changed");
            Dialogs.Answer(() => Ribbon.refreshSheetButton.RaiseClick(), form => Dialogs.Press(form, "Yes"));
            Summary(5).Should().Be(Stored(5));
            ((int)sheet.Cells[5, 1].Interior.ColorIndex).Should().NotBe(36);

            Edit(6, "Changed");
            Edit(7, "Changed");
            // With both edited rows selected, a single plural question covers them.
            sheet.UserSelect(sheet.Range[sheet.Cells[6, 2], sheet.Cells[7, 2]]);
            Dialogs.Answer(() => Ribbon.btnRefreshSelected.RaiseClick(), form => Dialogs.Press(form, "Yes"))
                .Should().ContainSingle().Which.Should().Contain(translate.IssueUtilsDiscardChangesPlural);
            Summary(6).Should().Be(Stored(6));
            Summary(7).Should().Be(Stored(7));

            // Row 9 holds DEMO-5, the fifth key in the grouped order 1, 2, 4, 3, 5. Editing it
            // puts that issue in the issue tab, and its refresh question names it.
            Edit(9, "Changed");
            ((PassDataInRibbon)Ribbon.issueTab.Tag).IssueKey.Should().Be("DEMO-5");
            Dialogs.Answer(() => Ribbon.refreshSingleIssueButton.RaiseClick(), form => Dialogs.Press(form, "Yes"))
                .Should().ContainSingle().Which.Should().Contain(string.Format(translate.IssueUtilsDiscardChanges, "DEMO-5"));
            Summary(9).Should().Be(Stored(9));
            // Refreshing single issues neither adds nor drops rows.
            fixture.Keys().Should().HaveCount(9);

            // The header rows hold no issues to refresh.
            sheet.UserSelect(sheet.Cells[4, 2]);
            // With only the header row selected, refresh selected shows a warning instead of a
            // question.
            Dialogs.Answer(() => Ribbon.btnRefreshSelected.RaiseClick())
                .Should().Equal("MessageBoxForm: " + translate.Warning + " | " + translate.RefreshActionsSelectIssues + " | OK");
        }

        [Fact]
        public void RefreshOfASheetWithNoIssuesLeftKeepsItsHeaders()
        {
            fixture.LogIn();
            fixture.GetResults("key = DEMO-2");
            Worksheet sheet = fixture.Sheet;
            Range headerRow = sheet.Range[sheet.Cells[4, 1], sheet.Cells[4, 10]];
            var headers = ((object[,])headerRow.Value).Cast<object>().ToList();
            // Deleting row 5 removes DEMO-2, the only issue on the sheet, so the refresh finds
            // nothing to load and shows no dialog.
            sheet.Rows[5].Delete();

            Dialogs.Answer(() => Ribbon.refreshSheetButton.RaiseClick()).Should().BeEmpty();
            ((object[,])headerRow.Value).Cast<object>().Should().Equal(headers);
            fixture.Keys().Should().BeEmpty();
        }
    }
}
