/*
 * Lets the user sort a sheet's columns into hidden and visible lists and reorder the visible ones,
 * then applies the result to the sheet. The buttons change only the two lists until Save. Save
 * then does four things in turn. It takes column numbers from the sheet and writes every listed
 * column's visibility to both the settings and the sheet. It saves those settings, and last it
 * moves the visible columns into the listed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ExcelConnector.Constants;
using ExcelConnector.REST.Models;
using ExcelConnector.Services.Interfaces;
using Ninject;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Opens at once with the sheet's columns split into hidden and visible. Saving hides and
    /// shows them, stores that in the visibility settings, and brings the visible ones into the
    /// listed order.
    /// </summary>
    public partial class ManageColumnsForm : Form
    {
        private readonly IColumnService columnService;
        private readonly ILocationService locationService;
        private readonly IActiveSheetService activeSheetService;

        [Inject]
        public ManageColumnsForm(IColumnService columnService, ILocationService locationService, IActiveSheetService activeSheetService)
        {
            this.columnService = columnService;
            this.locationService = locationService;
            this.activeSheetService = activeSheetService;
            InitializeComponent();
            foreach (Column column in columnService.GetColumnsData())
            {
                (column.IsVisible ? visibleListBox : hiddenListBox).Items.Add(column);
            }
            // Show returns at once, so resolving this form opens it without blocking.
            Show();
        }

        private void ShowColumnButton_Click(object sender, EventArgs e)
        {
            MoveSelected(hiddenListBox, visibleListBox);
        }

        private void HideColumnButton_Click(object sender, EventArgs e)
        {
            MoveSelected(visibleListBox, hiddenListBox);
        }

        /// <summary>
        /// With nothing selected it does nothing; a moved column always lands at the end of the
        /// target list.
        /// </summary>
        private void MoveSelected(ListBox from, ListBox to)
        {
            object selected = from.SelectedItem;
            if (selected != null)
            {
                from.Items.Remove(selected);
                to.Items.Add(selected);
            }
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            MoveVisible(-1);
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            MoveVisible(1);
        }

        private void MoveVisible(int step)
        {
            int index = visibleListBox.SelectedIndex;
            // Stops when no row is selected or the move would pass an end. For example, with three
            // rows, Down on index 2 asks for 3 and is ignored.
            if (index < 0 || index + step < 0 || index + step >= visibleListBox.Items.Count)
            {
                return;
            }
            object column = visibleListBox.Items[index];
            visibleListBox.Items.RemoveAt(index);
            visibleListBox.Items.Insert(index + step, column);
            // Reselecting the moved row lets repeated clicks keep moving the same column.
            visibleListBox.SelectedIndex = index + step;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            locationService.RememberColumnNumbersFromSheet();
            // The dictionary is updated rather than rebuilt, so keys in neither list keep their
            // stored values.
            Dictionary<string, bool> visibilitySettings = columnService.GetOrInitColumnVisibilitySettings();
            foreach (Column column in visibleListBox.Items)
            {
                visibilitySettings[column.Key] = true;
                columnService.ToggleColumnVisibilityByKey(column.Key, true);
            }
            foreach (Column column in hiddenListBox.Items)
            {
                visibilitySettings[column.Key] = false;
                columnService.ToggleColumnVisibilityByKey(column.Key, false);
            }
            columnService.SaveNewVisibilitySettings(visibilitySettings);
            OrderVisibleColumns();
            Close();
        }

        /// <summary>
        /// Puts the listed columns in place one by one with the column service's move, which swaps
        /// the selected column with the nearest visible one on its left and saves the order
        /// settings. Hidden columns keep their places.
        /// </summary>
        private void OrderVisibleColumns()
        {
            List<string> listedOrder = visibleListBox.Items.Cast<Column>().Select(column => column.Key).ToList();
            // Each pass fixes one place, and earlier places are never disturbed. For example, with
            // listed A,B,C and sheet C,A,B: A at 1 moves once to give A,C,B, then B at 2 moves
            // once to give A,B,C, and C needs no move.
            for (int place = 0; place < listedOrder.Count; place++)
            {
                // The sheet order is reread each pass because the moves before it changed it. A
                // key not found gives -1, and the loop is skipped.
                List<string> sheetOrder = columnService.GetColumnsData().Where(column => column.IsVisible).Select(column => column.Key).ToList();
                for (int at = sheetOrder.IndexOf(listedOrder[place]); at > place; at--)
                {
                    // The column's index is looked up again on every step since each move shifts
                    // it.
                    activeSheetService.Sheet.Cells[SheetConstants.SHEET_HEADER_ROW, locationService.GetIndexOfColumnByHeader(listedOrder[place])].Select();
                    columnService.MoveColumn(false);
                }
            }
        }

        private void CloseColumnsButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
