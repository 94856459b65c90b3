/*
 * Declares an internal class in the Excel2JIRA namespace whose body is empty, so it holds no
 * fields, methods or state.
 */
using Microsoft.Office.Interop.Excel;
using System.Collections.Concurrent;
using Excel2JIRA.Log;
using Excel2JIRA.JiraSoapService;
using System.Windows.Forms;
using Excel2JIRA.Properties;
using Task = System.Threading.Tasks.Task;
using System.Threading.Tasks;

namespace Excel2JIRA
{
    class ExcelSheetEventHelper {

    }
}
