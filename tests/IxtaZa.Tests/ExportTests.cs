using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AcadStandIn;
using ClosedXML.Excel;
using Xunit;

namespace IxtaZa.Tests
{
    /// <summary>Tab "Xuất Excel" (F1–F4) on hand-made drawings in the in-process host: two sections registered as a user
    /// does, point blocks made by the engines, the export's own dialogs answered from a WinForms timer on the test's thread
    /// (under Mono the save dialog and the message boxes are managed forms).</summary>
    [Collection("Host")]
    public class ExportTests
    {
        /// <summary>The export reads its templates beside IxtaZa.dll, which xunit runs from a shadow copy.</summary>
        static ExportTests()
        {
            foreach (string f in new[] { "Temp_PCN.xlsx", "Temp_PLD.xlsx" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(Path.GetDirectoryName(typeof(Functions).Assembly.Location), f), true);
        }

        /// <summary>Sections C0 Km0+000 (centre (0,9), CĐTK 10.50) and C1 Km0+100 (centre (100,9), CĐTK 11.50), each with
        /// the polylines <paramref name="polylines"/> gives for its centre x, registered; the tolerance keys set to 0 unless <paramref name="saiSo"/> is false.</summary>
        static Document Drawing(Func<double, IEnumerable<string>> polylines, bool saiSo = true)
        {
            Document doc = Shared.Open(new[] { 0, 1 }.SelectMany(i => Shared.Section(100 * i, "C" + i, $"Km0+{i}00", $"1{i}.50").Concat(polylines(100 * i))));
            Assert.True(Shared.Register(doc, "W -50,-50 150,50"));
            if (saiSo) foreach (string k in new[] { "textBox24", "textBox25", "textBox26", "textBox27" }) CL_Xrecord.Save_Text_WithKey(doc.Database, doc.Editor, "0", k);
            return doc;
        }

        static IEnumerable<string> Tn(double x) => new[] { Shared.Pl("TN", false, x - 10, 5, x - 4, 6, x + 6, 7, x + 12, 4) };

        /// <summary>Runs the engine on every registered section, then lists the point layer as F1 does with every row ticked.</summary>
        static ListView Points(Document doc, Action<Transaction, Bao1MatCat, List<EntInfo>> engine, string layer, string kieu, out List<int> lop)
        {
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                var ents = Functions.Get_Ent_All(tr, doc.Database);
                foreach (Bao1MatCat bao in Functions.Get_ListBaoMC_byTim(ents)) engine(tr, bao, ents);
                tr.Commit();
            }
            var lv = new ListView { CheckBoxes = true };
            for (int i = 0; i < 7; i++) lv.Columns.Add("");
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction()) lop = (List<int>)Call("TabExport", "listView", doc.Database, tr, layer, lv, "0.00", kieu);
            foreach (ListViewItem item in lv.Items) item.Checked = true;
            return lv;
        }

        static ListView PcnPoints(Document doc) => Points(doc, (tr, bao, ents) =>
            Call("CL_Ve", "TaoDiemCDKC_input_PL", doc.Database, tr, doc.Editor, Functions.GetListPL(ents, bao, "TN"), bao, "hk_diem_dtn", false), "hk_diem_dtn", "PCN", out _);

        /// <summary>Runs the export with the save dialog answered <paramref name="path"/> and every message box No; returns what
        /// they showed (the dialog as "title: default name") and what escaped the export.</summary>
        static List<string> Answered(Document doc, string path, Action<Transaction, Form> export, out Exception escaped)
        {
            var seen = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                {
                    object text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
                    if (text != null) { seen.Add((string)text); f.DialogResult = DialogResult.No; }
                    else if (f.AcceptButton != null)
                    {
                        ComboBox name = Flat(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                        seen.Add(f.Text + ": " + name.Text);
                        name.Text = path;
                        f.AcceptButton.PerformClick();
                    }
                }
            };
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            timer.Start();
            using (var owner = new Form())
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                escaped = Record.Exception(() => export(tr, owner));
            timer.Dispose();
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            return seen;
        }

        /// <summary>Calls a static method of the internal classes TabExport and CL_Ve, rethrowing what it throws.</summary>
        static object Call(string type, string method, params object[] args)
        {
            try { return typeof(Functions).Assembly.GetType("IxtaZa." + type).GetMethod(method).Invoke(null, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static IEnumerable<Control> Flat(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Flat(x)));

        static int Row(IXLWorksheet ws, string tenCoc) => ws.Column(2).CellsUsed().First(c => c.GetString() == tenCoc).Address.RowNumber;

        static double[] Values(IXLWorksheet ws, int row, params int[] cols) => cols.Select(c => ws.Cell(row, c).GetDouble()).ToArray();

        [Fact]
        public void PcnExportWritesTheGroundPointsOfTheTickedSections()
        {
            Document doc = Drawing(Tn);
            ListView lv = PcnPoints(doc);
            Assert.Equal(new[] { "C0 Km0+000 2 1 2", "C1 Km0+100 2 1 2" }, lv.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Take(5).Select(s => s.Text))));
            string path = Path.ChangeExtension(doc.Name, ".xlsx");
            var seen = Answered(doc, path, (tr, owner) => Call("TabExport", "excel_PCN", doc, doc.Editor, doc.Database, tr, "hk_diem_dtn", lv, "0.00", owner), out Exception escaped);

            Assert.Equal("Chọn nơi lưu file Excel: " + Path.GetFileNameWithoutExtension(doc.Name) + " Km0+000 - Km0+100.xlsx", seen.Single());
            // Mono's Marshal.ReleaseComObject refuses objects that are not COM objects: the export's finally block
            // throws after the save (and leaves out the offer to open the file).
            Assert.IsType<ArgumentException>(escaped);
            using (var wb = new XLWorkbook(path))
            {
                IXLWorksheet ws = wb.Worksheet("Bang ngang");
                int r = Row(ws, "C1");
                Assert.Equal(new[] { 100, 8.9, 8.9 }, Values(ws, r, 3, 13, 14)); // chainage, centre CD and its "=M+O"
                Assert.Equal(new[] { 4, 4, 8.5, 6, 9.5 }, Values(ws, r + 1, 4, 5, 7, 16, 19)); // point 1: left KC, "=D+F", CD; right KC, CD
                Assert.Equal(new[] { 10, 7.5, 12, 6.5 }, Values(ws, r + 2, 4, 7, 16, 19));
                Assert.Equal(Row(ws, "C0") + 3, r);
            }
        }

        /// <summary>Points picked by hand: two on the centre of C0 and nothing beside them, one left, centre and right in C1.</summary>
        [Fact]
        public void PcnExportOfPointsPickedOnTheCentre()
        {
            Document doc = Drawing(Tn);
            Host.Input = new StringReader("0,8\n0,6\n96,6\n100,7\n104,6\n\n");
            Shared.Answering(() => TabTaoDiem.TaoDiemCDKCThuCong("hk_diem_tay", "Điểm", 3));
            ListView lv = Points(doc, (tr, bao, ents) => { }, "hk_diem_tay", "PCN", out _);
            // left, centre (numbered 0 and 1 in C0) and right layer counts
            Assert.Equal(new[] { "C0 Km0+000 0 2 0", "C1 Km0+100 1 1 1" }, lv.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Take(5).Select(x => x.Text))));
            string path = Path.ChangeExtension(doc.Name, ".xlsx");
            Answered(doc, path, (tr, owner) => Call("TabExport", "excel_PCN", doc, doc.Editor, doc.Database, tr, "hk_diem_tay", lv, "0.00", owner), out _);
            using (var wb = new XLWorkbook(path))
            {
                IXLWorksheet ws = wb.Worksheet("Bang doc");
                int r = Row(ws, "C1");
                Assert.Equal($"E{r}+G{r}", ws.Cell(r, 6).FormulaA1); // the formulas of the next section point at their own row
            }
        }

        [Fact]
        public void PldExportWritesTheChosenFillLayers()
        {
            // fill of 2 m under the design level on each side, slopes 1:1.5, split in 0.5 m layers numbered from 1 at the top
            Document doc = Drawing(x => new[] { Shared.Pl("BT", false, x, 9, x - 6, 9, x - 9, 7, x, 7), Shared.Pl("BP", false, x, 9, x + 6, 9, x + 9, 7, x, 7) });
            ListView lv = Points(doc, (tr, bao, ents) =>
            {
                foreach (var (ben, layer) in new[] { ("Trái", "BT"), ("Phải", "BP") })
                    Call("CL_Ve", "PLD_Region", tr, doc, doc.Editor, doc.Database, bao, "hk_diem_pld_nen_duong", new Line(new Point3d(bao.ptTim.X - 20, 9, 0), new Point3d(bao.ptTim.X + 20, 9, 0)),
                        new List<double> { 0.5 }, ben, 0.1, Functions.GetListPL(ents, bao, layer), 1, false, new Line(new Point3d(bao.ptTim.X - 20, 7, 0), new Point3d(bao.ptTim.X + 20, 7, 0)));
            }, "hk_diem_pld_nen_duong", "PLD", out List<int> lop);
            Assert.Equal(new[] { 1, 4 }, lop);
            string path = Path.ChangeExtension(doc.Name, ".xlsx");

            var seen = Answered(doc, path, (tr, owner) => Call("TabExport", "excel_PLD", doc, doc.Editor, doc.Database, tr, "hk_diem_pld_nen_duong", lv, "0.00", 0, 2, 1, 4, owner), out _);
            Assert.Equal("Vui lòng chọn lớp đắp trong khoảng 1 - 4, từ lớp nhỏ đến lớp lớn", seen.Single());

            seen = Answered(doc, path, (tr, owner) => Call("TabExport", "excel_PLD", doc, doc.Editor, doc.Database, tr, "hk_diem_pld_nen_duong", lv, "0.00", 2, 3, 1, 4, owner), out Exception escaped);
            Assert.Null(escaped);
            Assert.StartsWith("Đã xuất xong file " + path, seen.Last());
            using (var wb = new XLWorkbook(path))
            {
                IXLWorksheet ws = wb.Worksheet("Bang ngang");
                int r = Row(ws, "C1");
                // layer, chainage, thickness, left edge KC/CD and as built (no tolerance), right edge, area, top width
                Assert.Equal(new[] { 2, 100.0, 0.5, 7.5, 10.5, 7.5, 10.5, 7.5, 10.5, 7.13, 13.5 }, Values(ws, r, 1, 3, 4, 5, 6, 7, 8, 10, 11, 14, 15));
                Assert.Equal(new[] { 3, 8.25, 10, 8.25, 10 }, Values(ws, r + 1, 1, 5, 6, 10, 11));
                Assert.Equal(Row(ws, "C0") + 2, r);
                ws = wb.Worksheet("Bang khoi luong");
                r = Row(ws, "C1");
                Assert.Equal(new[] { 100.0, 15, 1500 }, Values(ws, r, 4, 5, 6)); // distance, area of layers 2-3, volume
            }
        }

        [Fact]
        public void MissingToleranceKeyGivesTheExportsErrorMessage()
        {
            Document doc = Drawing(Tn, saiSo: false);
            ListView lv = PcnPoints(doc);
            string path = Path.ChangeExtension(doc.Name, ".xlsx");
            var seen = Answered(doc, path, (tr, owner) => Call("TabExport", "excel_PCN", doc, doc.Editor, doc.Database, tr, "hk_diem_dtn", lv, "0.00", owner), out _);
            Assert.StartsWith("Gặp lỗi khi xuất Excel: ", seen.Single());
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void SettingsWindowStoresAndReloadsItsKeys()
        {
            Document doc = Host.Start(null);
            TextBox Box(Form f, string key) => (TextBox)f.Controls.Find(key, true).Single();
            using (var f = new FormCaiDatExcel())
            {
                f.Show();
                Box(f, "textBox9").Text = "Nguyễn Văn A";
                Box(f, "textBox25").Text = "5";
                ((Button)f.Controls.Find("buttonLuu", true).Single()).PerformClick();
                Assert.True(f.IsDisposed);
            }
            Assert.Equal("5", CL_Xrecord.LoadStringWithKey("textBox25"));
            foreach (string list in new[] { "ListNguoiKy_XR", "ListNGuoiKy_XR" })
                Assert.Equal("textBox9=Nguyễn Văn A textBox10= textBox11=", string.Join(" ", CL_Xrecord.ReadListFromXRecord(doc.Database, list).Select(k => k.Key + "=" + k.Value)));
            using (var f = new FormCaiDatExcel()) Assert.Equal(new[] { "Nguyễn Văn A", "5", "" }, new[] { "textBox9", "textBox25", "textBox28" }.Select(k => Box(f, k).Text));
        }
    }
}
