// Stand-in for Excel's Range (Microsoft.Office.Interop.Excel: Range, Areas, Interior, Font, Borders, Border,
// Validation) over the in-memory sheet of Worksheet.cs. A Range is live: it replays the sheet's row and column
// inserts and deletes, so it follows its cells; a Range whose cells were all deleted fails when used.
// Values: an empty cell reads null; a block reads a 1-based object[,]; numbers are kept as double, as Excel does.
// Invalid indexes and Excel's other failures throw COMException. Writes made by code (Value, Value2, Clear,
// ClearContents, Copy to a destination, Insert, Delete) raise the sheet's Change, as in Excel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// A block of cells of one sheet (or several blocks: Areas). Cells, Rows and Columns give the same block seen as
    /// cells, rows or columns, which decides Count, foreach and the one-argument indexer.
    /// </summary>
    public class Range : IEnumerable
    {
        internal const int CellsKind = 0, RowsKind = 1, ColumnsKind = 2;

        internal readonly Worksheet Sheet;
        private readonly int kind;
        private readonly Range[] areas;
        private int top, left, bottom, right, seen;
        private bool gone;

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2, int kind = CellsKind, Range[] areas = null)
        {
            if (Math.Min(r1, r2) < 1 || Math.Max(r1, r2) > Worksheet.MaxRows || Math.Min(c1, c2) < 1 || Math.Max(c1, c2) > Worksheet.MaxColumns)
            {
                throw Fail("Invalid cell reference");
            }
            Sheet = sheet;
            top = Math.Min(r1, r2);
            bottom = Math.Max(r1, r2);
            left = Math.Min(c1, c2);
            right = Math.Max(c1, c2);
            this.kind = kind;
            this.areas = areas;
            seen = sheet.shifts.Count;
        }

        internal static COMException Fail(string message) => new COMException(message, unchecked((int)0x800A03EC));

        internal int R1 => Sync().top;

        internal int C1 => Sync().left;

        internal int R2 => Sync().bottom;

        internal int C2 => Sync().right;

        private int Height => R2 - R1 + 1;

        private int Width => C2 - C1 + 1;

        private bool WholeRows => C1 == 1 && C2 == Worksheet.MaxColumns;

        private bool WholeColumns => R1 == 1 && R2 == Worksheet.MaxRows;

        private IEnumerable<Range> AllAreas => areas ?? new[] { this };

        /// <summary>Whether the range still has cells (not all of them deleted).</summary>
        internal bool Live => !Sheet.deleted && !Replay();

        /// <summary>The cells now where this range's deleted cells were (where Excel keeps a deleted selection).</summary>
        internal Range Collapsed() => Block(top, left, bottom, right);

        private Range Sync()
        {
            Sheet.Alive();
            if (Replay())
            {
                throw Fail("The range has been deleted");
            }
            return this;
        }

        /// <summary>Replays the inserts and deletes made on the sheet since this range last looked; true when it is gone.</summary>
        private bool Replay()
        {
            for (; seen < Sheet.shifts.Count; seen++)
            {
                int[] s = Sheet.shifts[seen];
                bool byRows = s[0] == 1;
                int at = s[1], n = s[2], max = byRows ? Worksheet.MaxRows : Worksheet.MaxColumns;
                if ((byRows ? left : top) < s[3] || (byRows ? right : bottom) > s[4])
                {
                    continue;
                }
                ref int a1 = ref (byRows ? ref top : ref left);
                ref int a2 = ref (byRows ? ref bottom : ref right);
                if (a1 == 1 && a2 == max)
                {
                    continue;
                }
                if (n > 0)
                {
                    a1 = a1 >= at ? Math.Min(a1 + n, max) : a1;
                    a2 = a2 >= at ? Math.Min(a2 + n, max) : a2;
                }
                else
                {
                    int last = at - n - 1;
                    int x1 = a1 < at ? a1 : a1 > last ? a1 + n : at;
                    int x2 = a2 < at ? a2 : a2 > last ? a2 + n : at - 1;
                    gone |= x2 < x1;
                    a1 = x1;
                    a2 = Math.Max(x1, x2);
                }
            }
            return gone;
        }

        private Range Block(int r1, int c1, int r2, int c2, int kind = CellsKind) => new Range(Sheet, r1, c1, r2, c2, kind);

        private Range As(int newKind) => new Range(Sheet, R1, C1, R2, C2, newKind, areas?.Select(a => a.As(newKind)).ToArray());

        internal static Range Union(IEnumerable<Range> parts)
        {
            Range[] list = parts.Where(p => p != null).SelectMany(p => p.AllAreas).ToArray();
            Range first = list[0];
            return list.Length == 1 ? first : new Range(first.Sheet, first.R1, first.C1, first.R2, first.C2, CellsKind, list);
        }

        // ---- navigation ----

        /// <summary>
        /// Item(row, column): the cell relative to the top left. With one argument: the n-th row (Rows), column
        /// (Columns) or cell counted by rows (Cells), or an address relative to the top left.
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get => ItemAt(RowIndex, ColumnIndex);
            set => ItemAt(RowIndex, ColumnIndex).Value = value;
        }

        private Range ItemAt(object rowIndex, object columnIndex)
        {
            if (rowIndex is string address)
            {
                Range found = Parse(Sheet, address, R1 - 1, C1 - 1);
                return found.As(kind);
            }
            int i = Convert.ToInt32(rowIndex);
            if (!Missing(columnIndex))
            {
                int c = Convert.ToInt32(columnIndex);
                return Block(R1 + i - 1, C1 + c - 1, R1 + i - 1, C1 + c - 1);
            }
            switch (kind)
            {
                case RowsKind:
                    return Block(R1 + i - 1, C1, R1 + i - 1, C2, RowsKind);
                case ColumnsKind:
                    return Block(R1, C1 + i - 1, R2, C1 + i - 1, ColumnsKind);
                default:
                    if (i < 1)
                    {
                        throw Fail("Invalid index");
                    }
                    int row = R1 + (i - 1) / Width, column = C1 + (i - 1) % Width;
                    return Block(row, column, row, column);
            }
        }

        public Range Cells => As(CellsKind);

        public Range Rows => As(RowsKind);

        public Range Columns => As(ColumnsKind);

        public Range EntireRow => Block(R1, 1, R2, Worksheet.MaxColumns);

        public Range EntireColumn => Block(1, C1, Worksheet.MaxRows, C2);

        public Areas Areas => new Areas(AllAreas.ToList());

        public Worksheet Worksheet => Sync().Sheet;

        public Application Application => Sheet.Application;

        public int Row => R1;

        public int Column => C1;

        /// <summary>Cells, rows or columns, depending on how the range was reached.</summary>
        public int Count => AllAreas.Sum(a => kind == RowsKind ? a.Height : kind == ColumnsKind ? a.Width : a.Height * a.Width);

        /// <summary>xlCellTypeLastCell: the cell at the last used row and column of the sheet.</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            Range used = Sheet.UsedRange;
            return Block(used.R2, used.C2, used.R2, used.C2);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (Range area in AllAreas)
            {
                int r1 = area.R1, c1 = area.C1, r2 = area.R2, c2 = area.C2;
                if (kind == RowsKind)
                {
                    for (int r = r1; r <= r2; r++)
                    {
                        yield return Block(r, c1, r, c2, RowsKind);
                    }
                }
                else if (kind == ColumnsKind)
                {
                    for (int c = c1; c <= c2; c++)
                    {
                        yield return Block(r1, c, r2, c, ColumnsKind);
                    }
                }
                else
                {
                    foreach ((int r, int c) in area.Coordinates())
                    {
                        yield return Block(r, c, r, c);
                    }
                }
            }
        }

        // ---- values ----

        public dynamic Value
        {
            get => Read(false);
            set => WriteAndRaise(value);
        }

        public dynamic Value2
        {
            get => Read(true);
            set => WriteAndRaise(value);
        }

        /// <summary>Value under its lowercase name (COM binds names case-insensitively).</summary>
        public dynamic value
        {
            get => Read(false);
            set => WriteAndRaise(value);
        }

        public dynamic get_Value(object RangeValueDataType = null) => Read(false);

        public void set_Value(object RangeValueDataType, object value) => WriteAndRaise(value);

        /// <summary>The value as shown: "" when empty; for a block, the common text or null.</summary>
        public dynamic Text => Common(Coordinates().Select(p => Show(Sheet.At(p.r, p.c)?.Value)));

        private dynamic Read(bool asValue2)
        {
            int r1 = R1, c1 = C1, h = Height, w = Width;
            if (h == 1 && w == 1)
            {
                return Stored(Sheet.At(r1, c1)?.Value, asValue2);
            }
            var values = (object[,])Array.CreateInstance(typeof(object), new[] { h, w }, new[] { 1, 1 });
            foreach ((int r, int c, Cell cell) in Sheet.In(r1, c1, R2, C2))
            {
                values[r - r1 + 1, c - c1 + 1] = Stored(cell.Value, asValue2);
            }
            return values;
        }

        private static object Stored(object value, bool asValue2) => asValue2 && value is DateTime date ? date.ToOADate() : value;

        /// <summary>Excel's #N/A error value, as a cell reads it (an Int32 error code).</summary>
        internal static readonly object NotAvailable = -2146826246;

        /// <summary>A write made by code: the value, then the sheet's Change (Worksheet.Changed).</summary>
        private void WriteAndRaise(object value)
        {
            Write(value);
            Sheet.Changed(this);
        }

        /// <summary>
        /// Writes a value to every cell, or a 2-D array (any lower bounds) cell by cell, or a 1-D array as one row;
        /// an array with one row or column fills every row or column of the range; cells past a smaller array get #N/A.
        /// </summary>
        internal void Write(object value)
        {
            Sheet.Application.clipboard = null;
            int r1 = R1, c1 = C1;
            if (value is Array array && array.Rank <= 2)
            {
                bool flat = array.Rank == 1;
                int rows = flat ? 1 : array.GetLength(0), columns = array.GetLength(flat ? 0 : 1);
                int b0 = array.GetLowerBound(0), b1 = flat ? 0 : array.GetLowerBound(1);
                foreach ((int r, int c) in Coordinates())
                {
                    int i = rows == 1 ? 0 : r - r1, j = columns == 1 ? 0 : c - c1;
                    object item = i >= rows || j >= columns ? NotAvailable : flat ? array.GetValue(b1 + j + b0) : array.GetValue(b0 + i, b1 + j);
                    Set(r, c, item);
                }
                return;
            }
            if (value == null || value is string s && s.Length == 0)
            {
                ClearEach(cell => cell.Value = null);
                return;
            }
            foreach ((int r, int c) in Coordinates())
            {
                Set(r, c, value);
            }
        }

        private void Set(int r, int c, object value)
        {
            if (value is string s && s.Length == 0 || value is System.Reflection.Missing)
            {
                value = null;
            }
            else if (value is Enum || value is IConvertible && value != NotAvailable && !(value is string || value is bool || value is DateTime || value is char))
            {
                value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            if (value == null)
            {
                Cell cell = Sheet.At(r, c);
                if (cell != null)
                {
                    cell.Value = null;
                    Sheet.Put(r, c, cell);
                }
                return;
            }
            Sheet.Make(r, c).Value = value is char ch ? ch.ToString() : value;
        }

        internal static string Show(object value)
        {
            switch (value)
            {
                case null:
                    return "";
                case int _ when value == NotAvailable:
                    return "#N/A";
                case bool b:
                    return b ? "TRUE" : "FALSE";
                case double d:
                    return d.ToString(CultureInfo.CurrentCulture);
                default:
                    return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        // ---- formatting ----

        public Interior Interior => new Interior(this);

        public Font Font => new Font(this);

        public Borders Borders => new Borders();

        public dynamic NumberFormat
        {
            get => GetFormat(Format.NumberFormat);
            set => SetFormat(Format.NumberFormat, value?.ToString());
        }

        /// <summary>Whether the cells are locked (kept as formatting; protection itself is not enforced).</summary>
        public dynamic Locked
        {
            get => GetFormat(Format.Locked);
            set => SetFormat(Format.Locked, value);
        }

        public dynamic WrapText { get; set; } = false;

        public dynamic HorizontalAlignment { get; set; } = XlHAlign.xlHAlignGeneral;

        public dynamic RowHeight
        {
            get => Size(true) ?? 15.0;
            set => SetSize(true, value);
        }

        public dynamic ColumnWidth
        {
            get => Size(false) ?? 8.43;
            set => SetSize(false, value);
        }

        private object Size(bool isRow)
        {
            return Line(isRow, R1, false)?.Size;
        }

        private void SetSize(bool isRow, object size)
        {
            for (int i = isRow ? R1 : C1; i <= (isRow ? R2 : C2); i++)
            {
                Line(isRow, i, true).Size = size;
            }
        }

        private Line Line(bool isRow, int index, bool make) => Sheet.Line(isRow, index, make);

        /// <summary>The formatting k common to all cells of the first area, or null when they differ.</summary>
        internal object GetFormat(int k)
        {
            if ((long)Height * Width <= 1000000)
            {
                return Common(Coordinates().Select(p => Sheet.FormatAt(p.r, p.c, k)));
            }
            return Common(Sheet.In(R1, C1, R2, C2).Select(e => Sheet.FormatAt(e.r, e.c, k)).Concat(new[] { Sheet.all.F[k] ?? Format.Defaults[k] }));
        }

        /// <summary>The one value all cells share, or null when they differ.</summary>
        private static object Common(IEnumerable<object> values)
        {
            object[] found = values.Distinct().Take(2).ToArray();
            return found.Length == 1 ? found[0] : null;
        }

        /// <summary>Sets formatting k on every cell; for whole rows or columns it is kept on them (or on the sheet).</summary>
        internal void SetFormat(int k, object value)
        {
            foreach (Range area in AllAreas)
            {
                area.SetAreaFormat(k, value);
            }
        }

        private void SetAreaFormat(int k, object value)
        {
            int r1 = R1, c1 = C1, r2 = R2, c2 = C2;
            if (WholeRows || WholeColumns)
            {
                if (WholeRows && WholeColumns)
                {
                    Sheet.all.F[k] = value;
                    foreach (Line line in Sheet.rows.Values.Concat(Sheet.columns.Values))
                    {
                        line.F[k] = null;
                    }
                }
                else
                {
                    bool isRow = WholeRows;
                    for (int i = isRow ? r1 : c1; i <= (isRow ? r2 : c2); i++)
                    {
                        Line(isRow, i, true).F[k] = value;
                    }
                }
                ClearEach(cell => cell.F[k] = null);
                return;
            }
            foreach ((int r, int c) in Coordinates())
            {
                Cell cell = Sheet.Make(r, c);
                cell.F[k] = value;
                Sheet.Put(r, c, cell);
            }
        }

        /// <summary>Hidden rows (whole rows, a Rows range or a plain range) or columns (whole columns, a Columns range).</summary>
        public dynamic Hidden
        {
            get
            {
                bool isRow = HidesRows;
                int a1 = isRow ? R1 : C1, a2 = isRow ? R2 : C2;
                int hidden = a1 == a2 ? (Line(isRow, a1, false)?.Hidden == true ? 1 : 0)
                    : (isRow ? Sheet.rows : Sheet.columns).Count(e => e.Key >= a1 && e.Key <= a2 && e.Value.Hidden);
                return hidden == 0 ? false : hidden == a2 - a1 + 1 ? (object)true : null;
            }
            set
            {
                bool isRow = HidesRows, hide = Convert.ToBoolean(value);
                int a1 = isRow ? R1 : C1, a2 = isRow ? R2 : C2;
                if (!hide)
                {
                    foreach (KeyValuePair<int, Line> entry in isRow ? Sheet.rows : Sheet.columns)
                    {
                        if (entry.Key >= a1 && entry.Key <= a2)
                        {
                            entry.Value.Hidden = false;
                        }
                    }
                    return;
                }
                for (int i = a1; i <= a2; i++)
                {
                    Line(isRow, i, true).Hidden = true;
                }
            }
        }

        private bool HidesRows => kind != ColumnsKind && !(WholeColumns && !WholeRows);

        public dynamic MergeCells => Common(Coordinates().Select(p => (object)(Sheet.At(p.r, p.c)?.Merged == true)));

        public void Merge(object Across = null)
        {
            foreach ((int r, int c) in Coordinates())
            {
                Sheet.Make(r, c).Merged = true;
            }
        }

        // ---- outline ----

        public dynamic OutlineLevel
        {
            get => Line(true, R1, false)?.Level ?? 1;
            set
            {
                for (int r = R1; r <= R2; r++)
                {
                    Line(true, r, true).Level = Convert.ToInt32(value);
                }
            }
        }

        /// <summary>Groups the rows: one outline level deeper (at most 8).</summary>
        public dynamic Group(object Start = null, object End = null, object By = null, object Periods = null)
        {
            for (int r = R1; r <= R2; r++)
            {
                Line line = Line(true, r, true);
                line.Level = Math.Min(line.Level + 1, 8);
            }
            return true;
        }

        /// <summary>Ungroups the rows one level; fails when none of them is grouped, as in Excel.</summary>
        public dynamic Ungroup()
        {
            int r1 = R1, r2 = R2;
            List<Line> grouped = Sheet.rows.Where(e => e.Key >= r1 && e.Key <= r2 && e.Value.Level > 1).Select(e => e.Value).ToList();
            if (grouped.Count == 0)
            {
                throw Fail("Ungroup method of Range class failed");
            }
            grouped.ForEach(l => l.Level--);
            return true;
        }

        public dynamic ClearOutline()
        {
            foreach (Line line in Sheet.rows.Where(e => e.Key >= R1 && e.Key <= R2).Select(e => e.Value))
            {
                line.Level = 1;
            }
            return true;
        }

        // ---- validation and hyperlinks ----

        public Validation Validation => new Validation(this);

        public Hyperlinks Hyperlinks => new Hyperlinks(this);

        public void ClearHyperlinks()
        {
            ClearEach(cell => cell.Link = null);
        }

        /// <summary>Clears one part of every stored cell of the block; a cell left holding nothing is dropped.</summary>
        internal void ClearEach(Action<Cell> clear)
        {
            foreach ((int r, int c, Cell cell) in Sheet.In(R1, C1, R2, C2))
            {
                clear(cell);
                Sheet.Put(r, c, cell);
            }
        }

        // ---- address ----

        public RangeAddress Address => new RangeAddress(this);

        /// <summary>"$A$1", "$A$1:$C$5", "$5:$6", "$A:$C"; areas joined by ","; External adds "[Book]Sheet!".</summary>
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null)
        {
            bool rowAbs = Missing(RowAbsolute) || Convert.ToInt32(RowAbsolute) != 0;
            bool columnAbs = Missing(ColumnAbsolute) || Convert.ToInt32(ColumnAbsolute) != 0;
            string rowMark = rowAbs ? "$" : "", columnMark = columnAbs ? "$" : "";
            string text = string.Join(",", AllAreas.Select(a =>
            {
                if (a.WholeRows)
                {
                    return rowMark + a.R1 + ":" + rowMark + a.R2;
                }
                if (a.WholeColumns)
                {
                    return columnMark + Letters(a.C1) + ":" + columnMark + Letters(a.C2);
                }
                string first = columnMark + Letters(a.C1) + rowMark + a.R1;
                return a.Height == 1 && a.Width == 1 ? first : first + ":" + columnMark + Letters(a.C2) + rowMark + a.R2;
            }));
            bool external = !Missing(External) && Convert.ToBoolean(External);
            return external ? "[" + Sheet.book.Name + "]" + Sheet.Name + "!" + text : text;
        }

        internal static string Letters(int column)
        {
            string letters = "";
            for (; column > 0; column = (column - 1) / 26)
            {
                letters = (char)('A' + (column - 1) % 26) + letters;
            }
            return letters;
        }

        /// <summary>
        /// Parses "A1", "$A$1:$C$5", "5:6", "A:ZZ", "Sheet!A1" or areas joined by ","; dr and dc offset a relative
        /// address (Rows["5:6"] of a range counts from the range).
        /// </summary>
        internal static Range Parse(Worksheet sheet, string address, int dr, int dc)
        {
            address = address.Trim().TrimStart('=');
            int bang = address.LastIndexOf('!');
            if (bang >= 0)
            {
                string name = address.Substring(0, bang).Trim('\'');
                sheet = sheet.book.sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                    ?? throw Fail("No sheet " + name);
                address = address.Substring(bang + 1);
            }
            var parts = new List<Range>();
            foreach (string part in address.Split(','))
            {
                string[] ends = part.Split(':');
                Match a = Reference.Match(ends[0]), b = Reference.Match(ends[ends.Length - 1]);
                if (!a.Success || !b.Success)
                {
                    throw Fail("Invalid address " + part);
                }
                int r1 = Number(a, 2), c1 = Number(a, 1), r2 = Number(b, 2), c2 = Number(b, 1);
                parts.Add(new Range(sheet,
                    r1 == 0 ? 1 : r1 + dr, c1 == 0 ? 1 : c1 + dc,
                    r2 == 0 ? Worksheet.MaxRows : r2 + dr, c2 == 0 ? Worksheet.MaxColumns : c2 + dc));
            }
            return Union(parts);
        }

        private static readonly Regex Reference = new Regex(@"^\s*\$?([A-Za-z]{0,3})\$?(\d*)\s*$");

        private static int Number(Match match, int group)
        {
            string text = match.Groups[group].Value;
            if (group == 2)
            {
                return text.Length == 0 ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
            }
            return text.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
        }

        // ---- acts ----

        /// <summary>Selects the range on the active sheet (raises SelectionChange); fails on another sheet, as in Excel.</summary>
        public dynamic Select()
        {
            if (Sheet.book.active != Sheet)
            {
                throw Fail("Select method of Range class failed");
            }
            Sheet.Select(this);
            return true;
        }

        public dynamic AutoFit() => true;

        public dynamic ClearComments() => true;

        public dynamic ClearNotes() => true;

        /// <summary>Clears values and formatting, hyperlinks and validation.</summary>
        public dynamic Clear()
        {
            foreach (Range area in AllAreas)
            {
                foreach ((int r, int c, Cell cell) in Sheet.In(area.R1, area.C1, area.R2, area.C2))
                {
                    Sheet.Put(r, c, null);
                }
                if (area.WholeRows || area.WholeColumns)
                {
                    for (int k = 0; k < Format.Defaults.Length; k++)
                    {
                        area.SetAreaFormat(k, null);
                    }
                }
            }
            Sheet.Changed(this);
            return true;
        }

        /// <summary>Clears the values only.</summary>
        public dynamic ClearContents()
        {
            foreach (Range area in AllAreas)
            {
                area.Write(null);
            }
            Sheet.Changed(this);
            return true;
        }

        /// <summary>
        /// The first cell after After (default: the top left, which is searched last) whose shown value matches What
        /// (wildcards * and ?, ~ escapes; part of the value unless LookAt is xlWhole; case-insensitive unless MatchCase),
        /// by rows or by columns, forwards or backwards, wrapping around; null when no cell matches.
        /// </summary>
        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
        {
            Sheet.Application.lastFind = new[] { What, LookAt, SearchOrder, SearchDirection, MatchCase };
            return Search(After, Sheet.Application.lastFind);
        }

        /// <summary>Continues the last Find after the given cell.</summary>
        public Range FindNext(object After = null)
        {
            return Sheet.Application.lastFind == null ? null : Search(After, Sheet.Application.lastFind);
        }

        private Range Search(object after, object[] how)
        {
            bool whole = !Missing(how[1]) && Convert.ToInt32(how[1]) == (int)XlLookAt.xlWhole;
            bool byColumns = !Missing(how[2]) && Convert.ToInt32(how[2]) == (int)XlSearchOrder.xlByColumns;
            bool previous = (XlSearchDirection)how[3] == XlSearchDirection.xlPrevious;
            bool matchCase = !Missing(how[4]) && Convert.ToBoolean(how[4]);
            string what = Convert.ToString(how[0], CultureInfo.CurrentCulture);
            Regex pattern = what == "*" ? null : Wildcard(what, whole, matchCase);
            Range from = after as Range ?? this;
            (int, int) start = byColumns ? (from.C1, from.R1) : (from.R1, from.C1);
            // The nearest hit after start (before it, backwards), else the first (last) one: the search wraps.
            (int, int)? near = null, wrap = null;
            foreach (Range area in AllAreas)
            {
                foreach ((int r, int c, Cell cell) in Sheet.In(area.R1, area.C1, area.R2, area.C2))
                {
                    if (cell.Value == null || pattern != null && !pattern.IsMatch(Show(cell.Value)))
                    {
                        continue;
                    }
                    (int, int) key = byColumns ? (c, r) : (r, c);
                    int sign = previous ? -1 : 1;
                    if (sign * key.CompareTo(start) > 0 && (near == null || sign * key.CompareTo(near.Value) < 0))
                    {
                        near = key;
                    }
                    if (wrap == null || sign * key.CompareTo(wrap.Value) < 0)
                    {
                        wrap = key;
                    }
                }
            }
            if (wrap == null)
            {
                return null;
            }
            (int a, int b) found = near ?? wrap.Value;
            return byColumns ? Block(found.b, found.a, found.b, found.a) : Block(found.a, found.b, found.a, found.b);
        }

        private static Regex Wildcard(string text, bool whole, bool matchCase)
        {
            var pattern = new StringBuilder(whole ? "^" : "");
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                pattern.Append(ch == '~' && i + 1 < text.Length ? Regex.Escape(text[++i].ToString())
                    : ch == '*' ? ".*" : ch == '?' ? "." : Regex.Escape(ch.ToString()));
            }
            pattern.Append(whole ? "$" : "");
            return new Regex(pattern.ToString(), RegexOptions.Singleline | (matchCase ? RegexOptions.None : RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// Sorts the rows of the range (below the header row when Header is xlYes) by the column of Key1: stable,
        /// numbers before text (case-insensitive) before booleans, blank keys last in either order. The rows' cells
        /// move with their values, formatting, hyperlinks and validation.
        /// </summary>
        public dynamic Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
            XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
            XlYesNoGuess Header = XlYesNoGuess.xlNo, object OrderCustom = null, object MatchCase = null,
            XlSortOrientation Orientation = XlSortOrientation.xlSortColumns, XlSortMethod SortMethod = XlSortMethod.xlPinYin,
            XlSortDataOption DataOption1 = XlSortDataOption.xlSortNormal, XlSortDataOption DataOption2 = XlSortDataOption.xlSortNormal,
            XlSortDataOption DataOption3 = XlSortDataOption.xlSortNormal)
        {
            int r1 = R1 + (Header == XlYesNoGuess.xlYes ? 1 : 0), c1 = C1, r2 = R2, c2 = C2;
            int key = (Key1 as Range)?.C1 ?? c1;
            int sign = Order1 == XlSortOrder.xlDescending ? -1 : 1;
            var rowCells = new SortedDictionary<int, List<(int c, Cell cell)>>();
            foreach ((int r, int c, Cell cell) in Sheet.In(r1, c1, r2, c2))
            {
                if (!rowCells.TryGetValue(r, out List<(int, Cell)> list))
                {
                    rowCells[r] = list = new List<(int, Cell)>();
                }
                list.Add((c, cell));
                Sheet.cells.Remove(Worksheet.Key(r, c));
            }
            var keys = rowCells.ToDictionary(e => e.Key, e => Sheet.At(e.Key, key)?.Value ?? e.Value.FirstOrDefault(x => x.c == key).cell?.Value);
            List<int> keyed = rowCells.Keys.Where(r => keys[r] != null).OrderBy(r => keys[r], Comparer<object>.Create((a, b) => sign * Compare(a, b))).ToList();
            Dictionary<int, int> place = keyed.Select((r, i) => (r, i)).ToDictionary(e => e.r, e => e.i);
            int keyedAbove = 0;
            foreach (KeyValuePair<int, List<(int c, Cell cell)>> row in rowCells)
            {
                // Rows with a blank key keep their order after the sorted ones.
                int to = place.TryGetValue(row.Key, out int i) ? r1 + i : r1 + keyed.Count + row.Key - r1 - keyedAbove;
                keyedAbove += place.ContainsKey(row.Key) ? 1 : 0;
                foreach ((int c, Cell cell) in row.Value)
                {
                    Sheet.Put(to, c, cell);
                }
            }
            return true;
        }

        private static int Compare(object a, object b)
        {
            int rank(object v) => v is string ? 1 : v is bool ? 2 : 0;
            int byRank = rank(a).CompareTo(rank(b));
            if (byRank != 0)
            {
                return byRank;
            }
            if (a is string x && b is string y)
            {
                return string.Compare(x, y, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase);
            }
            double number(object v) => v is DateTime d ? d.ToOADate() : Convert.ToDouble(v, CultureInfo.InvariantCulture);
            return number(a).CompareTo(number(b));
        }

        /// <summary>
        /// Inserts cells: whole rows, or cells shifted down (xlShiftDown; the default for a range wider than high) or
        /// right. The new cells take the formatting of the row above (column left). When cells were copied (Copy
        /// without destination) they are inserted instead: as many rows (columns) as copied, holding the copy.
        /// </summary>
        public dynamic Insert(object Shift = null, object CopyOrigin = null)
        {
            Clip clip = Sheet.Application.clipboard;
            Sheet.Application.clipboard = null;
            int r1 = R1, c1 = C1, r2 = R2, c2 = C2;
            bool down = ShiftsRows(Shift, (int)XlInsertShiftDirection.xlShiftDown);
            int n = clip != null ? (down ? clip.Height : clip.Width) : (down ? Height : Width);
            int at = down ? r1 : c1, lo = down ? c1 : r1;
            int hi = clip == null ? (down ? c2 : r2) : Math.Min(lo + (down ? clip.Width : clip.Height) - 1, down ? Worksheet.MaxColumns : Worksheet.MaxRows);
            Sheet.Shift(down, at, n, lo, hi);
            Range inserted = down ? Block(at, lo, at + n - 1, hi) : Block(lo, at, hi, at + n - 1);
            if (clip != null)
            {
                Paste(clip, Sheet, r1, c1);
                if (clip.Cut)
                {
                    clip.Source.Clear();
                }
                Sheet.Changed(inserted);
                return true;
            }
            int from = !Missing(CopyOrigin) && Convert.ToInt32(CopyOrigin) == 1 ? at + n : at - 1;
            if (from >= 1)
            {
                foreach ((int r, int c, Cell cell) in down ? Sheet.In(from, lo, from, hi) : Sheet.In(lo, from, hi, from))
                {
                    for (int i = at; i < at + n; i++)
                    {
                        Sheet.Make(down ? i : r, down ? c : i).F = (object[])cell.F.Clone();
                    }
                }
                Line line = Line(down, from, false);
                if (line != null && lo == 1 && hi == (down ? Worksheet.MaxColumns : Worksheet.MaxRows))
                {
                    for (int i = at; i < at + n; i++)
                    {
                        Line(down, i, true).F = (object[])line.F.Clone();
                    }
                }
            }
            Sheet.Changed(inserted);
            return true;
        }

        /// <summary>Deletes the cells: whole rows, or cells shifted up (the default for a range wider than high) or left.</summary>
        public dynamic Delete(object Shift = null)
        {
            int r1 = R1, c1 = C1, r2 = R2, c2 = C2;
            bool up = ShiftsRows(Shift, (int)XlDeleteShiftDirection.xlShiftUp);
            Sheet.Shift(up, up ? r1 : c1, -(up ? r2 - r1 + 1 : c2 - c1 + 1), up ? c1 : r1, up ? c2 : r2);
            Sheet.Changed(Block(r1, c1, r2, c2));
            return true;
        }

        /// <summary>Whether Insert or Delete moves cells along rows: whole rows, or Shift is the vertical one (without Shift, a range wider than high).</summary>
        private bool ShiftsRows(object shift, int vertical) => WholeRows || !WholeColumns && (Missing(shift) ? Width >= Height : Convert.ToInt32(shift) == vertical);

        /// <summary>Moves the cells (values, formatting, hyperlinks, validation) to Destination; without one, to the clipboard.</summary>
        public dynamic Cut(object Destination = null)
        {
            Clip clip = Snapshot(true);
            if (Destination is Range to)
            {
                foreach ((int r, int c, Cell cell) in Sheet.In(R1, C1, R2, C2))
                {
                    Sheet.Put(r, c, null);
                }
                Paste(clip, to.Sheet, to.R1, to.C1);
            }
            else
            {
                Sheet.Application.clipboard = clip;
            }
            return true;
        }

        /// <summary>Copies the cells to Destination; without one, to the clipboard (for a following Insert).</summary>
        public dynamic Copy(object Destination = null)
        {
            Clip clip = Snapshot(false);
            if (Destination is Range to)
            {
                to.Sheet.Changed(Paste(clip, to.Sheet, to.R1, to.C1));
            }
            else
            {
                Sheet.Application.clipboard = clip;
            }
            return true;
        }

        private Clip Snapshot(bool cut)
        {
            int r1 = R1, c1 = C1;
            return new Clip
            {
                Source = this,
                Height = Height,
                Width = Width,
                Cells = Sheet.In(r1, c1, R2, C2).Select(e => (e.r - r1, e.c - c1, e.cell.Copy())).ToList(),
                Cut = cut,
            };
        }

        /// <summary>Puts the clip's cells at (r1, c1) in place of the cells there; returns the block it covers.</summary>
        private static Range Paste(Clip clip, Worksheet sheet, int r1, int c1)
        {
            int r2 = Math.Min(r1 + clip.Height - 1, Worksheet.MaxRows), c2 = Math.Min(c1 + clip.Width - 1, Worksheet.MaxColumns);
            foreach ((int r, int c, Cell cell) in sheet.In(r1, c1, r2, c2))
            {
                sheet.Put(r, c, null);
            }
            foreach ((int dr, int dc, Cell cell) in clip.Cells)
            {
                if (r1 + dr <= r2 && c1 + dc <= c2)
                {
                    sheet.Put(r1 + dr, c1 + dc, cell.Copy());
                }
            }
            return new Range(sheet, r1, c1, r2, c2);
        }

        /// <summary>
        /// Hides the rows below the header row whose cell in column Field does not match Criteria1 (a wildcard pattern
        /// matched whole and case-insensitively, or an array of them); AutoFilterMode is then on.
        /// </summary>
        public dynamic AutoFilter(object Field = null, object Criteria1 = null, XlAutoFilterOperator Operator = XlAutoFilterOperator.xlAnd,
            object Criteria2 = null, object VisibleDropDown = null)
        {
            if (Missing(Field))
            {
                Sheet.AutoFilterMode = !Sheet.AutoFilterMode;
                return true;
            }
            int column = C1 + Convert.ToInt32(Field) - 1, last = Math.Min(R2, Sheet.UsedRange.R2);
            IEnumerable<object> criteria = Criteria1 is Array list ? list.Cast<object>() : new[] { Criteria1 };
            List<Regex> patterns = criteria.Select(o => Wildcard(Convert.ToString(o, CultureInfo.CurrentCulture).TrimStart('='), true, false)).ToList();
            for (int r = R1 + 1; r <= last; r++)
            {
                string shown = Show(Sheet.At(r, column)?.Value);
                if (!patterns.Any(p => p.IsMatch(shown)))
                {
                    Line line = Line(true, r, true);
                    line.Hidden = line.Filtered = true;
                }
            }
            Sheet.filterOn = true;
            return true;
        }

        private IEnumerable<(int r, int c)> Coordinates()
        {
            int r1 = R1, c1 = C1, r2 = R2, c2 = C2;
            for (int r = r1; r <= r2; r++)
            {
                for (int c = c1; c <= c2; c++)
                {
                    yield return (r, c);
                }
            }
        }

        internal static bool Missing(object value) => value == null || value is System.Reflection.Missing;

        /// <summary>Cells copied (or cut) to the clipboard, relative to the source's top left.</summary>
        internal sealed class Clip
        {
            internal Range Source;
            internal int Height, Width;
            internal List<(int dr, int dc, Cell cell)> Cells;
            internal bool Cut;
        }
    }

    /// <summary>Range.Address: a string ("$A$1") that can also be indexed like get_Address: Address[true, true, xlA1].</summary>
    public struct RangeAddress
    {
        private readonly Range range;

        internal RangeAddress(Range range)
        {
            this.range = range;
        }

        public string this[object RowAbsolute, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null]
            => range.get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);

        public static implicit operator string(RangeAddress address) => address.ToString();

        public override string ToString() => range.get_Address();

        public override bool Equals(object obj) => obj != null && obj.ToString() == ToString();

        public override int GetHashCode() => ToString().GetHashCode();
    }

    /// <summary>The areas (blocks) of a range.</summary>
    public class Areas : IEnumerable
    {
        private readonly List<Range> areas;

        internal Areas(List<Range> areas)
        {
            this.areas = areas;
        }

        public int Count => areas.Count;

        public Range this[int Index] => Index >= 1 && Index <= areas.Count ? areas[Index - 1] : throw Range.Fail("Invalid index");

        public IEnumerator GetEnumerator() => areas.GetEnumerator();
    }

    /// <summary>The fill of a range: its colour index (an int; -4142 when unfilled; null for differing cells).</summary>
    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        public dynamic ColorIndex
        {
            get => range.GetFormat(Format.Color);
            set => range.SetFormat(Format.Color, Convert.ToInt32(value));
        }
    }

    /// <summary>The font of a range: bold only.</summary>
    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        public dynamic Bold
        {
            get => range.GetFormat(Format.Bold);
            set => range.SetFormat(Format.Bold, Convert.ToBoolean(value));
        }
    }

    /// <summary>The borders of a range (not drawn, and their style is not kept: nothing reads it back).</summary>
    public class Borders
    {
        public Border this[XlBordersIndex Index] => new Border();
    }

    public class Border
    {
        public dynamic LineStyle { get; set; } = XlLineStyle.xlLineStyleNone;
    }

    /// <summary>The data validation of a range's cells (a list of allowed values, or a range holding them).</summary>
    public class Validation
    {
        private readonly Range range;

        internal Validation(Range range)
        {
            this.range = range;
        }

        /// <summary>Gives every cell a rule; fails where a cell has one already, as Excel does.</summary>
        public void Add(XlDVType Type, object AlertStyle = null, object Operator = null, object Formula1 = null, object Formula2 = null)
        {
            foreach (Range cell in range.Cells)
            {
                Cell stored = cell.Sheet.Make(cell.R1, cell.C1);
                if (stored.Rule != null)
                {
                    throw Range.Fail("Add method of Validation class failed");
                }
                stored.Rule = new Rule
                {
                    Type = (int)Type,
                    AlertStyle = Range.Missing(AlertStyle) ? 1 : Convert.ToInt32(AlertStyle),
                    Operator = Operator,
                    Formula1 = Formula1,
                    Formula2 = Formula2,
                };
            }
        }

        public void Delete()
        {
            range.ClearEach(cell => cell.Rule = null);
        }

        /// <summary>The rule type of the top left cell (3 = list); fails when it has none, as Excel does.</summary>
        public int Type => First.Type;

        /// <summary>The list: values joined by the list separator, or "=Sheet!$A$1:$C$1".</summary>
        public string Formula1 => First.Formula1?.ToString();

        public bool IgnoreBlank
        {
            get => First.IgnoreBlank;
            set => Rules.ForEach(r => r.IgnoreBlank = value);
        }

        public bool InCellDropdown
        {
            get => First.InCellDropdown;
            set => Rules.ForEach(r => r.InCellDropdown = value);
        }

        private Rule First => range.Sheet.At(range.R1, range.C1)?.Rule ?? throw Range.Fail("No validation");

        private List<Rule> Rules => range.Sheet.In(range.R1, range.C1, range.R2, range.C2).Select(e => e.cell.Rule).Where(r => r != null).ToList();
    }
}
