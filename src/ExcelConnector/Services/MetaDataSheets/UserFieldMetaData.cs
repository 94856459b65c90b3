/*
 * Writes a worksheet that lists each assignable user once, with the display name in column A and
 * the account id in column B from row 1. From column C on, it adds one column per project, with
 * the project key in row 1 and formulas below it that point back at those users' column A rows.
 * CreateDataFromTemporaryIssues builds this sheet from the projects named in issues, through the
 * user service. RecreateData instead rebuilds the same in-memory state from a sheet that already
 * exists. Either path must run first, because the lookup methods and CreateAbsoluteAdress read
 * only the three cached fields those paths fill.
 */
using ExcelConnector.Constants;
using ExcelConnector.Models;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.Metas;
using ExcelConnector.Models.TemporaryClasses;
using ExcelConnector.Services.Interfaces;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Ninject;
using Ninject.Infrastructure.Language;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelConnector.Services.MetaDataSheets {
    class UserFieldMetaData : IUserFieldMetaData {
        private readonly IECSheetsService ECSheetsService;
        private readonly IMetaService metaService;
        private readonly IUserService userService;
        private readonly IExcelApiFacade excelApiFacade;

        /// <summary>
        /// Project columns keep their key in row 1, so user references start at row 2; columns A
        /// and B start at row 1 instead.
        /// </summary>
        private const int USER_START_ROW_INDEX = 2;
        private const int INDEX_OF_DISPLAY_NAME_COLUMN = 1;
        private const int INDEX_OF_ACCOUNT_ID_COLUMN = 2;
        /// <summary>
        /// Column C: the project at zero-based position i goes in column 3 + i.
        /// </summary>
        private const int FIRST_COLUMN_INDEX_TO_USERS_PER_PROJECT_SECTION = 3;

        /// <summary>
        /// Project keys in the same order as their sheet columns, so a key's position gives its
        /// column.
        /// </summary>
        private readonly List<string> allProjectsInSheet = new List<string>();
        /// <summary>
        /// One entry per distinct account id; an entry's position plus one is its row in columns A
        /// and B, which the project formulas depend on.
        /// </summary>
        private List<UserField> allUsersInSheet = new List<UserField>();
        /// <summary>
        /// Keyed by project key; CreateAbsoluteAdress reads a list's count to size that project's
        /// range.
        /// </summary>
        private Dictionary<string, List<string>> assignableUsersDisplayNamePerProject = new Dictionary<string, List<string>>();

        [Inject]
        public UserFieldMetaData(IECSheetsService ECSheetsService, IMetaService metaService, IUserService userService, IExcelApiFacade excelApiFacade) {
            this.ECSheetsService = ECSheetsService;
            this.metaService = metaService;
            this.userService = userService;
            this.excelApiFacade = excelApiFacade;
        }

        /// <summary>
        /// Each issue's "project" field is turned into a string, parsed as JSON for its name, and
        /// duplicate names are removed.
        /// </summary>
        public void CreateDataFromTemporaryIssues(List<TemporaryIssue> issues) {

            List<string> projectsNamesFromIssuses = issues.Select(issue => {
                object project = issue.Fields["project"];
                return JsonConvert.DeserializeObject<FieldWithName>(project.ToString()).Name;
            }).Distinct().ToList();

            // Only projects known to metaService whose name matches an issue's project are kept,
            // so unmatched names contribute no key.
            List<string> projectsKeysFromIssuses = (from Project project in metaService.GetProjects().FindAll(delegate (Project project) {
                return projectsNamesFromIssuses.Contains(project.Name);
            })
                                                    select project.Key).ToList();

            userService.UpdateAssignableUsersByProjectsKeys(projectsKeysFromIssuses);

            CreateDataBy(userService.GetCopyOfAssignableUsersPerProject());
        }

        /// <summary>
        /// The sheet's values are cleared and rebuilt in one pass, so rows left over from a larger
        /// earlier build do not survive.
        /// </summary>
        private void CreateDataBy(Dictionary<string, List<UserField>> assignableUsersPerProject) {
            Worksheet ECSheet = ECSheetsService.GetECSheet(SheetType.UserFieldMetaData);
            ECSheet.Cells.ClearContents();

            // The per-project name lists are taken here, from the names as received, before
            // SetUsersBy appends suffixes to duplicate names.
            SetAssignableUsersDisplayNamePerProject(assignableUsersPerProject);

            SetUsersBy(assignableUsersPerProject);

            SetProjectsBy(assignableUsersPerProject);

            AddAllUsersDataToSheet(allUsersInSheet);

            // This must follow SetUsersBy, because each formula's row comes from looking the
            // account id up in allUsersInSheet.
            AddUsersDataPerProject(assignableUsersPerProject);
        }

        /// <summary>
        /// Groups users by display name and passes each name shared by more than one user to
        /// SetDuplicatedUserDisplayNames; unique names stay unchanged.
        /// </summary>
        private void SetUsersDisplayName() {
            /*count display names duplicated*/
            allUsersInSheet.GroupBy(userField => userField.DisplayName).Where(group => group.Count() > 1).Map(delegate (IGrouping<string, UserField> groupWithDuplicatedDisplayNames) {
                SetDuplicatedUserDisplayNames(groupWithDuplicatedDisplayNames.ToList());
            });
        }

        /// <summary>
        /// Suffixes follow list order and start at 1, so two users called "Ann" become "Ann [1]"
        /// and "Ann [2]", which lets the display-name lookup tell them apart.
        /// </summary>
        private void SetDuplicatedUserDisplayNames(List<UserField> groupDuplicatedUserDisplayNames) {
            for (int i = 0; i < groupDuplicatedUserDisplayNames.Count; i++) {
                groupDuplicatedUserDisplayNames[i].DisplayName = $"{groupDuplicatedUserDisplayNames[i].DisplayName} [{i + 1}]";
            }
        }

        /// <summary>
        /// Keys follow the dictionary's enumeration order, the same order AddUsersDataPerProject
        /// uses for columns, which keeps a key's index aligned with its column.
        /// </summary>
        private void SetProjectsBy(Dictionary<string, List<UserField>> assignableUsersPerProject) {
            allProjectsInSheet.Clear();
            allProjectsInSheet.AddRange(assignableUsersPerProject.Keys);
        }

        private void SetAssignableUsersDisplayNamePerProject(Dictionary<string, List<UserField>> assignableUsersPerProject) {
            this.assignableUsersDisplayNamePerProject = assignableUsersPerProject.ToDictionary(kv => kv.Key, kv => kv.Value.Select(u => u.DisplayName).ToList());
        }

        private void AddUsersDataPerProject(Dictionary<string, List<UserField>> assignableUsersPerProject) {
            Worksheet ECSheet = ECSheetsService.GetECSheet(SheetType.UserFieldMetaData);
            for (int i = 0; i < assignableUsersPerProject.Count; i++) {
                int currentProjectColumnIndex = FIRST_COLUMN_INDEX_TO_USERS_PER_PROJECT_SECTION + i;
                Range currentCell = (Range)ECSheet.Cells[1, currentProjectColumnIndex];
                string projectKeyToAdd = assignableUsersPerProject.ElementAt(i).Key;
                currentCell.Value2 = projectKeyToAdd;
                AddUsersReferenceDisplayNamePerProjectToSheet(currentProjectColumnIndex, assignableUsersPerProject.ElementAt(i).Value);
            }
        }

        /// <summary>
        /// Each cell gets a formula rather than the name itself, so it shows the column A name.
        /// FindIndex is zero-based, so adding 1 gives the row: with allUsersInSheet holding [Ann,
        /// Bob], a project user Bob gets "=A2".
        /// </summary>
        private void AddUsersReferenceDisplayNamePerProjectToSheet(int projectColumnIndex, List<UserField> usersToSave) {
            Worksheet ECSheet = ECSheetsService.GetECSheet(SheetType.UserFieldMetaData);
            for (int i = 0; i < usersToSave.Count; i++) {
                Range currentUserCell = (Range)ECSheet.Cells[USER_START_ROW_INDEX + i, projectColumnIndex];
                string accountId = usersToSave[i].AccountId;
                int displayNameIndexInUsers = allUsersInSheet.FindIndex(delegate (UserField user) {
                    return user.AccountId.Equals(accountId);
                }) + 1;
                currentUserCell.Value2 = "=A" + displayNameIndexInUsers;
            }
        }

        /// <summary>
        /// Flattens the users of every project and keeps the first entry per account id, so a user
        /// assignable in several projects appears once, in first-seen order.
        /// </summary>
        private void SetUsersBy(Dictionary<string, List<UserField>> assignableUsersPerProject) {
            allUsersInSheet.Clear();
            List<UserField> users = assignableUsersPerProject.SelectMany(keyValue => keyValue.Value).ToList();

            //distinct
            allUsersInSheet = users.GroupBy(user => user.AccountId).Select(g => g.First()).ToList();
            SetUsersDisplayName();
        }

        private void AddAllUsersDataToSheet(List<UserField> users) {
            Worksheet ECSheet = ECSheetsService.GetECSheet(SheetType.UserFieldMetaData);
            for (int i = 0; i < users.Count; i++) {
                // The row is i + 1, which matches the +1 applied when project formulas look a user
                // up.
                int currentRowIndex = i + 1;
                Range displayNameCell = (Range)ECSheet.Cells[currentRowIndex, INDEX_OF_DISPLAY_NAME_COLUMN];
                Range accountIdCell = (Range)ECSheet.Cells[currentRowIndex, INDEX_OF_ACCOUNT_ID_COLUMN];
                displayNameCell.Value2 = users[i].DisplayName;
                accountIdCell.Value2 = users[i].AccountId;
            }
        }

        public string CreateAbsoluteAdress(string projectName) {

            // This throws if the project's key has no entry in
            // assignableUsersDisplayNamePerProject.
            string projectKey = metaService.GetProjectMetaByName(projectName).Key;
            int projectSectionToUsersLength = this.assignableUsersDisplayNamePerProject[projectKey].Count;
            // Positions in allProjectsInSheet follow the column order, so index 0 maps to column
            // C.
            int indexOfProject = allProjectsInSheet.FindIndex(delegate (string pk) { return pk.Equals(projectKey); });
            const int SHEET_COLUMNS_OFFSET = 3;//3 = colunna A + colunna B + excesso
            int columnIndexToProject = indexOfProject + SHEET_COLUMNS_OFFSET;
            Worksheet ECSheet = ECSheetsService.GetECSheet(SheetType.UserFieldMetaData);
            Range startUserCell = ECSheet.Cells[USER_START_ROW_INDEX, columnIndexToProject];
            // For a project at index 1 with 3 users, the column is 4 (D) and the range runs from
            // row 2 to row 2 + 3 = 5.
            Range endUserCell = ECSheet.Cells[USER_START_ROW_INDEX + projectSectionToUsersLength, columnIndexToProject];
            Range contentReferenceOfUsersRow = ECSheet.Range[startUserCell, endUserCell];
            string adressReferenceOfUsersRow = CreateRangeOfContent(contentReferenceOfUsersRow);
            return adressReferenceOfUsersRow;
        }

        private string CreateRangeOfContent(Range range) {
            Worksheet ECSheet = ECSheetsService.GetECSheet(SheetType.UserFieldMetaData);
            // Both true flags make the row and column absolute, for example "$D$2:$D$5".
            string completeAdress = range.Address[true, true, XlReferenceStyle.xlA1];
            string adressWithoutrowAndColumnOfFirstCell = completeAdress;
            // Prefixing "=" and the sheet name lets the reference resolve from another sheet, as
            // in "=<sheet name>!$D$2:$D$5".
            string adressReferenceOfUsersRow = "=" + ECSheet.Name + "!" + adressWithoutrowAndColumnOfFirstCell;
            return adressReferenceOfUsersRow;
        }

        /// <summary>
        /// xlCellTypeLastCell gives the bottom-right cell of the used area. A last column of A
        /// means there are no project columns, so the cached state is left as it is.
        /// </summary>
        public void RecreateData() {
            Range lastUsedColumn = GetLastUsedColumn();
            if (lastUsedColumn.Column == INDEX_OF_DISPLAY_NAME_COLUMN) return;
            RecreateAllUsers(lastUsedColumn.Row);
            RecreateAllProjects(lastUsedColumn.Column);
            RecreateAssignableUsersDisplayNamePerProject();
        }

        /// <summary>
        /// Columns A and B are read separately and paired by position. Empty cells are dropped, so
        /// both columns need non-empty cells in the same places, or names shift against ids or
        /// indexing fails.
        /// </summary>
        private void RecreateAllUsers(int lastUsedRow) {
            allUsersInSheet.Clear();
            Worksheet ECSheet = ECSheetsService.GetECSheet(SheetType.UserFieldMetaData);
            Range displayNameUsersCells = ECSheet.Range[ECSheet.Cells[1, INDEX_OF_DISPLAY_NAME_COLUMN], ECSheet.Cells[lastUsedRow, INDEX_OF_DISPLAY_NAME_COLUMN]];
            List<string> displayNameUsers = GetContentFromRow(displayNameUsersCells);
            Range accountIdUsersCells = ECSheet.Range[ECSheet.Cells[1, INDEX_OF_ACCOUNT_ID_COLUMN], ECSheet.Cells[lastUsedRow, INDEX_OF_ACCOUNT_ID_COLUMN]];
            List<string> accountIds = GetContentFromRow(accountIdUsersCells);
            for (int i = 0; i < accountIds.Count; i++) {
                UserField user = new UserField();
                user.AccountId = accountIds[i];
                user.DisplayName = displayNameUsers[i];
                allUsersInSheet.Add(user);
            }
        }

        private void RecreateAllProjects(int lastUsedColumn) {
            allProjectsInSheet.Clear();
            Worksheet ECSheet = ECSheetsService.GetECSheet(SheetType.UserFieldMetaData);
            // Reads row 1 from column C to the last used column, which restores the mapping from
            // key position to column.
            Range allProjectCells = ECSheet.Range[ECSheet.Cells[1, 3], ECSheet.Cells[1, lastUsedColumn]];
            List<string> allProjects = GetContentFromRow(allProjectCells);
            allProjectsInSheet.AddRange(allProjects);
        }

        /// <summary>
        /// In each used column from C on, the first non-empty value becomes the project key and the
        /// rest become its users. A repeated key makes Add throw, and a column with no values makes
        /// ElementAt throw.
        /// </summary>
        private void RecreateAssignableUsersDisplayNamePerProject() {
            assignableUsersDisplayNamePerProject.Clear();
            Worksheet ECSheet = ECSheetsService.GetECSheet(SheetType.UserFieldMetaData);
            Range usedRange = ECSheet.UsedRange;
            foreach (Range currentColumn in usedRange.Columns) {
                if (currentColumn.Column < FIRST_COLUMN_INDEX_TO_USERS_PER_PROJECT_SECTION) continue;
                List<string> rowContent = GetContentFromRow(currentColumn);
                string projectKey = rowContent.ElementAt(0);
                List<string> usersOfProject = rowContent.Skip(1).ToList();
                assignableUsersDisplayNamePerProject.Add(projectKey, usersOfProject);
            }
        }

        private Range GetLastUsedColumn() {
            Worksheet ECSheet = ECSheetsService.GetECSheet(SheetType.UserFieldMetaData);
            Range lastCell = ECSheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell);
            return lastCell;
        }

        /// <summary>
        /// Works on columns as well as rows. OfType&lt;object&gt; skips null entries, which is how
        /// empty cells drop out, and every other value becomes its string form.
        /// </summary>
        private List<string> GetContentFromRow(Range row) {
            Array rowContent = excelApiFacade.getRowsValueFromRange(row);
            return rowContent.OfType<object>().Select(o => o.ToString()).ToList().FindAll(item => item != null);
        }

        /// <summary>
        /// Returns the first user with that account id, or null when none matches.
        /// </summary>
        public string GetDisplayNameByAccountId(string accountId) {
            UserField user = allUsersInSheet.Find(delegate (UserField u) { return u.AccountId.Equals(accountId); });
            return user?.DisplayName;
        }

        /// <summary>
        /// Falls back to the field's own display name when its account id is not in the sheet.
        /// </summary>
        public string GetDisplayNameByUserField(UserField userField) {
            string displayName = GetDisplayNameByAccountId(userField.AccountId);
            return displayName ?? userField.DisplayName;
        }

        /// <summary>
        /// Needs an exact match on the stored name, including any suffix; returns null when none
        /// matches.
        /// </summary>
        public string GetAccountIdByDisplayName(string displayName) {
            UserField user = allUsersInSheet.Find(delegate (UserField u) { return u.DisplayName.Equals(displayName); });
            return user?.AccountId;
        }

        /// <summary>
        /// Uses the same fallback to the passed user's own display name.
        /// </summary>
        public string GetDisplayNameByUser(User loggedInUser) {
            string displayName = GetDisplayNameByAccountId(loggedInUser.AccountId);
            return displayName ?? loggedInUser.DisplayName;
        }
    }
}
