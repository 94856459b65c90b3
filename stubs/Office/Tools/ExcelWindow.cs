// Stand-in for the Excel window: one plain WinForms form showing every loaded add-in's ribbon (each ribbon control as
// the WinForms control of its kind) above a grid of the active sheet and its sheet tabs. The user's acts go to the
// model as Excel passes them on: typing into a cell -> Worksheet.UserEdit (Change), moving the selection ->
// UserSelect (SelectionChange), a double-click -> UserDoubleClick (BeforeDoubleClick; the cell edit starts unless
// cancelled), a sheet tab -> Activate (SheetActivate), a ribbon control -> its Raise* method. The window re-reads
// ribbons and sheet after each act and on a timer (the add-ins change both from code).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Font = System.Drawing.Font;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Tools
{
    /// <summary>The Excel window of an application and the add-ins loaded into it.</summary>
    public class ExcelWindow : Form
    {
        /// <summary>Excel's default palette: the colours of ColorIndex 1..56.</summary>
        private static readonly int[] Palette =
        {
            0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF, 0x800000, 0x008000, 0x000080, 0x808000,
            0x800080, 0x008080, 0xC0C0C0, 0x808080, 0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF,
            0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF, 0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99,
            0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99, 0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
            0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333,
        };

        private readonly Interop.Excel.Application application;
        private readonly RibbonBase[] ribbons;
        private readonly TabControl ribbonTabs = new TabControl { Dock = DockStyle.Top, Height = 150 };
        private readonly ToolStrip sheetTabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        private readonly ComboBox cellList = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 20, DropDownWidth = 220, Visible = false };
        private readonly Dictionary<RibbonComponent, Control> shown = new Dictionary<RibbonComponent, Control>();
        private readonly Font bold;
        /// <summary>
        /// Changes that the add-ins make from code reach the screen only at the next tick, up to
        /// 500 ms later, or after the next user act. Excel redraws as soon as its model changes.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 500 };
        private Worksheet sheet;
        private Range selection, listCell;
        private string structure, lastError;
        private readonly Dictionary<RibbonBase, string> activeTabs = new Dictionary<RibbonBase, string>();
        private int acting;
        private bool syncing, starting;
        private Point anchor, dragged;

        public ExcelWindow(Interop.Excel.Application application, params AddInBase[] addIns)
        {
            this.application = application;
            ribbons = addIns.SelectMany(a => a.Ribbons ?? new RibbonBase[0]).ToArray();
            Text = "Excel";
            Size = new Size(1260, 860);
            Grid = new SheetGrid
            {
                Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false, EditMode = DataGridViewEditMode.EditProgrammatically, RowHeadersWidth = 60,
            };
            bold = new Font(Grid.Font, FontStyle.Bold);
            Controls.Add(Grid);
            Controls.Add(sheetTabs);
            Controls.Add(ribbonTabs);
            Grid.Controls.Add(cellList);
            Grid.CellValueNeeded += (s, e) => e.Value = Range.Show(sheet.At(e.RowIndex + 1, e.ColumnIndex + 1)?.Value);
            Grid.CellFormatting += OnCellFormatting;
            Grid.CellValuePushed += OnCellValuePushed;
            Grid.CellBeginEdit += (s, e) => application.CellEditMode = !(e.Cancel = !starting);
            Grid.CellEndEdit += (s, e) => application.CellEditMode = false;
            Grid.CellDoubleClick += OnCellDoubleClick;
            Grid.KeyPress += OnKeyPress;
            Grid.KeyDown += OnKeyDown;
            Grid.SelectionChanged += (s, e) => OnSelectionChanged();
            Grid.MouseUp += (s, e) => OnSelectionChanged();
            Grid.CellMouseDown += (s, e) => anchor = ModifierKeys == Keys.Shift ? anchor : new Point(e.ColumnIndex, e.RowIndex);
            Grid.CellMouseMove += OnCellMouseMove;
            Grid.Scroll += (s, e) => PlaceCellList();
            cellList.SelectionChangeCommitted += (s, e) => Edit(listCell, cellList.SelectedItem);
            timer.Tick += (s, e) => Reload();
            timer.Start();
            Shown += (s, e) => TakeKeyboard();
            Reload();
        }

        /// <summary>The grid of the active sheet (row i, column j is cell (i + 1, j + 1)).</summary>
        public DataGridView Grid { get; }

        /// <summary>Re-reads the ribbons and the active sheet.</summary>
        public void Reload()
        {
            syncing = true;
            try
            {
                ReloadRibbons();
                ReloadSheet();
            }
            catch (Exception e)
            {
                // The add-ins may be changing the model from another thread: the next tick reads it again.
                if (e.Message != lastError)
                {
                    Console.Error.WriteLine("Excel window: " + e.Message);
                }
                lastError = e.Message;
            }
            finally
            {
                syncing = false;
            }
        }

        /// <summary>Runs a user's act (raising the add-ins' handlers), reports what they throw, then re-reads the model.</summary>
        private void Act(Action act)
        {
            acting++;
            try
            {
                act();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Add-in handler failed: " + e);
            }
            finally
            {
                acting--;
            }
            Reload();
            TakeKeyboard();
        }

        /// <summary>
        /// Gives the keyboard back to the window once no dialog of the add-ins is open (without a window manager no
        /// one does when a dialog closes).
        /// </summary>
        private void TakeKeyboard()
        {
            if (!ContainsFocus && System.Windows.Forms.Application.OpenForms.Cast<Form>().All(f => f == this || !f.Visible))
            {
                Grid.Focus();
            }
        }

        // ---- ribbon ----

        private static IEnumerable<RibbonComponent> Parts(RibbonComponent part)
        {
            IEnumerable<RibbonComponent> inner = part is RibbonTab tab ? tab.Groups : part is RibbonGroup group ? group.Items
                : part is RibbonBox box ? box.Items : part is RibbonButtonGroup buttons ? buttons.Items : Enumerable.Empty<RibbonComponent>();
            return new[] { part }.Concat(inner.Where(p => p.Visible).SelectMany(Parts));
        }

        private void ReloadRibbons()
        {
            List<RibbonTab> tabs = ribbons.SelectMany(r => r.Tabs).Where(t => t.Visible).ToList();
            string now = string.Join(",", tabs.SelectMany(Parts).Select(p => RuntimeHelpers.GetHashCode(p)));
            if (now != structure && acting == 0)
            {
                structure = now;
                BuildRibbons(tabs);
            }
            foreach (KeyValuePair<RibbonComponent, Control> entry in shown)
            {
                ShowState(entry.Key, entry.Value);
            }
            foreach (RibbonBase ribbon in ribbons)
            {
                activeTabs.TryGetValue(ribbon, out string seen);
                if (ribbon.ActiveTabId != seen)
                {
                    activeTabs[ribbon] = ribbon.ActiveTabId;
                    TabPage page = ribbonTabs.TabPages.Cast<TabPage>().FirstOrDefault(p => ribbon.Tabs.Contains(p.Tag) && ((RibbonTab)p.Tag).Name == ribbon.ActiveTabId);
                    if (page != null)
                    {
                        ribbonTabs.SelectedTab = page;
                    }
                }
            }
        }

        /// <summary>A tab page per visible tab, a group box per group, its items in columns of three.</summary>
        private void BuildRibbons(List<RibbonTab> tabs)
        {
            TabPage selected = ribbonTabs.SelectedTab;
            shown.Clear();
            ribbonTabs.TabPages.Clear();
            foreach (RibbonTab tab in tabs)
            {
                var page = new TabPage(tab.Label ?? tab.Name) { Tag = tab };
                var strip = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
                foreach (RibbonGroup group in tab.Groups.Where(g => g.Visible && g.Items.Any(i => i.Visible)))
                {
                    var box = new GroupBox { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(2) };
                    FlowLayoutPanel columns = Flow(FlowDirection.LeftToRight);
                    columns.Location = new Point(3, 16);
                    List<RibbonControl> items = group.Items.Where(i => i.Visible).ToList();
                    for (int i = 0; i < items.Count; i += 3)
                    {
                        FlowLayoutPanel column = Flow(FlowDirection.TopDown);
                        column.Controls.AddRange(items.Skip(i).Take(3).Select(Make).ToArray());
                        columns.Controls.Add(column);
                    }
                    box.Controls.Add(columns);
                    shown[group] = box;
                    strip.Controls.Add(box);
                }
                page.Controls.Add(strip);
                shown[tab] = page;
                ribbonTabs.TabPages.Add(page);
            }
            if (selected != null && ribbonTabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == selected.Tag) is TabPage again)
            {
                ribbonTabs.SelectedTab = again;
            }
        }

        private static FlowLayoutPanel Flow(FlowDirection direction)
        {
            return new FlowLayoutPanel
            {
                FlowDirection = direction, WrapContents = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(0),
            };
        }

        /// <summary>The WinForms control of a ribbon control, wired to its events.</summary>
        private Control Make(RibbonControl item)
        {
            Control control;
            switch (item)
            {
                case RibbonButton button:
                    // Every button image is scaled to 16 by 16, and BuildRibbons puts buttons
                    // three to a column whatever their size. The Excel ribbon can also show large
                    // buttons that fill a group's height.
                    control = new Button { AutoSize = true, TextImageRelation = TextImageRelation.ImageBeforeText };
                    if (button.Image != null)
                    {
                        ((Button)control).Image = new Bitmap(button.Image, 16, 16);
                    }
                    control.Click += (s, e) => Act(button.RaiseClick);
                    break;
                case RibbonToggleButton toggle:
                    control = new CheckBox { AutoSize = true, AutoCheck = false, Appearance = Appearance.Button };
                    control.Click += (s, e) => Act(toggle.RaiseClick);
                    break;
                case RibbonCheckBox check:
                    control = new CheckBox { AutoSize = true, AutoCheck = false };
                    control.Click += (s, e) => Act(check.RaiseClick);
                    break;
                case RibbonEditBox edit:
                    control = Labelled(new TextBox { Name = edit.Name, Width = 130 }, () => edit.Text, edit.RaiseTextChanged);
                    break;
                case RibbonComboBox combo:
                    var comboBox = new ComboBox { Name = combo.Name, Width = 160 };
                    bool reopening = false;
                    comboBox.DropDown += (s, e) =>
                    {
                        // An empty list does not open: it opens again once the add-in has filled it.
                        bool empty = comboBox.Items.Count == 0;
                        if (!reopening)
                        {
                            Act(combo.RaiseItemsLoading);
                        }
                        if (empty && comboBox.Items.Count > 0)
                        {
                            BeginInvoke((Action)(() =>
                            {
                                reopening = true;
                                comboBox.DroppedDown = true;
                                reopening = false;
                            }));
                        }
                    };
                    comboBox.SelectionChangeCommitted += (s, e) => Act(() => combo.RaiseTextChanged(comboBox.SelectedItem?.ToString() ?? ""));
                    control = Labelled(comboBox, () => combo.Text, combo.RaiseTextChanged);
                    break;
                case RibbonDropDown drop:
                    var list = new ComboBox { Name = drop.Name, Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
                    list.SelectionChangeCommitted += (s, e) => Act(() => drop.RaiseSelectionChanged(drop.Items.ElementAtOrDefault(list.SelectedIndex)));
                    control = Labelled(list, null, null);
                    break;
                case RibbonBox _:
                case RibbonButtonGroup _:
                    control = Flow(FlowDirection.LeftToRight);
                    control.Controls.AddRange((item is RibbonBox box ? box.Items : ((RibbonButtonGroup)item).Items).Where(i => i.Visible).Select(Make).ToArray());
                    break;
                default:
                    // A ribbon control of any kind not matched above becomes a plain Label, which
                    // raises nothing when clicked. ShowState sets its text only for a RibbonLabel,
                    // so other kinds show no text.
                    control = new Label { AutoSize = true, Padding = new Padding(0, 5, 0, 0) };
                    break;
            }
            if (control.Name.Length == 0)
            {
                control.Name = item.Name ?? "";
            }
            shown[item] = control;
            return control;
        }

        /// <summary>
        /// A text box or combo box after its label; a typed text is passed on (raise) when the user presses Enter or
        /// leaves the box, as the ribbon does.
        /// </summary>
        private Control Labelled(Control input, Func<string> text, Action<string> raise)
        {
            FlowLayoutPanel row = Flow(FlowDirection.LeftToRight);
            row.Controls.Add(new Label { AutoSize = true, Padding = new Padding(0, 5, 0, 0) });
            row.Controls.Add(input);
            if (raise != null)
            {
                void Commit()
                {
                    if (input.Text != text())
                    {
                        Act(() => raise(input.Text));
                    }
                }
                input.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        Commit();
                    }
                };
                input.Leave += (s, e) => Commit();
            }
            return row;
        }

        /// <summary>Shows a ribbon part's label, state, text and items on its control.</summary>
        private void ShowState(RibbonComponent part, Control control)
        {
            if (!(part is RibbonTab))
            {
                control.Visible = part.Visible;
                control.Enabled = part.Enabled;
            }
            switch (part)
            {
                case RibbonButton _:
                case RibbonGroup _:
                case RibbonLabel _:
                    control.Text = part.Label ?? "";
                    break;
                case RibbonToggleButton toggle:
                    control.Text = toggle.Label ?? "";
                    ((CheckBox)control).Checked = toggle.Checked;
                    break;
                case RibbonCheckBox check:
                    control.Text = check.Label ?? "";
                    ((CheckBox)control).Checked = check.Checked;
                    break;
                case RibbonEditBox edit:
                    ShowInput(control, edit.Label, edit.Text, null, null);
                    break;
                case RibbonComboBox combo:
                    ShowInput(control, combo.Label, combo.Text, combo.Items, null);
                    break;
                case RibbonDropDown drop:
                    ShowInput(control, drop.Label, null, drop.Items, drop.SelectedItem);
                    break;
            }
        }

        private static void ShowInput(Control row, string label, string text, IList<RibbonDropDownItem> items, RibbonDropDownItem selected)
        {
            row.Controls[0].Text = label ?? "";
            Control input = row.Controls[1];
            if (input is ComboBox box)
            {
                string[] labels = items.Select(i => i.Label ?? "").ToArray();
                if (!labels.SequenceEqual(box.Items.Cast<string>()))
                {
                    box.Items.Clear();
                    box.Items.AddRange(labels);
                }
                if (box.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    int index = selected == null ? -1 : items.IndexOf(selected);
                    if (box.SelectedIndex != index)
                    {
                        box.SelectedIndex = index;
                    }
                    return;
                }
            }
            if (!input.Focused && input.Text != text)
            {
                input.Text = text;
            }
        }

        // ---- sheet ----

        private void ReloadSheet()
        {
            Workbook book = application.ActiveWorkbook;
            if (book == null)
            {
                return;
            }
            Text = "Excel - " + book.Name;
            if (book.active != sheet)
            {
                sheet = book.active;
                selection = null;
                Grid.RowCount = 0;
            }
            List<Worksheet> sheets = book.sheets.Where(s => s.Visible == XlSheetVisibility.xlSheetVisible).ToList();
            if (!sheets.SequenceEqual(sheetTabs.Items.Cast<ToolStripItem>().Select(i => i.Tag)))
            {
                sheetTabs.Items.Clear();
                foreach (Worksheet each in sheets)
                {
                    sheetTabs.Items.Add(new ToolStripButton(each.Name, null, (s, e) => Act(each.Activate)) { Tag = each });
                }
            }
            foreach (ToolStripButton tab in sheetTabs.Items)
            {
                tab.Text = ((Worksheet)tab.Tag).Name;
                tab.Checked = tab.Tag == sheet;
            }
            if (Grid.IsCurrentCellInEditMode)
            {
                return;
            }
            Range used = sheet.UsedRange;
            // Excel shows all 1048576 rows and 16384 columns. This grid shows up to 30 rows and 3
            // columns past the used range, and at least 100 rows and 26 columns (A to Z). For
            // example, a used range ending at E120 gives 150 rows and 26 columns. The grid grows
            // with the used range but does not shrink while the same sheet stays active. A
            // selection lying outside the grid stays in the model, but ShowSelection does not draw
            // it.
            int rows = Math.Max(used.R2 + 30, 100), columns = Math.Max(used.C2 + 3, 26);
            while (Grid.ColumnCount < columns)
            {
                Grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Range.Letters(Grid.ColumnCount + 1), SortMode = DataGridViewColumnSortMode.NotSortable });
            }
            if (Grid.RowCount < rows)
            {
                int from = Grid.RowCount;
                Grid.RowCount = rows;
                for (int r = from; r < rows; r++)
                {
                    Grid.Rows[r].HeaderCell.Value = "    " + (r + 1).ToString(CultureInfo.InvariantCulture);
                }
            }
            for (int c = 0; c < Grid.ColumnCount; c++)
            {
                bool visible = sheet.Line(false, c + 1, false)?.Hidden != true;
                // Excel hides a row or column at once. Here a hidden column (and, below, a hidden
                // row) stays on screen while it holds the grid's current cell. It is hidden at a
                // later reload, once the current cell has left it.
                if (Grid.Columns[c].Visible != visible && (visible || Grid.CurrentCell?.ColumnIndex != c))
                {
                    Grid.Columns[c].Visible = visible;
                }
            }
            for (int r = 0; r < Grid.RowCount; r++)
            {
                bool visible = sheet.Line(true, r + 1, false)?.Hidden != true;
                if (Grid.Rows[r].Visible != visible && (visible || Grid.CurrentCell?.RowIndex != r))
                {
                    Grid.Rows[r].Visible = visible;
                }
            }
            if (sheet.selection != selection)
            {
                ShowSelection();
            }
            Grid.Invalidate();
            PlaceCellList();
        }

        /// <summary>Shows the selection the add-ins made (Range.Select) on the grid.</summary>
        private void ShowSelection()
        {
            selection = sheet.selection;
            Range active = sheet.Current;
            if (active.R1 <= Grid.RowCount && active.C1 <= Grid.ColumnCount)
            {
                Grid.CurrentCell = Grid[active.C1 - 1, active.R1 - 1];
            }
            foreach (Range area in sheet.Selected.Areas)
            {
                for (int r = area.R1; r <= Math.Min(area.R2, Grid.RowCount); r++)
                {
                    for (int c = area.C1; c <= Math.Min(area.C2, Grid.ColumnCount); c++)
                    {
                        Grid[c - 1, r - 1].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Of a cell's formatting, only the fill, bold and a blue link colour are drawn here; Excel
        /// also draws fonts, borders, alignment and the rest. The fill is drawn only for a stored
        /// colour index from 1 to 56, as that palette entry (index 3 gives 0xFF0000). The default
        /// -4142, and any other value, keep the grid's own background.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int r = e.RowIndex + 1, c = e.ColumnIndex + 1;
            int color = Convert.ToInt32(sheet.FormatAt(r, c, Format.Color));
            if (color >= 1 && color <= Palette.Length)
            {
                e.CellStyle.BackColor = Color.FromArgb(unchecked((int)0xFF000000) | Palette[color - 1]);
            }
            if (Convert.ToBoolean(sheet.FormatAt(r, c, Format.Bold)))
            {
                e.CellStyle.Font = bold;
            }
            if (sheet.At(r, c)?.Link != null)
            {
                e.CellStyle.ForeColor = Color.Blue;
            }
        }

        /// <summary>A typed value, passed on once the grid has ended the edit: a number unless the cell is formatted as text, as in Excel.</summary>
        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            int r = e.RowIndex + 1, c = e.ColumnIndex + 1;
            string text = Convert.ToString(e.Value, CultureInfo.CurrentCulture) ?? "";
            // Unlike Excel, only text that double.TryParse reads in the current culture becomes a
            // number. Text starting with "=" is stored as text, not as a formula, and a date or a
            // percentage such as "5%" also stays text. With the number format "@", everything
            // stays text, as in Excel.
            object value = !"@".Equals(sheet.FormatAt(r, c, Format.NumberFormat)) && double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double number)
                ? (object)number : text;
            var cell = new Range(sheet, r, c, r, c);
            BeginInvoke((Action)(() => Edit(cell, value)));
        }

        private void Edit(Range target, object value)
        {
            Worksheet on = target.Sheet;
            Act(() => on.UserEdit(target, value));
        }

        private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                bool cancel = false;
                Act(() => cancel = sheet.UserDoubleClick(new Range(sheet, e.RowIndex + 1, e.ColumnIndex + 1, e.RowIndex + 1, e.ColumnIndex + 1)));
                if (!cancel)
                {
                    StartEdit();
                }
            }
        }

        /// <summary>Typing into a cell starts its edit with the typed character.</summary>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Grid.IsCurrentCellInEditMode && !char.IsControl(e.KeyChar) && StartEdit() && Grid.EditingControl is TextBox box)
            {
                box.Text = e.KeyChar.ToString();
                box.SelectionStart = 1;
                e.Handled = true;
            }
        }

        /// <summary>Edits the current cell (the grid starts no edit by itself).</summary>
        private bool StartEdit()
        {
            starting = true;
            try
            {
                return Grid.CurrentCell != null && Grid.BeginEdit(false);
            }
            finally
            {
                starting = false;
            }
        }

        /// <summary>F2 edits the cell; Delete clears the selected cells (one Change, as in Excel).</summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                StartEdit();
            }
            else if (e.KeyCode == Keys.Delete && !Grid.IsCurrentCellInEditMode && Grid.SelectedCells.Count > 0)
            {
                Edit(SelectedRange(), null);
                e.Handled = true;
            }
        }

        /// <summary>The user's new selection becomes Excel's (once the mouse button is up, as Excel does).</summary>
        private void OnSelectionChanged()
        {
            if (syncing || sheet == null)
            {
                return;
            }
            if (MouseButtons != MouseButtons.None)
            {
                return;
            }
            Range target = SelectedRange();
            if (target == null || target.get_Address() == sheet.Selected.get_Address())
            {
                return;
            }
            Worksheet on = sheet;
            BeginInvoke((Action)(() =>
            {
                selection = target;
                Act(() => on.UserSelect(target));
            }));
        }

        /// <summary>Dragging with the left button selects the block from the cell where it started.</summary>
        private void OnCellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0 || anchor.X < 0 || anchor.Y < 0 || dragged == new Point(e.ColumnIndex, e.RowIndex))
            {
                return;
            }
            dragged = new Point(e.ColumnIndex, e.RowIndex);
            Grid.ClearSelection();
            for (int r = Math.Min(anchor.Y, e.RowIndex); r <= Math.Max(anchor.Y, e.RowIndex); r++)
            {
                for (int c = Math.Min(anchor.X, e.ColumnIndex); c <= Math.Max(anchor.X, e.ColumnIndex); c++)
                {
                    Grid[c, r].Selected = true;
                }
            }
        }

        /// <summary>The selected cells: one block when they fill one, else the cells as areas.</summary>
        private Range SelectedRange()
        {
            var cells = Grid.SelectedCells.Cast<DataGridViewCell>().Select(x => (r: x.RowIndex + 1, c: x.ColumnIndex + 1)).ToList();
            if (cells.Count == 0)
            {
                return null;
            }
            int r1 = cells.Min(p => p.r), r2 = cells.Max(p => p.r), c1 = cells.Min(p => p.c), c2 = cells.Max(p => p.c);
            return (r2 - r1 + 1) * (c2 - c1 + 1) == cells.Count ? new Range(sheet, r1, c1, r2, c2)
                : Range.Union(cells.OrderBy(p => p.r).ThenBy(p => p.c).Select(p => new Range(sheet, p.r, p.c, p.r, p.c)));
        }

        /// <summary>A cell with a validation list gets the drop-down arrow at its right while it is the current cell.</summary>
        private void PlaceCellList()
        {
            DataGridViewCell current = Grid.CurrentCell;
            Rule rule = current == null ? null : sheet?.At(current.RowIndex + 1, current.ColumnIndex + 1)?.Rule;
            if (rule == null || rule.Type != (int)XlDVType.xlValidateList || !rule.InCellDropdown || Grid.IsCurrentCellInEditMode)
            {
                cellList.Visible = false;
                return;
            }
            Rectangle bounds = Grid.GetCellDisplayRectangle(current.ColumnIndex, current.RowIndex, false);
            cellList.Location = new Point(bounds.Right, bounds.Top);
            cellList.Visible = bounds.Width > 0;
            var cell = new Range(sheet, current.RowIndex + 1, current.ColumnIndex + 1, current.RowIndex + 1, current.ColumnIndex + 1);
            string source = Convert.ToString(rule.Formula1, CultureInfo.CurrentCulture) ?? "";
            string[] values = source.StartsWith("=")
                ? Range.Parse(sheet, source, 0, 0).Cells.Cast<Range>().Select(x => Range.Show((object)x.Value)).Where(v => v.Length > 0).ToArray()
                : source.Split(new[] { CultureInfo.CurrentCulture.TextInfo.ListSeparator }, StringSplitOptions.None);
            listCell = cell;
            if (!values.SequenceEqual(cellList.Items.Cast<string>()))
            {
                cellList.Items.Clear();
                cellList.Items.AddRange(values);
            }
        }

        private sealed class SheetGrid : DataGridView
        {
            public SheetGrid()
            {
                DoubleBuffered = true;
            }
        }
    }
}
