// Does what Excel does with the two add-ins: opens a new workbook, starts each add-in (its startup, then its
// ribbons), shows the Excel window with their ribbons.
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Excel;

namespace ExcelHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var application = new Application();
            application.Workbooks.Add();
            AddInBase[] addIns =
            {
                new ExcelConnector.ThisAddIn(new ApplicationFactory(), application),
                new Excel2JIRA.Mainframe(new ApplicationFactory(), application),
            };
            foreach (AddInBase addIn in addIns)
            {
                addIn.Load();
            }
            System.Windows.Forms.Application.Run(new ExcelWindow(application, addIns));
        }
    }
}
