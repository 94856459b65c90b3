/*
 * Declares worksheet event handling: attaching and detaching handlers, reacting to activation,
 * deletion, selection and issue-type changes, and a settable used-rows count.
 */
using Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Interfaces
{
    public interface IEventsService
    {
        int UsedRowsAfterSelection { get; set; }

        void AddEventHandlerToSheet();

        void DisableEventHandlerOnSheet();

        void SheetActivated(object activatedSheet);

        void SheetBeforeDelete(object activatedSheet);

        void SelectionChangedEvent(Range target);

        void IssueTypeChanged(Range target);
    }
}
