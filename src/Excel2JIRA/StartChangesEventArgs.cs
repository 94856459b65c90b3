using System;
using Microsoft.Office.Interop.Excel;

namespace Excel2JIRA
{
    /// <summary>
    /// Carries the cells a user changed on the sheet to the handlers of ExcelWorker.StartChanges.
    /// </summary>
    public class StartChangesEventArgs : EventArgs
    {
        public StartChangesEventArgs(Range target)
        {
            Target = target;
        }

        /// <summary>
        /// The changed range, as the sheet's Change event passed it; it may span several cells.
        /// </summary>
        public Range Target { get; private set; }
    }
}
