using Microsoft.Office.Interop.Excel;
using System;
using Excel2JIRA.Excel;
using Excel2JIRA.LogResourceManager;
using Excel2JIRA.Log;
using Excel2JIRA.DataTypes;
using Range = Microsoft.Office.Interop.Excel.Range;
using Excel2JIRA.JiraSoapService;
using Excel2JIRA.Ribbon;
using Excel2JIRA.Excel.ParallelProcessor;

namespace Excel2JIRA {
    partial class ExcelPopulator : ExcelWorker {
    }
}
