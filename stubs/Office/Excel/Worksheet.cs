// Stand-in for Excel's Worksheet (Microsoft.Office.Interop.Excel: Worksheet, _Worksheet, DocEvents_Event, the sheet's
// event delegates, Hyperlinks, Shapes, Outline) and the in-memory store of a sheet's cells, rows and columns.
// A user's acts are simulated with UserEdit, UserSelect and UserDoubleClick, which raise Change, SelectionChange and
// BeforeDoubleClick. Writes made by code (Value, Value2, Cells[r, c] = x, Clear, Insert, Delete...) raise Change too,
// as in Excel, while Application.EnableEvents is true.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void DocEvents_ChangeEventHandler(Range Target);

    public delegate void DocEvents_SelectionChangeEventHandler(Range Target);

    public delegate void DocEvents_BeforeDoubleClickEventHandler(Range Target, ref bool Cancel);

    public interface DocEvents_Event
    {
        event DocEvents_ChangeEventHandler Change;
        event DocEvents_SelectionChangeEventHandler SelectionChange;
        event DocEvents_BeforeDoubleClickEventHandler BeforeDoubleClick;
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        Application Application { get; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range UsedRange { get; }
        Worksheet.RangeIndexer Range { get; }
        Range get_Range(object Cell1, object Cell2 = null);
    }

    /// <summary>
    /// A worksheet. Cells, rows and columns are kept sparsely; a cell's formatting falls back to its row's, then
    /// its column's, then the sheet's (formatting a whole row or column is kept on the row or column).
    /// </summary>
    public class Worksheet : _Worksheet, DocEvents_Event
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;

        internal readonly Workbook book;
        internal readonly Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
        internal readonly Dictionary<int, Line> rows = new Dictionary<int, Line>();
        internal readonly Dictionary<int, Line> columns = new Dictionary<int, Line>();
        internal readonly Format all = new Format();
        /// <summary>Row and column inserts and deletes, replayed by every Range so that it follows its cells.</summary>
        internal readonly List<int[]> shifts = new List<int[]>();
        internal Range selection, activeCell;
        internal bool deleted;
        private string name;

        internal Worksheet(Workbook book, string name)
        {
            this.book = book;
            this.name = name;
        }

        public event DocEvents_ChangeEventHandler Change;
        public event DocEvents_SelectionChangeEventHandler SelectionChange;
        public event DocEvents_BeforeDoubleClickEventHandler BeforeDoubleClick;

        public string Name
        {
            get => Alive().name;
            set => Alive().name = value;
        }

        public Application Application => book.Application;

        /// <summary>
        /// Hiding the active sheet activates the next visible one (raising SheetActivate), as Excel does; the last
        /// visible sheet cannot be hidden.
        /// </summary>
        public XlSheetVisibility Visible
        {
            get => Alive().visible;
            set
            {
                if (value != XlSheetVisibility.xlSheetVisible && !book.sheets.Any(s => s != this && s.visible == XlSheetVisibility.xlSheetVisible))
                {
                    throw Excel.Range.Fail("Unable to set the Visible property of the Worksheet class");
                }
                visible = value;
                if (value != XlSheetVisibility.xlSheetVisible && book.active == this)
                {
                    book.Activate(NextVisible(book.sheets.IndexOf(this)));
                }
            }
        }

        private XlSheetVisibility visible = XlSheetVisibility.xlSheetVisible;

        /// <summary>The first visible sheet from position "from" on, else the last one before it.</summary>
        private Worksheet NextVisible(int from)
        {
            return book.sheets.Skip(from).Concat(book.sheets.Take(from).Reverse()).First(s => s.visible == XlSheetVisibility.xlSheetVisible);
        }

        public Range Cells => new Range(Alive(), 1, 1, MaxRows, MaxColumns);

        public Range Rows => new Range(Alive(), 1, 1, MaxRows, MaxColumns, Excel.Range.RowsKind);

        public Range Columns => new Range(Alive(), 1, 1, MaxRows, MaxColumns, Excel.Range.ColumnsKind);

        /// <summary>The indexed property Range[Cell1, Cell2].</summary>
        public RangeIndexer Range => new RangeIndexer(this);

        /// <summary>The bounding box of the cells holding a value or formatting (A1 on an empty sheet).</summary>
        public Range UsedRange
        {
            get
            {
                Alive();
                if (cells.Count == 0)
                {
                    return new Range(this, 1, 1, 1, 1);
                }
                int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
                foreach (long key in cells.Keys)
                {
                    r1 = Math.Min(r1, RowOf(key));
                    r2 = Math.Max(r2, RowOf(key));
                    c1 = Math.Min(c1, ColumnOf(key));
                    c2 = Math.Max(c2, ColumnOf(key));
                }
                return new Range(this, r1, c1, r2, c2);
            }
        }

        public Hyperlinks Hyperlinks => new Hyperlinks(Cells);

        public Shapes Shapes { get; } = new Shapes();

        public Outline Outline { get; } = new Outline();

        /// <summary>Whether an AutoFilter is on; setting false shows the rows it hid.</summary>
        public bool AutoFilterMode
        {
            get => filterOn;
            set
            {
                if (!value)
                {
                    foreach (Line line in rows.Values.Where(l => l.Filtered))
                    {
                        line.Filtered = false;
                        line.Hidden = false;
                    }
                }
                filterOn = value;
            }
        }

        internal bool filterOn;

        public bool EnableOutlining { get; set; }

        public XlSheetType Type => XlSheetType.xlWorksheet;

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range first = Cell1 as Range ?? Excel.Range.Parse(Alive(), Cell1.ToString(), 0, 0);
            if (Excel.Range.Missing(Cell2))
            {
                return first;
            }
            Range second = Cell2 as Range ?? Excel.Range.Parse(this, Cell2.ToString(), 0, 0);
            return new Range(this, Math.Min(first.R1, second.R1), Math.Min(first.C1, second.C1),
                Math.Max(first.R2, second.R2), Math.Max(first.C2, second.C2));
        }

        public void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null,
            object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null,
            object AllowFormattingRows = null, object AllowInsertingColumns = null, object AllowInsertingRows = null,
            object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null, object AllowDeletingRows = null,
            object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null)
        {
        }

        public void Unprotect(object Password = null)
        {
        }

        /// <summary>Makes the sheet active (raises SheetActivate when it was not).</summary>
        public void Activate()
        {
            Alive().book.Activate(this);
        }

        public void Select(object Replace = null)
        {
            Activate();
        }

        /// <summary>
        /// Raises SheetBeforeDelete, removes the sheet (its members then fail) and, if it was active, activates the
        /// next visible sheet. The last visible sheet of a workbook cannot be deleted.
        /// </summary>
        public void Delete()
        {
            Alive();
            if (!book.sheets.Any(s => s != this && s.visible == XlSheetVisibility.xlSheetVisible))
            {
                throw Excel.Range.Fail("A workbook must contain at least one visible worksheet");
            }
            Application.OnSheetBeforeDelete(this);
            int index = book.sheets.IndexOf(this);
            book.sheets.Remove(this);
            deleted = true;
            if (book.active == this)
            {
                book.Activate(NextVisible(index));
            }
        }

        /// <summary>
        /// A user types value into target (a cell, or a block for a paste): writes it, keeps the old values for
        /// Application.Undo and raises Change. A typed http(s) address becomes a hyperlink, as in Excel.
        /// </summary>
        public void UserEdit(Range Target, object value)
        {
            object old = Target.Value;
            Target.Write(value);
            if (value is string text && (text.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || text.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                Hyperlinks.Add(Target, text);
            }
            Application.undoTarget = Target;
            Application.undoValue = old;
            Changed(Target);
        }

        /// <summary>Raises Change for cells written by a user or by code, unless Application.EnableEvents is false.</summary>
        internal void Changed(Range Target)
        {
            if (Application.EnableEvents)
            {
                Change?.Invoke(Target);
            }
        }

        /// <summary>A user selects target: it becomes Selection, its first cell ActiveCell; raises SelectionChange.</summary>
        public void UserSelect(Range Target)
        {
            Select(Target);
        }

        /// <summary>A user double-clicks target: raises BeforeDoubleClick and returns the handlers' Cancel.</summary>
        public bool UserDoubleClick(Range Target)
        {
            bool cancel = false;
            if (Application.EnableEvents)
            {
                BeforeDoubleClick?.Invoke(Target, ref cancel);
            }
            return cancel;
        }

        /// <summary>
        /// The selection; A1 when nothing is selected; when its cells were deleted, the cells now in their place
        /// (Excel keeps the selection's address).
        /// </summary>
        internal Range Selected => selection == null ? new Range(this, 1, 1, 1, 1) : selection.Live ? selection : selection.Collapsed();

        internal Range Current => activeCell == null ? new Range(this, 1, 1, 1, 1) : activeCell.Live ? activeCell : activeCell.Collapsed();

        internal void Select(Range target)
        {
            selection = target;
            activeCell = new Range(this, target.R1, target.C1, target.R1, target.C1);
            if (Application.EnableEvents)
            {
                SelectionChange?.Invoke(target);
            }
        }

        internal Worksheet Alive()
        {
            if (deleted)
            {
                throw Excel.Range.Fail("The worksheet has been deleted");
            }
            return this;
        }

        internal static long Key(int row, int column) => ((long)row << 16) | (uint)column;

        internal static int RowOf(long key) => (int)(key >> 16);

        internal static int ColumnOf(long key) => (int)(key & 0xFFFF);

        internal Cell At(int row, int column) => cells.TryGetValue(Key(row, column), out Cell cell) ? cell : null;

        internal Cell Make(int row, int column)
        {
            long key = Key(row, column);
            if (!cells.TryGetValue(key, out Cell cell))
            {
                cells[key] = cell = new Cell();
            }
            return cell;
        }

        /// <summary>Stores cell at (row, column), or removes the entry when cell is null or holds nothing.</summary>
        internal void Put(int row, int column, Cell cell)
        {
            if (cell == null || cell.Empty)
            {
                cells.Remove(Key(row, column));
            }
            else
            {
                cells[Key(row, column)] = cell;
            }
        }

        internal Line Line(bool isRow, int index, bool make)
        {
            Dictionary<int, Line> lines = isRow ? rows : columns;
            if (!lines.TryGetValue(index, out Line line) && make)
            {
                lines[index] = line = new Line();
            }
            return line;
        }

        /// <summary>The formatting k of a cell as shown: its own, else its row's, column's or the sheet's.</summary>
        internal object FormatAt(int row, int column, int k)
        {
            return At(row, column)?.F[k] ?? Line(true, row, false)?.F[k] ?? Line(false, column, false)?.F[k] ?? all.F[k] ?? Format.Defaults[k];
        }

        /// <summary>The stored cells inside the block, as (row, column, cell), in no particular order.</summary>
        internal List<(int r, int c, Cell cell)> In(int r1, int c1, int r2, int c2)
        {
            var found = new List<(int, int, Cell)>();
            if ((long)(r2 - r1 + 1) * (c2 - c1 + 1) <= cells.Count)
            {
                for (int r = r1; r <= r2; r++)
                {
                    for (int c = c1; c <= c2; c++)
                    {
                        if (cells.TryGetValue(Key(r, c), out Cell cell))
                        {
                            found.Add((r, c, cell));
                        }
                    }
                }
                return found;
            }
            foreach (KeyValuePair<long, Cell> entry in cells)
            {
                int r = RowOf(entry.Key), c = ColumnOf(entry.Key);
                if (r >= r1 && r <= r2 && c >= c1 && c <= c2)
                {
                    found.Add((r, c, entry.Value));
                }
            }
            return found;
        }

        /// <summary>
        /// Inserts (n &gt; 0) or deletes (n &lt; 0) rows (or columns) at index "at", moving the cells of the band lo..hi
        /// of the other axis; rows or columns themselves move when the band is whole. Every Range replays this.
        /// </summary>
        internal void Shift(bool byRows, int at, int n, int lo, int hi)
        {
            int max = byRows ? MaxRows : MaxColumns;
            var moved = new List<KeyValuePair<long, Cell>>();
            foreach (KeyValuePair<long, Cell> entry in cells.ToList())
            {
                int a = byRows ? RowOf(entry.Key) : ColumnOf(entry.Key), b = byRows ? ColumnOf(entry.Key) : RowOf(entry.Key);
                if (a < at || b < lo || b > hi)
                {
                    continue;
                }
                cells.Remove(entry.Key);
                int to = Moved(a, at, n, max);
                if (to > 0)
                {
                    moved.Add(new KeyValuePair<long, Cell>(byRows ? Key(to, b) : Key(b, to), entry.Value));
                }
            }
            foreach (KeyValuePair<long, Cell> entry in moved)
            {
                cells[entry.Key] = entry.Value;
            }
            if (lo == 1 && hi == (byRows ? MaxColumns : MaxRows))
            {
                Dictionary<int, Line> lines = byRows ? rows : columns;
                foreach (KeyValuePair<int, Line> entry in lines.Where(e => e.Key >= at).ToList())
                {
                    lines.Remove(entry.Key);
                    int to = Moved(entry.Key, at, n, max);
                    if (to > 0)
                    {
                        lines[to] = entry.Value;
                    }
                }
            }
            shifts.Add(new[] { byRows ? 1 : 0, at, n, lo, hi });
        }

        private static int Moved(int index, int at, int n, int max)
        {
            int to = n < 0 && index < at - n ? -1 : index + n;
            return to > max ? -1 : to;
        }

        /// <summary>The indexed property Range[Cell1, Cell2] of a sheet: an address, or the block between two ranges.</summary>
        public struct RangeIndexer
        {
            private readonly Worksheet sheet;

            internal RangeIndexer(Worksheet sheet)
            {
                this.sheet = sheet;
            }

            public Range this[object Cell1, object Cell2 = null] => sheet.get_Range(Cell1, Cell2);
        }
    }

    /// <summary>Formatting kept by a cell, a row, a column or the sheet; null = not set here.</summary>
    internal class Format
    {
        internal const int Color = 0, Bold = 1, NumberFormat = 2, Locked = 3;
        internal static readonly object[] Defaults = { -4142, false, "General", true };
        internal object[] F = new object[4];
    }

    /// <summary>A cell: value, formatting, hyperlink, validation list, merge flag.</summary>
    internal sealed class Cell : Format
    {
        internal object Value;
        internal string Link;
        internal Rule Rule;
        internal bool Merged;

        internal bool Empty => Value == null && Link == null && Rule == null && !Merged && F.All(f => f == null);

        internal Cell Copy()
        {
            var copy = (Cell)MemberwiseClone();
            copy.F = (object[])F.Clone();
            copy.Rule = Rule?.Copy();
            return copy;
        }
    }

    /// <summary>A row or column: hidden, size, outline level, whether AutoFilter hid it, and its formatting.</summary>
    internal sealed class Line : Format
    {
        internal bool Hidden, Filtered;
        internal object Size;
        internal int Level = 1;
    }

    /// <summary>A cell's data validation.</summary>
    internal sealed class Rule
    {
        internal int Type, AlertStyle;
        internal object Operator, Formula1, Formula2;
        internal bool IgnoreBlank = true, InCellDropdown = true;

        internal Rule Copy() => (Rule)MemberwiseClone();
    }

    /// <summary>The hyperlinks of a range (or sheet).</summary>
    public class Hyperlinks : IEnumerable
    {
        private readonly Range range;

        internal Hyperlinks(Range range)
        {
            this.range = range;
        }

        public int Count => Links().Count;

        /// <summary>The index-th link of the range, counted by rows (1-based).</summary>
        public Hyperlink this[object Index]
        {
            get
            {
                List<Hyperlink> links = Links();
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > links.Count)
                {
                    throw Range.Fail("Invalid index");
                }
                return links[i - 1];
            }
        }

        /// <summary>
        /// Links Anchor to Address; the anchor shows TextToDisplay, or the address when it is empty. Raises no Change,
        /// as in Excel.
        /// </summary>
        public dynamic Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            var anchor = (Range)Anchor;
            foreach (Range cell in anchor.Cells)
            {
                cell.Sheet.Make(cell.R1, cell.C1).Link = Address;
            }
            if (TextToDisplay is string text)
            {
                anchor.Write(text);
            }
            else if (anchor.Value == null)
            {
                anchor.Write(Address);
            }
            return new Hyperlink(new Range(anchor.Sheet, anchor.R1, anchor.C1, anchor.R1, anchor.C1));
        }

        public void Delete()
        {
            range.ClearHyperlinks();
        }

        public IEnumerator GetEnumerator() => Links().GetEnumerator();

        private List<Hyperlink> Links()
        {
            return range.Sheet.In(range.R1, range.C1, range.R2, range.C2).Where(e => e.cell.Link != null)
                .OrderBy(e => e.r).ThenBy(e => e.c).Select(e => new Hyperlink(new Range(range.Sheet, e.r, e.c, e.r, e.c))).ToList();
        }
    }

    /// <summary>The hyperlink of a cell.</summary>
    public class Hyperlink
    {
        internal Hyperlink(Range range)
        {
            Range = range;
        }

        public Range Range { get; }

        public string Address
        {
            get => Range.Sheet.At(Range.R1, Range.C1)?.Link;
            set => Range.Sheet.Make(Range.R1, Range.C1).Link = value;
        }

        public void Delete()
        {
            Range.ClearHyperlinks();
        }
    }

    /// <summary>The drawings of a sheet: there are none here.</summary>
    public class Shapes : IEnumerable
    {
        public int Count => 0;

        public Shape Item(object Index) => throw Range.Fail("Invalid index");

        public IEnumerator GetEnumerator() => Enumerable.Empty<Shape>().GetEnumerator();
    }

    public class Shape
    {
        public void Delete()
        {
        }
    }

    /// <summary>The outline settings of a sheet (kept only).</summary>
    public class Outline
    {
        public XlSummaryRow SummaryRow { get; set; } = XlSummaryRow.xlSummaryBelow;
    }
}
