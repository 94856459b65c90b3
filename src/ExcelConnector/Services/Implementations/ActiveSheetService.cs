/*
 * Keeps a cached reference to an Excel worksheet and hands it out, falling back to the
 * application's active sheet when the cache is empty or no longer usable; BindActiveSheet forces a
 * rebind through the setter.
 */
using System.Reflection;
using ExcelConnector.Services.Interfaces;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace ExcelConnector.Services.Implementations
{
    public class ActiveSheetService : IActiveSheetService
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private Worksheet sheet;

        public Worksheet Sheet
        {
            get
            {
                try
                {
                    // A null cached sheet or a null Name both trigger a rebind; reading Name on a
                    // deleted sheet raises the COMException handled below.
                    if (sheet?.Name == null)
                    {
                        sheet = Globals.ThisAddIn.Application.ActiveSheet;
                    }

                    return sheet;
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    log.Debug("Worksheet dynamic property exception. Current worksheet reference lost after deleting the worksheet. " + e.ToString());
                    sheet = Globals.ThisAddIn.Application.ActiveSheet;
                    return sheet;
                }
            }
            set => sheet = value;
        }

        public void BindActiveSheet()
        {
            Sheet = Globals.ThisAddIn.Application.ActiveSheet;
        }
    }
}
