// Excel stand-in: Microsoft.Office.Interop.Excel, only the members the project calls, as plain classes (the real
// ones are COM interfaces). The workbook is held in memory by ClosedXML: Workbooks.Add reads the template, these
// members change it as Excel would, SaveAs writes a real .xlsx, Close and Quit let it go.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        internal readonly List<Workbook> Open = new List<Workbook>();
        public bool DisplayAlerts { get; set; } = true;
        public Workbooks Workbooks => new Workbooks(this);
        public void Quit() { foreach (var w in Open.ToArray()) w.Close(false); }
    }

    public class Workbooks
    {
        readonly Application app;
        internal Workbooks(Application a) { app = a; }
        // A new workbook with the template's content; the template file is left as it is.
        public Workbook Add(object Template = null)
        {
            var x = Template is string p ? new XLWorkbook(p) : new XLWorkbook();
            if (x.Worksheets.Count == 0) x.AddWorksheet("Sheet1");
            var w = new Workbook(app, x);
            app.Open.Add(w);
            return w;
        }
    }

    public class Workbook
    {
        readonly Application app; internal readonly XLWorkbook X; string path;
        internal Workbook(Application a, XLWorkbook x) { app = a; X = x; }
        public Sheets Worksheets => new Sheets(X);
        public void SaveAs(object Filename, object FileFormat, object Password = null, object WriteResPassword = null, object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = default, object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            // Only xlOpenXMLWorkbook is written, although Excel saves in many formats.
            if (!(FileFormat is XlFileFormat.xlOpenXMLWorkbook)) throw new NotSupportedException("Excel stand-in: only xlOpenXMLWorkbook");
            string f = (string)Filename;
            if (app.DisplayAlerts && File.Exists(f) && System.Windows.Forms.MessageBox.Show("A file named '" + Path.GetFileName(f) + "' already exists in this location. Do you want to replace it?", "Microsoft Excel", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                throw new System.Runtime.InteropServices.COMException("SaveAs method of Workbook class failed", unchecked((int)0x800A03EC));
            // Excel writes the format asked for whatever the extension is, so the file is written through a stream.
            using (var s = new FileStream(f, FileMode.Create, FileAccess.ReadWrite, FileShare.None)) X.SaveAs(s);
            path = f;
        }
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // A SaveChanges that is left out discards changes without asking, where Excel would
            // prompt while alerts are on.
            if (SaveChanges is true) SaveAs(Filename is string ? Filename : path, XlFileFormat.xlOpenXMLWorkbook);
            X.Dispose();
            app.Open.Remove(this);
        }
    }

    public class Sheets
    {
        readonly XLWorkbook wb;
        internal Sheets(XLWorkbook w) { wb = w; }
        public int Count => wb.Worksheets.Count;
        public object this[object Index] => new Worksheet(Index is string n ? wb.Worksheet(n) : wb.Worksheet(Convert.ToInt32(Index)));
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet X;
        internal Worksheet(IXLWorksheet x) { X = x; }
        public Range Cells => new Range(this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber);
        public Range Rows => new Range(this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, 'r');
        public Range Columns => new Range(this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, 'k');
        public RangeAccessor Range => new RangeAccessor(this);
        public Range UsedRange
        {
            get { var a = X.RangeUsed(XLCellsUsedOptions.All)?.RangeAddress; return a == null ? Cells[1, 1] : new Range(this, a.FirstAddress.RowNumber, a.FirstAddress.ColumnNumber, a.LastAddress.RowNumber, a.LastAddress.ColumnNumber); }
        }
        public Shapes Shapes => new Shapes(this);
        public void Activate() => X.SetTabActive();
    }

    // Worksheet.Range[Cell1, Cell2]: an address or name, or the block spanned by two ranges.
    public class RangeAccessor
    {
        readonly Worksheet s;
        internal RangeAccessor(Worksheet w) { s = w; }
        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                Range a = At(Cell1), b = Cell2 == null || Cell2 is Missing ? a : At(Cell2);
                return new Range(s, Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));
            }
        }
        Range At(object o)
        {
            if (o is Range r) return r;
            var a = s.X.Range((string)o).RangeAddress;
            return new Range(s, a.FirstAddress.RowNumber, a.FirstAddress.ColumnNumber, a.LastAddress.RowNumber, a.LastAddress.ColumnNumber);
        }
    }

    public class Range
    {
        internal readonly Worksheet S; internal readonly int R1, C1, R2, C2; readonly char kind; // cells, 'r'ows or colum'k's
        internal Range(Worksheet s, int r1, int c1, int r2, int c2, char k = 'c') { S = s; R1 = r1; C1 = c1; R2 = r2; C2 = c2; kind = k; }
        internal IXLRange X => S.X.Range(R1, C1, R2, C2);
        IXLCell First => S.X.Cell(R1, C1);

        // Cells[row, column]; Rows[n] or Rows["a:b"].
        public Range this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (kind == 'r' && (ColumnIndex == null || ColumnIndex is Missing))
                {
                    string[] p = Convert.ToString(RowIndex, CultureInfo.InvariantCulture).Split(':');
                    return new Range(S, R1 - 1 + int.Parse(p[0]), C1, R1 - 1 + int.Parse(p[p.Length - 1]), C2, 'r');
                }
                int r = R1 - 1 + Convert.ToInt32(RowIndex), c = C1 - 1 + Convert.ToInt32(ColumnIndex);
                return new Range(S, r, c, r, c);
            }
        }
        public int Count => kind == 'r' ? R2 - R1 + 1 : kind == 'k' ? C2 - C1 + 1 : (R2 - R1 + 1) * (C2 - C1 + 1);
        public int Column => C1;
        public double Height => Enumerable.Range(R1, R2 - R1 + 1).Sum(r => S.X.Row(r).Height);
        public double Top => Enumerable.Range(1, R1 - 1).Sum(r => S.X.Row(r).Height);
        public double Width => Enumerable.Range(C1, C2 - C1 + 1).Sum(c => (int)(S.X.Column(c).Width * 7 + 5) * 0.75);

        /// <summary>
        /// Write-only here. Excel can also read Value and Value2.
        /// </summary>
        public object Value2 { set => Put(value); }
        public object Value { set => Put(value); }
        void Put(object v)
        {
            var m = v as object[,];
            for (int r = R1; r <= R2; r++)
                for (int c = C1; c <= C2; c++)
                {
                    // Cells beyond a smaller array are left as they were, whereas Excel fills them
                    // with #N/A.
                    if (m != null && (r - R1 >= m.GetLength(0) || c - C1 >= m.GetLength(1))) continue;
                    object o = m != null ? m[r - R1, c - C1] : v;
                    var cell = S.X.Cell(r, c);
                    // As typed into Excel: "=..." is a formula, text that reads as a number is a number, "" empties.
                    if (o is string t && t.StartsWith("=")) cell.FormulaA1 = t;
                    else if (o == null || o as string == "") cell.Clear(XLClearOptions.Contents);
                    else if (o is string u) { if (double.TryParse(u, NumberStyles.Float, CultureInfo.CurrentCulture, out double d)) cell.Value = d; else cell.Value = u; }
                    else if (o is DateTime dt) cell.Value = dt;
                    else if (o is bool b) cell.Value = b;
                    else cell.Value = Convert.ToDouble(o, CultureInfo.InvariantCulture);
                }
        }
        // A workbook-level name; naming again moves the name, as in Excel.
        public object Name
        {
            set
            {
                var n = S.X.Workbook.DefinedNames; string k = (string)value;
                if (n.Contains(k)) n.Delete(k);
                n.Add(k, X);
            }
        }
        public object NumberFormat { set => X.Style.NumberFormat.Format = (string)value; }
        /// <summary>
        /// Only center is mapped. Left, right and every other value become General, unlike Excel.
        /// </summary>
        public object HorizontalAlignment { set => X.Style.Alignment.Horizontal = (XlHAlign)value == XlHAlign.xlHAlignCenter ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.General; }
        public Font Font => new Font(X.Style.Font);
        public Interior Interior => new Interior(X.Style.Fill);
        public Borders Borders => new Borders(this);
        public Comment Comment => First.HasComment ? new Comment(First) : null;
        public Comment AddComment(object Text = null)
        {
            if (First.HasComment) throw new System.Runtime.InteropServices.COMException("AddComment method of Range class failed", unchecked((int)0x800A03EC));
            First.CreateComment().AddText(Convert.ToString(Text));
            return new Comment(First);
        }
        public void Merge(object Across = null)
        {
            if (Across is true) for (int r = R1; r <= R2; r++) S.X.Range(r, C1, r, C2).Merge();
            else X.Merge();
        }
        // Rows shift down; a block of cells shifts down within its columns.
        public void Insert(object Shift = null, object CopyOrigin = null)
        {
            // Shift and CopyOrigin are ignored, so cells always move down. Excel can shift right
            // and copies formatting as CopyOrigin says.
            if (kind == 'r') S.X.Row(R1).InsertRowsAbove(R2 - R1 + 1);
            else X.InsertRowsAbove(R2 - R1 + 1);
        }
        // Ctrl+Left: along a filled run to its end, otherwise to the next filled cell, or to column A.
        public Range get_End(XlDirection Direction)
        {
            // Direction is ignored: the search always runs left along the row.
            var filled = new HashSet<int>(S.X.Row(R1).CellsUsed().Select(x => x.Address.ColumnNumber));
            int k = C1;
            if (filled.Contains(k) && filled.Contains(k - 1)) while (filled.Contains(k - 1)) k--;
            else do k--; while (k > 1 && !filled.Contains(k));
            return new Range(S, R1, Math.Max(k, 1), R1, Math.Max(k, 1));
        }
        internal static XLColor Bgr(object v) { int i = Convert.ToInt32(v); return XLColor.FromArgb(i & 255, (i >> 8) & 255, (i >> 16) & 255); }
    }

    public class Font
    {
        readonly IXLFont f;
        internal Font(IXLFont x) { f = x; }
        public object Color { set => f.FontColor = Range.Bgr(value); }
        public object Name { set => f.FontName = (string)value; }
        public object Bold { set => f.Bold = (bool)value; }
        public object Italic { set => f.Italic = (bool)value; }
    }

    public class Interior
    {
        readonly IXLFill f;
        internal Interior(IXLFill x) { f = x; }
        public object Color { set => f.BackgroundColor = Range.Bgr(value); }
    }

    public class Borders
    {
        readonly Range rg;
        internal Borders(Range r) { rg = r; }
        public Border this[XlBordersIndex Index] => new Border(rg, Index);
        // The whole collection: the four edges and the inside lines.
        IEnumerable<Border> All => Enumerable.Range(7, 6).Select(i => this[(XlBordersIndex)i]);
        public object LineStyle { set { foreach (var b in All) b.LineStyle = value; } }
        public object Weight { set { foreach (var b in All) b.Weight = value; } }
        public object Color { set { foreach (var b in All) b.Color = value; } }
    }

    // One border line of a range, kept as one side (0 top, 1 bottom, 2 left, 3 right) of a block of cells.
    public class Border
    {
        readonly IXLRange part; readonly int side;
        internal Border(Range g, XlBordersIndex i)
        {
            int r1 = g.R1, c1 = g.C1, r2 = g.R2, c2 = g.C2;
            switch (i)
            {
                case XlBordersIndex.xlEdgeTop: r2 = r1; side = 0; break;
                case XlBordersIndex.xlEdgeBottom: r1 = r2; side = 1; break;
                case XlBordersIndex.xlEdgeLeft: c2 = c1; side = 2; break;
                case XlBordersIndex.xlEdgeRight: c1 = c2; side = 3; break;
                case XlBordersIndex.xlInsideHorizontal: r2--; side = 1; break;
                default: c2--; side = 3; break;
            }
            part = r2 < r1 || c2 < c1 ? null : g.S.X.Range(r1, c1, r2, c2);
        }
        XLBorderStyleValues Now { get { var b = part.FirstCell().Style.Border; return side == 0 ? b.TopBorder : side == 1 ? b.BottomBorder : side == 2 ? b.LeftBorder : b.RightBorder; } }
        void Set(XlLineStyle l, XlBorderWeight w)
        {
            // Only none, dotted, hairline and thin are kept. Medium and thick weights come out
            // thin.
            var s = l == XlLineStyle.xlLineStyleNone ? XLBorderStyleValues.None : l == XlLineStyle.xlDot ? XLBorderStyleValues.Dotted : w == XlBorderWeight.xlHairline ? XLBorderStyleValues.Hair : XLBorderStyleValues.Thin;
            var b = part.Style.Border;
            if (side == 0) b.TopBorder = s; else if (side == 1) b.BottomBorder = s; else if (side == 2) b.LeftBorder = s; else b.RightBorder = s;
        }
        public object LineStyle { set { if (part != null) Set((XlLineStyle)value, Now == XLBorderStyleValues.Hair ? XlBorderWeight.xlHairline : XlBorderWeight.xlThin); } }
        // A weight given to an edge without a line draws a continuous one, as in Excel.
        public object Weight { set { if (part != null) Set(Now == XLBorderStyleValues.Dotted ? XlLineStyle.xlDot : XlLineStyle.xlContinuous, (XlBorderWeight)value); } }
        public object Color
        {
            set
            {
                if (part == null) return;
                var b = part.Style.Border; var c = Range.Bgr(value);
                if (side == 0) b.TopBorderColor = c; else if (side == 1) b.BottomBorderColor = c; else if (side == 2) b.LeftBorderColor = c; else b.RightBorderColor = c;
            }
        }
    }

    public class Comment
    {
        readonly IXLCell cell;
        internal Comment(IXLCell c) { cell = c; }
        public Shape Shape => new Shape(cell.GetComment());
        public void Delete() => cell.GetComment().Delete();
    }

    // The shape of a comment.
    public class Shape
    {
        readonly IXLComment c;
        internal Shape(IXLComment x) { c = x; }
        public TextFrame TextFrame => new TextFrame(c);
    }

    public class TextFrame
    {
        readonly IXLComment c;
        internal TextFrame(IXLComment x) { c = x; }
        public bool AutoSize { set => c.Style.Size.AutomaticSize = value; }
    }

    public class Shapes
    {
        readonly Worksheet s;
        internal Shapes(Worksheet w) { s = w; }
        // The picture is embedded in the workbook; Excel's points become pixels at 96 dpi.
        public void AddPicture(string Filename, Core.MsoTriState LinkToFile, Core.MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            int Px(float v) => (int)Math.Round(v * 96 / 72);
            s.X.AddPicture(Filename).MoveTo(Px(Left), Px(Top)).WithSize(Px(Width), Px(Height));
        }
    }
}
