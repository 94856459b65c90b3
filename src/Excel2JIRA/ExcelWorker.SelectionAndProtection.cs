/*
 * Keeps the worksheet in step with JIRA when a user edits an issue's status cell. The selection
 * handler remembers a single cell's prior text, and ChangeStatus turns a new status into a
 * workflow transition. UnProtectSheet and ProtectSheet must be called in pairs: the first turns
 * Excel events off and the second turns them back on. ChangeStatus wraps each sheet access in
 * try/finally so protection and events come back even if the call throws.
 */
using System;
using Excel2JIRA.JiraSoapService;
using Excel2JIRA.Constants;
using log4net;
using Excel = Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Excel2JIRA
{
    partial class ExcelWorker
    {
        private void Worksheet_SelectionChanged(Excel.Range target)
        {

            // Only single-cell selections update oldCellValue; a multi-cell selection keeps the
            // previous value. An empty cell is stored as an empty string.
            if (target.Cells.Count == 1)
            {
                if (target.Value != null)
                {
                    oldCellValue = target.Value.ToString();
                }
                else
                {
                    oldCellValue = "";
                }
            }
        }

        private bool ValidateEstimate(string input)
        {
            // Accepts repeated groups of a number, a unit letter and an optional space, so "1w 2d
            // 4h" and "1w2d" match but "2x" fails. Because of the star, an empty string also
            // matches.
            string pattern = @"^([0-9]+[d|w|h|m]\s?)*$";

            return System.Text.RegularExpressions.Regex.IsMatch(input, pattern);
        }

        public void UnProtectSheet()
        {
            // Events are switched off here so that edits made while the sheet is unprotected do
            // not fire the sheet's own handlers again. ProtectSheet switches them back on.
            Globals.Mainframe.Application.EnableEvents = false;
            sheet.Unprotect(System.Reflection.Missing.Value);
        }

        public void ProtectSheet()
        {
            // The third argument is Contents and the fifth is UserInterfaceOnly, so cells are
            // locked against the user while code can still write them.
            sheet.Protect(System.Reflection.Missing.Value,
                        Type.Missing,
                        true,
                        Type.Missing,
                        true,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing);
            Globals.Mainframe.Application.EnableEvents = true;
            sheet.EnableOutlining = true;

        }
        
        private void ChangeStatus(Excel.Range target)
        {
            UnProtectSheet();
            RemoteIssue remoteIssue;
            try
            {
                // The issue key is read from this row's Key column, which is found by its
                // localized header text.
                remoteIssue = InstanceManager.Instance.JiraConnector.GetIssue
                    (sheet.Cells[target.Row, GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"])].Value);
            }
            finally
            {
                ProtectSheet();
            }
            var issueIdString = remoteIssue.key;
            string prefix = null;
            // The prefix is the part of the key before the first hyphen, so "ABC-12" gives "ABC";
            // a key without a hyphen is used whole.
            if (issueIdString.Contains("-"))
            {
                prefix = issueIdString.Substring(0, issueIdString.IndexOf('-'));
            }
            else 
            {
                prefix = issueIdString;
            }
             
            string localeStatus = InstanceManager.Instance.CachedDataProcessor.TranslateStatusID(prefix, remoteIssue.status);
            // If the cell already shows the issue's current status, JIRA is not touched and only
            // the row refresh below runs.
            if (!localeStatus.Equals(target.Cells.Value))
            {
                

                String newStatus = Convert.ToString((object)target.Cells.Value);

                RemoteNamedObject[] availableActions = InstanceManager.Instance.JiraConnector.getAvailableActionsForTransition(remoteIssue.key);
                RemoteNamedObject findedActions = null;
                // The first action whose name exactly equals the new cell text is picked. If no
                // action matches, no transition is made, but the issue is still refreshed.
                foreach (RemoteNamedObject s in availableActions)
                {
                    if (newStatus.Equals(s.name))
                    {
                        findedActions = s ;
                        break;
                    }
                }

                if (findedActions != null)
                {
                    RemoteField[] fields =  InstanceManager.Instance.JiraConnector.GetFieldsForAction(remoteIssue.key, findedActions.id);
                    if (fields.Length == 0)
                    {
                        //Если аддитивных полей нет, то мы сразу меняем статус
                        InstanceManager.Instance.JiraConnector.ProgressWorkflowAction(remoteIssue.key, findedActions.id, null);
                    }
                    else 
                    {
                        //Если тебуются какие-то доп. поля, то показываем форму с ними
                        ChangeStatusForm changeStatusForm = new ChangeStatusForm(target.Cells.Value, remoteIssue, prefix, findedActions, fields);
                        // The dialog is modal, so the refresh below runs only after it closes.
                        changeStatusForm.ShowDialog();
                    }
                }

                InstanceManager.Instance.JiraConnector.GetSubTasksList(remoteIssue.key);

                var issueKeys = new List<String>();
                issueKeys.Add(remoteIssue.key);
                InstanceManager.Instance.ExcelPopulator.RefreshUpdatedIssues(issueKeys);
            }
            // The row is re-read and redrawn whether or not a transition happened.
            UnProtectSheet();
            try
            {
                //get issue key
                string key = InstanceManager.Instance.ExcelPopulator.GetIssueKeysFromSheet()[target.Row - 4 - 1];
                //refresh row in the spreadsheet
                InstanceManager.Instance.ExcelPopulator.RefreshOneIssueNew(target.Row, key);
            }
            finally
            {
                ProtectSheet();
            }

        }
    }
}
