using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AcadStandIn;
using Xunit;

namespace IxtaZa.Tests
{
    /// <summary>The line, boundary, point and layering engines (C2–C10, D1–D2, E1, A5) on hand-written drawings with registered
    /// sections in the in-process host, prompts answered through Host.Input, message boxes answered by closing them.</summary>
    [Collection("Host")]
    public class EngineTests
    {
        /// <summary>
        /// Swapping these two lists turns the fill case into a cut of the same trapezoid, as
        /// CutLinesOpenAndClosedWithArea does.
        /// </summary>
        static readonly List<string> HT = new List<string> { "HT|256" }, TN = new List<string> { "TN|256" };

        /// <summary>Two registered sections at x = 0 and 100, centre (x, 0), design level 10.00. Finished surface HT in two
        /// pieces (x-14,-3)(x-8,0)(x,0) and (x,0)(x+8,0)(x+14,-3); natural ground TN (x-15,-2)(x+5,-2)(x+15,-2): between them a
        /// trapezoid of 40 (20 a side). Also a mould bottom DK at y -0.5 from x-10 to x+10 (one polyline a side), an unsuitable
        /// soil bottom VB (x-6,-2)(x-4,-3)(x+4,-3)(x+6,-2), and with <paramref name="bao"/> the fill outline of each side on BAO.</summary>
        static Document Open(bool bao = false)
        {
            var ents = new List<string>();
            // Only x = 0 and x = 100; each section spans at most x-15 to x+15, so the two never
            // overlap.
            for (int x = 0; x <= 100; x += 100)
            {
                // Chainages come out as "Km0+000" and "Km0+100", which the export rows further
                // down are checked against.
                ents.AddRange(Shared.Section(x, "C" + x, $"Km0+{x:000}", "10.00", 0));
                ents.Add(Shared.Pl("HT", false, x - 14, -3, x - 8, 0, x, 0));
                ents.Add(Shared.Pl("HT", false, x, 0, x + 8, 0, x + 14, -3));
                // HT's sloped pieces reach y -2 at x-12 and x+12 (a third of the 6 across from y
                // -3 to 0), so every crossing with TN falls there. TN's extra vertex at x+5 stays
                // in those results.
                ents.Add(Shared.Pl("TN", false, x - 15, -2, x + 5, -2, x + 15, -2));
                // HT meets y -0.5 at x-9 and x+9, so the mould cut keeps 9 of each 10. Below it
                // each side holds (12 + 9) / 2 * 1.5 = 15.75.
                ents.Add(Shared.Pl("DK", false, x - 10, -0.5, x, -0.5));
                ents.Add(Shared.Pl("DK", false, x, -0.5, x + 10, -0.5));
                // Between VB and TN: (12 + 8) / 2 * 1 = 10 per section.
                ents.Add(Shared.Pl("VB", false, x - 6, -2, x - 4, -3, x + 4, -3, x + 6, -2));
                // Each closed outline is one side of the trapezoid: (12 + 8) / 2 * 2 = 20.
                if (bao) ents.Add(Shared.Pl("BAO", true, x - 12, -2, x, -2, x, 0, x - 8, 0));
                if (bao) ents.Add(Shared.Pl("BAO", true, x, -2, x + 12, -2, x + 8, 0, x, 0));
            }
            Document doc = Shared.Open(ents);
            Assert.True(Shared.Register(doc, "ALL"));
            // Answers the next selection prompt. Each engine run uses it up, so a second run in
            // the same test sets it again.
            Host.Input = new StringReader("ALL\n");
            return doc;
        }

        /// <summary>
        /// Returns the text shown while the engine ran, for message assertions.
        /// </summary>
        static string Run(Action engine) => Shared.Answering(engine);

        static void InTransaction(Document doc, Action<Transaction> work)
        {
            // The engines draw in the given transaction. Without the commit, disposing it would
            // drop what they drew before All reads the drawing.
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction()) { work(tr); tr.Commit(); }
        }

        static List<EntInfo> All(Document doc) => Shared.All(doc.Database);

        /// <summary>
        /// Ordering by start X puts left before right and section 0 before section 100, so asserts
        /// can use fixed sequences.
        /// </summary>
        static List<Polyline> Lines(Document doc, string layer) => All(doc).Where(e => e.layer == layer && e.pl != null).Select(e => e.pl).OrderBy(p => p.StartPoint.X).ToList();

        static string Pts(IEnumerable<Point3d> ps) => string.Join(" ", ps.Select(p => Math.Round(p.X, 6) + "," + Math.Round(p.Y, 6)));

        static string Pts(Polyline pl) => Pts(Functions.Get_ListVertex_PL(pl));

        static string Areas(Document doc, string layer) => string.Join(" ", Lines(doc, layer).Select(p => Math.Round(p.Area, 4).ToString(CultureInfo.InvariantCulture)));

        static List<EntInfo> Blocks(Document doc, string layer) => All(doc).Where(e => e.layer == layer && e.type == "BlockReference").OrderBy(e => e.position.X).ThenBy(e => e.position.Y).ToList();

        /// <summary>A point block as "name@x,y KC CD LOP DIENTICH" (area rounded).</summary>
        static string Mark(EntInfo b) => b.name.Substring(12) + "@" + Pts(new[] { b.position }) + " " + b.attributes["KC"] + " " + b.attributes["CD"] + " "
            + b.attributes["LOP"] + " " + Math.Round(double.Parse(b.hiddenAttributes["DIENTICH"], CultureInfo.InvariantCulture), 4).ToString(CultureInfo.InvariantCulture);

        [Fact]
        public void SurfaceLineJoinsThePiecesOfEachSection()
        {
            Document doc = Open();
            Run(() => TabPLD.TaoDuongHienTrangHoacHoanThien("hkkx_hoanthien", HT, "Hoàn thiện", 8, true, false));
            // The shared vertex (0,0) appears once in the joined line.
            Assert.Equal(new[] { "-14,-3 -8,0 0,0 8,0 14,-3", "86,-3 92,0 100,0 108,0 114,-3" }, Lines(doc, "hkkx_hoanthien").Select(Pts));
        }

        [Fact]
        public void FillBoundariesSplitTheTotalBySideAndByMouldBottom()
        {
            Document doc = Open();
            Run(() => TabPLD.TaoDuongBao("hk_baodapnenduong1ben", null, "DK|256", HT, TN, Form1.KC_DapNen, 3, "", true));
            // Top 16 wide, bottom 24, height 2: (16 + 24) / 2 * 2 = 40 per section, 20 a side.
            Assert.Equal("40 40", Areas(doc, "hk_plbaodapdat"));
            Assert.Equal("20 20 20 20", Areas(doc, "hk_plbaodapdat_1ben"));
            Assert.Equal("15.75 15.75 15.75 15.75", Areas(doc, "hk_baodapnenduong1ben"));
        }

        [Fact]
        public void FillLayeringCutsEachSideIntoLayersFromTheBottom()
        {
            Document doc = Open(bao: true);
            bool ok = false;
            InTransaction(doc, tr => Run(() => ok = TabPLD.PLD_ThuCong_V2(tr, new List<double> { 0.6 }, new List<double> { 0.6 }, "hk_diem_pld_nen_duong", 1, "BAO|256",
                null, null, 0.3, Form1.KC_DapNen, 3, null, true, 0, 0, false, false, null, null, true, false)));
            Assert.True(ok);
            // 0.6, 0.6, then 0.8 left: 0.6 would leave 0.2 < 0.3, so 0.4 and 0.4; the areas by hand: (12 + 10.8) / 2 * 0.6 = 6.84, ...
            Assert.Equal(new[] { 3.36, 3.68, 6.12, 6.84 }.SelectMany(a => Enumerable.Repeat(a, 4)), Lines(doc, "hk_baophanloptunglopmot").Select(p => Math.Round(p.Area, 4)).OrderBy(a => a));
            List<EntInfo> marks = Blocks(doc, "hk_diem_pld_nen_duong");
            // Sixteen four-cornered layers, one point per corner.
            Assert.Equal(64, marks.Count);
            // Offset 12 from the centre, level 10.00 - 2 = 8, layer 1 at the bottom.
            Assert.Contains("Trai@-12,-2 12 8 1 6.84", marks.Select(Mark));
            // Layer 3 of the right side at section 100: offset 8.8, level 9.6. Single also fails
            // if that point is drawn twice.
            EntInfo m = marks.Single(b => Mark(b) == "Phai@108.8,-0.4 8.8 9.6 3 3.68");
            Assert.Equal(0.4, double.Parse(m.hiddenAttributes["CHIEUDAY"], CultureInfo.InvariantCulture), 9);
        }

        [Fact]
        public void BlackLineRunsBetweenTheOutermostCrossings()
        {
            Document doc = Open();
            string said = Run(() => TabTaoDiem.TaoDiemDuongDen(TN, HT));
            Assert.Contains("Tổng số mặt cắt tạo thành công: 2/ 2 (100%)", said);
            // The line stops at the crossings x = ±12 instead of TN's own ends at ±15.
            Assert.Equal(new[] { "-12,-2 5,-2 12,-2", "88,-2 105,-2 112,-2" }, Lines(doc, "hk_pltn").Select(Pts));
            Host.Input = new StringReader("ALL\n");
            Run(() => TabTaoDiem.TaoDiemDuongDen_them_2pt(TN, HT));
            // Only the first section is checked; this variant adds TN's ends beyond the crossings.
            Assert.Equal("-15,-2 -12,-2 5,-2 12,-2 15,-2", Pts(Lines(doc, "hk_pltn_2pt")[0]));
        }

        /// <summary>With the lists swapped the flat line is the finished level and the trapezoid the ground: a cut of 40.</summary>
        [Fact]
        public void CutLinesOpenAndClosedWithArea()
        {
            Document doc = Open();
            bool ok = false;
            Run(() => ok = TabTaoDiem.TaoDiemDuongDaoDatHo(TN, HT, true));
            Assert.True(ok);
            // Same ends at ±12 as the black line, since the crossings are the same.
            Assert.Equal(new[] { "-12,-2 5,-2 12,-2", "88,-2 105,-2 112,-2" }, Lines(doc, "hk_daodat").Select(Pts));
            Host.Input = new StringReader("ALL\n");
            Run(() => TabTaoDiem.TaoDiemDuongDaoDatKin(TN, HT, true));
            Assert.Equal("40 40", Areas(doc, "hk_daodatkin"));
            Assert.Contains(All(doc), e => e.attributes != null && e.attributes.Values.Contains("Đã vẽ đường bao Đào nền đường - kín: 40 m2"));
        }

        [Fact]
        public void MouldCutKeepsThePiecesUnderTheGround()
        {
            Document doc = Open();
            // Each DK piece is cut where HT meets it, at ±9 from the centre.
            Run(() => TabTaoDiem.TaoDiemDaoKhuon("DK|256", HT, true));
            Assert.Equal(new[] { "-9,-0.5 0,-0.5", "0,-0.5 9,-0.5", "91,-0.5 100,-0.5", "100,-0.5 109,-0.5" }, Lines(doc, "hk_daokhuonk98").Select(Pts));
        }

        [Fact]
        public void PointsAlongTheWholeNaturalGround()
        {
            Document doc = Open();
            // The centre point (0,-2) is added although TN has no vertex there. It is numbered 0,
            // and each side counts outward from it (5 is 1, 15 is 2).
            Run(() => TabTaoDiem.TaoDiemDuongTNfull(TN, true));
            Assert.Equal(new[] { "Trai@-15,-2 15 8 1 0", "Tim@0,-2 0 8 0 0", "Phai@5,-2 5 8 1 0", "Phai@15,-2 15 8 2 0" },
                Blocks(doc, "hk_diem_dtn_full").Take(4).Select(Mark));
        }

        [Fact]
        public void UnsuitableSoilCutGetsOutlineAreaAndPoints()
        {
            Document doc = Open();
            InTransaction(doc, tr => Run(() => TabTaoDiem.TaoDiemDaoKTH(tr, doc.Database, doc.Editor, new List<string> { "VB|256" }, TN, true)));
            Assert.Equal("10 10", Areas(doc, "hk_daokhongthichhopkin"));
            // Level 10.00 - 3 = 7 at the bottom corners. The outer corners carry number 2, and all
            // carry their section's area of 10.
            Assert.Equal(new[] { "Trai@-6,-2 6 8 2 10", "Trai@-4,-3 4 7 1 10", "Phai@4,-3 4 7 1 10", "Phai@6,-2 6 8 2 10" },
                Blocks(doc, "hk_diem_dao_khong_thich_hop").Take(4).Select(Mark));
            // The "Đào không thích hợp" export lists these points.
            using (var f = new Form1())
            {
                f.Show();
                // Choosing the type fills listView2 with one row per section in chainage order.
                Shared.Field<ComboBox>(f, "comboBox8").SelectedItem = Form1.KC_DaoKhongThichHop;
                Assert.Equal(new[] { "Km0+000 2 0 2", "Km0+100 2 0 2" }, Shared.Field<ListView>(f, "listView2").Items.Cast<ListViewItem>()
                    .Select(r => string.Join(" ", r.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Take(4).Select(c => c.Text))));
                // Its batch point type offers "Hiển thị" for the lines drawn, whatever type was chosen before.
                Shared.Field<RadioButton>(f, "radioButton5").Checked = true;
                // Choosing another type first makes the last choice a real change, so the button
                // is rebuilt on it.
                Shared.Field<ComboBox>(f, "comboBox2").SelectedItem = Form1.KC_DaoRanh;
                Shared.Field<ComboBox>(f, "comboBox2").SelectedItem = Form1.KC_DaoKhongThichHop;
                // Two, one for each section's outline drawn above.
                Assert.Equal("Hiển thị (2)", Shared.Field<Button>(f, "button55").Text);
                Assert.True(Shared.Field<Button>(f, "button55").Enabled);
            }
        }

        [Fact]
        public void PointsAtPickedPositionsAndAlongExistingPolylines()
        {
            Document doc = Open();
            // "ESC" ends the picking. The second point falls on the section at x 100, so its
            // offset is 3 and its level 10.00 + 1 = 11.
            Host.Input = new StringReader("-5,-1\n103,1\nESC\n");
            string said = Run(() => TabTaoDiem.TaoDiemCDKCThuCong("hk_diem_tay", "Điểm", 3));
            Assert.Contains("Đã tạo và cập nhật", said);
            Assert.Equal(new[] { "Trai@-5,-1 5 9 1 0", "Phai@103,1 3 11 1 0" }, Blocks(doc, "hk_diem_tay").Select(Mark));

            Host.Input = new StringReader("ALL\n");
            InTransaction(doc, tr => Run(() => TabTaoDiem.TaoDiemTheoPL(tr, "VB", "hk_diem_vb", Form1.KC_DaoNenDuongKin, 3)));
            List<EntInfo> marks = Blocks(doc, "hk_diem_vb");
            // The centre point (0,-3) is added where VB crosses the centre.
            Assert.Equal(new[] { "Trai@-6,-2 6 8 2 10", "Trai@-4,-3 4 7 1 10", "Tim@0,-3 0 7 0 10", "Phai@4,-3 4 7 1 10", "Phai@6,-2 6 8 2 10" }, marks.Take(5).Select(Mark));
            // VB's length is two slopes of √5 ≈ 2.236 plus the flat 8, giving 12.472.
            Assert.Equal("12.472", Math.Round(double.Parse(marks[0].hiddenAttributes["CHIEUDAIPL"], CultureInfo.InvariantCulture), 3).ToString(CultureInfo.InvariantCulture));

            // Pieces in any order and direction: a left-only one, a right-only one drawn from its outer end, then the one across
            // the centre; each side is numbered from the centre outward.
            InTransaction(doc, tr =>
            {
                foreach (double[] xy in new[] { new double[] { -9, -1, -13, -2 }, new double[] { 13, -2, 9, -1 }, new double[] { -8, -1, -4, -1, 4, -1, 8, -1 } })
                {
                    Polyline p = CL_Ve.PL_AO(Enumerable.Range(0, xy.Length / 2).Select(i => new Point3d(xy[2 * i], xy[2 * i + 1], 0)).ToList(), false);
                    p.Layer = "VX";
                    Functions.DrawEntity(p, tr, doc.Database);
                }
            });
            Host.Input = new StringReader("ALL\n");
            InTransaction(doc, tr => Run(() => TabTaoDiem.TaoDiemTheoPL(tr, "VX", "hk_diem_vx", Form1.KC_DaoNenDuong, 3)));
            // The area field is cut off the end. -9 and -8 lie on different pieces, yet they are
            // numbered by distance, 3 and 2.
            Assert.Equal(new[] { "Trai@-13,-2 13 8 4", "Trai@-9,-1 9 9 3", "Trai@-8,-1 8 9 2", "Trai@-4,-1 4 9 1", "Tim@0,-1 0 9 0", "Phai@4,-1 4 9 1", "Phai@8,-1 8 9 2", "Phai@9,-1 9 9 3", "Phai@13,-2 13 8 4" },
                Blocks(doc, "hk_diem_vx").Select(b => Mark(b).Substring(0, Mark(b).LastIndexOf(' '))));
        }

        [Fact]
        public void RunLeftUncommittedOnBadInputLeavesTheDrawingUnchanged()
        {
            Document doc = Open();
            // Handle plus layer of every entity, to show nothing was added, removed or moved to
            // another layer.
            string before = string.Join(";", All(doc).Select(e => e.id.Handle + e.layer));
            // The empty third argument is the mould layer, which triggers the message below.
            string said = Run(() => TabPLD.TaoDuongBao("hk_baodapleduong1ben", null, "", HT, TN, Form1.KC_DapLe, 2, "", true));
            Assert.Contains("Vui lòng chọn layer đáy khuôn", said);
            Assert.Equal(before, string.Join(";", All(doc).Select(e => e.id.Handle + e.layer)));
        }

        [Fact]
        public void CommandCcOutlinesABlockOfTwoTouchingRectangles()
        {
            // Two 2 × 1 rectangles sharing the edge x = 2, inserted at (10,5).
            Document doc = Shared.Open(new[] { "{'type':'BlockReference','handle':'A0','block':'R2','position':[10,5]}" }, "'blocks':[{'name':'R2','entities':["
                + Shared.Pl("0", true, 0, 0, 2, 0, 2, 1, 0, 1) + "," + Shared.Pl("0", true, 2, 0, 4, 0, 4, 1, 2, 1) + "]}],");
            // The block reference is picked by its handle.
            Host.Input = new StringReader("A0\n");
            ClassTest.test();
            List<Region> regions;
            // Read only; this transaction is never committed.
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                regions = All(doc).Where(e => e.type == "Region").Select(e => (Region)tr.GetObject(e.id, OpenMode.ForRead)).ToList();
            Region outline = regions.Single(r => r.ColorIndex == 5);
            Assert.Equal(2.04 * 1.04, regions.Single(r => r.ColorIndex != 5).Area, 6); // the second rectangle's piece, drawn before the union
            // The 4 × 1 block grown by 0.04 on every side: 4.08 × 1.08, with its lowest corner at
            // (10 - 0.04, 5 - 0.04).
            Assert.Equal(4.08 * 1.08, outline.Area, 6);
            Assert.Equal("9.96,4.96", Pts(new[] { outline.GeometricExtents.MinPoint }));
        }

        [Fact]
        public void GeometryRules()
        {
            Func<double[], Polyline> pl = xy => CL_Ve.PL_AO(Enumerable.Range(0, xy.Length / 2).Select(i => new Point3d(xy[2 * i], xy[2 * i + 1], 0)).ToList(), false);
            Func<double, double, double, double, Line> ln = (a, b, c, d) => new Line(new Point3d(a, b, 0), new Point3d(c, d, 0));
            // Intersections: bounded, one or both extended; ordered by X; a crossing at a vertex counts once.
            Polyline v = pl(new double[] { 10, -1, 5, 1, 0, -1 });
            // The bounded line from x 20 to 30 never reaches v.
            Assert.Empty(Functions.Tim_list_pt_CurveAhuuhan_x_CurveBhuuhan(v, ln(20, 0, 30, 0)));
            // Extended, y = -0.8 meets the rising side y = -1 + 0.4x at x 0.5, and its mirror at
            // 9.5. Both are listed by X although v runs from 10 to 0.
            Assert.Equal("0.5,-0.8 9.5,-0.8", Pts(Functions.Tim_list_pt_CurveAvohan_x_CurveBhuuhan(ln(20, -0.8, 30, -0.8), v)));
            // Neither segment contains (5,3); only the extensions meet there.
            Assert.Equal("5,3", Pts(Functions.Tim_list_pt_CurveAvohan_x_CurveBvohan(ln(0, 3, 1, 3), ln(5, 10, 5, 11))));
            // The vertical touches v at its apex, where two segments end, and yields one point.
            Assert.Equal("5,1", Pts(Functions.Tim_list_pt_PLxPL(v, pl(new double[] { 5, 0, 5, 2 }))));
            // A point exactly on a vertex lies between the two ends; the ends themselves do not.
            Assert.True(Functions.is_P_namGiuaDoanPL_AB(v, new Point3d(5, 1, 0), new Point3d(0, -1, 0), new Point3d(10, -1, 0)));
            Assert.False(Functions.is_P_namGiuaDoanPL_AB(v, new Point3d(0, -1, 0), new Point3d(0, -1, 0), new Point3d(10, -1, 0)));
            Assert.True(Functions.is_P_nam_duoi_PL(new Point3d(5, 0.9, 0), v) && !Functions.is_P_nam_duoi_PL(new Point3d(5, 1, 0), v) && Functions.is_P_nam_duoi_hoac_trung_PL(new Point3d(5, 1, 0), v));
            // Offset sign: positive to the right of the direction; the side test tells them apart.
            Line right = Functions.OffsetLine(null, ln(0, 0, 10, 0), 1), left = Functions.OffsetLine(null, ln(0, 0, 10, 0), -1);
            Assert.Equal(-1, right.StartPoint.Y, 9);
            Assert.True(Functions.is_PointP_nam_tren_XLineAB_bool(Point3d.Origin, new Point3d(10, 0, 0), left.StartPoint));
            // A 2 × 2 square offset outward by 1 gives 4 × 4 = 16, so the corners stay square
            // (rounded ones would give 4 + 8 + π).
            Assert.Equal(16, Functions.OffsetInPL(CL_Ve.PL_HCN_AO(new Point3d(0, 0, 0), new Point3d(2, 2, 0)), 1).Area, 9);
            // Clockwise ordering of a counter-clockwise ring (in the drawing).
            Document doc = Host.Start(null);
            InTransaction(doc, tr =>
            {
                Polyline ring = CL_Ve.PL_PL(tr, doc.Database, new List<Point3d> { new Point3d(0, 0, 0), new Point3d(4, 0, 0), new Point3d(4, 3, 0) }, "0", 7, true);
                // (0,0)(4,0)(4,3) turns counter-clockwise, so the sort reverses it.
                Functions.SapXep_VertexPL_TheoChieuKimDongHo(tr, ring.Id);
                Assert.Equal("4,3 4,0 0,0", Pts(ring));
                // Regions: overlapping squares meet in 1, apart ones not at all.
                Region a = Functions.ConvertPolylineToRegion(CL_Ve.PL_HCN_AO(new Point3d(0, 0, 0), new Point3d(2, 2, 0)));
                Assert.Equal(1, Functions.LayVungGiaoRegion(a, Functions.ConvertPolylineToRegion(CL_Ve.PL_HCN_AO(new Point3d(1, 1, 0), new Point3d(3, 3, 0)))).Area, 9);
                // Disjoint regions give null, not an empty region.
                Assert.Null(Functions.LayVungGiaoRegion(a, Functions.ConvertPolylineToRegion(CL_Ve.PL_HCN_AO(new Point3d(5, 5, 0), new Point3d(6, 6, 0)))));
                // The operand keeps its area of 4 after the intersection.
                Assert.Equal(4, a.Area, 9);
            });
        }
    }
}
