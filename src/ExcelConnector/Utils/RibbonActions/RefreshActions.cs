/*
 * Refreshes issues already on the active sheet from the server, either all of them or only those
 * in the current selection. Each public method stops when the relevant sheet content has unsaved
 * changes, refreshes agile data before reloading, and auto-fits visible columns afterwards. Each
 * one logs any exception instead of rethrowing it. The two selection-based methods ungroup all row
 * groups and show a ProgressDialog on a separate thread. The whole-sheet refresh asks for
 * confirmation when the number of issue keys exceeds MAX_ISSUES_BEFORE_WARNING.
 */
using System;
using System.Windows.Forms;
using Ninject;
using ExcelConnector.Constants;
using ExcelConnector.Forms;
using ExcelConnector.Services;
using ExcelConnector.Services.Interfaces;
using log4net;
using Microsoft.Office.Interop.Excel;
using Thread = System.Threading.Thread;
using ThreadStart = System.Threading.ThreadStart;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using Settings = ExcelConnector.Properties.Settings;
using MethodBase = System.Reflection.MethodBase;
using ExcelConnector.Extensions;
using System.Collections.Generic;
using ExcelConnector.Models.Issues;

namespace ExcelConnector.Utils.RibbonActions
{
    public class RefreshActions
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        private readonly IAgileService agileService;
        private readonly IIssueUtilsService issueUtilsService;
        private readonly IRowsService rowsService;
        private readonly IColumnService columnService;
        private readonly ISheetService sheetService;
        private readonly IEventsService eventsService;

        private JIRARibbon JiraRibbon
        {
            get { return Globals.Ribbons.ExcelConnectorRibbon; }
        }

        [Inject]
        public RefreshActions(IAgileService agileService, IIssueUtilsService issueUtilsService, IRowsService rowsService, IColumnService columnService, ISheetService sheetService, IEventsService eventsService)
        {
            this.agileService = agileService;
            this.issueUtilsService = issueUtilsService;
            this.rowsService = rowsService;
            this.columnService = columnService;
            this.sheetService = sheetService;
            this.eventsService = eventsService;
        }

        public void RefreshIssuesOnSheet()
        {
            // A local flag whose only effect is to skip the regrouping step after the refresh; the
            // saved setting itself is not changed here.
            bool restoreGroupingSettings = false;
            
            try
            {
                // Returns silently when the sheet has unsaved changes, so nothing on the sheet is
                // overwritten.
                if (sheetService.IsSheetChanged())
                {
                    return;
                }

                // The keys are collected once and reused for both the count check and the refresh
                // itself.
                List<string> issueKeys = issueUtilsService.GetAllIssueKeysFromSheet();

                // Only a count strictly above the limit prompts. The wording differs depending on
                // whether subtask grouping is on.
                if (issueKeys.Count > DownloadingIssues.MAX_ISSUES_BEFORE_WARNING)
                {
                    DialogResult confirmation;
                    if (Settings.Default != null && Settings.Default.GroupSubtaskOption)
                    {
                        confirmation = MessageBox.Show(string.Format(Translations.translate.RefreshActionsTimeConsumingSubtasks, issueKeys.Count, "\n\n"), Translations.translate.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        confirmation = MessageBox.Show(string.Format(Translations.translate.RefreshActionsTimeConsuming, issueKeys.Count, "\n\n"), Translations.translate.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    }

                    if (confirmation.Equals(DialogResult.No))
                    {
                        return;
                    }

                    // Set only after a Yes while grouping is on.
                    if (Settings.Default != null && Settings.Default.GroupSubtaskOption)
                    {
                        restoreGroupingSettings = true;
                    }
                }

                agileService.Refresh();
                issueUtilsService.RefreshIssuesOnSheet(issueKeys);
                // For example, with a key count above the limit, grouping on and Yes chosen, the
                // flag is true, so subtasks are not regrouped after this refresh.
                if (!restoreGroupingSettings)
                {
                    rowsService.GroupSubTasksUnderIssue(true, false);
                }
                columnService.AutoFitVisibleColumns();
                JiraRibbon.ClearSearch();
            }
            catch (Exception ex)
            {
                log.Error("Unexpected Error occurred while refreshing sheet: " + ex.Message);
                log.ErrorStackTrace(ex);
            }
        }

        public void RefreshSingleIssue(string issueKey)
        {
            try
            {
                // Reads the row of Excel's active cell through the add-in's Application object.
                int currentRowIndex = Globals.ThisAddIn.Application.ActiveCell.Row;
                // An active cell in row 4 or above returns silently; row 5 and below proceed.
                // RefreshSelectedIssue shows a warning in the same case instead.
                if (currentRowIndex <= 4) return;
                // The key is used only for this change check and for the dialog text; the reload
                // itself goes through RefreshSelectedIssues.
                bool isIssuePresent = !issueUtilsService.IsSelectedIssueChanged(issueKey);
                if (!isIssuePresent) return;

                ProgressDialog refreshingProgressDialog = new ProgressDialog(string.Format(Translations.translate.RefreshActionsRefreshIssue, issueKey), true);
                var refreshingLaunchThread = new Thread(new ThreadStart(() => refreshingProgressDialog.ShowDialog()));
                refreshingLaunchThread.Start();
                try
                {
                    agileService.Refresh();
                    // Groups are removed before the selected rows are rewritten; this method does
                    // not regroup them afterwards.
                    rowsService.UngroupAllGroups();
                    issueUtilsService.RefreshSelectedIssues();
                    columnService.AutoFitVisibleColumns();
                }
                finally
                {
                    refreshingProgressDialog.BeginInvokeIfRequired(new MethodInvoker(() => refreshingProgressDialog.Close()));
                }
            }
            catch (Exception ex)
            {
                log.Error("Unexpected Error occurred while refreshing selected issues: " + ex.Message);
                log.ErrorStackTrace(ex);
            }
        }

        public void RefreshSelectedIssue()
        {
            try
            {
                // The active cell is captured before the refresh so that SelectionChangedEvent can
                // be raised with it once the rows have been rewritten.
                var activeSelection = Globals.ThisAddIn.Application.ActiveCell;
                int currentRowIndex = Globals.ThisAddIn.Application.ActiveCell.Row;
                if (currentRowIndex <= 4)
                {
                    MessageBox.Show(Translations.translate.RefreshActionsSelectIssues,
                        Translations.translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                    return;
                }
                // Returns silently when the selected range has unsaved changes.
                if (issueUtilsService.IsSelectedRangeChanged()) return;

                ProgressDialog refreshingProgressDialog = new ProgressDialog(Translations.translate.RefreshActionsRefreshing, true);
                var refreshingLaunchThread = new Thread(new ThreadStart(() => refreshingProgressDialog.ShowDialog()));
                refreshingLaunchThread.Start();
                try
                {
                    agileService.Refresh();
                    rowsService.UngroupAllGroups();
                    issueUtilsService.RefreshSelectedIssues();
                    // Raises the selection handler for the captured cell after the refresh, and
                    // columns are auto-fitted after that.
                    eventsService.SelectionChangedEvent(activeSelection);
                    columnService.AutoFitVisibleColumns();
                }
                finally
                {
                    refreshingProgressDialog.BeginInvokeIfRequired(new MethodInvoker(() => refreshingProgressDialog.Close()));
                }
            }
            catch (Exception ex)
            {
                log.Error("Unexpected Error occurred while refreshing selected issues: " + ex.Message);
                log.ErrorStackTrace(ex);
            }
        }
    }
}
