/*
 * Exposes a settable Worksheet and BindActiveSheet for tying it to the active sheet.
 */
using Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Interfaces
{
    public interface IActiveSheetService
    {
        Worksheet Sheet { get; set; }

        void BindActiveSheet();
    }
}
