/*
 * Declares row grouping, sorting, searching and saving or restoring visibility;
 * GroupSubTasksUnderIssue defaults to ascending with no sort.
 */
namespace ExcelConnector.Services.Interfaces
{
    public interface IRowsService
    {
        void GroupSubTasksUnderIssue(bool asc = true, bool sort = false);

        void RestoreRowsVisibility();

        void SaveRowsVisibilityInfo();

        void Search(string searchString);

        void ShowAllRows();

        void Sort(bool asc, bool preserveGrouping);

        void UngroupAllGroups();
    }
}
