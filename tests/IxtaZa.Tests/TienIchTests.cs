using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dwg");
            File.WriteAllText(path, ("{'layers':[{'name':'A'},{'name':'B'},{'name':'C'}],'entities':[" + entities + "]}").Replace('\'', '"'));
            Document doc = Host.Start(path);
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
            Assert.Equal(new[] { false, false, true, true }, new[] { "A", "B", "C", "0" }.Select(l => Off(db, l)));
            TienIch.BatTatCaLayers(db, doc.Editor);
            Assert.DoesNotContain(new[] { "A", "B", "C", "0" }, l => Off(db, l));
            TienIch.XoaTrongLayers(db, doc.Editor);
            Assert.Equal("C", All<Line>(db).Single().Layer);
        }

        [Fact]
        public void BoldOnListedLayersThenNormalEverywhere()
        {
            Document doc = Open(ThreeLines, "", "B");
            TienIch.InDamTheoLayers(doc.Database, doc.Editor);
            Assert.Equal(new[] { LineWeight.ByLayer, LineWeight.LineWeight050, LineWeight.ByLayer }, All<Line>(doc.Database).OrderBy(l => l.Layer).Select(l => l.LineWeight).ToArray());
            Assert.Equal(1, Convert.ToInt32(Application.GetSystemVariable("LWDISPLAY")));
            TienIch.InThuongTatCa(doc.Database, doc.Editor);
            Assert.All(All<Line>(doc.Database), l => Assert.Equal(LineWeight.ByLayer, l.LineWeight));
        }

        [Fact]
        public void VertexInsertedWherePickedThenRemoved()
        {
            Document doc = Open("{'type':'Polyline','layer':'A','vertices':[[0,0],[10,0],[10,10]]}", "4,0\n4,0.3\n10,0\n9.8,0.1\n");
            TienIch.ChenDinhPL(doc.Database, doc.Editor);
            Assert.Equal(new Point3d(4, 0, 0), All<Polyline>(doc.Database).Single().GetPoint3dAt(1));
            TienIch.XoaDinhPL(doc.Database, doc.Editor);
            Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(4, 0, 0), new Point3d(10, 10, 0) }, Functions.Get_ListVertex_PL(All<Polyline>(doc.Database).Single()));
        }

        [Fact]
        public void LinesJoinedIntoOnePolyline()
        {
            Document doc = Open("{'type':'Line','layer':'A','start':[3,4],'end':[3,0]},{'type':'Line','layer':'A','start':[0,0],'end':[3,0]},"
                + "{'type':'Line','layer':'B','start':[3,4],'end':[0,4]},{'type':'Line','layer':'C','start':[9,9],'end':[9,8]}", "ALL\n");
            TienIch.ChuyenLineThanhPL(doc.Database, doc.Editor);
            Polyline pl = All<Polyline>(doc.Database).Single();
            Assert.Equal(LayerNames.Hkkx_ConvertLineToPL, pl.Layer);
            Assert.Equal(10, Functions.GetCurveLength(pl), 6);
            Assert.Equal("C", All<Line>(doc.Database).Single().Layer);
        }

        [Theory]
        [InlineData(false, 175)]
        [InlineData(true, 75)]
        public void OverlappingSquaresUniteOrSubtractIntoOneOutline(bool tru, double area)
        {
            Document doc = Open("{'type':'Polyline','layer':'A','vertices':[[0,0],[10,0],[10,10],[0,10]],'closed':true},"
                + "{'type':'Polyline','layer':'B','vertices':[[5,5],[15,5],[15,15],[5,15]],'closed':true}", "ALL\n");
            TienIch.CongTruDuongBao(doc.Database, doc.Editor, tru);
            Polyline pl = All<Polyline>(doc.Database).Single();
            Assert.Equal(area, pl.Area, 6);
            Assert.Equal("A", pl.Layer);
        }

        [Fact]
        public void FrameWindowPlottedWithChosenDeviceStyleScaleAndRotation()
        {
            Document doc = Open("");
            string kho = Functions.ListKhoGiay(doc.Database, "DWG To PDF.pc3")[1];
            Functions.inHangLoat(new Point3d(0, 0, 0), new Point3d(420, 297, 0), "DWG To PDF.pc3", "monochrome.ctb", kho, false, PlotRotation.Degrees090, 1, 100, true);
            string pdf = Path.ChangeExtension(doc.Name, null) + "_0_0.pdf";
            Assert.Equal("device=DWG To PDF.pc3 | media=ISO_full_bleed_A3_(420.00_x_297.00_MM) | window=0,0 - 420,297 | scale=1:100 | rotation=90 | style=monochrome.ctb | pdf=" + pdf,
                File.ReadAllText(Path.ChangeExtension(doc.Name, ".plot.txt")).Trim());
            Assert.True(File.Exists(pdf));
        }

        /// <summary>Sections at x = 0 (frame -16..16) and x = 100 (frame -21..21 around it), registered; a line in the first.</summary>
        [Theory]
        [InlineData(0, 102)]
        [InlineData(-1, 97)]
        [InlineData(1, 107)]
        public void CopiedIntoOtherSectionAlignedOnCentreStartOrEnd(int canh, double x)
        {
            string ents = "{'type':'Line','layer':'C','start':[2,6],'end':[4,6]}";
            for (int i = 0, c = 0; i < 2; i++, c += 100)
                ents += $",{{'type':'Line','layer':'DONG','start':[{c},0],'end':[{c},9]}},{{'type':'DBText','layer':'COC','position':[{c - 3},-3],'height':1,'text':'C{i}'}}"
                    + $",{{'type':'DBText','layer':'LYTRINH','position':[{c - 3},-5],'height':1,'text':'Km0+{i}00'}},{{'type':'MText','layer':'TK','location':[{c + 1},11],'height':1,'contents':'CĐTK: 10.50'}}"
                    + $",{{'type':'Polyline','layer':'TN','vertices':[[{c - 15 - 5 * i},5],[{c + 15 + 5 * i},5]]}}";
            Document doc = Open(ents, "W -50,-50 150,50\n3,6\nW -50,-50 150,50\n");
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                Assert.True(CL_DangKyMC.HangLoat(tr, doc, doc.Database, doc.Editor, "COC|256", "LYTRINH|256", "DONG|256", "TK|256"));
                tr.Commit();
            }
            TienIch.CopyHangLoat(doc.Database, doc.Editor, canh);
            Assert.Equal(new[] { 2.0, x }, All<Line>(doc.Database).Where(l => l.Layer == "C").Select(l => l.StartPoint.X).OrderBy(v => v));
        }

        static T Field<T>(Form1 f, string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        /// <summary>Runs a Form1 handler as a click does, closing every message box it raises; returns their texts and the host's output.</summary>
        static string Click(Form1 f, string handler, string input = "")
        {
            Host.Input = new StringReader(input);
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try { return SettingsCommands.Answering(() => typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty })) + output; }
            finally { Console.SetOut(console); }
        }

        [Fact]
        public void ChosenToolOnEmptyLayerListSaysSo()
        {
            Document doc = Open(ThreeLines);
            using (var f = new Form1())
            {
                f.Show();
                var cb = Field<ComboBox>(f, "comboBox3");
                Assert.False(Field<Button>(f, "button14").Enabled);
                cb.SelectedItem = Form1.Ti_DeleteAllinLayer;
                Assert.True(Field<Button>(f, "button14").Enabled);
                Assert.Contains("[Alert] " + TienIch.DanhSachTrong, Click(f, "button14_Click_1"));
                Assert.Equal(3, All<Line>(doc.Database).Count);
            }
        }

        [Fact]
        public void TitleFramesPlottedInReadingOrderWithChosenDeviceAndRotation()
        {
            Document doc = Open("{'type':'Polyline','layer':'A','vertices':[[500,400],[920,400],[920,697],[500,697]],'closed':true},"
                + "{'type':'Polyline','layer':'A','vertices':[[0,0],[297,0],[297,420],[0,420]],'closed':true},"
                + "{'type':'Polyline','layer':'A','vertices':[[0,400],[420,400],[420,697],[0,697]],'closed':true},"
                + "{'type':'Polyline','layer':'A','vertices':[[1000,0],[1100,0],[1100,50]]}");
            using (var f = new Form1())
            {
                f.Show();
                Click(f, "button60_Click", "0,0\n");
                Field<TabControl>(f, "tabControl1").SelectedTab = Field<TabPage>(f, "tabPage7");
                Field<ComboBox>(f, "comboBox6").SelectedItem = "HP LaserJet A3";
                Field<ComboBox>(f, "comboBox10").SelectedItem = "monochrome.ctb";
                Field<RadioButton>(f, "radioButton12").Checked = true;
                Field<CheckBox>(f, "checkBox7").Checked = true;
                Assert.Contains("Đã in xong 3 bản vẽ.", Click(f, "button59_Click"));
            }
            Assert.Equal(new[] { "0,400 - 420,697 | scale=fit | rotation=90", "500,400 - 920,697 | scale=fit | rotation=90", "0,0 - 297,420 | scale=fit | rotation=0" },
                File.ReadAllLines(Path.ChangeExtension(doc.Name, ".plot.txt")).Select(l => l.Substring(l.IndexOf("window=") + 7, l.IndexOf(" | style") - l.IndexOf("window=") - 7)));
            Assert.All(File.ReadAllLines(Path.ChangeExtension(doc.Name, ".plot.txt")), l => Assert.StartsWith("device=HP LaserJet A3 | media=A4 | ", l));
        }
    }
}
