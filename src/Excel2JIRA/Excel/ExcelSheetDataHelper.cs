using Microsoft.Office.Interop.Excel;
using Excel2JIRA.Constants;

namespace Excel2JIRA
{
    /// <summary>
    /// Excel sheet helper manipulator
    /// </summary>
    class ExcelSheetDataHelper
    {

    }
}
