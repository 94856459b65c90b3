/*
 * Refreshes an issue worksheet from the JIRA connector. RefreshSheetNew reads the header row into
 * columnNames as 1-based column numbers, fetches one delimited string per column, writes all
 * values in a single block, then rebuilds per-cell dropdowns, locks read-only columns, autofits,
 * restores any filter and applies date formats. PopulateSheet takes a shorter path that only
 * rebuilds the column map and dropdowns. Sheet protection is lifted around each write and restored
 * afterwards, and helpers such as RefreshDropdowns and SetNumberFormats toggle it themselves.
 * Localized header names are mapped to internal field names through
 * ExcelConstants.LocaleUserFields before the connector is asked.
 */
using Microsoft.Office.Interop.Excel;
using Excel2JIRA.Constants;
using System;
using System.Collections.Generic;
using Excel2JIRA.REST.Models;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using Excel2JIRA.REST;

namespace Excel2JIRA
{
    partial class ExcelPopulator : ExcelWorker
    {

        public void deleteRowWhichContainsGeneratedInformation()
        {
            // Searching for "*" backwards by rows from the default start wraps to the bottom-most
            // filled cell, so this finds the last entry written below the table.
            Range cellRange = sheet.Cells.Find("*", System.Reflection.Missing.Value,
                                           System.Reflection.Missing.Value,
                                           System.Reflection.Missing.Value,
                                           XlSearchOrder.xlByRows,
                                           XlSearchDirection.xlPrevious, false,
                                           System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            string cellValue = Convert.ToString(cellRange.get_Value(System.Reflection.Missing.Value));
            // The match is exact and case-sensitive, with one variant carrying a trailing space.
            // Only a merged cell qualifies, so a plain cell with the same text leaves its row
            // untouched.
            if (cellValue == "Search url:" || cellValue == "Suchen URL: " || cellValue == "Suchen URL:")
                if (cellRange.MergeCells)
                    cellRange.EntireRow.Clear();

        }


        public void RefreshSheetNew()
        {
            // The filter state is captured before DeleteFilter so that FilterColumn and FilterWord
            // can be reapplied once the data has been rewritten.
            bool refreshFilter = IsFilterActive;
            if (refreshFilter)
            {
                DeleteFilter();
            }

            DateTime now = DateTime.Now;

            // The counter advances for every header, blanks included, so the stored values are
            // real sheet column numbers. For example, headers ["Key", "", "Summary"] give Key→1
            // and Summary→3.
            columnNames = new Dictionary<string, int>();
            List<string> headers = GetAllHeaders();
            int i = 0;
            foreach (string header in headers)
            {
                i++;
                if (!String.IsNullOrEmpty(header))
                {
                    if (columnNames.ContainsKey(header))
                    {
                        // Only the first occurrence of a repeated header is registered. Later ones
                        // raise this message and never enter columnNames.
                        MessageBox.Show("At the moment Excel Connector doesn't support multiple fields with the same name.");
                    }
                    else
                    {
                        columnNames.Add(header, i);
                        ExcelConstants.SetHeaderAvailable(header);
                    }
                }
            }

            if (Properties.Settings.Default.ShowSubtasks)
            {
                CheckSubtasksForIssues();
            }
            else
            {
                if (groupedRanges != null)
                    UngroupRows();
            }
            //Collect Headers according to new excel sheet structure
            List<string> newHeaders = GetAllHeaders();

            UnProtectSheet();

            // Under protection only locked cells are blocked, so every cell becomes editable
            // except row 4.
            sheet.Cells.Locked = false;
            sheet.Rows[4].Locked = true;

            //Get Actual Data To Fill Excel Cells
            String[] actualData = InstanceManager.Instance.JiraConnector.GetActualData(GetIssueKeysFromSheet(), GetAllHeaders().ToArray());

            // The connector signals failure by putting "#Exception#" in the first element. The
            // sheet is re-protected and each element is printed to the summary form before the
            // exception aborts the refresh.
            if (actualData != null && actualData.Length > 0 && String.Equals(actualData[0], "#Exception#"))
            {
                ProtectSheet();

                foreach (String message in actualData)
                {
                    Mainframe.summaryForm.printMessage(message);
                }
                throw new Exception("WebService Exception");
            }
            else
            {
                // lastRow is the row before the one FindLastRow returns, and the data block and
                // number formats use the same span. Both column bounds come from FindLastColumn.
                int 
                    startRow = ExcelConstants.TableRowIndex + 1,
                    lastRow = FindLastRow() - 1,
                    startColumn = ExcelConstants.FirstColumn,
                    lastUsedColumn = FindLastColumn(),
                    lastColumn = FindLastColumn();

                //reset boldness in case of header names change
                for (int row = startRow; row <= lastRow; row++)
                {
                    // Bold and fill (ColorIndex 2) are reset across the table width before
                    // rewriting, so styling left from a previous layout does not stick to the
                    // wrong rows.
                    sheet.Rows[row].Font.Bold = false;

                    ((_Worksheet)sheet).get_Range(sheet.Cells[row, ExcelConstants.FirstColumn], sheet.Cells[row, lastColumn]).Interior.ColorIndex = 2;

                }

                //convert from string array to object array
                Object[][] arrays = new Object[headers.Count][];

                // Each actualData entry holds one column, split by "$&col_sep&$" into per-row
                // values. arrays is sized by headers.Count, so the connector must not return more
                // entries than there are headers. Null entries stay null and are blanked below.
                for (int dataIndex = 0; dataIndex < actualData.Length; dataIndex++)
                {
                    if (actualData[dataIndex] != null)
                    {
                        arrays[dataIndex] = actualData[dataIndex].Split(new string[] { "$&col_sep&$" }, StringSplitOptions.None);
                    }
                }

                // The row count of the whole block is taken from the second column, so that column
                // must be present and at least as long as every other column.
                object[,] valuesToPut = new Object[arrays[1].Length, arrays.Length];

                // The column-major arrays are transposed into [row, column], the shape set_Value
                // expects for a multi-cell range.
                for (int col = 0; col < arrays.Length; col++)
                {
                    if (arrays[col] != null)
                    {
                        for (int j = 0; j < arrays[col].Length; j++)
                        {
                            // Text that parses as a double under the current culture is stored as
                            // a number, so Excel can sort and format it. With NumberStyles.Float
                            // there is no thousands separator, so "1e3" becomes 1000, while "3.5"
                            // stays text in a culture that uses a comma as the decimal mark.
                            double temp;
                            //Save as double if it can be saved as double
                            if (Double.TryParse(arrays[col][j].ToString(),
                                       NumberStyles.Float,
                                       CultureInfo.CurrentCulture,
                                       out temp))
                            {
                                valuesToPut[j, col] = temp;
                            }
                            else
                            {
                                valuesToPut[j, col] = arrays[col][j];
                            }
                        }
                    }
                    else
                    {
                        // A column with no data is filled with empty strings, so the block write
                        // clears stale values instead of leaving them in place.
                        for (int j = 0; j < arrays[1].Length; j++)
                        {
                            valuesToPut[j, col] = "";
                        }
                    }
                }

                //Putting all Found Attributes to Excel
                UnProtectSheet();
                ((_Worksheet)sheet).get_Range(sheet.Cells[startRow, startColumn], sheet.Cells[lastRow, lastUsedColumn]).set_Value(System.Reflection.Missing.Value, valuesToPut);
                // RefreshDropdowns unprotects and re-protects the sheet by itself, so the sheet is
                // protected again before calling it.
                ProtectSheet();
                RefreshDropdowns();

                // Headers are taken from the current layout and translated to internal names,
                // because IsCustomFieldsSupported is asked by field name.
                string[] headerList = new string[newHeaders.Count];
                {
                    int hl_counter = 0;
                    foreach (String header in newHeaders)
                    {
                        headerList[hl_counter++] = ExcelConstants.LocaleUserFields.ContainsKey(header) ? ExcelConstants.LocaleUserFields[header] : header;
                    }
                }
                bool[] protectIndices = InstanceManager.Instance.JiraConnector.IsCustomFieldsSupported(headerList);
                UnProtectSheet();

                // The counter is reused to walk protectIndices in step with headers, blanks
                // included, so the connector's result needs one entry per header.
                i = 0;
                foreach (String header in headers)
                {
                    // ProtectColumns looks up columnNames, so a repeated header always resolves to
                    // its first column.
                    bool protect = protectIndices[i++];
                    if (!String.IsNullOrEmpty(header))
                        ProtectColumns(header, protect);
                }

                // SetNumberFormats runs after the filter is restored. It manages protection on its
                // own.
                sheet.Cells.Columns.AutoFit();
                ProtectSheet();
                if (refreshFilter)
                {
                    FilterSheet(FilterColumn, FilterWord);
                }
                SetNumberFormats();
            }
        }

        /// <summary>
        /// Sends the sheet's issue keys and field keys to the connector and receives one
        /// DropDownData per issue row, in sheet order. It then puts a validation list on each cell
        /// whose field has options. Reporter is handled differently: a single list, taken from the
        /// first issue, covers the whole column. A progress dialog tracks the rows as they are
        /// processed.
        /// </summary>
        private void RefreshDropdowns()
        {
            DropdownsRefreshDialog dialog = new DropdownsRefreshDialog(GetIssueKeysFromSheet().Length);
            dialog.Show();
            Thread.Yield();

            // Both arrays start as the raw header list. keys is what the connector receives, and
            // customHeaders becomes the lookup key into the returned data. For Reporter and
            // Assignee, keys keeps the sheet header while customHeaders holds the internal name.
            // For a custom field, both are replaced by its id.
            String[] keys = GetAllHeaders().ToArray();
            String[] customHeaders = GetAllHeaders().ToArray();

            int reporterIndex = -1;

            //Converting locale headers to internal field names to use in parsing(status, assignee ,resolution, reporter to -> STATUS, ASSIGNEE ,RESOLUTION, REPORTER)
            for (int i = 0; i < customHeaders.Length; i++)
            {
                String individual = customHeaders[i];
                customHeaders[i] = ExcelConstants.LocaleUserFields.ContainsKey(individual) ? ExcelConstants.LocaleUserFields[individual] : individual;
                // Header position i maps to sheet column i + 1, which assumes the table starts in
                // column 1.
                if (customHeaders[i].CompareTo("Reporter") == 0)
                {
                    reporterIndex = i;
                    continue;
                }
                if (customHeaders[i].CompareTo("Assignee") == 0)
                {
                    continue;
                }

                string customFieldId = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(customHeaders[i]);
                if (customFieldId != null)
                {
                    keys[i] = customFieldId;
                    customHeaders[i] = customFieldId;
                }
            }

            // ddList is indexed by issue row below, so it must hold at least noOfRows entries, and
            // at least one if a Reporter column exists.
            List <DropDownData> ddList = InstanceManager.Instance.JiraConnector.GetDropDowns(GetIssueKeysFromSheet(), keys);

            int noOfRows = GetIssueKeysFromSheet().Length;

            int noOfColumns = GetAllHeaders().Count;

            UnProtectSheet();

            //User Dropdown For Reporter
            if (reporterIndex >= 0)
            {
                String[] users = null;
                // The Reporter list comes from the first issue only and is applied to rows
                // TableRowIndex + 1 through TableRowIndex + noOfRows in one call.
                ddList[0].data.TryGetValue(customHeaders[reporterIndex], out users);
                Range backlogColumnRange = ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, (reporterIndex + 1)], sheet.Cells[ExcelConstants.TableRowIndex + noOfRows, reporterIndex + 1]);
                CreateDropDown(backlogColumnRange, users);
            }

            for (int issueIndex = 0; issueIndex < noOfRows; issueIndex++)
            {
                DropDownData dropDownForEachRow = ddList[issueIndex];
                for (int columnIndex = 0; columnIndex < noOfColumns; columnIndex++)
                {
                    // The Reporter column is skipped here, so its column-wide list is not
                    // overwritten cell by cell.
                    if (columnIndex != reporterIndex)
                    {
                        String[] temp = null;
                        dropDownForEachRow.data.TryGetValue(customHeaders[columnIndex], out temp);
                        // A field missing from an issue's data gets no dropdown for that cell.
                        if (temp != null)
                        {
                            CreateDropDown(sheet.Cells[ExcelConstants.TableRowIndex + 1 + issueIndex, columnIndex + 1], temp);
                        }
                    }
                }

                // Progress is reported on rows 0, 10, 20 and so on. The final count is set after
                // the loop.
                if (issueIndex%10 == 0)
                {
                    dialog.setCurrentProgress(issueIndex);
                    Thread.Yield();
                }
            }

            ProtectSheet();

            dialog.setCurrentProgress(noOfRows);
            dialog.Close();
        }

        /// <summary>
        /// Applies DateFormater to Due Date and DateTimeFormater to Created, Updated and Resolved.
        /// Each column is found through LocaleUserFieldsInv, which maps the internal name back to
        /// the header shown on the sheet. The availability flags are set by SetHeaderAvailable when
        /// the column map is built.
        /// </summary>
        private void SetNumberFormats()
        {
            UnProtectSheet();

            if (ExcelConstants.IsHeaderAvailable("Due Date"))
            {
                int index = GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Due Date"]);

                // Formats cover rows TableRowIndex + 1 through FindLastRow() - 1, the same rows
                // that RefreshSheetNew fills.
                Range dueDateRange = ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, index], sheet.Cells[FindLastRow() - 1, index]);
                dueDateRange.NumberFormat = DateFormater;
            }

            if (ExcelConstants.IsHeaderAvailable("Created"))
            {
                int index = GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Created"]);

                Range createDateRange = ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, index], sheet.Cells[FindLastRow() - 1, index]);
                createDateRange.NumberFormat = DateTimeFormater;
            }

            if (ExcelConstants.IsHeaderAvailable("Updated"))
            {
                int index = GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Updated"]);

                Range updateDateRange = ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, index], sheet.Cells[FindLastRow() - 1, index]);
                updateDateRange.NumberFormat = DateTimeFormater;
            }

            if (ExcelConstants.IsHeaderAvailable("Resolved"))
            {
                int index = GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Resolved"]);

                Range updateDateRange = ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, index], sheet.Cells[FindLastRow() - 1, index]);
                updateDateRange.NumberFormat = DateTimeFormater;
            }

            // Custom fields are formatted by the type string the connector reports. A header at
            // list position i sits in sheet column i + 1.
            List<string> headerList = GetAllHeaders();
            for (int i = 0; i < headerList.Count; i++)
            {
                if (InstanceManager.Instance.JiraConnector.IsCustomField(headerList[i]))
                {
                    string customFieldType = InstanceManager.Instance.JiraConnector.GetCustomFieldType(headerList[i]);
                    if (string.Equals(customFieldType, "DateCFType"))
                    {
                        Microsoft.Office.Interop.Excel.Range updateDateRange = ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, i+1], sheet.Cells[FindLastRow() - 1, i+1]);
                        updateDateRange.NumberFormat = DateFormater;
                    }
                    else if (string.Equals(customFieldType, "DateTimeCFType"))
                    {
                        Microsoft.Office.Interop.Excel.Range updateDateRange = ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, i+1], sheet.Cells[FindLastRow() - 1, i+1]);
                        updateDateRange.NumberFormat = DateTimeFormater;
                    }
                }
            }

            ProtectSheet();
        }


        /// <summary>
        /// Input holds one option list per data row, separated by "$&amp;col_sep&amp;$", with the
        /// options inside each list separated by "$&amp;opt_sep&amp;$". Consecutive identical lists
        /// are merged into one range so CreateDropDown runs once per run of rows. With first data
        /// row r and rows [X, X, Y], cells r..r+1 get X from the loop and cell r+2 gets Y after it.
        /// </summary>
        private void CreateDropDownFromString(string input, string columnName, int index)
        {
            String[] separators = new string[] { "$&col_sep&$" };
            String[] splittedStr = input.Split(separators, StringSplitOptions.None);
            String prev = null;
            int newlyFilled = ExcelConstants.TableRowIndex + 1;
            int currentIndex = ExcelConstants.TableRowIndex + 1;
            int constraint = FindLastRow() - 1;

            foreach (String issueRow in splittedStr)
            {
                if (prev == null)
                {
                    prev = issueRow;
                }
                else
                {
                    if (String.Equals(issueRow, prev))
                    {
                        currentIndex++;
                        // A run that reaches FindLastRow() - 1 is written immediately, before the
                        // loop ends.
                        if (currentIndex == constraint)
                        {
                            Range backlogColumnRange;
                            if (newlyFilled == currentIndex)
                                backlogColumnRange = sheet.Cells[newlyFilled, index];
                            else
                                backlogColumnRange = ((_Worksheet)sheet).get_Range(sheet.Cells[newlyFilled, index], sheet.Cells[currentIndex, index]);
                            CreateDropDown(backlogColumnRange, prev.Split(new string[] { "$&opt_sep&$" }, StringSplitOptions.None));
                        }
                    }
                    else
                    {
                        Range range;
                        if (newlyFilled == currentIndex)
                            range = sheet.Cells[newlyFilled, index];
                        else
                            range = ((_Worksheet)sheet).get_Range(sheet.Cells[newlyFilled, index], sheet.Cells[currentIndex, index]);
                        CreateDropDown(range, prev.Split(new string[] { "$&opt_sep&$" }, StringSplitOptions.None));
                        // The next run starts on the row after the one just written.
                        prev = issueRow;
                        newlyFilled = currentIndex + 1;
                        currentIndex++;
                    }
                }
            }

            Range backlogColumnRange2;
            if (newlyFilled == currentIndex)
                backlogColumnRange2 = sheet.Cells[newlyFilled, index];
            else
                backlogColumnRange2 = ((_Worksheet)sheet).get_Range(sheet.Cells[newlyFilled, index], sheet.Cells[currentIndex, index]);
            CreateDropDown(backlogColumnRange2, prev.Split(new string[] { "$&opt_sep&$" }, StringSplitOptions.None));
        }

        public void PopulateSheet()
        {
            // Unlike RefreshSheetNew, no header is skipped here. A repeated header, including two
            // blank ones, makes Dictionary.Add throw.
            columnNames = new Dictionary<string, int>();
            List<string> headers = GetAllHeaders();
            int i = 1;
            foreach (string header in headers)
            {
                columnNames.Add(header, i++);
                ExcelConstants.SetHeaderAvailable(header);
            }
            UnProtectSheet();
            RefreshDropdowns();
            sheet.Cells.Columns.AutoFit();
            ProtectSheet();
        }


        /// <summary>
        /// With protect set, the column's data rows are locked. Otherwise only the Σ aggregate
        /// columns, Sub-Tasks and columns whose settings flag is true are locked. Nothing is ever
        /// unlocked here, so the result relies on RefreshSheetNew first unlocking all cells. The
        /// header must be a key in columnNames.
        /// </summary>
        public void ProtectColumns(string header, bool protect)
        {
            if (protect)
            {
                ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, columnNames[header]], sheet.Cells[FindLastRow() - 1, columnNames[header]]).Locked = true;
                return;
            }
            string colHeader;
            if (ExcelConstants.LocaleUserFields.ContainsKey(header))
            {
                colHeader = ExcelConstants.LocaleUserFields[header];
            }
            else
            {
                colHeader = header;
            }
            switch (colHeader)
            {
                case "Σ Original Estimate":
                    ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, columnNames[header]], sheet.Cells[FindLastRow() - 1, columnNames[header]]).Locked = true;
                    break;
                case "Σ Progress":
                    ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, columnNames[header]], sheet.Cells[FindLastRow() - 1, columnNames[header]]).Locked = true;
                    break;
                case "Σ Remaining Estimate":
                    ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, columnNames[header]], sheet.Cells[FindLastRow() - 1, columnNames[header]]).Locked = true;
                    break;
                case "Σ Time Spent":
                    ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, columnNames[header]], sheet.Cells[FindLastRow() - 1, columnNames[header]]).Locked = true;
                    break;
                case "Sub-Tasks":
                    ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, columnNames[header]], sheet.Cells[FindLastRow() - 1, columnNames[header]]).Locked = true;
                    break;
                default:
                    // The settings key is the internal column name with spaces removed, so "Time
                    // Spent" is looked up as "TimeSpent".
                    if (IsPropertiesAvailable(colHeader.Replace(" ", "")))
                    {
                        ((_Worksheet)sheet).get_Range(sheet.Cells[ExcelConstants.TableRowIndex + 1, columnNames[header]], sheet.Cells[FindLastRow() - 1, columnNames[header]]).Locked = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads a boolean user setting by name. Any exception from the lookup or the cast, such as
        /// an unknown setting name or a non-bool value, yields false.
        /// </summary>
        private bool IsPropertiesAvailable(string columnName)
        {
            bool flag = false;
            try
            {
                flag = (bool)Properties.Settings.Default[columnName];
            }
            catch
            {
                return flag;
            }

            return flag;
        }
    }
}
