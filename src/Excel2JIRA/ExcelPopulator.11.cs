using Microsoft.Office.Interop.Excel;
using System;
using Excel2JIRA.Log;
using Range = Microsoft.Office.Interop.Excel.Range;
using Excel2JIRA.JiraSoapService;
using Excel2JIRA.Ribbon;

namespace Excel2JIRA {
    partial class ExcelPopulator : ExcelWorker {
    }
}
