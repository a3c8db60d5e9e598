// Functions, geometry: vertex lists and ordering, distances and offsets, intersections, splitting,
// point predicates and regions. Polylines are taken as straight-segment polylines.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using IxtaZa;

public static partial class Functions
{
    #region Đỉnh và thứ tự
    public static List<Point3d> Get_ListVertex_PL(Polyline pl)
    {
        List<Point3d> ds = new List<Point3d>();
        for (int i = 0; pl != null && i < pl.NumberOfVertices; i++) ds.Add(pl.GetPoint3dAt(i));
        return ds;
    }
    public static Point3d Get_Point_MinY(List<Point3d> pts) { return pts.OrderBy(p => p.Y).First(); }
    public static Point3d Get_Point_MaxY(List<Point3d> pts) { return pts.OrderByDescending(p => p.Y).First(); }
    public static Point3d Get_Point_MinX(List<Point3d> pts) { return pts.OrderBy(p => p.X).First(); }
    public static Point3d Get_Point_MaxX(List<Point3d> pts) { return pts.OrderByDescending(p => p.X).First(); }
    /// <summary>The highest vertex; among equally high ones, the rightmost.</summary>
    public static Point3d Get_Point_TopRight(List<Point3d> pts) { return pts.OrderByDescending(p => p.Y).ThenByDescending(p => p.X).First(); }

    /// <summary>The same ring starting at <paramref name="start"/> (unchanged when it is not a vertex).</summary>
    public static List<Point3d> Xoay_vertex_listpoint(List<Point3d> pts, Point3d start)
    {
        int i = Math.Max(0, pts.FindIndex(p => p.DistanceTo(start) < 1e-9));
        return pts.Skip(i).Concat(pts.Take(i)).ToList();
    }

    /// <summary>Removes, in place, every point lying within tol of an earlier point.</summary>
    public static void LoaiBoDiemTrung(List<Point3d> pts, double tol)
    {
        for (int i = pts.Count - 1; i > 0; i--)
            if (pts.Take(i).Any(p => p.DistanceTo(pts[i]) <= tol)) pts.RemoveAt(i);
    }

    /// <summary>Removes, in place, each point lying on the straight line through its two neighbours.</summary>
    public static void LoaiBoDiemThangHang(List<Point3d> pts)
    {
        for (int i = pts.Count - 2; i > 0; i--)
        {
            Vector3d a = pts[i] - pts[i - 1], b = pts[i + 1] - pts[i];
            if (Math.Abs(a.X * b.Y - a.Y * b.X) <= 1e-6 * a.Length * b.Length) pts.RemoveAt(i);
        }
    }

    public static void SapXep_ListPt_TangTheoX(ref List<Point3d> pts) { pts = pts.OrderBy(p => p.X).ThenBy(p => p.Y).ToList(); }

    /// <summary>Reverses the polyline (opened through tr) when its vertices run counter-clockwise.</summary>
    public static void SapXep_VertexPL_TheoChieuKimDongHo(Transaction tr, ObjectId plId)
    {
        Polyline pl = plId.IsNull ? null : tr.GetObject(plId, OpenMode.ForWrite) as Polyline;
        if (pl == null || pl.NumberOfVertices < 3) return;
        double s = 0;
        for (int i = 0, n = pl.NumberOfVertices; i < n; i++)
        {
            Point3d a = pl.GetPoint3dAt(i), b = pl.GetPoint3dAt((i + 1) % n);
            s += a.X * b.Y - b.X * a.Y;
        }
        if (s > 0) pl.ReverseCurve();
    }
    public static void SapXep_VertexPL_Ho_TheoChieuXTang(Transaction tr, ObjectId plId)
    {
        if (!plId.IsNull) SapXep_VertexPL_Ao_Ho_TheoChieuXTang(tr.GetObject(plId, OpenMode.ForWrite) as Polyline);
    }
    /// <summary>Reverses an open polyline whose start lies right of its end, so X grows along it.</summary>
    public static void SapXep_VertexPL_Ao_Ho_TheoChieuXTang(Polyline pl)
    {
        if (pl != null && pl.NumberOfVertices > 1 && pl.StartPoint.X > pl.EndPoint.X) pl.ReverseCurve();
    }
    public static void SapXep_VertexPL_Ao_Ho_TheoChieuXGiam(Polyline pl)
    {
        if (pl != null && pl.NumberOfVertices > 1 && pl.StartPoint.X < pl.EndPoint.X) pl.ReverseCurve();
    }
    #endregion

    #region Khoảng cách, offset
    public static Point3d TrungDiemGiuaHaiDiem(Point3d a, Point3d b) { return new Point3d((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2); }

    /// <summary>Signed distance from P to the unbounded line AB in plan: positive when P lies left of A→B.</summary>
    public static double TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(Point3d a, Point3d b, Point3d p)
    {
        double dx = b.X - a.X, dy = b.Y - a.Y, l = Math.Sqrt(dx * dx + dy * dy);
        return l < 1e-12 ? p.DistanceTo(a) : (dx * (p.Y - a.Y) - dy * (p.X - a.X)) / l;
    }
    public static double TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc_v2(Line ab, Point3d p)
    {
        return Math.Abs(TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(ab.StartPoint, ab.EndPoint, p));
    }

    /// <summary>The line parallel to <paramref name="line"/> at that distance (GetOffsetCurves: the sign picks the side).</summary>
    public static Line OffsetLine(Document doc, Line line, double distance)
    {
        if (line == null) return null;
        if (distance == 0) return new Line(line.StartPoint, line.EndPoint);
        return line.GetOffsetCurves(distance).Cast<DBObject>().OfType<Line>().FirstOrDefault();
    }

    /// <summary>A closed polyline offset outward by a positive distance, inward by a negative one.</summary>
    public static Polyline OffsetInPL(Polyline pl, double distance)
    {
        if (pl == null) return null;
        return new[] { distance, -distance }.SelectMany(d => pl.GetOffsetCurves(d).Cast<DBObject>().OfType<Polyline>())
            .OrderBy(p => distance > 0 ? -p.Area : p.Area).FirstOrDefault();
    }

    /// <summary>The unbounded line through <paramref name="line"/> cut at X = x1 and X = x2; null for a vertical line.</summary>
    public static Line ExtendLineToX(Line line, double x1, double x2)
    {
        if (line == null) return null;
        Point3d a = line.StartPoint, b = line.EndPoint;
        if (Math.Abs(b.X - a.X) < 1e-9) return null;
        double k = (b.Y - a.Y) / (b.X - a.X);
        return new Line(new Point3d(x1, a.Y + k * (x1 - a.X), a.Z), new Point3d(x2, a.Y + k * (x2 - a.X), a.Z));
    }

    public static double GetCurveLength(Polyline pl) { return pl == null ? 0 : pl.GetDistanceAtParameter(pl.EndParam); }

    /// <summary>The Y values where the vertical line X = x meets the polyline's segments (both ends of a vertical segment).</summary>
    static List<double> CacY_TaiX(Polyline pl, double x)
    {
        List<double> ys = new List<double>();
        int n = pl == null ? 0 : pl.NumberOfVertices;
        for (int i = 0; i < (pl != null && pl.Closed ? n : n - 1); i++)
        {
            Point3d a = pl.GetPoint3dAt(i), b = pl.GetPoint3dAt((i + 1) % n);
            if (x < Math.Min(a.X, b.X) - 1e-9 || x > Math.Max(a.X, b.X) + 1e-9) continue;
            if (Math.Abs(b.X - a.X) < 1e-9) ys.AddRange(new[] { a.Y, b.Y });
            else ys.Add(a.Y + (b.Y - a.Y) * (x - a.X) / (b.X - a.X));
        }
        return ys;
    }

    /// <summary>Y of the polyline at X; beyond its ends, the Y of the nearer end.</summary>
    public static double NoiSuyY_pl_conlai(Polyline pl, double x)
    {
        List<double> ys = CacY_TaiX(pl, x);
        if (ys.Count > 0) return ys[0];
        return Math.Abs(pl.StartPoint.X - x) < Math.Abs(pl.EndPoint.X - x) ? pl.StartPoint.Y : pl.EndPoint.Y;
    }

    /// <summary>Adds a vertex at a point of the polyline that is not already a vertex.</summary>
    public static void ChenDiemVaoPolyline(Polyline pl, Point3d pt, Editor ed)
    {
        if (pl == null) return;
        Point3d q = pl.GetClosestPointTo(pt, false);
        if (q.DistanceTo(pt) > 1e-6 || Get_ListVertex_PL(pl).Any(v => v.DistanceTo(q) < 1e-6)) return;
        pl.AddVertexAt((int)Math.Floor(pl.GetParameterAtPoint(q)) + 1, new Point2d(q.X, q.Y), 0, 0, 0);
    }
    #endregion

    #region Giao điểm, tách, hàn
    /// <summary>Intersections (IntersectWith), without repeats, ordered by X then Y.</summary>
    static List<Point3d> GiaoDiem(Entity a, Entity b, Intersect kieu)
    {
        List<Point3d> ds = new List<Point3d>();
        if (a == null || b == null) return ds;
        Point3dCollection pts = new Point3dCollection();
        a.IntersectWith(b, kieu, pts, IntPtr.Zero, IntPtr.Zero);
        foreach (Point3d p in pts) ds.Add(p);
        LoaiBoDiemTrung(ds, 1e-6);
        SapXep_ListPt_TangTheoX(ref ds);
        return ds;
    }
    public static List<Point3d> Tim_list_pt_PLxPL(Polyline a, Polyline b) { return GiaoDiem(a, b, Intersect.OnBothOperands); }
    public static List<Point3d> Tim_list_pt_CurveAvohan_x_CurveBhuuhan(Line a, Polyline b) { return GiaoDiem(a, b, Intersect.ExtendThis); }
    public static List<Point3d> Tim_list_pt_CurveAvohan_x_CurveBvohan(Line a, Line b) { return GiaoDiem(a, b, Intersect.ExtendBoth); }
    public static List<Point3d> Tim_list_pt_CurveAhuuhan_x_CurveBhuuhan(Curve a, Curve b) { return GiaoDiem(a, b, Intersect.OnBothOperands); }

    /// <summary>Each curve split (GetSplitCurves) at those of the points lying inside it; the pieces are not added to the drawing.</summary>
    public static List<Curve> ExplodeCurvesTaiDiemGiao(List<Curve> curves, List<Point3d> pts, Transaction tr, Database db)
    {
        List<Curve> ds = new List<Curve>();
        foreach (Curve c in curves.Where(c => c != null))
        {
            Point3dCollection cat = new Point3dCollection();
            foreach (Point3d q in pts.Select(p => c.GetClosestPointTo(p, false)).Where((q, i) => q.DistanceTo(pts[i]) < 1e-4
                && (c.Closed || (q.DistanceTo(c.StartPoint) > 1e-6 && q.DistanceTo(c.EndPoint) > 1e-6))).OrderBy(q => c.GetDistAtPoint(q)))
                cat.Add(q);
            if (cat.Count == 0) ds.Add(c);
            else ds.AddRange(c.GetSplitCurves(cat).Cast<DBObject>().OfType<Curve>());
        }
        return ds;
    }

    /// <summary>Moves every open end of a line or polyline lying within tol of another end onto that end.</summary>
    public static List<Curve> HanKinCacDauMut(List<Curve> curves, double tol)
    {
        foreach (Curve a in curves) foreach (bool dauA in new[] { true, false })
                foreach (Curve b in curves) foreach (bool dauB in new[] { true, false })
                    {
                        Point3d pa = dauA ? a.StartPoint : a.EndPoint, pb = dauB ? b.StartPoint : b.EndPoint;
                        if ((a == b && dauA == dauB) || pa.DistanceTo(pb) == 0 || pa.DistanceTo(pb) > tol) continue;
                        if (b is Line l) { if (dauB) l.StartPoint = pa; else l.EndPoint = pa; }
                        else if (b is Polyline pl) pl.SetPointAt(dauB ? 0 : pl.NumberOfVertices - 1, new Point2d(pa.X, pa.Y));
                    }
        return curves;
    }

    /// <summary>A closed polyline around a line or polyline at half-width h: a closed one offset outward, an open one
    /// between its two offsets.</summary>
    public static Polyline TaoPL_BaoQuanh_Curve_OpenOrClose(Curve c, double h)
    {
        List<Point3d> pts = c is Line l ? new List<Point3d> { l.StartPoint, l.EndPoint } : Get_ListVertex_PL(c as Polyline);
        if (pts.Count < 2) return null;
        bool kin = (c as Polyline)?.Closed == true || pts[0].DistanceTo(pts[pts.Count - 1]) < 1e-9;
        if (kin) LoaiBoDiemTrung(pts, 1e-9);
        Polyline pl = CL_Ve.PL_AO(pts, kin);
        if (kin) return OffsetInPL(pl, h);
        List<Point3d> vien = Get_ListVertex_PL(pl.GetOffsetCurves(h).Cast<DBObject>().OfType<Polyline>().FirstOrDefault());
        vien.AddRange(Get_ListVertex_PL(pl.GetOffsetCurves(-h).Cast<DBObject>().OfType<Polyline>().FirstOrDefault()).AsEnumerable().Reverse());
        return vien.Count < 3 ? null : CL_Ve.PL_AO(vien, true);
    }
    #endregion

    #region Vị trí điểm
    public static bool is_2DiemTrungNhau(Point3d a, Point3d b, double tol = 1e-6) { return a.DistanceTo(b) <= tol; }

    public static bool is_2HCN_GiaoNhau_hoac_LongNhau(HCN a, HCN b)
    {
        return a.pt_min.X <= b.pt_max.X && b.pt_min.X <= a.pt_max.X && a.pt_min.Y <= b.pt_max.Y && b.pt_min.Y <= a.pt_max.Y;
    }

    /// <summary>True when the two segments overlap along the first one's direction (one lies across from the other).</summary>
    public static bool is_2LineDiNgangQuaNhau(Line a, Line b)
    {
        Vector3d u = a.EndPoint - a.StartPoint;
        double l = u.Length;
        if (l < 1e-9) return false;
        double t1 = (b.StartPoint - a.StartPoint).DotProduct(u) / l, t2 = (b.EndPoint - a.StartPoint).DotProduct(u) / l;
        return Math.Min(l, Math.Max(t1, t2)) - Math.Max(0, Math.Min(t1, t2)) > 1e-9;
    }

    public static bool is_2LineTrungNhau(Line a, Line b, double tol)
    {
        return (is_2DiemTrungNhau(a.StartPoint, b.StartPoint, tol) && is_2DiemTrungNhau(a.EndPoint, b.EndPoint, tol))
            || (is_2DiemTrungNhau(a.StartPoint, b.EndPoint, tol) && is_2DiemTrungNhau(a.EndPoint, b.StartPoint, tol));
    }

    /// <summary>Point inside the ring of the polyline's vertices, or on the polyline.</summary>
    public static bool is_PT_in_DuongBao(Point3d p, Polyline boundary)
    {
        if (boundary.GetClosestPointTo(p, false).DistanceTo(p) < 1e-9) return true;
        bool trong = false;
        for (int i = 0, n = boundary.NumberOfVertices, j = n - 1; i < n; j = i++)
        {
            Point3d a = boundary.GetPoint3dAt(i), b = boundary.GetPoint3dAt(j);
            if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X) trong = !trong;
        }
        return trong;
    }

    static double ViTriTren(Curve c, Point3d p) { return c.GetDistAtPoint(c.GetClosestPointTo(p, false)); }

    /// <summary>P lies on the polyline (within tolOnPL) strictly between the places of A and B along it (tolEnd short of each).</summary>
    public static bool is_P_namGiuaDoanPL_AB(Polyline pl, Point3d p, Point3d a, Point3d b, double tolOnPL = 1e-6, double tolEnd = 1e-6)
    {
        if (pl == null || pl.GetClosestPointTo(p, false).DistanceTo(p) > tolOnPL) return false;
        double dp = ViTriTren(pl, p), da = ViTriTren(pl, a), db = ViTriTren(pl, b);
        return dp > Math.Min(da, db) + tolEnd && dp < Math.Max(da, db) - tolEnd;
    }

    public static bool is_P_nam_duoi_PL(Point3d p, Polyline pl) { return CacY_TaiX(pl, p.X).Any(y => p.Y < y - 1e-6); }
    public static bool is_P_nam_duoi_hoac_trung_PL(Point3d p, Polyline pl) { return CacY_TaiX(pl, p.X).Any(y => p.Y <= y + 1e-6); }
    /// <summary>P lies above the polyline, or on it within tol.</summary>
    public static bool is_P_nam_tren_PL(Point3d p, Polyline pl, double tol) { return CacY_TaiX(pl, p.X).Any(y => p.Y >= y - tol); }
    public static bool is_P_trung_CurveA(Point3d p, Polyline pl, double tol) { return pl.GetClosestPointTo(p, false).DistanceTo(p) <= tol; }

    public static bool is_PointP_nam_tren_XLine(Line ab, Point3d p) { return is_PointP_nam_tren_XLineAB_bool(ab.StartPoint, ab.EndPoint, p); }
    /// <summary>P lies strictly above the unbounded line AB (for a vertical AB: left of A→B).</summary>
    public static bool is_PointP_nam_tren_XLineAB_bool(Point3d a, Point3d b, Point3d p)
    {
        if (Math.Abs(b.X - a.X) < 1e-9) return TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(a, b, p) > 1e-6;
        return p.Y > a.Y + (b.Y - a.Y) * (p.X - a.X) / (b.X - a.X) + 1e-6;
    }

    public static bool is_Point_in_HCN(Point3d p, HCN r)
    {
        return p.X >= r.pt_min.X && p.X <= r.pt_max.X && p.Y >= r.pt_min.Y && p.Y <= r.pt_max.Y;
    }
    #endregion

    #region Region
    public static Region ConvertPolylineToRegion(Polyline pl)
    {
        if (pl == null) return null;
        DBObjectCollection col = new DBObjectCollection();
        col.Add(pl);
        try { return Region.CreateFromCurves(col).Cast<DBObject>().OfType<Region>().FirstOrDefault(); }
        catch (Exception) { return null; }
    }

    /// <summary>Every loop of the region as a closed polyline (its exploded edges chained end to end), not drawn.</summary>
    public static List<Polyline> ConvertRegionToPolylines(Region r, Transaction tr, Database db, Editor ed)
    {
        List<Polyline> ds = new List<Polyline>();
        if (r == null) return ds;
        DBObjectCollection manh = new DBObjectCollection();
        r.Explode(manh);
        List<Curve> canh = new List<Curve>();
        foreach (DBObject o in manh)
        {
            if (o is Region con) ds.AddRange(ConvertRegionToPolylines(con, tr, db, ed));
            else if (o is Curve c) canh.Add(c);
        }
        while (canh.Count > 0)
        {
            List<Point3d> vong = new List<Point3d> { canh[0].StartPoint };
            Point3d cuoi = canh[0].EndPoint;
            canh.RemoveAt(0);
            for (int k; (k = canh.FindIndex(c => c.StartPoint.DistanceTo(cuoi) < 1e-6 || c.EndPoint.DistanceTo(cuoi) < 1e-6)) >= 0; canh.RemoveAt(k))
            {
                vong.Add(cuoi);
                cuoi = canh[k].StartPoint.DistanceTo(cuoi) < 1e-6 ? canh[k].EndPoint : canh[k].StartPoint;
            }
            if (cuoi.DistanceTo(vong[0]) >= 1e-6) vong.Add(cuoi);
            if (vong.Count > 2) ds.Add(CL_Ve.PL_AO(vong, true));
        }
        return ds;
    }

    /// <summary>The outline of the region (its largest loop).</summary>
    public static Polyline Convert1RegionToPolyline(Region r)
    {
        return ConvertRegionToPolylines(r, null, null, null).OrderByDescending(p => p.Area).FirstOrDefault();
    }

    /// <summary>The common part of the two regions (both left as they are), or null when they do not overlap.</summary>
    public static Region LayVungGiaoRegion(Region a, Region b)
    {
        if (a == null || b == null) return null;
        try
        {
            Region r = (Region)a.Clone();
            r.BooleanOperation(BooleanOperationType.BoolIntersect, (Region)b.Clone());
            return r.Area > 1e-9 ? r : null;
        }
        catch (Exception) { return null; }
    }

    public static Point3d? Get_TrongTamRegion(Region r)
    {
        try
        {
            Point3d o = Point3d.Origin;
            Vector3d x = Vector3d.XAxis, y = Vector3d.YAxis;
            Point2d c = r.AreaProperties(ref o, ref x, ref y).Centroid;
            return new Point3d(c.X, c.Y, 0);
        }
        catch (Exception) { return null; }
    }
    #endregion
}
