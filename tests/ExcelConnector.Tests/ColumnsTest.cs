/*
 * Tests that moving a column and using the Manage Columns dialog reorder or hide the sheet's
 * columns, and that the layout holds for results loaded later. Each test logs in through the
 * shared fixture, loads the "All Demo issues" filter, and acts through ribbon buttons or the
 * dialog's own controls. It then reads the header keys of row 3. ReloadSavedSettingsAndResults
 * rereads the saved settings file before it loads the results again, so a layout kept only in
 * memory fails the second check.
 */
using System.Linq;
using System.Windows.Forms;
using ExcelConnector.Forms;
using ExcelConnector.Properties;
using ExcelConnector.REST.Models;
using FluentAssertions;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using Xunit;

namespace ExcelConnector
{
    /// <summary>
    /// Joining the "AddIn" collection gives these tests the one shared fixture, so they run one
    /// after another against the same Excel application and add-in.
    /// </summary>
    [Collection("AddIn")]
    public class ColumnsTest
    {
        private readonly AddInFixture fixture;

        public ColumnsTest(AddInFixture fixture)
        {
            this.fixture = fixture;
        }

        private JIRARibbon Ribbon => fixture.Ribbon;

        /// <summary>
        /// Joins the header keys of row 3, columns 1 to count, with commas. For example, count 4
        /// after the right shift gives "issueKey,issuetype,summary,project". An empty header casts
        /// to null and joins as an empty entry.
        /// </summary>
        private string Headers(int count) => string.Join(",", Enumerable.Range(1, count).Select(c => (string)fixture.Sheet.Cells[3, c].Value));

        /// <summary>The settings as saved (read back from the user's settings file) and results loaded again.</summary>
        private void ReloadSavedSettingsAndResults()
        {
            Settings.Default.Reload();
            fixture.GetResults("All Demo issues");
        }

        [Fact]
        public void MoveAColumnRightAndLeftKeptForLaterResults()
        {
            fixture.LogIn();
            fixture.GetResults("All Demo issues");
            Worksheet sheet = fixture.Sheet;

            // The selected cell's column (summary, in column 2) is the one the shift buttons move.
            // The right shift swaps it with issuetype, which is why row 6's summary value is then
            // read from column 3.
            sheet.UserSelect(sheet.Cells[6, 2]);
            Ribbon.btnShiftRight.RaiseClick();
            Headers(4).Should().Be("issueKey,issuetype,summary,project");
            ((string)sheet.Cells[6, 3].Value).Should().Be("Login page");
            ReloadSavedSettingsAndResults();
            Headers(4).Should().Be("issueKey,issuetype,summary,project");

            // Summary is now in column 3, so this selection targets it, and the left shift returns
            // it to column 2.
            sheet.UserSelect(sheet.Cells[5, 3]);
            Ribbon.btnShiftLeft.RaiseClick();
            Headers(4).Should().Be("issueKey,summary,issuetype,project");
        }

        [Fact]
        public void ManageColumnsHidesAndReordersColumnsKeptInTheSettings()
        {
            fixture.LogIn();
            fixture.GetResults("All Demo issues");
            Worksheet sheet = fixture.Sheet;

            Ribbon.btnManageColumns.RaiseClick();
            ManageColumnsForm form = Dialogs.Forms().OfType<ManageColumnsForm>().Single();
            var visible = (ListBox)form.Controls["visibleListBox"];
            var hidden = (ListBox)form.Controls["hiddenListBox"];
            visible.Items.Cast<Column>().Select(column => column.Name).Take(4).Should().Equal("Key", "Summary", "Issue Type", "Project");
            hidden.Items.Count.Should().Be(0);
            // Index 2 is "Issue Type", which "<" moves to the hidden list. Index 2 is then
            // "Project", which the down arrow moves below "Priority". The sheet keeps the hidden
            // column in place, giving issueKey, summary, issuetype (hidden), priority, project.
            visible.SelectedIndex = 2;
            Dialogs.Press(form, "<");
            visible.SelectedIndex = 2;
            Dialogs.Press(form, "\u2193");
            Dialogs.Press(form, "Save");
            // Settle pumps the messages, so the form closed by Save has left the open forms before
            // the next line checks that none remains.
            Dialogs.Settle();
            Dialogs.Forms().OfType<ManageColumnsForm>().Should().BeEmpty();

            Headers(5).Should().Be("issueKey,summary,issuetype,priority,project");
            ((bool)sheet.Columns[3].Hidden).Should().BeTrue();
            ReloadSavedSettingsAndResults();
            Headers(5).Should().Be("issueKey,summary,issuetype,priority,project");
            ((bool)sheet.Columns[3].Hidden).Should().BeTrue();
            ((bool)sheet.Columns[4].Hidden).Should().BeFalse();
        }
    }
}
