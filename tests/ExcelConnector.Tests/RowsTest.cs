/*
 * Checks the search box and the sort buttons on a sheet loaded with the nine Demo issues.
 * VisibleKeys pairs each key from fixture.Keys() with its sheet row, starting at row 5, and keeps
 * those whose row is not hidden.
 */
using System.Linq;
using FluentAssertions;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace ExcelConnector
{
    [Collection("AddIn")]
    public class RowsTest
    {
        private readonly AddInFixture fixture;

        public RowsTest(AddInFixture fixture)
        {
            this.fixture = fixture;
        }

        private JIRARibbon Ribbon => fixture.Ribbon;

        private string[] VisibleKeys() => fixture.Keys().Where((key, i) => !(bool)fixture.Sheet.Rows[i + 5].Hidden).ToArray();

        [Fact]
        public void SearchShowsTheMatchingRowsAndClearShowsAll()
        {
            fixture.LogIn();
            fixture.GetResults("All Demo issues");

            // DEMO-2's summary is Login page, so typing PAGE shows that the match ignores case; it
            // also enables the search button.
            Ribbon.tbSearch.RaiseTextChanged("PAGE");
            VisibleKeys().Should().Equal("DEMO-2", "DEMO-5", "DEMO-7");
            Ribbon.btnSearch.Enabled.Should().BeTrue();

            // Clicking the search button clears the text, shows every row again and disables the
            // button.
            Ribbon.btnSearch.RaiseClick();
            VisibleKeys().Should().HaveCount(9);
            Ribbon.tbSearch.Text.Should().BeEmpty();
            Ribbon.btnSearch.Enabled.Should().BeFalse();
        }

        [Theory]
        [InlineData(false, "DEMO-9 1 6 7 2 4 3 5 8", "DEMO-8 5 3 4 2 7 6 1 9")]
        [InlineData(true, "DEMO-1 6 7 2 4 3 5 9 8", "DEMO-8 5 9 2 3 4 7 6 1")]
        public void SortByTheSelectedColumnWithOrWithoutTheGrouping(bool preserveGrouping, string descending, string ascending)
        {
            fixture.LogIn();
            fixture.GetResults("All Demo issues");
            Worksheet sheet = fixture.Sheet;
            // Column 2 holds the summary. The expected orders in InlineData are shortened to bare
            // numbers by the Replace in the assertions.
            Ribbon.preserveGrouping.Checked = preserveGrouping;
            sheet.UserSelect(sheet.Cells[5, 2]);

            Dialogs.Answer(() => Ribbon.btnDesc.RaiseClick()).Should().BeEmpty();
            string.Join(" ", fixture.Keys()).Replace(" DEMO-", " ").Should().Be(descending);
            Dialogs.Answer(() => Ribbon.btnAsc.RaiseClick()).Should().BeEmpty();
            string.Join(" ", fixture.Keys()).Replace(" DEMO-", " ").Should().Be(ascending);
        }
    }
}
