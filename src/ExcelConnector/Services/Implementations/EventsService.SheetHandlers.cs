using ExcelConnector.Services.Interfaces;

namespace ExcelConnector.Services.Implementations
{
    public partial class EventsService : IEventsService
    {
        /// <summary>
        /// Hooks the active sheet's edits, selection changes and double-clicks to this service.
        /// The handlers are taken off first, so repeated calls never hook them twice.
        /// </summary>
        public void AddEventHandlerToSheet()
        {
            DisableEventHandlerOnSheet();
            activeSheetService.Sheet.Change += CellChangeEvent;
            activeSheetService.Sheet.Change += IssueTypeChanged;
            activeSheetService.Sheet.SelectionChange += SelectionChangedEvent;
            activeSheetService.Sheet.BeforeDoubleClick += CommentsDoubleClickEvent;
        }

        public void DisableEventHandlerOnSheet()
        {
            activeSheetService.Sheet.Change -= CellChangeEvent;
            activeSheetService.Sheet.Change -= IssueTypeChanged;
            activeSheetService.Sheet.SelectionChange -= SelectionChangedEvent;
            activeSheetService.Sheet.BeforeDoubleClick -= CommentsDoubleClickEvent;
        }
    }
}
