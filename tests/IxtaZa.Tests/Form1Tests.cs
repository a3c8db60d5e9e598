using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace IxtaZa.Tests
{
    /// <summary>The main window on a hand-made drawing in the in-process host, its handlers run as a click runs them.</summary>
    [Collection("Host")]
    public class Form1Tests
    {
        /// <summary>
        /// Section i at x = 100 i takes LyTrinh[i], so the sorted list reads C1, C2, C0.
        /// </summary>
        static readonly string[] LyTrinh = { "Km0+200", "Km0+000", "Km0+100" };
        /// <summary>
        /// Covers all three sections, x from -15 to 215.
        /// </summary>
        const string Window = "W -50,-50 250,50";

        /// <summary>A new drawing with three sections at x = 0, 100, 200 (chainages out of order), centre (x, 9), design level
        /// 10.00: existing ground TN at y 5, finished surface HT crossing it, a polyline DAO; the layer keys and surface lists
        /// set; registered unless asked not to.</summary>
        static Database Drawing(bool register = true)
        {
            // The static index outlives a form and a test. Resetting it makes each test start at
            // the first row.
            typeof(Form1).GetField("currentIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            Document doc = Shared.Open(Enumerable.Range(0, 3).SelectMany(i => Shared.Section(100 * i, "C" + i, LyTrinh[i], "10.00").Concat(new[] {
                Shared.Pl("TN", false, 100 * i - 15, 5, 100 * i + 15, 5), Shared.Pl("HT", false, 100 * i - 12, 4, 100 * i - 6, 9, 100 * i + 6, 9, 100 * i + 12, 4),
                Shared.Pl("DAO", false, 100 * i - 4, 7, 100 * i + 4, 7) })), "'layers':[{'name':'DAO'}],");
            foreach (var kv in new Dictionary<string, string> { { "layer_name_ten_coc", "COC" }, { "layer_name_ly_trinh", "LYTRINH" },
                { "layer_name_dong_tk", "DONG" }, { "layer_name_text_tk", "TK" }, { "ListLayersTaoDuongHienTrang", "TN" }, { "ListLayersTaoDuongHoanThien", "HT" } })
                CL_Xrecord.Save_Text_WithKey(doc.Database, doc.Editor, kv.Value + "|256", kv.Key);
            if (register) Shared.Register(doc, Window);
            return doc.Database;
        }

        static Form1 Open()
        {
            var f = new Form1();
            f.Show();
            return f;
        }

        static void Choose(Form1 f, string combo, string item)
        {
            var cb = Shared.Field<ComboBox>(f, combo);
            cb.SelectedItem = cb.Items.Cast<object>().First(o => o.ToString() == item);
        }

        static List<EntInfo> Ents(Database db, string layer) => Shared.All(db).Where(e => e.layer == layer).ToList();

        [Fact]
        public void OpensOnRegisteredSectionsSortedByChainageAndArrowsStep()
        {
            Drawing();
            using (var f = Open())
            {
                var rows = Shared.Field<ListView>(f, "listView1").Items.Cast<ListViewItem>().Select(r => r.SubItems[2].Text).ToList();
                Assert.Equal(new[] { "Km0+000", "Km0+100", "Km0+200" }, rows);
                var lyTrinh = Shared.Field<TextBox>(f, "textBox2");
                Shared.Click(f, "button3_Click");
                // From the first row, one step forward shows the second.
                Assert.Equal("Km0+100", lyTrinh.Text);
                Shared.Click(f, "button3_Click");
                Shared.Click(f, "button3_Click");
                // Stepping past the last row stays on it.
                Assert.Equal("Km0+200", lyTrinh.Text);
                Shared.Click(f, "button4_Click");
                Assert.Equal("Km0+100", lyTrinh.Text);
                // Km0+100 belongs to the section at x = 200, named C2.
                Assert.Equal("C2", Shared.Field<TextBox>(f, "textBox1").Text);
            }
        }

        [Fact]
        public void RegisterInBulkFindsTheThreeSections()
        {
            Database db = Drawing(register: false);
            using (var f = Open())
            {
                // Must not throw while no section is registered.
                Shared.Click(f, "button3_Click"); // the arrows on an empty list
                Shared.Click(f, "button4_Click");
                Shared.Click(f, "button1_Click", Window + "\n");
                // Sorted before comparing, so only the set of names is checked.
                Assert.Equal(new[] { "C0", "C1", "C2" }, Functions.Get_ListBaoMC_byTim(Shared.All(db)).Select(b => b.TextTenCoc).OrderBy(s => s));
            }
        }

        [Fact]
        public void ExistingAndFinishedGroundLinesDrawnPerSection()
        {
            Database db = Drawing();
            using (var f = Open())
            {
                Shared.Click(f, "button80_Click", Window + "\n");
                Shared.Click(f, "button81_Click", Window + "\n");
                // One line per section.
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
                Shared.Click(f, "button75_Click", Window + "\n");
                // Two sides for each of three sections.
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
                // An empty line ends the picking. Levels are 10.00 plus the height above the
                // centre at y 9: the picks at y 8 give 9, and the one at y 7 gives 8.
                Assert.Contains("Đã tạo và cập nhật: 3 điểm", Shared.Click(f, "button5_Click_1", "3,8\n-4,7\n103,8\n\n"));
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
                // The pick (3,7) lies on the DAO polyline, and the label then shows its layer.
                Shared.Click(f, "button30_Click_1", "3,7\n");
                Assert.Equal("DAO", Shared.Field<Label>(f, "label59").Text);
                Choose(f, "comboBox13", Form1.KC_DaoNenDuong);
                Shared.Click(f, "button16_Click_1", Window + "\n");
                // At least the two ends of DAO in each of the three sections.
                Assert.True(Ents(db, "hk_diem_duong_dao_dat").Count(e => e.type == "BlockReference") >= 6);
                Choose(f, "comboBox8", Form1.KC_DaoNenDuong);
                var rows = Shared.Field<ListView>(f, "listView2").Items.Cast<ListViewItem>().ToList();
                Assert.Equal(new[] { "Km0+000", "Km0+100", "Km0+200" }, rows.Select(r => r.SubItems[2].Text));
                Assert.Equal(3, Shared.Field<ComboBox>(f, "comboBox21").Items.Count);
            }
        }

        [Fact]
        public void QuickToolDeletesEverythingOnListedLayers()
        {
            Database db = Drawing(register: false);
            using (var f = Open())
            {
                Choose(f, "comboBox5", "DAO");
                // Adds the chosen layer to the tool's list before the tool runs.
                Shared.Click(f, "button47_Click");
                Choose(f, "comboBox3", Form1.Ti_DeleteAllinLayer);
                Shared.Click(f, "button14_Click_1");
                Assert.Empty(Ents(db, "DAO"));
                // TN, on a layer not listed, is left alone.
                Assert.Equal(3, Ents(db, "TN").Count);
            }
        }

        [Fact]
        public void UnregisterSelectedSectionRemovesItsRow()
        {
            Database db = Drawing();
            using (var f = Open())
            {
                var lv = Shared.Field<ListView>(f, "listView1");
                // The first row after sorting is Km0+000.
                lv.Items[0].Selected = true;
                Shared.Click(f, "xóaĐăngKýToolStripMenuItem_Click");
                Assert.Equal(new[] { "Km0+100", "Km0+200" }, lv.Items.Cast<ListViewItem>().Select(r => r.SubItems[2].Text));
                // The removed section also leaves the static list.
                Assert.Equal(2, Form1.ListMC.Count);
            }
        }
    }
}
