using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace Excel2JIRA
{
    public sealed partial class Mainframe
    {
        /// <summary>
        /// The message window every error path prints to; made when the add-in is initialized.
        /// </summary>
        internal static SummaryForm summaryForm;

        /// <summary>
        /// The confirmation of the changes to send; each click on send changes puts a new one here.
        /// </summary>
        internal static ConfirmationForm confirmationForm { get; set; }

        /// <summary>
        /// Hooks the edit tracking of ExcelWorker to the sheet active at start.
        /// </summary>
        private void Mainframe_Startup(object sender, System.EventArgs e)
        {
            InstanceManager.Instance.ExcelPopulator.ConnectSheetEvents((Excel.Worksheet)Application.ActiveSheet);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(Mainframe_Startup);
        }
    }
}
