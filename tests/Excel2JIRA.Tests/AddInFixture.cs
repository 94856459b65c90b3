using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Xunit;

namespace Excel2JIRA.Tests
{
    /// <summary>
    /// The add-in started once, as the host starts it (Globals take one Mainframe per process), on a
    /// workbook whose active sheet is laid out as the add-in lays out a sheet: the JIRA link in A2,
    /// the issue count in A3, the headers in row 4, the issues from row 5 and one more row below
    /// them. Issue rows are white (colour index 2), as a refresh leaves them.
    /// </summary>
    public class AddInFixture
    {
        public AddInFixture()
        {
            Application = new Application();
            Application.Workbooks.Add();
            Sheet = (Worksheet)Application.ActiveSheet;
            Sheet.Hyperlinks.Add(Sheet.Cells[2, 1], "http://127.0.0.1:1/secure/IssueNavigator.jspa");
            Sheet.Cells[3, 1].Value = "Issues: 2";
            string[,] rows =
            {
                { "Key", "Summary", "Time Spent" },
                { "DEMO-1", "First issue", "1h" },
                { "DEMO-2", "Second issue", "2h" },
            };
            Sheet.Range[Sheet.Cells[4, 1], Sheet.Cells[6, 3]].Value = rows;
            Sheet.Range[Sheet.Cells[5, 1], Sheet.Cells[6, 3]].Interior.ColorIndex = 2;
            Sheet.Cells[7, 1].Value = "Search url:";

            AddIn = new Mainframe(new ApplicationFactory(), Application);
            AddIn.Load();
        }

        public Application Application { get; }

        public Worksheet Sheet { get; }

        public Mainframe AddIn { get; }
    }

    [CollectionDefinition("add-in")]
    public class AddInCollection : ICollectionFixture<AddInFixture>
    {
    }
}
