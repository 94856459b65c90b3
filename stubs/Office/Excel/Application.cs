// Stand-in for Excel's Application, Workbooks, Workbook, Sheets and Window (Microsoft.Office.Interop.Excel):
// an Excel that keeps its workbooks and sheets in memory. Only the members the add-ins call are here.
// Events: the application raises WorkbookActivate, SheetActivate and SheetBeforeDelete when a workbook or sheet is
// activated (Activate/Select/Sheets.Add/Workbooks.Add, or a deleted active sheet's neighbour) and before a sheet is
// deleted; the sheet events come from the User* methods of Worksheet, SelectionChange also from Range.Select, and
// Change also from writes made by code. EnableEvents = false silences every event, as in Excel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);

    public delegate void AppEvents_SheetActivateEventHandler(object Sh);

    public delegate void AppEvents_SheetBeforeDeleteEventHandler(object Sh);

    public interface AppEvents_Event
    {
        event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        event AppEvents_SheetActivateEventHandler SheetActivate;
        event AppEvents_SheetBeforeDeleteEventHandler SheetBeforeDelete;
    }

    /// <summary>
    /// The Excel application: its workbooks, the active workbook, sheet, selection and cell.
    /// </summary>
    public class Application : AppEvents_Event
    {
        private bool interactive = true;
        internal Range undoTarget;
        internal object undoValue;
        internal Range.Clip clipboard;
        internal object[] lastFind;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_SheetActivateEventHandler SheetActivate;
        public event AppEvents_SheetBeforeDeleteEventHandler SheetBeforeDelete;

        public Workbooks Workbooks { get; }

        public Workbook ActiveWorkbook { get; internal set; }

        public dynamic ActiveSheet => ActiveWorkbook?.ActiveSheet;

        /// <summary>The active sheet's selection (cell A1 until something is selected).</summary>
        public dynamic Selection => ActiveWorkbook?.ActiveSheet.Selected;

        public Range ActiveCell => ActiveWorkbook?.ActiveSheet.Current;

        public Range Cells => ((Worksheet)ActiveSheet).Cells;

        public Range get_Range(object Cell1, object Cell2 = null) => ((Worksheet)ActiveSheet).get_Range(Cell1, Cell2);

        public Window ActiveWindow { get; } = new Window();

        public bool DisplayAlerts { get; set; } = true;

        public bool EnableEvents { get; set; } = true;

        /// <summary>Set by the window while a cell is being edited: then setting Interactive fails, as in Excel.</summary>
        public bool CellEditMode { get; set; }

        public bool Interactive
        {
            get => interactive;
            set
            {
                if (CellEditMode)
                {
                    throw Range.Fail("Interactive cannot be set while a cell is edited");
                }
                interactive = value;
            }
        }

        public void SendKeys(object Keys, object Wait = null)
        {
        }

        /// <summary>
        /// Reverts the values of the last user edit (Worksheet.UserEdit); programmatic writes are not recorded.
        /// Raises Change, as Excel does. Fails when there is nothing to undo, as Excel does.
        /// </summary>
        public void Undo()
        {
            if (undoTarget == null)
            {
                throw Range.Fail("Undo method of Application class failed");
            }
            Range target = undoTarget;
            undoTarget = null;
            target.Value = undoValue;
        }

        internal void OnWorkbookActivate(Workbook book)
        {
            if (EnableEvents)
            {
                WorkbookActivate?.Invoke(book);
            }
        }

        internal void OnSheetActivate(Worksheet sheet)
        {
            if (EnableEvents)
            {
                SheetActivate?.Invoke(sheet);
            }
        }

        internal void OnSheetBeforeDelete(Worksheet sheet)
        {
            if (EnableEvents)
            {
                SheetBeforeDelete?.Invoke(sheet);
            }
        }
    }

    /// <summary>The open workbooks.</summary>
    public class Workbooks : IEnumerable
    {
        private readonly Application application;
        private readonly List<Workbook> books = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public int Count => books.Count;

        /// <summary>A new workbook with one sheet, made active (raises WorkbookActivate).</summary>
        public Workbook Add(object Template = null)
        {
            var book = new Workbook(application, "Book" + (books.Count + 1));
            books.Add(book);
            book.Activate();
            return book;
        }

        public IEnumerator GetEnumerator() => books.ToList().GetEnumerator();
    }

    /// <summary>A workbook: its sheets and the active one.</summary>
    public class Workbook
    {
        internal readonly List<Worksheet> sheets = new List<Worksheet>();
        internal Worksheet active;
        internal int sheetNumber;

        internal Workbook(Application application, string name)
        {
            Application = application;
            Name = name;
            Worksheets = new Sheets(this);
            active = new Worksheet(this, "Sheet" + ++sheetNumber);
            sheets.Add(active);
        }

        public Application Application { get; }

        public string Name { get; }

        public Sheets Worksheets { get; }

        public Sheets Sheets => Worksheets;

        public dynamic ActiveSheet => active;

        public bool Saved { get; set; }

        public void Save()
        {
            Saved = true;
        }

        /// <summary>Makes this the active workbook and raises WorkbookActivate.</summary>
        public void Activate()
        {
            Application.ActiveWorkbook = this;
            Application.OnWorkbookActivate(this);
        }

        internal void Activate(Worksheet sheet)
        {
            if (active != sheet)
            {
                active = sheet;
                Application.OnSheetActivate(sheet);
            }
        }
    }

    /// <summary>
    /// The sheets of a workbook. The indexer takes a 1-based number or a name; an unknown name gives null
    /// (Excel would fail; null is what the add-ins' "!= null" tests expect), a number out of range fails.
    /// </summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook book;

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        public int Count => book.sheets.Count;

        public dynamic this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    return book.sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
                }
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > book.sheets.Count)
                {
                    throw Range.Fail("Invalid index");
                }
                return book.sheets[i - 1];
            }
        }

        /// <summary>A new sheet with an unused name "SheetN", before Before, after After, or before the active sheet; it becomes active.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            string name;
            do
            {
                name = "Sheet" + ++book.sheetNumber;
            }
            while (book.sheets.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)));
            var sheet = new Worksheet(book, name);
            int at = Before is Worksheet before ? book.sheets.IndexOf(before)
                : After is Worksheet after ? book.sheets.IndexOf(after) + 1
                : book.sheets.IndexOf(book.active);
            book.sheets.Insert(Math.Max(at, 0), sheet);
            book.Activate(sheet);
            return sheet;
        }

        public IEnumerator GetEnumerator() => book.sheets.ToList().GetEnumerator();
    }

    /// <summary>The window: split and frozen panes are kept only.</summary>
    public class Window
    {
        public int SplitRow { get; set; }

        public bool FreezePanes { get; set; }
    }
}
