/*
 * Writes the reporter list to a hidden helper sheet and answers lookups against it.
 * CreateReportersData refreshes the cached reporters, keeps one entry per account id, and appends
 * a counter to display names that several accounts share. It then writes the unique names and ids
 * to columns A and B and one formula per original reporter to column C. CreateAbsoluteAdress and
 * GetAccountIdByDisplayName depend on the list and count that CreateReportersData stores, so it
 * has to run before them. Until then the count is zero and lookups return null.
 */
using ExcelConnector.Constants;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Services.Interfaces;
using Microsoft.Office.Interop.Excel;
using Ninject;
using Ninject.Infrastructure.Language;
using System.Collections.Generic;
using System.Linq;

namespace ExcelConnector.Services.Implementations
{
    class ReporterFieldMetaData : IReporterFieldMetaData
    {
        private readonly IECSheetsService ECSheetsService;
        private readonly IMetaService metaService;
        private readonly IUserService userService;
        private readonly IExcelApiFacade excelApiFacade;

        /// <summary>
        /// Unique by account id, with display names already given their counters.
        /// </summary>
        private List<UserField> allReportersFields = new List<UserField>();
        private int reportersCount = 0;

        /// <summary>
        /// Must stay column A, because the formulas written to column C hard-code "=A".
        /// </summary>
        private const int COLUMN_REPORTER_DISPLAY_NAME = 1;
        private const int COLUMN_REPORTER_ACCOUNT_ID = 2;
        private const int COLUMN_REPORTER_UNIQUE_DISPLAY_NAME = 3;
        private const int ROW_BEGIN = 1;

        [Inject]
        public ReporterFieldMetaData(IECSheetsService ECSheetsService, IMetaService metaService, IUserService userService, IExcelApiFacade excelApiFacade)
        { 
            this.ECSheetsService = ECSheetsService;
            this.metaService = metaService;
            this.userService = userService;
            this.excelApiFacade = excelApiFacade;
        }

        public string CreateAbsoluteAdress()
        {
            Worksheet reportersSheet = GetReportersSheet();
            Range rangeStart = reportersSheet.Cells[ROW_BEGIN, COLUMN_REPORTER_UNIQUE_DISPLAY_NAME];
            // The end row is ROW_BEGIN plus the count, so with three reporters the range is C1:C4.
            Range rangeEnd = reportersSheet.Cells[ROW_BEGIN + reportersCount, COLUMN_REPORTER_UNIQUE_DISPLAY_NAME];
            Range refedRange = reportersSheet.Range[rangeStart, rangeEnd];
            return CreateRangeOfContent(refedRange);
        }

        private string CreateRangeOfContent(Range selectedCells)
        {
            Worksheet reportersSheet = GetReportersSheet();
            // Both flags make the address absolute, giving a result such as
            // "=ReporterFieldMetaData!$C$1:$C$4", since the sheet is named after its SheetType.
            string letterAndDigitAddress = selectedCells.get_Address(true, true);
            return "=" + reportersSheet.Name + "!" + letterAndDigitAddress;
        }

        public void CreateReportersData()
        {
            userService.UpdateCachedReporters();
            SetReporters(userService.Reporters);
            // Reads the reporter list a second time, and the writes below use the full list,
            // duplicates included.
            CreateDataBy(userService.Reporters);
        }

        private void SetReporters(List<UserField> reporters)
        {
            // Keeps the first entry for each account id, in the order of first appearance.
            allReportersFields = reporters.GroupBy(userField => userField.AccountId).Select(group => group.First()).ToList();
            SetUserDisplatName();
        }

        private void SetUserDisplatName()
        {
            // Only names used by more than one account are changed, and each such group is passed
            // to SetDuplicatedUserDisplayNames.
            allReportersFields.GroupBy(userField => userField.DisplayName).Where(group => group.Count() > 1).Map(groupWithDuplicatedDisplayNames => SetDuplicatedUserDisplayNames(groupWithDuplicatedDisplayNames.ToList()));
        }

        private void SetDuplicatedUserDisplayNames(List<UserField> groupDuplicatedUserDisplayNames)
        {
            for (int i = 0; i < groupDuplicatedUserDisplayNames.Count; i++)
            {
                // Numbers follow list order, so two accounts named "Ann" become "Ann [1]" and "Ann
                // [2]".
                groupDuplicatedUserDisplayNames[i].DisplayName = $"{groupDuplicatedUserDisplayNames[i].DisplayName} [{i + 1}]";
            }
        }

        private void CreateDataBy(List<UserField> reporters)
        {
            Worksheet reportersSheet = GetReportersSheet();
            // Clearing the whole sheet first removes rows left by a longer earlier list.
            reportersSheet.Cells.ClearContents();
            SetReportersCount(reporters);
            AddAllReporterts();
            AddReportersToSheet(reporters);
        }

        private void AddAllReporterts()
        {
            Worksheet reportersSheet = GetReportersSheet();
            for (int i = 0; i < allReportersFields.Count; i++)
            {
                Range uniqueCell = reportersSheet.Cells[i + 1, COLUMN_REPORTER_DISPLAY_NAME];
                Range accountIdCell = reportersSheet.Cells[i + 1, COLUMN_REPORTER_ACCOUNT_ID];
                uniqueCell.Value2 = allReportersFields[i].DisplayName;
                accountIdCell.Value2 = allReportersFields[i].AccountId;
            }
        }

        private void AddReportersToSheet(List<UserField> reporters)
        {
            Worksheet reportersSheet = GetReportersSheet();
            for (int i = 0; i < reporters.Count; i++)
            {
                Range uniqueCell = reportersSheet.Cells[i + 1, COLUMN_REPORTER_UNIQUE_DISPLAY_NAME];
                string reporterAccountId = reporters[i].AccountId;
                // FindIndex is zero-based and sheet rows start at one, hence the +1. For reporters
                // X, Y, X the unique list is X, Y, and column C gets "=A1", "=A2", "=A1".
                int allReporterCellIndex = allReportersFields.FindIndex(user => user.AccountId.Equals(reporterAccountId)) + 1;
                uniqueCell.Value2 = "=A" + allReporterCellIndex;
            }
        }

        private void SetReportersCount(List<UserField> reporters)
        {
            reportersCount = reporters.Count;
        }

        private Worksheet GetReportersSheet()
        {
            return ECSheetsService.GetECSheet(SheetType.ReporterFieldMetaData);
        }

        public string GetAccountIdByDisplayName(string displayName)
        {
            // Matching is exact and uses the numbered names, so "Ann" alone finds nothing when it
            // was duplicated; the result is null when no name matches.
            UserField user = allReportersFields.Find(u => u.DisplayName.Equals(displayName));
            return user?.AccountId;
        }
    }
}
