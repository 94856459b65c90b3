using ExcelConnector.Constants;
using ExcelConnector.Services.Interfaces;
using Ninject;

namespace ExcelConnector
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Hooks the Application events that nothing else hooks, then shows the ribbon in its
        /// logged-out state.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            IWorkbookService workbookService = Ninjector.ninject.Get<IWorkbookService>();
            IEventsService eventsService = Ninjector.ninject.Get<IEventsService>();
            Application.WorkbookActivate += workbookService.WorkbookActivated;
            Application.SheetActivate += eventsService.SheetActivated;
            Application.SheetBeforeDelete += eventsService.SheetBeforeDelete;
            Ninjector.ninject.Get<IMetaService>().CheckIfMetaFileExist();
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
        }

        #endregion
    }
}
