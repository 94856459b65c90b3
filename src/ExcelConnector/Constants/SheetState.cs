/*
 * Per-worksheet state as stored in IWorkbookService.WorkbookList: Online, Offline or Off.
 */
namespace ExcelConnector.Constants
{
    public enum SheetState { Online, Offline, Off };
}
