/*
 * Adds and removes the editable row for a new issue in the worksheet. CreateRowForNewIssue reads
 * the issue type and project from the selected option text and asks the connector for the required
 * fields, creatable fields and dropdown values of that type. It then inserts one row above the
 * last row, colours and fills it, and filters the sheet by the key placeholder.
 * RemoveRowForNewIssue deletes that same row and relies on the position CreateRowForNewIssue used.
 * Both methods unprotect the sheet before editing it and protect it again at the end.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace Excel2JIRA
{
    partial class ExcelPopulator : ExcelWorker
    {       
        public bool CreateRowForNewIssue(string selectedOption)
        {
            UnProtectSheet();
            string[] requiredFieldsForCreateIssue = InstanceManager.Instance.JiraConnector.GetRequiredFieldsForCreate(selectedOption.Substring(selectedOption.LastIndexOf("-") + 2));
            foreach (string e in requiredFieldsForCreateIssue)
            {
                if (!Constants.ExcelConstants.IsHeaderAvailable(e))
                {
                    System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(e + " is required field for issue creating. Add this column to sheet?", "Add column", System.Windows.Forms.MessageBoxButtons.YesNo);
                    // Declining any one missing required column stops creation before the sheet
                    // has been changed.
                    if (dialogResult == System.Windows.Forms.DialogResult.No)
                    {
                        System.Windows.Forms.MessageBox.Show("Issue is not created!");
                        return false;
                    }
                    List<string> needReloadHeaders = new List<string>();
                    needReloadHeaders.Add(e);
                    AddSelectedColumns(needReloadHeaders);
                    // AddSelectedColumns protects the sheet again, which turns the events back on.
                    UnProtectSheet();
                }
            }
            int lastRow = FindLastRow();
            // The new row goes directly above the row FindLastRow reports, and inserting shifts
            // that row down by one.
            lastRow = lastRow - 1;

            //insert empty row           
            Range currentLine = sheet.Rows[lastRow];
            currentLine.Insert(XlInsertShiftDirection.xlShiftDown);
            
            ChangeRowColor(sheet.Cells[lastRow, GetIndexOfColumnByHeader(Constants.ExcelConstants.LocaleUserFieldsInv["Key"])]);
            foreach (string requiredFieldCreate in requiredFieldsForCreateIssue)
            {
                // Required cells are coloured after the key cell, so if the key is also required
                // its colour is overwritten here.
                sheet.Cells[lastRow, GetIndexOfColumnByHeader(requiredFieldCreate)].Interior.ColorIndex = 46;
            }

            //get all columns with fictive value
            List<string> existingIssueFields = new List<string>(InstanceManager.Instance.JiraConnector.GetFieldsForIssueCreate(selectedOption.Substring(selectedOption.LastIndexOf("-") + 2))); 
            List<string> allHeaders = GetAllHeaders();

            for (int i = 0; i < allHeaders.Count; i++)
            {
                if (existingIssueFields.IndexOf(allHeaders[i]) < 0 &&
                    !allHeaders[i].Equals(Constants.ExcelConstants.LocaleUserFieldsInv["Reporter"]))
                {
                    sheet.Cells[lastRow, i + 1].Interior.ColorIndex = 1;
                }                
            }

            //key
            int keyIndex = GetIndexOfColumnByHeader(Constants.ExcelConstants.LocaleUserFieldsInv["Key"]);
            UnProtectSheet();          
            sheet.Cells[lastRow, keyIndex].Value = "<undefined>";

            //project
            if (Constants.ExcelConstants.IsHeaderAvailable("Project"))
            {
                sheet.Cells[lastRow, GetIndexOfColumnByHeader(Constants.ExcelConstants.LocaleUserFieldsInv["Project"])].Value = selectedOption.Substring(0, selectedOption.LastIndexOf(" - "));
            }

            //dropdowns
            string[] allHeaderArray = GetAllHeaders().ToArray();

            for (int i = 0; i < allHeaderArray.Length; i++)
            {
                // Headers are mapped back from their localized names, and custom fields are
                // translated where possible, so the connector gets names it can resolve.
                string actualColumnName = Constants.ExcelConstants.LocaleUserFields.ContainsKey(allHeaderArray[i]) ?
                        Constants.ExcelConstants.LocaleUserFields[allHeaderArray[i]] : allHeaderArray[i];

                string translatedCustomField = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(
                   actualColumnName);
                if (translatedCustomField != null)
                {
                    allHeaderArray[i] = translatedCustomField;
                }                
            }

            string allDropDownsString = InstanceManager.Instance.JiraConnector.GetDropDownsForIssueCreate(
                selectedOption.Substring(selectedOption.LastIndexOf("-") + 2), allHeaderArray);
            // The reply has one segment per header in sheet order, so segment i belongs to column
            // i + 1, and options inside a segment are split by their own separator.
            string[] eachColumn = allDropDownsString.Split(new string[]{"$&col_sep&$"}, StringSplitOptions.None);
            for (int i = 0; i < eachColumn.Length; i++)
            {
                if (!String.IsNullOrEmpty(eachColumn[i]))
                {
                    //make one column dropdown
                    CreateDropDown(sheet.Cells[lastRow, i + 1], eachColumn[i].Split(new string[] { "$&opt_sep&$" }, StringSplitOptions.None));                    
                }
                else
                {
                    Range currentCellRange = sheet.Cells[lastRow, i + 1];
                    // Columns with no choices get text format and lose any earlier validation.
                    currentCellRange.NumberFormat = "@";
                    currentCellRange.Validation.Delete();
                }
            }

            //locked                      
            int lastColumn = FindLastColumn();
            for (int j = 1; j <= lastColumn; j++)
            {
                if (sheet.Cells[lastRow, j].Interior.ColorIndex == 1)
                {
                    sheet.Cells[lastRow, j].Locked = true;
                }
                else
                {
                    sheet.Cells[lastRow, j].Locked = false;
                }
            }
            
                      

            sheet.Columns.AutoFit();
            FilterSheet(keyIndex, "<undefined>");
            ProtectSheet();            
            return true;
        }

        public void RemoveRowForNewIssue()
        {
            // The filter is removed first so that FindLastRow and the row delete see the whole
            // sheet.
            DeleteFilter();
            int lastRow = FindLastRow();
            // The insertion moved the end down by one. If the last row was 10 at creation, the new
            // row is 9, and FindLastRow now gives 11, so 11 - 2 = 9.
            lastRow = lastRow - 2;
            UnProtectSheet();
            Range currentLine = sheet.Rows[lastRow];
            currentLine.Delete(System.Reflection.Missing.Value);
            sheet.Columns.AutoFit();
            ProtectSheet();
        }

       
    }
}
