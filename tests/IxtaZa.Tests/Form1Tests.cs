using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AcadStandIn;
using Xunit;

namespace IxtaZa.Tests
{
    /// <summary>The main window on a hand-made drawing in the in-process host, its handlers run as a click runs them.</summary>
    [Collection("Host")]
    public class Form1Tests
    {
        static readonly double[] Xs = { 0, 100, 200 };
        static readonly string[] LyTrinh = { "Km0+200", "Km0+000", "Km0+100" };
        const string Window = "W -50,-50 250,50";

        static void Add(Transaction tr, Database db, Entity e, string layer)
        {
            Functions.KiemTraLayerCoChua(tr, db, layer, 7);
            e.Layer = layer;
            e.ColorIndex = 7;
            ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(e);
            tr.AddNewlyCreatedDBObject(e, true);
        }

        static Polyline Pl(params double[] xy)
        {
            var pl = new Polyline();
            for (int i = 0; i < xy.Length / 2; i++) pl.AddVertexAt(i, new Point2d(xy[2 * i], xy[2 * i + 1]), 0, 0, 0);
            return pl;
        }

        /// <summary>A new drawing with three sections at x = 0, 100, 200 (chainages out of order): design reference line,
        /// pile name, chainage, design level 10.00 at the centre (x, 9), existing ground TN at y 5, finished surface HT
        /// crossing it, a polyline DAO; the layer keys and surface lists set; registered unless asked not to.</summary>
        static Database Drawing(bool register = true)
        {
            typeof(Form1).GetField("currentIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            var doc = Host.Start(null);
            Database db = doc.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                for (int i = 0; i < 3; i++)
                {
                    double x = Xs[i];
                    Add(tr, db, new Line(new Point3d(x, 0, 0), new Point3d(x, 9, 0)), "DONG");
                    Add(tr, db, new DBText { Position = new Point3d(x - 3, -3, 0), Height = 1, TextString = "C" + i }, "COC");
                    Add(tr, db, new DBText { Position = new Point3d(x - 3, -5, 0), Height = 1, TextString = LyTrinh[i] }, "LYTRINH");
                    Add(tr, db, new DBText { Position = new Point3d(x + 1, 9.5, 0), Height = 1, TextString = "10.00" }, "TK");
                    Add(tr, db, Pl(x - 15, 5, x + 15, 5), "TN");
                    Add(tr, db, Pl(x - 12, 4, x - 6, 9, x + 6, 9, x + 12, 4), "HT");
                    Add(tr, db, Pl(x - 4, 7, x + 4, 7), "DAO");
                }
                tr.Commit();
            }
            var ed = doc.Editor;
            foreach (var kv in new Dictionary<string, string> { { "layer_name_ten_coc", "COC|7" }, { "layer_name_ly_trinh", "LYTRINH|7" },
                { "layer_name_dong_tk", "DONG|7" }, { "layer_name_text_tk", "TK|7" }, { "ListLayersTaoDuongHienTrang", "TN|7" }, { "ListLayersTaoDuongHoanThien", "HT|7" } })
                CL_Xrecord.Save_Text_WithKey(db, ed, kv.Value, kv.Key);
            if (register)
            {
                Host.Input = new StringReader(Window + "\n");
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    CL_DangKyMC.HangLoat(tr, doc, db, ed, "COC|7", "LYTRINH|7", "DONG|7", "TK|7");
                    tr.Commit();
                }
            }
            return db;
        }

        static T Field<T>(Form1 f, string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        /// <summary>Runs the handler as a click does, with <paramref name="input"/> on the host's prompts; every message box
        /// raised meanwhile is answered (closed) and its text returned.</summary>
        static List<string> Click(Form1 f, string handler, string input = "")
        {
            Host.Input = new StringReader(input);
            var seen = new List<string>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form m in Application.OpenForms.Cast<Form>().Where(m => !(m is Form1)).ToList())
                {
                    seen.Add((string)m.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(m) ?? m.Text);
                    m.Close();
                }
            };
            timer.Start();
            try { typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty }); }
            finally { timer.Dispose(); }
            return seen;
        }

        static Form1 Open()
        {
            var f = new Form1();
            f.Show();
            return f;
        }

        static void Choose(Form1 f, string combo, string item)
        {
            var cb = Field<ComboBox>(f, combo);
            cb.SelectedItem = cb.Items.Cast<object>().First(o => o.ToString() == item);
        }

        static List<EntInfo> Ents(Database db, string layer)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return Functions.Get_Ent_All(tr, db).Where(e => e.layer == layer).ToList();
        }

        [Fact]
        public void OpensOnRegisteredSectionsSortedByChainageAndArrowsStep()
        {
            Drawing();
            using (var f = Open())
            {
                var rows = Field<ListView>(f, "listView1").Items.Cast<ListViewItem>().Select(r => r.SubItems[2].Text).ToList();
                Assert.Equal(new[] { "Km0+000", "Km0+100", "Km0+200" }, rows);
                var lyTrinh = Field<TextBox>(f, "textBox2");
                Click(f, "button3_Click");
                Assert.Equal("Km0+100", lyTrinh.Text);
                Click(f, "button3_Click");
                Click(f, "button3_Click");
                Assert.Equal("Km0+200", lyTrinh.Text);
                Click(f, "button4_Click");
                Assert.Equal("Km0+100", lyTrinh.Text);
                Assert.Equal("C2", Field<TextBox>(f, "textBox1").Text);
            }
        }

        [Fact]
        public void RegisterInBulkFindsTheThreeSections()
        {
            Database db = Drawing(register: false);
            using (var f = Open())
            {
                Click(f, "button1_Click", Window + "\n");
                using (Transaction tr = db.TransactionManager.StartTransaction())
                    Assert.Equal(new[] { "C0", "C1", "C2" }, Functions.Get_ListBaoMC_byTim(Functions.Get_Ent_All(tr, db)).Select(b => b.TextTenCoc).OrderBy(s => s));
            }
        }

        [Fact]
        public void ExistingAndFinishedGroundLinesDrawnPerSection()
        {
            Database db = Drawing();
            using (var f = Open())
            {
                Click(f, "button80_Click", Window + "\n");
                Click(f, "button81_Click", Window + "\n");
                Assert.Equal(3, Ents(db, "hkkx_hientrang").Count);
                Assert.Equal(3, Ents(db, "hkkx_hoanthien").Count);
            }
        }

        [Fact]
        public void AutomaticFillBoundariesSplitAtTheCentre()
        {
            Database db = Drawing();
            using (var f = Open())
            {
                Choose(f, "comboBox12", Form1.KC_DapNenVSLe);
                Click(f, "button75_Click", Window + "\n");
                Assert.Equal(6, Ents(db, "hk_plbaodapdat_1ben").Count);
            }
        }

        [Fact]
        public void SinglePointsTakeLevelAndOffsetFromTheSection()
        {
            Database db = Drawing();
            using (var f = Open())
            {
                Choose(f, "comboBox1", Form1.KC_DaoNenDuong);
                var seen = Click(f, "button5_Click_1", "3,8\n-4,7\n\n");
                Assert.Contains(seen, s => s.Contains("Đã tạo và cập nhật"));
                var cd = Ents(db, "hk_diem_duong_dao_dat").Where(e => e.attributes != null && e.attributes.ContainsKey("CD")).Select(e => e.attributes["CD"]).ToList();
                Assert.Contains(cd, a => a.StartsWith("9"));
                Assert.Contains(cd, a => a.StartsWith("8"));
            }
        }

        [Fact]
        public void PointsAlongPickedPolylineLayerAndExportListFill()
        {
            Database db = Drawing();
            using (var f = Open())
            {
                Click(f, "button30_Click_1", "3,7\n");
                Assert.Equal("DAO", Field<Label>(f, "label59").Text);
                Choose(f, "comboBox13", Form1.KC_DaoNenDuong);
                Click(f, "button16_Click_1", Window + "\n");
                Assert.True(Ents(db, "hk_diem_duong_dao_dat").Count(e => e.type == "BlockReference") >= 6);
                Choose(f, "comboBox8", Form1.KC_DaoNenDuong);
                var rows = Field<ListView>(f, "listView2").Items.Cast<ListViewItem>().ToList();
                Assert.Equal(new[] { "Km0+000", "Km0+100", "Km0+200" }, rows.Select(r => r.SubItems[2].Text));
                Assert.Equal(3, Field<ComboBox>(f, "comboBox21").Items.Count);
            }
        }

        [Fact]
        public void QuickToolDeletesEverythingOnListedLayers()
        {
            Database db = Drawing(register: false);
            using (var f = Open())
            {
                Choose(f, "comboBox5", "DAO");
                Click(f, "button47_Click");
                Choose(f, "comboBox3", Form1.Ti_DeleteAllinLayer);
                Click(f, "button14_Click_1");
                Assert.Empty(Ents(db, "DAO"));
                Assert.Equal(3, Ents(db, "TN").Count);
            }
        }

        [Fact]
        public void UnregisterSelectedSectionRemovesItsRow()
        {
            Database db = Drawing();
            using (var f = Open())
            {
                var lv = Field<ListView>(f, "listView1");
                lv.Items[0].Selected = true;
                Click(f, "xóaĐăngKýToolStripMenuItem_Click");
                Assert.Equal(new[] { "Km0+100", "Km0+200" }, lv.Items.Cast<ListViewItem>().Select(r => r.SubItems[2].Text));
                Assert.Equal(2, Form1.ListMC.Count);
            }
        }
    }
}
