using ExcelConnector.Api;
using ExcelConnector.Constants;
using ExcelConnector.Services.Interfaces;
using Ninject;

namespace ExcelConnector.Utils
{
    /// <summary>
    /// Holds one reference to each injected service so callers can reach them all through one
    /// object. The references are set only by the constructor and never reassigned.
    /// </summary>
    public class GlobalVariables
    {
        public readonly IActiveSheetService activeSheetService;

        public readonly IApiFacade apiFacade;

        public readonly IIssueUtilsService issueUtilsService;

        public readonly IMetaService metaService;

        public readonly ISheetService sheetService;

        public readonly IRowsService rowsService;

        public readonly IEventsService eventsService;

        public readonly IColumnService columnService;

        public readonly IWorkbookService workbookService;

        public readonly ILocationService locationService;

       

        /// <summary>
        /// Ninject uses this constructor because of [Inject], so every parameter type must be bound
        /// in the kernel.
        /// </summary>
        [Inject]
        public GlobalVariables(
            IApiFacade apiFacade,
            IIssueUtilsService issueUtilsService,
            IMetaService metaService,
            ISheetService sheetService,
            IRowsService rowsService,
            IEventsService eventsService,
            IColumnService columnService,
            IWorkbookService workbookService,
            ILocationService locationService,
            IActiveSheetService activeSheetService
            )
        {
            this.apiFacade = apiFacade;
            this.issueUtilsService = issueUtilsService;
            this.metaService = metaService;
            this.sheetService = sheetService;
            this.rowsService = rowsService;
            this.eventsService = eventsService;
            this.columnService = columnService;
            this.workbookService = workbookService;
            this.locationService = locationService;
            this.activeSheetService = activeSheetService;
        }
    }
}
