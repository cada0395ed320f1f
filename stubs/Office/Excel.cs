// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel) over a small in-memory workbook: only the members the add-in and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_SheetBeforeDoubleClickEventHandler(object Sh, Range Target, ref bool Cancel);

    public enum XlCellType { xlCellTypeLastCell = 11 }

    public class Application
    {
        private readonly Window window = new Window();
        internal Workbook activeWorkbook;

        public Application()
        {
            Workbooks = new Workbooks(this);
            ScreenUpdating = true;
            Interactive = true;
        }

        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_SheetBeforeDoubleClickEventHandler SheetBeforeDoubleClick;

        public Workbooks Workbooks { get; private set; }
        public Workbook ActiveWorkbook { get { return activeWorkbook; } }
        public object ActiveSheet { get { return activeWorkbook == null ? null : activeWorkbook.ActiveSheet; } }
        public Range ActiveCell { get { Worksheet ws = (Worksheet)ActiveSheet; return ws == null ? null : ws.activeCell; } }
        public Window ActiveWindow { get { return activeWorkbook == null ? null : window; } }
        /// <summary>
        /// Both flags are only stored: unlike Excel, setting ScreenUpdating or Interactive to false
        /// changes nothing in this stub.
        /// </summary>
        public bool ScreenUpdating { get; set; }
        public bool Interactive { get; set; }

        /// <summary>Equivalent to double-clicking the active cell: raises SheetBeforeDoubleClick.</summary>
        public void DoubleClick()
        {
            bool cancel = false;
            // Only the event is raised and Cancel is not looked at afterwards; Excel, when nothing
            // cancels, goes on to put the cell into edit mode.
            if (SheetBeforeDoubleClick != null)
                SheetBeforeDoubleClick(ActiveSheet, ActiveCell, ref cancel);
        }

        internal void OnWorkbookOpen(Workbook wb)
        {
            if (WorkbookOpen != null)
                WorkbookOpen(wb);
        }
    }

    public class Window
    {
        /// <summary>
        /// This does nothing in this stub; Excel brings the window to the front.
        /// </summary>
        public object Activate() { return true; }
    }

    public class Workbooks : IEnumerable
    {
        private readonly Application application;
        private readonly List<Workbook> items = new List<Workbook>();
        private int created;

        internal Workbooks(Application application) { this.application = application; }

        public int Count { get { return items.Count; } }
        public Workbook this[object Index]
        {
            // An unknown name makes First throw InvalidOperationException here, and a bad number
            // gives ArgumentOutOfRangeException, where Excel raises a COMException.
            get { return Index is string ? items.First(w => w.Name == (string)Index) : items[Convert.ToInt32(Index) - 1]; }
        }

        /// <summary>
        /// Template is ignored: the stub always makes a new workbook with one blank sheet.
        /// </summary>
        public Workbook Add([Optional] object Template)
        {
            var wb = new Workbook(application, "Book" + (++created));
            wb.Worksheets.Add();
            items.Add(wb);
            wb.Activate();
            return wb;
        }

        /// <summary>Reads a file written by Workbook.SaveAs, makes it the active workbook and raises WorkbookOpen.</summary>
        public Workbook Open(string Filename)
        {
            var wb = WorkbookFile.Read(application, Filename);
            items.Add(wb);
            wb.Activate();
            application.OnWorkbookOpen(wb);
            return wb;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Workbook
    {
        internal Worksheet activeSheet;
        private string fullName;

        internal Workbook(Application application, string name)
        {
            Application = application;
            Name = name;
            Worksheets = new Sheets(this);
        }

        public Application Application { get; private set; }
        public string Name { get; private set; }
        public string FullName { get { return fullName ?? Name; } }
        public Sheets Worksheets { get; private set; }
        public object ActiveSheet { get { return activeSheet; } }

        public void Activate() { Application.activeWorkbook = this; }

        /// <summary>Writes the workbook (sheets, cell values, comments, custom properties) to a file.</summary>
        public void SaveAs(object Filename)
        {
            fullName = System.IO.Path.GetFullPath((string)Filename);
            Name = System.IO.Path.GetFileName(fullName);
            WorkbookFile.Write(this, fullName);
        }

        internal void SetFile(string path)
        {
            fullName = path;
            Name = System.IO.Path.GetFileName(path);
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook workbook;
        internal readonly List<Worksheet> items = new List<Worksheet>();
        private int created;

        internal Sheets(Workbook workbook) { this.workbook = workbook; }

        public int Count { get { return items.Count; } }
        public Worksheet this[object Index]
        {
            get
            {
                return Index is string
                    ? items.First(w => string.Equals(w.Name, (string)Index, StringComparison.OrdinalIgnoreCase))
                    : items[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>Adds a sheet before the active one (or before/after the given sheet) and makes it active.</summary>
        public object Add([Optional] object Before, [Optional] object After, [Optional] object Count, [Optional] object Type)
        {
            string name;
            do
            {
                name = "Sheet" + (++created);
            } while (items.Any(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase)));
            // Count and Type are ignored, so exactly one plain worksheet is added, whereas Excel
            // can add several.
            return Insert(new Worksheet(workbook, name), Before as Worksheet, After as Worksheet);
        }

        internal Worksheet Insert(Worksheet ws, Worksheet before, Worksheet after)
        {
            int at = before != null ? items.IndexOf(before)
                : after != null ? items.IndexOf(after) + 1
                : workbook.activeSheet != null ? items.IndexOf(workbook.activeSheet) : items.Count;
            items.Insert(at, ws);
            ws.Activate();
            return ws;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        internal readonly Dictionary<Tuple<int, int>, Cell> cells = new Dictionary<Tuple<int, int>, Cell>();
        internal Range activeCell;
        private string name;

        internal Worksheet(Workbook parent, string name)
        {
            Parent = parent;
            this.name = name;
            CustomProperties = new CustomProperties();
            activeCell = new CellRange(this, 1, 1, 1, 1, RangeKind.Cells);
        }

        public string Name
        {
            get { return name; }
            set
            {
                // Only duplicate names are rejected; Excel also refuses empty names, names over 31
                // characters and characters such as / \ ? * [ ].
                if (Parent.Worksheets.items.Any(w => w != this && string.Equals(w.Name, value, StringComparison.OrdinalIgnoreCase)))
                    throw new COMException("That name is already taken. Try a different one.");
                name = value;
            }
        }

        public Workbook Parent { get; private set; }
        public Application Application { get { return Parent.Application; } }
        public Range Cells { get { return new CellRange(this, 1, 1, MaxRows, MaxColumns, RangeKind.Cells); } }
        public Range Columns { get { return new CellRange(this, 1, 1, MaxRows, MaxColumns, RangeKind.Columns); } }
        public Range Rows { get { return new CellRange(this, 1, 1, MaxRows, MaxColumns, RangeKind.Rows); } }
        public RangeAccessor Range { get { return new RangeAccessor((CellRange)Cells); } }
        public CustomProperties CustomProperties { get; private set; }

        public void Activate()
        {
            Parent.activeSheet = this;
            Parent.Activate();
        }

        /// <summary>
        /// Index is ignored and an empty collection comes back, where Excel returns the PivotTable
        /// itself when Index is given.
        /// </summary>
        public PivotTables PivotTables([Optional] object Index) { return new PivotTables(); }

        internal Cell GetCell(int row, int column, bool create)
        {
            Cell cell;
            var key = Tuple.Create(row, column);
            if (!cells.TryGetValue(key, out cell) && create)
            {
                cell = new Cell();
                cells.Add(key, cell);
            }
            return cell;
        }

        /// <summary>Last row and last column that hold a value or a comment (1,1 on an empty sheet).</summary>
        internal Tuple<int, int> LastCell()
        {
            // Only values and comments count, so a cell with just a number format or font setting
            // does not move the last cell, unlike Excel.
            var used = cells.Where(kv => kv.Value.Value != null || kv.Value.Comment != null).Select(kv => kv.Key).ToList();
            return Tuple.Create(used.Count == 0 ? 1 : used.Max(k => k.Item1), used.Count == 0 ? 1 : used.Max(k => k.Item2));
        }
    }

    internal class Cell
    {
        public object Value;
        public string Comment;
        public object NumberFormat;
        public object FontColor;
        public object FontUnderline;
    }

    internal enum RangeKind { Cells, Columns, Rows }

    /// <summary>Excel's Range (an interface, as in the interop assembly, so that it can have a member named Range).</summary>
    public interface Range
    {
        Range this[object RowIndex, [Optional] object ColumnIndex] { get; }
        Range Cells { get; }
        Range Columns { get; }
        Range Rows { get; }
        RangeAccessor Range { get; }
        Range EntireColumn { get; }
        int Row { get; }
        int Column { get; }
        object Value { get; set; }
        object[,] Formula { get; }
        object Text { get; }
        object NumberFormat { get; set; }
        Font Font { get; }
        Comment Comment { get; }
        Comment AddComment([Optional] object Text);
        void ClearComments();
        object ClearContents();
        object ClearFormats();
        object Clear();
        void UnMerge();
        object Activate();
        Range SpecialCells(XlCellType Type, [Optional] object Value);
    }

    /// <summary>What the indexed property Range[Cell1, Cell2] of a worksheet or range gives.</summary>
    public class RangeAccessor
    {
        private readonly CellRange origin;

        internal RangeAccessor(CellRange origin) { this.origin = origin; }

        /// <summary>Cell1/Cell2: "A1" style addresses (relative to the origin) or Range objects.</summary>
        public Range this[object Cell1, [Optional] object Cell2]
        {
            get
            {
                CellRange a = Resolve(Cell1);
                CellRange b = Cell2 == null || Cell2 is System.Reflection.Missing ? a : Resolve(Cell2);
                return new CellRange(origin.sheet, Math.Min(a.row1, b.row1), Math.Min(a.col1, b.col1),
                    Math.Max(a.row2, b.row2), Math.Max(a.col2, b.col2), RangeKind.Cells);
            }
        }

        private CellRange Resolve(object cell)
        {
            var range = cell as CellRange;
            if (range != null)
                return range;
            string[] parts = ((string)cell).Replace("$", "").Split(':');
            int[] first = ParseAddress(parts[0]);
            int[] last = ParseAddress(parts[parts.Length - 1]);
            return new CellRange(origin.sheet, origin.row1 + first[0] - 1, origin.col1 + first[1] - 1,
                origin.row1 + last[0] - 1, origin.col1 + last[1] - 1, RangeKind.Cells);
        }

        private static int[] ParseAddress(string address)
        {
            int col = 0, i = 0;
            address = address.Trim().ToUpperInvariant();
            for (; i < address.Length && char.IsLetter(address[i]); i++)
                col = col * 26 + (address[i] - 'A' + 1);
            return new[] { int.Parse(address.Substring(i), CultureInfo.InvariantCulture), col };
        }
    }

    internal class CellRange : Range
    {
        internal readonly Worksheet sheet;
        internal readonly int row1, col1, row2, col2;
        private readonly RangeKind kind;

        internal CellRange(Worksheet sheet, int r1, int c1, int r2, int c2, RangeKind kind)
        {
            this.sheet = sheet;
            row1 = Math.Min(r1, r2); row2 = Math.Max(r1, r2);
            col1 = Math.Min(c1, c2); col2 = Math.Max(c1, c2);
            this.kind = kind;
        }

        private bool IsWhole { get { return row2 == Worksheet.MaxRows || col2 == Worksheet.MaxColumns; } }

        public Range this[object RowIndex, [Optional] object ColumnIndex]
        {
            get
            {
                int i = Convert.ToInt32(RowIndex);
                if (ColumnIndex == null || ColumnIndex is System.Reflection.Missing)
                {
                    if (kind == RangeKind.Columns)
                        return new CellRange(sheet, row1, col1 + i - 1, row2, col1 + i - 1, RangeKind.Columns);
                    if (kind == RangeKind.Rows)
                        return new CellRange(sheet, row1 + i - 1, col1, row1 + i - 1, col2, RangeKind.Rows);
                    int width = col2 - col1 + 1;
                    return Cell(row1 + (i - 1) / width, col1 + (i - 1) % width);
                }
                return Cell(row1 + i - 1, col1 + Convert.ToInt32(ColumnIndex) - 1);
            }
        }

        private CellRange Cell(int row, int column) { return new CellRange(sheet, row, column, row, column, RangeKind.Cells); }

        public Range Cells { get { return new CellRange(sheet, row1, col1, row2, col2, RangeKind.Cells); } }
        public Range Columns { get { return new CellRange(sheet, row1, col1, row2, col2, RangeKind.Columns); } }
        public Range Rows { get { return new CellRange(sheet, row1, col1, row2, col2, RangeKind.Rows); } }
        public RangeAccessor Range { get { return new RangeAccessor(this); } }
        public Range EntireColumn { get { return new CellRange(sheet, 1, col1, Worksheet.MaxRows, col2, RangeKind.Columns); } }
        public int Row { get { return row1; } }
        public int Column { get { return col1; } }
        private bool Single { get { return row1 == row2 && col1 == col2; } }

        /// <summary>Bounds to read: whole rows/columns end at the sheet's last used cell.</summary>
        private int[] ReadBounds()
        {
            var last = sheet.LastCell();
            // Whole rows or columns are cut at the last used cell: column A on a sheet used up to
            // row 5 reads 5 rows, where Excel returns all 1048576.
            return new[] { row1, col1, row2 == Worksheet.MaxRows ? Math.Max(row1, last.Item1) : row2,
                col2 == Worksheet.MaxColumns ? Math.Max(col1, last.Item2) : col2 };
        }

        private object[,] Read(Func<Cell, object> get)
        {
            int[] b = ReadBounds();
            var result = (object[,])Array.CreateInstance(typeof(object), new[] { b[2] - b[0] + 1, b[3] - b[1] + 1 }, new[] { 1, 1 });
            for (int r = b[0]; r <= b[2]; r++)
                for (int c = b[1]; c <= b[3]; c++)
                    result[r - b[0] + 1, c - b[1] + 1] = get(sheet.GetCell(r, c, false));
            return result;
        }

        private static object ValueOf(Cell cell) { return cell == null ? null : cell.Value; }

        private static object FormulaOf(Cell cell)
        {
            return cell == null || cell.Value == null ? "" : Convert.ToString(cell.Value, CultureInfo.InvariantCulture);
        }

        private static void SetValue(Cell cell, object value) { cell.Value = value is string && (string)value == "" ? null : value; }

        /// <summary>A single cell's value, or a 1-based object[,]; set with a scalar or an object[,] (any base) of the range's size.</summary>
        public object Value
        {
            get { return Single ? ValueOf(sheet.GetCell(row1, col1, false)) : Read(ValueOf); }
            set
            {
                var array = value as object[,];
                if (array == null)
                {
                    ForEachPosition(cell => SetValue(cell, value));
                    return;
                }
                // A larger array is cut to the range; a smaller one leaves the remaining cells
                // unchanged, where Excel fills them with #N/A.
                int rows = Math.Min(array.GetLength(0), row2 - row1 + 1), cols = Math.Min(array.GetLength(1), col2 - col1 + 1);
                int lb0 = array.GetLowerBound(0), lb1 = array.GetLowerBound(1);
                for (int r = 0; r < rows; r++)
                    for (int c = 0; c < cols; c++)
                        SetValue(sheet.GetCell(row1 + r, col1 + c, true), array[lb0 + r, lb1 + c]);
            }
        }

        /// <summary>1-based object[,] of the cells' formulas (constants as text, empty cells as "").</summary>
        public object[,] Formula { get { return Read(FormulaOf); } }

        /// <summary>
        /// This gives the first cell's value as invariant text, ignoring NumberFormat; Excel's Text
        /// shows the formatted value.
        /// </summary>
        public object Text { get { return Convert.ToString(ValueOf(sheet.GetCell(row1, col1, false)), CultureInfo.InvariantCulture); } }

        public object NumberFormat
        {
            // This always gives the first cell's format; Excel returns null when the cells of the
            // range differ.
            get { Cell cell = sheet.GetCell(row1, col1, false); return cell == null || cell.NumberFormat == null ? "General" : cell.NumberFormat; }
            set { ForEachPosition(cell => cell.NumberFormat = value); }
        }

        public Font Font { get { return new Font(this); } }

        public Comment Comment
        {
            get { Cell cell = sheet.GetCell(row1, col1, false); return cell == null || cell.Comment == null ? null : new Comment(cell.Comment); }
        }

        public Comment AddComment([Optional] object Text)
        {
            Cell cell = sheet.GetCell(row1, col1, true);
            if (cell.Comment != null)
                throw new COMException("The cell already has a comment.");
            cell.Comment = Text is string ? (string)Text : "";
            return new Comment(cell.Comment);
        }

        public void ClearComments() { ForEachExisting(cell => cell.Comment = null); }
        public object ClearContents() { ForEachExisting(cell => cell.Value = null); return true; }

        public object ClearFormats()
        {
            ForEachExisting(cell => { cell.NumberFormat = null; cell.FontColor = null; cell.FontUnderline = null; });
            return true;
        }

        public object Clear()
        {
            ClearContents();
            ClearComments();
            return ClearFormats();
        }

        public void UnMerge() { }

        public object Activate()
        {
            // Only the sheet's active cell moves, even on a sheet that is not active, where Excel
            // raises an error.
            sheet.activeCell = Cell(row1, col1);
            return true;
        }

        public Range SpecialCells(XlCellType Type, [Optional] object Value)
        {
            // Type, Value and the range are ignored: the sheet's last used cell is returned
            // whatever is asked, while Excel supports many cell types.
            var last = sheet.LastCell();
            return Cell(last.Item1, last.Item2);
        }

        /// <summary>Every cell of the range; a range of whole rows or columns stops at the last used cell.</summary>
        internal void ForEachPosition(Action<Cell> action)
        {
            // As a result, setting a scalar on whole columns only changes cells that already
            // exist, where Excel fills every cell.
            if (IsWhole)
            {
                ForEachExisting(action);
                return;
            }
            for (int r = row1; r <= row2; r++)
                for (int c = col1; c <= col2; c++)
                    action(sheet.GetCell(r, c, true));
        }

        private void ForEachExisting(Action<Cell> action)
        {
            foreach (var kv in sheet.cells.Where(kv => kv.Key.Item1 >= row1 && kv.Key.Item1 <= row2 && kv.Key.Item2 >= col1 && kv.Key.Item2 <= col2).ToList())
                action(kv.Value);
        }
    }

    public class Font
    {
        private readonly CellRange range;

        internal Font(CellRange range) { this.range = range; }

        public object Color
        {
            get { Cell cell = range.sheet.GetCell(range.row1, range.col1, false); return cell == null || cell.FontColor == null ? 0 : cell.FontColor; }
            set { range.ForEachPosition(cell => cell.FontColor = value); }
        }

        public object Underline
        {
            // An unset underline reads false here; Excel reports an XlUnderlineStyle number such
            // as xlUnderlineStyleNone.
            get { Cell cell = range.sheet.GetCell(range.row1, range.col1, false); return cell == null || cell.FontUnderline == null ? false : cell.FontUnderline; }
            set { range.ForEachPosition(cell => cell.FontUnderline = value); }
        }
    }

    public class Comment
    {
        private readonly string text;

        internal Comment(string text) { this.text = text; }

        public string Text() { return text; }
    }

    public class CustomProperties : IEnumerable
    {
        internal readonly List<CustomProperty> items = new List<CustomProperty>();

        public int Count { get { return items.Count; } }
        public CustomProperty this[object Index]
        {
            get { return Index is string ? items.First(p => p.Name == (string)Index) : items[Convert.ToInt32(Index) - 1]; }
        }

        public CustomProperty Add(string Name, object Value)
        {
            var property = new CustomProperty(this, Name) { Value = Value };
            items.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator() { return items.ToList().GetEnumerator(); }
    }

    public class CustomProperty
    {
        private readonly CustomProperties owner;

        internal CustomProperty(CustomProperties owner, string name)
        {
            this.owner = owner;
            Name = name;
        }

        public string Name { get; private set; }
        public object Value { get; set; }

        public void Delete() { owner.items.Remove(this); }
    }

    /// <summary>The stand-in's sheets never hold pivot tables.</summary>
    public class PivotTables
    {
        public int Count { get { return 0; } }
        public PivotTable Item(object Index) { throw new COMException("No pivot table with that index."); }
    }

    public class PivotTable
    {
        internal PivotTable() { }
        public object RefreshTable() { return true; }
    }
}
