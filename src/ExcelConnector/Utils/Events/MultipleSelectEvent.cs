/*
 * Turns a list-validated cell into a multi-select: after the user picks an item,
 * AppendOrRemoveChoice reads the picked value, undoes the edit to recover the previous text, and
 * writes back a comma-separated list. AppendOrRemoveChoiceValue adds the picked item to that list
 * if it is absent or removes it if present. It works on the sheet given by the injected
 * IActiveSheetService.
 */
using ExcelConnector.Services.Interfaces;
using log4net;
using Microsoft.Office.Interop.Excel;
using Ninject;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace ExcelConnector.Utils.Events
{
    public class MultipleSelectEvent
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IActiveSheetService activeSheetProvider;

        [Inject]
        public MultipleSelectEvent(IActiveSheetService activeSheetProvider)
        {
            this.activeSheetProvider = activeSheetProvider;
        }

        public void AppendOrRemoveChoice(int row, int column)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Range currentCell = activeSheetProvider.Sheet.Cells[row, column];
                if (currentCell.Validation.Type == (int)XlDVType.xlValidateList)
                {
                    string oldValue = "";
                    // If the cell is empty after the edit, the method returns and the cell is left
                    // as it is.
                    if (currentCell.get_Value(System.Type.Missing) == null)
                    {
                        return;
                    }

                    oldValue = currentCell.get_Value(System.Type.Missing).ToString();
                    // Undo reverts the user's edit so the previous content can be read, so this
                    // read must come after the read of the picked value.
                    currentCell.Application.Undo();
                    string newValue = "";
                    if (currentCell.get_Value(System.Type.Missing) != null)
                    {
                        newValue = currentCell.get_Value(System.Type.Missing).ToString();
                    }

                    // With no previous content, the picked value is written back as the only
                    // choice.
                    if (newValue.Equals(""))
                    {
                        currentCell.set_Value(System.Type.Missing, oldValue);
                    }
                    else
                    {
                        // The arguments cross over: the pre-edit text goes in as the method's
                        // oldValue and the picked item as its newValue.
                        AppendOrRemoveChoiceValue(currentCell, newValue, oldValue);
                    }
                }
            }
            catch (COMException x)
            {
                // COM errors are swallowed and logged only when DebugController reports debugging
                // on.
                if (new DebugController().IsOn())
                {
                    log.Debug(x);
                }
            }
        }

        private void AppendOrRemoveChoiceValue(Microsoft.Office.Interop.Excel.Range currentCell, string oldValue, string newValue)
        {
            // Example: previous text "A, B" with pick "B" gives "A", and pick "C" gives "A, B, C".
            // Matching is exact, and Remove drops only the first occurrence.
            List<string> tokens = new List<string>(Regex.Split(oldValue, ", "));
            if (tokens.Contains(newValue))
            {
                tokens.Remove(newValue);
            }
            else
            {
                tokens.Add(newValue);
            }

            currentCell.set_Value(System.Type.Missing, string.Join(", ", tokens));
        }
    }
}
