// CL_Ve: polylines in memory and in the drawing, the ground outline of a section, the
// region-based fill layering and the points of polylines with a given area and side.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace IxtaZa
{
    internal partial class CL_Ve
    {
        /// <summary>A polyline through the points, not added to any drawing.</summary>
        public static Polyline PL_AO(List<Point3d> pts, bool closed)
        {
            Polyline pl = new Polyline();
            for (int i = 0; i < pts.Count; i++) pl.AddVertexAt(i, new Point2d(pts[i].X, pts[i].Y), 0, 0, 0);
            pl.Closed = closed;
            return pl;
        }

        /// <summary>A polyline through the points added to the current space on the layer (made if missing) in that
        /// colour; null for fewer than two points.</summary>
        public static Polyline PL_PL(Transaction tr, Database db, List<Point3d> pts, string layer, short colorIndex, bool closed)
        {
            if (pts == null || pts.Count < 2) return null;
            Polyline pl = PL_AO(pts, closed);
            Functions.KiemTraLayerCoChua(tr, db, layer, colorIndex);
            pl.SetDatabaseDefaults();
            pl.Layer = layer;
            pl.ColorIndex = colorIndex;
            Functions.DrawEntity(pl, tr, db);
            return pl;
        }

        /// <summary>Draws the polygon as PL_PL does and returns its area (0 when nothing is drawn).</summary>
        public static double PL_Area(Transaction tr, Database db, List<Point3d> pts, string layer, short colorIndex, bool closed)
        {
            Polyline pl = PL_PL(tr, db, pts, layer, colorIndex, closed);
            return pl == null ? 0 : pl.Area;
        }

        public static Polyline PL_HCN_AO(Point3d a, Point3d b)
        {
            double x1 = Math.Min(a.X, b.X), x2 = Math.Max(a.X, b.X), y1 = Math.Min(a.Y, b.Y), y2 = Math.Max(a.Y, b.Y);
            return PL_AO(new List<Point3d> { new Point3d(x1, y1, 0), new Point3d(x2, y1, 0), new Point3d(x2, y2, 0), new Point3d(x1, y2, 0) }, true);
        }

        /// <summary>Adds a copy of the polyline on that layer to the current space of the active drawing.</summary>
        public static void Clone_PL(Transaction tr, Polyline pl, string layer)
        {
            if (pl == null) return;
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            Polyline ban = (Polyline)pl.Clone();
            Functions.KiemTraLayerCoChua(tr, db, layer, 7);
            ban.Layer = layer;
            Functions.DrawEntity(ban, tr, db);
        }

        /// <summary>
        /// The surface line of one section (finished or existing ground) from the lines and polylines of the section
        /// whose "layer|colour" is listed: the pieces, each running left to right, are taken in order of their left
        /// end; a piece adds only what lies right of the line built so far, and gaps are bridged straight. The line
        /// is drawn on LayerVe in MauVe; null (with a message) when the section has no such piece.
        /// </summary>
        public static Polyline DuongHoanThien_hoac_HienTrang(Transaction tr, Database db, Editor ed, List<EntInfo> ListEnt, Bao1MatCat bao, List<string> ListLayer, string LayerVe, short MauVe, string TenKetCau, bool isTaoDuongChung = false)
        {
            List<List<Point3d>> doan = new List<List<Point3d>>();
            foreach (EntInfo x in ListEnt)
            {
                if (x == null || ListLayer == null || !ListLayer.Any(k => Functions.KhopLayer(x, k)) || !Functions.is_1ent_in_Bao1MC(bao, x)) continue;
                List<Point3d> pts = x.type == "Polyline" ? Functions.Get_ListVertex_PL(x.pl) : x.type == "Line" ? new List<Point3d> { x.startPoint, x.endPoint } : null;
                if (pts == null || pts.Count < 2) continue;
                if (pts[0].X > pts[pts.Count - 1].X) pts.Reverse();
                doan.Add(pts);
            }
            List<Point3d> duong = new List<Point3d>();
            foreach (List<Point3d> d in doan.OrderBy(d => d[0].X))
            {
                double xCuoi = duong.Count == 0 ? double.MinValue : duong[duong.Count - 1].X + 1e-6;
                duong.AddRange(d.SkipWhile(p => p.X <= xCuoi));
            }
            Functions.LoaiBoDiemTrung(duong, 1e-6);
            if (duong.Count < 2)
            {
                ed.WriteMessage("\nLý trình " + bao.TextLyTrinh + " (" + TenKetCau + "): không có đường trên các layer " + string.Join(", ", ListLayer ?? new List<string>()));
                return null;
            }
            return PL_PL(tr, db, duong, LayerVe, MauVe, false);
        }

        static string So3(double x) { return Math.Round(x, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture); }

        /// <summary>
        /// Region-based twin of PLD_V2 (same parameters): starting at LineTaoDoc_Dinh and moving towards LineDay one
        /// layer thickness per pass (the last given thickness repeats; a last layer that would be thinner than
        /// ChieuDayLopCuoiMin is shared with the one before), each outline's region is cut by the band of the pass.
        /// Each piece is drawn on hk_baophanloptunglopmot and gets a point block at every vertex carrying the layer
        /// number, and the outline's area and top width in that layer and the layer thickness.
        /// </summary>
        public static void PLD_Region(Transaction tr, Document doc, Editor ed, Database db, Bao1MatCat bao1MatCat, string layerNameDiem, Line LineTaoDoc_Dinh, List<double> listChieuDayPL, string Ben, double ChieuDayLopCuoiMin, List<Polyline> List_PL_bao_dap, int STT_Lop_BatDau, bool DapTuDuoiLen, Line LineDay)
        {
            List<Polyline> ds = new List<Polyline>();
            foreach (Polyline pl in List_PL_bao_dap)
                if (pl != null && pl.Area >= 0.02 && !ds.Any(q => Math.Abs(q.Area - pl.Area) < 0.001 && q.GeometricExtents.MinPoint.DistanceTo(pl.GeometricExtents.MinPoint) < 0.001)) ds.Add(pl);
            if (ds.Count == 0) { ed.WriteMessage("\nKhông có đường bao bên: " + Ben); return; }
            if (LineTaoDoc_Dinh == null || LineDay == null || listChieuDayPL == null || listChieuDayPL.Count == 0 || listChieuDayPL.Any(t => t <= 0))
            {
                ed.WriteMessage("\n[IxtaZa] Thiếu đường tạo dốc, đường đáy hoặc chiều dày lớp bên " + Ben + " - Lý trình: " + bao1MatCat.TextLyTrinh + ".");
                return;
            }
            List<Region> vung = ds.Select(pl => { Polyline k = (Polyline)pl.Clone(); k.Closed = true; return Functions.ConvertPolylineToRegion(k); }).Where(r => r != null).ToList();
            string blockName = Ben == "Trái" ? "HK_BlockDiemTrai" : "HK_BlockDiemPhai";
            double cdtk = double.Parse(bao1MatCat.CDTK, CultureInfo.InvariantCulture);
            Line L = LineTaoDoc_Dinh;
            for (int lop = 0; ; lop++)
            {
                double conLai = Math.Abs(Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(L.StartPoint, L.EndPoint, LineDay.StartPoint));
                if (conLai <= 0.001) return;
                double t = listChieuDayPL[Math.Min(lop, listChieuDayPL.Count - 1)];
                if (conLai > t && conLai - t < ChieuDayLopCuoiMin) t = conLai / 2;
                else if (conLai <= t) t = conLai;
                Line L2 = Functions.OffsetLine(doc, L, t);
                if (Math.Abs(Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(L2.StartPoint, L2.EndPoint, LineDay.StartPoint)) > conLai)
                    L2 = Functions.OffsetLine(doc, L, -t);
                Line a = Functions.ExtendLineToX(L, bao1MatCat.ptMin.X, bao1MatCat.ptMax.X), b = Functions.ExtendLineToX(L2, bao1MatCat.ptMin.X, bao1MatCat.ptMax.X);
                if (a == null || b == null) { ed.WriteMessage("\nĐường tạo dốc thẳng đứng bên: " + Ben); return; }
                Region dai = Functions.ConvertPolylineToRegion(PL_AO(new List<Point3d> { a.StartPoint, a.EndPoint, b.EndPoint, b.StartPoint }, true));
                Line mat = DapTuDuoiLen ? L2 : L;
                foreach (Region rg in vung)
                {
                    List<Polyline> phan = Functions.ConvertRegionToPolylines(Functions.LayVungGiaoRegion(rg, dai), tr, db, ed);
                    double dienTich = 0, rong = 0;
                    foreach (Polyline p in phan)
                    {
                        dienTich += PL_Area(tr, db, Functions.Get_ListVertex_PL(p), "hk_baophanloptunglopmot", 6, true);
                        List<double> xTren = Functions.Get_ListVertex_PL(p).Where(v => Math.Abs(Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(mat.StartPoint, mat.EndPoint, v)) < 1e-6).Select(v => v.X).ToList();
                        if (xTren.Count > 1) rong += xTren.Max() - xTren.Min();
                    }
                    foreach (Point3d v in phan.SelectMany(Functions.Get_ListVertex_PL))
                        Functions.ChenBlockDiem(db, tr, v, blockName, So3(Math.Abs(v.X - bao1MatCat.ptTim.X)), So3(cdtk - (bao1MatCat.ptTim.Y - v.Y)), (STT_Lop_BatDau + lop).ToString(CultureInfo.InvariantCulture), layerNameDiem, dienTich, t, rong, 0, 0, 0);
                }
                L = L2;
            }
        }

        /// <summary>
        /// Twin of TaoDiemCDKC_input_PL for polylines whose area is already known: the vertices of the polylines on the
        /// side asked ("Trái", "Phải", or both for any other value), sorted by X, become markers through TaoDiemCDKC
        /// carrying that area; markers already erased in this run do not count as existing ones.
        /// </summary>
        public static void TaoDiemCDKC_input_PL_v2(Database db, Transaction tr, Editor ed, List<Polyline> ListPL, List<EntInfo> ListEnt, Bao1MatCat item_Bao1MC, string layerName, double Area, string Ben)
        {
            double x = item_Bao1MC.ptTim.X;
            List<Point3d> pts = ListPL.Where(p => p != null).SelectMany(Functions.Get_ListVertex_PL)
                .Where(p => Ben == "Trái" ? p.X <= x + 1e-6 : Ben == "Phải" ? p.X >= x - 1e-6 : true).ToList();
            Functions.LoaiBoDiemTrung(pts, 1e-6);
            Functions.SapXep_ListPt_TangTheoX(ref pts);
            TaoDiemCDKC(db, tr, ed, pts, ListEnt.Where(e => e != null && !e.id.IsErased).ToList(), item_Bao1MC, layerName, Area);
        }
    }
}
