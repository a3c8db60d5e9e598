using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AcadStandIn;
using Xunit;

namespace IxtaZa.Tests
{
    /// <summary>The quick tools of tab "Tiện ích" on drawings written for each test, in the in-process host.</summary>
    [Collection("Host")]
    public class TienIchTests
    {
        /// <summary>Writes and opens a drawing of these entities (JSON objects, ' for ") on layers A, B, C; the quick-tool
        /// list holds <paramref name="listed"/>; <paramref name="input"/> answers the prompts.</summary>
        static Document Open(string entities, string input = "", params string[] listed)
        {
            // An empty entity string is dropped so the JSON list gets no blank element.
            Document doc = Shared.Open(new[] { entities }.Where(e => e != ""), "'layers':[{'name':'A'},{'name':'B'},{'name':'C'}],");
            // Each listed layer is appended to the stored quick-tool list; the tools act only on
            // these layers.
            foreach (string layer in listed) CL_Xrecord.SaveList_LayersName_inputString(doc.Database, doc.Editor, LayerNames.Key_ListLayersQuickSelect, layer);
            Host.Input = new StringReader(input);
            return doc;
        }

        static List<T> All<T>(Database db) where T : Entity
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return Functions.Get_Ent_All(tr, db).Select(e => tr.GetObject(e.id, OpenMode.ForRead) as T).Where(e => e != null).ToList();
        }

        static bool Off(Database db, string layer)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return ((LayerTableRecord)tr.GetObject(((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead))[layer], OpenMode.ForRead)).IsOff;
        }

        const string ThreeLines = "{'type':'Line','layer':'A','start':[0,0],'end':[1,0]},{'type':'Line','layer':'B','start':[0,1],'end':[1,1]},{'type':'Line','layer':'C','start':[0,2],'end':[1,2]}";

        [Fact]
        public void LayerToolsSelectHideAndEraseOnlyTheListedLayers()
        {
            Document doc = Open(ThreeLines, "", "A", "B");
            Database db = doc.Database;
            TienIch.ChonTheoLayers(db, doc.Editor);
            Assert.Equal(new[] { "A", "B" }, doc.Editor.SelectImplied().Value.GetObjectIds().Select(id => All<Line>(db).Single(l => l.Id == id).Layer).OrderBy(s => s));
            TienIch.TatLayers(db, doc.Editor);
            Assert.Equal(new[] { true, true, false }, new[] { "A", "B", "C" }.Select(l => Off(db, l)));
            TienIch.CoLapLayers(db, doc.Editor);
            // Isolating turns A and B back on and turns off every other layer, including "0".
            Assert.Equal(new[] { false, false, true, true }, new[] { "A", "B", "C", "0" }.Select(l => Off(db, l)));
            TienIch.BatTatCaLayers(db, doc.Editor);
            Assert.DoesNotContain(new[] { "A", "B", "C", "0" }, l => Off(db, l));
            TienIch.XoaTrongLayers(db, doc.Editor);
            // Erasing removes the content of A and B but leaves C.
            Assert.Equal("C", All<Line>(db).Single().Layer);
        }

        [Fact]
        public void BoldOnListedLayersThenNormalEverywhere()
        {
            Document doc = Open(ThreeLines, "", "B");
            TienIch.InDamTheoLayers(doc.Database, doc.Editor);
            Assert.Equal(new[] { LineWeight.ByLayer, LineWeight.LineWeight050, LineWeight.ByLayer }, All<Line>(doc.Database).OrderBy(l => l.Layer).Select(l => l.LineWeight).ToArray());
            // Bolding also sets LWDISPLAY to 1 so the weight is visible.
            Assert.Equal(1, Convert.ToInt32(Application.GetSystemVariable("LWDISPLAY")));
            TienIch.InThuongTatCa(doc.Database, doc.Editor);
            Assert.All(All<Line>(doc.Database), l => Assert.Equal(LineWeight.ByLayer, l.LineWeight));
        }

        [Fact]
        public void PolylineVertexInsertedRemovedAndContinuedWherePickedThenUDrawn()
        {
            // The vertex 10,0 is removed and 12,10 is appended. The blank line ends the continued
            // drawing. The corners 0,20 and 6,14 give a U that is open at the top.
            Document doc = Open("{'type':'Polyline','layer':'A','vertices':[[0,0],[10,0],[10,10]]}", "4,0\n4,0.3\n10,0\n9.8,0.1\n2,0\n12,10\n\n0,20\n6,14\n");
            TienIch.ChenDinhPL(doc.Database, doc.Editor);
            TienIch.XoaDinhPL(doc.Database, doc.Editor);
            TienIch.VeTiepPL(doc.Database, doc.Editor);
            TienIch.TaoChuU(doc.Database, doc.Editor);
            Assert.Equal(new[] { "0,0 4,0 10,10 12,10", "0,20 0,14 6,14 6,20" }, All<Polyline>(doc.Database).Select(p => string.Join(" ", Functions.Get_ListVertex_PL(p).Select(v => v.X + "," + v.Y))));
        }

        /// <summary>As command cc does for a block (EngineTests), around a selection of two touching rectangles.</summary>
        [Fact]
        public void OutlineAroundSelectedObjects()
        {
            // The rectangles together cover 0..4 × 0..1.
            Document doc = Open(Shared.Pl("A", true, 0, 0, 2, 0, 2, 1, 0, 1) + "," + Shared.Pl("A", true, 2, 0, 4, 0, 4, 1, 2, 1), "ALL\n");
            TienIch.TaoBaoQuanhDoiTuong(doc.Database, doc.Editor);
            // The outline region (colour 5) is 0.04 wider on every side: 4.08 × 1.08.
            Assert.Equal(4.08 * 1.08, All<Region>(doc.Database).Single(r => r.ColorIndex == 5).Area, 6);
        }

        [Fact]
        public void LinesJoinedIntoOnePolyline()
        {
            // Three lines on layers A and B chain up: 4 + 3 + 3 = 10. The separate line on C stays
            // a line.
            Document doc = Open("{'type':'Line','layer':'A','start':[3,4],'end':[3,0]},{'type':'Line','layer':'A','start':[0,0],'end':[3,0]},"
                + "{'type':'Line','layer':'B','start':[3,4],'end':[0,4]},{'type':'Line','layer':'C','start':[9,9],'end':[9,8]}", "ALL\n");
            TienIch.ChuyenLineThanhPL(doc.Database, doc.Editor);
            Polyline pl = All<Polyline>(doc.Database).Single();
            Assert.Equal(LayerNames.Hkkx_ConvertLineToPL, pl.Layer);
            Assert.Equal(10, Functions.GetCurveLength(pl), 6);
            Assert.Equal("C", All<Line>(doc.Database).Single().Layer);
        }

        [Fact]
        public void OverlappingSquaresUniteIntoOneOutline()
        {
            Document doc = Open("{'type':'Polyline','layer':'A','vertices':[[0,0],[10,0],[10,10],[0,10]],'closed':true},"
                + "{'type':'Polyline','layer':'B','vertices':[[5,5],[15,5],[15,15],[5,15]],'closed':true}", "ALL\n");
            // The union is 100 + 100 − 25 = 175, and it keeps the first square's layer A.
            TienIch.CongTruDuongBao(doc.Database, doc.Editor, false);
            Polyline pl = All<Polyline>(doc.Database).Single();
            Assert.Equal(175, pl.Area, 6);
            Assert.Equal("A", pl.Layer);
        }

        [Fact]
        public void FrameWindowPlottedWithChosenDeviceStyleScaleAndRotation()
        {
            Document doc = Open("");
            // This takes the second paper size the device lists.
            string kho = Functions.ListKhoGiay(doc.Database, "DWG To PDF.pc3")[1];
            Functions.inHangLoat(new Point3d(0, 0, 0), new Point3d(420, 297, 0), "DWG To PDF.pc3", "monochrome.ctb", kho, false, PlotRotation.Degrees090, 1, 100, true);
            string pdf = Path.ChangeExtension(doc.Name, null) + "_0_0.pdf";
            Assert.Equal("device=DWG To PDF.pc3 | media=ISO_full_bleed_A3_(420.00_x_297.00_MM) | window=0,0 - 420,297 | scale=1:100 | rotation=90 | style=monochrome.ctb | pdf=" + pdf,
                File.ReadAllText(Path.ChangeExtension(doc.Name, ".plot.txt")).Trim());
            Assert.True(File.Exists(pdf));
        }

        /// <summary>Sections at x = 0 (frame -16..16) and x = 100 (frame -21..21 around it), registered; a line in the first
        /// is copied into the second aligned on the centre.</summary>
        [Fact]
        public void CopiedIntoOtherSectionAlignedOnCentre()
        {
            // The first frame is -16..16; the second, with its wider ground line, is 79..121.
            Document doc = Shared.Open(new[] { 0, 1 }.SelectMany(i => Shared.Section(100 * i, "C" + i, $"Km0+{i}00", "10.50").Append(Shared.Pl("TN", false, 100 * i - 15 - 5 * i, 5, 100 * i + 15 + 5 * i, 5)))
                .Append("{'type':'Line','layer':'C','start':[2,6],'end':[4,6]}"));
            Assert.True(Shared.Register(doc, "W -50,-50 150,50"));
            // The point 3,6 picks the line at y = 6, then the window takes in both sections.
            Host.Input = new StringReader("3,6\nW -50,-50 150,50\n");
            TienIch.CopyHangLoat(doc.Database, doc.Editor, 0);
            // The copy keeps its offset from the centre: 2 + (100 − 0) = 102.
            Assert.Equal(new[] { 2.0, 102 }, All<Line>(doc.Database).Where(l => l.Layer == "C").Select(l => l.StartPoint.X).OrderBy(v => v));
        }

        [Fact]
        public void ChosenToolOnEmptyLayerListSaysSo()
        {
            Document doc = Open(ThreeLines);
            using (var f = new Form1())
            {
                f.Show();
                var cb = Shared.Field<ComboBox>(f, "comboBox3");
                // The run button stays disabled until a tool is chosen.
                Assert.False(Shared.Field<Button>(f, "button14").Enabled);
                cb.SelectedItem = Form1.Ti_DeleteAllinLayer;
                Assert.True(Shared.Field<Button>(f, "button14").Enabled);
                Assert.Contains("[Alert] " + TienIch.DanhSachTrong, Shared.Click(f, "button14_Click_1"));
                // With an empty layer list, only the alert appears and nothing is erased.
                Assert.Equal(3, All<Line>(doc.Database).Count);
            }
        }

        [Fact]
        public void TitleFramesPlottedInReadingOrderWithChosenDeviceAndRotation()
        {
            // Three closed frames and one open polyline; the open polyline is not counted as a
            // frame.
            Document doc = Open("{'type':'Polyline','layer':'A','vertices':[[500,400],[920,400],[920,697],[500,697]],'closed':true},"
                + "{'type':'Polyline','layer':'A','vertices':[[0,0],[297,0],[297,420],[0,420]],'closed':true},"
                + "{'type':'Polyline','layer':'A','vertices':[[0,400],[420,400],[420,697],[0,697]],'closed':true},"
                + "{'type':'Polyline','layer':'A','vertices':[[1000,0],[1100,0],[1100,50]]}");
            using (var f = new Form1())
            {
                f.Show();
                // Plotting is refused until a frame layer is chosen.
                Assert.Contains("Vui lòng chọn layer Khung tên", Shared.Click(f, "button59_Click"));
                // The point 0,0 is a corner of a layer-A frame.
                Shared.Click(f, "button60_Click", "0,0\n");
            }
            // The stored frame layer is read back when the window is opened again.
            using (var f = new Form1())
            {
                f.Show();
                Shared.Field<TabControl>(f, "tabControl1").SelectedTab = Shared.Field<TabPage>(f, "tabPage7");
                Shared.Field<ComboBox>(f, "comboBox6").SelectedItem = "HP LaserJet A3";
                Shared.Field<ComboBox>(f, "comboBox10").SelectedItem = "monochrome.ctb";
                Shared.Field<RadioButton>(f, "radioButton12").Checked = true;
                Shared.Field<CheckBox>(f, "checkBox7").Checked = true;
                Assert.Contains("Đã in xong 3 bản vẽ.", Shared.Click(f, "button59_Click"));
            }
            // Reading order: the upper row from left to right, then the lower frame. The 420 × 297
            // frames turn 90°, the portrait one stays at 0.
            Assert.Equal(new[] { "0,400 - 420,697 | scale=fit | rotation=90", "500,400 - 920,697 | scale=fit | rotation=90", "0,0 - 297,420 | scale=fit | rotation=0" },
                File.ReadAllLines(Path.ChangeExtension(doc.Name, ".plot.txt")).Select(l => l.Substring(l.IndexOf("window=") + 7, l.IndexOf(" | style") - l.IndexOf("window=") - 7)));
            // Every frame goes to the chosen device on A4.
            Assert.All(File.ReadAllLines(Path.ChangeExtension(doc.Name, ".plot.txt")), l => Assert.StartsWith("device=HP LaserJet A3 | media=A4 | ", l));
        }
    }
}
