/*
 * Runs the ribbon's search-group actions: sorting, moving columns and filtering rows by text, all
 * through the shared ExcelPopulator from InstanceManager.Instance. Sorting and filtering act on
 * the column of the current Excel selection, read from Globals.Mainframe. Applying or clearing a
 * filter updates the search button's checked state, icon and enabled state together, and turns
 * column management off while a filter is on and back on when it is cleared. Every method except
 * Search catches any exception, logs its message and stack trace under a numbered error code, and
 * shows both in the summary form.
 */
using System;
using Microsoft.Office.Tools.Ribbon;
using Office = Microsoft.Office.Core;
using Excel2JIRA.Log;
using System.Windows.Forms;


namespace Excel2JIRA.Ribbon.GroupEventHelpers
{
    class SearchGroupEventHelper
    {
        /// <summary>
        /// Does nothing unless a filter is active. When one is, it removes the filter, empties the
        /// search box and disables the button, so the button can only be used again after
        /// SearchText applies a new filter.
        /// </summary>
        public static void Search(JIRARibbon jiraRibbon)
        {
            if (InstanceManager.Instance.ExcelPopulator.IsFilterActive)
            {
                InstanceManager.Instance.ExcelPopulator.DeleteFilter();
                jiraRibbon.btnSearch.Checked = false;
                jiraRibbon.btnSearch.OfficeImageId = "Filters";
                jiraRibbon.tbSearch.Text = "";
                jiraRibbon.btnSearch.Enabled = false;
                RibbonUIHelper.EnableColumnManagement(jiraRibbon);
            }
        }


        public static void SortAsc(JIRARibbon jiraRibbon)
        {
            try
            {
                // The second argument is false here and true in SortDesc. Only the selection's
                // column is used, so a selection spanning several columns sorts by the column
                // Excel reports for it.
                InstanceManager.Instance.ExcelPopulator.SortSheet(Globals.Mainframe.Application.Selection.Column, false);

            }
            catch (Exception ex)
            {
                Logger.WriteLog(LogLevel.ERROR, "ERROR19: " + ex.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR19ST: " + ex.StackTrace);

                // ShowDialog is modal, so this ribbon action does not return until the user closes
                // the summary form.
                Mainframe.summaryForm.printMessage("ERROR19: " + ex.Message);
                Mainframe.summaryForm.printMessage(ex.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
        }

        public static void SortDesc(JIRARibbon jiraRibbon)
        {
            try
            {
                InstanceManager.Instance.ExcelPopulator.SortSheet(Globals.Mainframe.Application.Selection.Column, true);


            }
            catch (Exception ex)
            {
                Logger.WriteLog(LogLevel.ERROR, "ERROR20: " + ex.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR20ST: " + ex.StackTrace);

                Mainframe.summaryForm.printMessage("ERROR20: " + ex.Message);
                Mainframe.summaryForm.printMessage(ex.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
        }

        public static void ShiftLeft(JIRARibbon jiraRibbon)
        {
            try
            {
                InstanceManager.Instance.ExcelPopulator.MoveColumnLeft();
            }
            catch (Exception ex)
            {
                Logger.WriteLog(LogLevel.ERROR, "ERROR21: " + ex.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR21ST: " + ex.StackTrace);
                Mainframe.summaryForm.printMessage("ERROR21: " + ex.Message);
                Mainframe.summaryForm.printMessage(ex.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
        }

        public static void ShiftRight(JIRARibbon jiraRibbon)
        {
            try
            {
                InstanceManager.Instance.ExcelPopulator.MoveColumnRight();
            }
            catch (Exception ex)
            {
                Logger.WriteLog(LogLevel.ERROR, "ERROR22: " + ex.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR22ST: " + ex.StackTrace);

                Mainframe.summaryForm.printMessage("ERROR22: " + ex.Message);
                Mainframe.summaryForm.printMessage(ex.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
        }

        public static void SearchText(JIRARibbon jiraRibbon)
        {
            try
            {
                // An empty search box clears any filter instead of filtering. This is the same
                // reset as Search, except that the text is already empty.
                if (jiraRibbon.tbSearch.Text.Length == 0)
                {
                    InstanceManager.Instance.ExcelPopulator.DeleteFilter();
                    jiraRibbon.btnSearch.Checked = false;
                    jiraRibbon.btnSearch.OfficeImageId = "Filters";
                    jiraRibbon.btnSearch.Enabled = false;
                    RibbonUIHelper.EnableColumnManagement(jiraRibbon);
                }
                else
                {
                    // Filters the selected column by the typed text. The button is then checked,
                    // enabled and given the clear-filter icon, so Search can later remove the
                    // filter.
                    InstanceManager.Instance.ExcelPopulator.FilterSheet(Globals.Mainframe.Application.Selection.Column, jiraRibbon.tbSearch.Text);
                    jiraRibbon.btnSearch.Checked = true;
                    jiraRibbon.btnSearch.OfficeImageId = "FilterClear";
                    jiraRibbon.btnSearch.Enabled = true;
                    // Column management stays disabled while the filter is active. It is enabled
                    // again only when Search clears the filter or an empty search runs.
                    RibbonUIHelper.DisableColumnManagement(jiraRibbon);
                }


            }
            catch (Exception ex)
            {
                Logger.WriteLog(LogLevel.ERROR, "ERROR23: " + ex.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR23ST: " + ex.StackTrace);

                Mainframe.summaryForm.printMessage("ERROR23: " + ex.Message);
                Mainframe.summaryForm.printMessage(ex.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
        }
    }
}
