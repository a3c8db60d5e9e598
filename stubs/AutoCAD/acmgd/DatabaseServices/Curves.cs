// AutoCAD stand-in: curves. Line and Polyline are straight-segment curves: a polyline's bulges must be 0 (arc
// segments are not in the stand-in: AddVertexAt/SetBulgeAt with a bulge other than 0 throw eNotApplicable).
// Parameters as in AutoCAD: a Line's parameter is the distance from its start, a Polyline's is vertex index + fraction.
// Circles are exact; they meet lines and polylines exactly, not other circles. Closed polylines are offset through
// Clipper2 (mitred corners); open ones by mitring the offset segments. Positive offset = right of the direction.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Clipper2Lib;
using Newtonsoft.Json.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Curve : Entity
    {
        internal const double Tol = 1e-8;
        /// <summary>Vertices of a straight-segment curve (null for a circle).</summary>
        internal virtual List<Point3d> Verts { get { return null; } }
        internal int NSeg { get { int n = Verts.Count; return n < 2 ? 0 : Closed ? n : n - 1; } }
        internal Point3d Vx(int i) { return Verts[i % Verts.Count]; }
        internal virtual double SegToParam(double s) { return s; }
        internal virtual double ParamToSeg(double p) { return p; }

        public virtual bool Closed { get { return false; } set { throw new Runtime.Exception(ErrorStatus.NotApplicable); } }
        public virtual double StartParam { get { return 0; } }
        public virtual double EndParam { get { return SegToParam(NSeg); } }
        public virtual Point3d StartPoint { get { return GetPointAtParameter(StartParam); } set { throw new Runtime.Exception(ErrorStatus.NotApplicable); } }
        public virtual Point3d EndPoint { get { return GetPointAtParameter(EndParam); } set { throw new Runtime.Exception(ErrorStatus.NotApplicable); } }
        /// <summary>Area enclosed by the curve, closed or not (as AutoCAD computes it for an open polyline).</summary>
        public virtual double Area { get { return Math.Abs(SignedArea(Verts)); } }
        internal static double SignedArea(IList<Point3d> v)
        {
            double a = 0;
            for (int i = 0; i < v.Count; i++) { var p = v[i]; var q = v[(i + 1) % v.Count]; a += p.X * q.Y - q.X * p.Y; }
            return a / 2;
        }
        internal override IEnumerable<Point3d> ExtentPoints { get { return Verts; } }

        double SegLen(int i) { return Vx(i).DistanceTo(Vx(i + 1)); }
        int SegOf(double s) { return Math.Max(0, Math.Min(NSeg - 1, (int)Math.Floor(s))); }
        double CheckParam(double p)
        {
            if (p < StartParam - Tol || p > EndParam + Tol) throw new Runtime.Exception(ErrorStatus.InvalidInput, "parameter out of range");
            return ParamToSeg(Math.Max(StartParam, Math.Min(EndParam, p)));
        }
        public virtual Point3d GetPointAtParameter(double value)
        {
            double s = CheckParam(value);
            int i = SegOf(s);
            return Vx(i) + (Vx(i + 1) - Vx(i)) * (s - i);
        }
        public virtual double GetDistanceAtParameter(double value)
        {
            double s = CheckParam(value), d = 0;
            int i = SegOf(s);
            for (int k = 0; k < i; k++) d += SegLen(k);
            return d + SegLen(i) * (s - i);
        }
        public double GetDistAtPoint(Point3d point) { return GetDistanceAtParameter(GetParameterAtPoint(point)); }
        public double GetParameterAtPoint(Point3d point)
        {
            double p;
            if (Closest(point, false, out p).DistanceTo(point) > Tol * Math.Max(1, Math.Abs(point.X) + Math.Abs(point.Y)))
                throw new Runtime.Exception(ErrorStatus.PointNotOnEntity);
            return p;
        }
        public Point3d GetClosestPointTo(Point3d givenPoint, bool extend) { double p; return Closest(givenPoint, extend, out p); }
        /// <summary>The nearest point and its parameter; extend = a line's infinite line, an open polyline's end segments extended.</summary>
        internal virtual Point3d Closest(Point3d p, bool extend, out double param)
        {
            Point3d best = Vx(0); double bd = double.MaxValue, bs = 0;
            foreach (var g in Segs(extend))
            {
                double t = g.Project(p);
                var q = g.At(t);
                if (q.DistanceTo(p) < bd) { bd = q.DistanceTo(p); best = q; bs = g.Index + t; }
            }
            param = SegToParam(bs);
            return best;
        }

        internal struct Seg
        {
            internal Point3d A, B; internal double Lo, Hi; internal int Index;
            internal Point3d At(double t) { return A + (B - A) * t; }
            internal double Project(Point3d p)
            {
                var d = B - A; double l2 = d.X * d.X + d.Y * d.Y;
                return l2 == 0 ? 0 : Math.Max(Lo, Math.Min(Hi, ((p.X - A.X) * d.X + (p.Y - A.Y) * d.Y) / l2));
            }
        }
        internal virtual IEnumerable<Seg> Segs(bool extend)
        {
            for (int i = 0; i < NSeg; i++)
                yield return new Seg
                {
                    A = Vx(i), B = Vx(i + 1), Index = i, Lo = extend && !Closed && i == 0 ? double.NegativeInfinity : 0,
                    Hi = extend && !Closed && i == NSeg - 1 ? double.PositiveInfinity : 1
                };
        }

        /// <summary>Intersections in the XY plane (Z taken from this curve).</summary>
        internal void Intersect(Curve other, Intersect type, Point3dCollection points)
        {
            bool extThis = type == DatabaseServices.Intersect.ExtendThis || type == DatabaseServices.Intersect.ExtendBoth;
            bool extArg = type == DatabaseServices.Intersect.ExtendArgument || type == DatabaseServices.Intersect.ExtendBoth;
            var found = new List<Point3d>();
            var c = other as Circle ?? this as Circle;
            if (this is Circle && other is Circle) throw new Runtime.Exception(ErrorStatus.NotApplicable, "circle with circle is not in the stand-in");
            if (c != null)
                foreach (var g in (c == this ? other : this).Segs(c == this ? extArg : extThis)) found.AddRange(c.Cut(g));
            else
                foreach (var a in Segs(extThis))
                    foreach (var b in other.Segs(extArg)) found.AddRange(Cross(a, b));
            foreach (var p in found)
                if (!points.Cast<Point3d>().Any(q => q.DistanceTo(p) <= 1e-9 * Math.Max(1, Math.Abs(p.X) + Math.Abs(p.Y)))) points.Add(p);
        }
        static IEnumerable<Point3d> Cross(Seg a, Seg b)
        {
            Vector3d r = a.B - a.A, s = b.B - b.A, w = b.A - a.A;
            double den = r.X * s.Y - r.Y * s.X, eps = 1e-9;
            if (Math.Abs(den) <= 1e-12 * r.Length * s.Length)
            {
                // Parallel: only collinear segments that touch at one end point meet in a point.
                if (Math.Abs(w.X * r.Y - w.Y * r.X) > 1e-9 * Math.Max(1, r.Length * w.Length)) yield break;
                foreach (var p in new[] { b.A, b.B })
                    foreach (var q in new[] { a.A, a.B })
                        if (p.DistanceTo(q) <= eps) yield return q;
                yield break;
            }
            double t = (w.X * s.Y - w.Y * s.X) / den, u = (w.X * r.Y - w.Y * r.X) / den;
            if (t >= a.Lo - eps && t <= a.Hi + eps && u >= b.Lo - eps && u <= b.Hi + eps) yield return a.At(t);
        }

        public virtual DBObjectCollection GetOffsetCurves(double offsetDist)
        {
            var v = Dedup(Verts);
            var res = new DBObjectCollection();
            if (v.Count < 2) throw new Runtime.Exception(ErrorStatus.InvalidInput, "degenerate curve");
            if (Closed && v.Count > 2)
            {
                bool ccw = SignedArea(v) > 0;
                var path = new PathD(v.Select(p => new PointD(p.X, p.Y)));
                foreach (var q in Clipper.InflatePaths(new PathsD { path }, ccw ? offsetDist : -offsetDist, JoinType.Miter, EndType.Polygon, 1000, 8))
                {
                    var pts = q.Select(p => new Point3d(p.x, p.y, v[0].Z)).ToList();
                    if (SignedArea(pts) > 0 != ccw) pts.Reverse();
                    res.Add(Piece(pts, true));
                }
                return res;
            }
            var n = new List<Vector3d>();
            for (int i = 0; i + 1 < v.Count; i++) { var d = (v[i + 1] - v[i]).GetNormal(); n.Add(new Vector3d(d.Y, -d.X, 0) * offsetDist); }
            var o = new List<Point3d> { v[0] + n[0] };
            for (int k = 1; k + 1 < v.Count; k++)
            {
                var a = new Seg { A = v[k - 1] + n[k - 1], B = v[k] + n[k - 1], Lo = double.NegativeInfinity, Hi = double.PositiveInfinity };
                var b = new Seg { A = v[k] + n[k], B = v[k + 1] + n[k], Lo = double.NegativeInfinity, Hi = double.PositiveInfinity };
                var x = Cross(a, b).ToList();
                o.Add(x.Count == 1 ? x[0] : v[k] + n[k]);
            }
            o.Add(v[v.Count - 1] + n[n.Count - 1]);
            res.Add(Piece(o, false));
            return res;
        }
        static List<Point3d> Dedup(List<Point3d> v)
        {
            var r = new List<Point3d>();
            foreach (var p in v) if (r.Count == 0 || r[r.Count - 1].DistanceTo(p) > Tol) r.Add(p);
            if (r.Count > 2 && r[0].DistanceTo(r[r.Count - 1]) <= Tol) r.RemoveAt(r.Count - 1);
            return r;
        }
        /// <summary>A curve of this kind through the points (a Line stays a Line when it has two).</summary>
        internal virtual Curve Piece(List<Point3d> pts, bool closed)
        {
            var pl = Props(new Polyline());
            pl.Elevation = pts[0].Z;
            for (int i = 0; i < pts.Count; i++) pl.AddVertexAt(i, new Point2d(pts[i].X, pts[i].Y), 0, 0, 0);
            pl.Closed = closed;
            return pl;
        }

        public DBObjectCollection GetSplitCurves(Point3dCollection points)
        {
            var ps = new DoubleCollection();
            foreach (Point3d p in points) { try { ps.Add(GetParameterAtPoint(p)); } catch (Runtime.Exception) { } }
            return GetSplitCurves(ps);
        }
        /// <summary>Pieces between the given parameters; a closed curve is cut into as many pieces as it has cuts.</summary>
        public virtual DBObjectCollection GetSplitCurves(DoubleCollection parameters)
        {
            var cuts = parameters.Select(ParamToSeg).Where(s => s > -Tol && s < NSeg + Tol).Select(s => Math.Max(0, Math.Min(NSeg, s))).OrderBy(s => s).ToList();
            var u = new List<double>();
            foreach (var s in cuts) if (u.Count == 0 || s - u[u.Count - 1] > 1e-12) u.Add(s);
            if (!Closed) { u.RemoveAll(s => s < 1e-12 || s > NSeg - 1e-12); u.Insert(0, 0); u.Add(NSeg); }
            else if (u.Count > 0) u.Add(u[0] + NSeg);
            var res = new DBObjectCollection();
            for (int k = 0; k + 1 < u.Count; k++)
            {
                var pts = new List<Point3d> { At(u[k]) };
                for (int i = (int)Math.Floor(u[k]) + 1; i < u[k + 1] - 1e-12; i++) pts.Add(Vx(i));
                pts.Add(At(u[k + 1]));
                res.Add(Piece(pts, false));
            }
            return res;
        }
        Point3d At(double s) { s = s >= NSeg + 1e-12 ? s - NSeg : s; int i = SegOf(s); return Vx(i) + (Vx(i + 1) - Vx(i)) * (s - i); }

        /// <summary>
        /// Curves without an override of this, such as Polyline2d and Polyline3d, throw here,
        /// unlike AutoCAD, which transforms them.
        /// </summary>
        public override void TransformBy(Matrix3d m) { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
        public virtual void ReverseCurve() { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
    }

    public partial class Line : Curve
    {
        Point3d s, e;
        public Line() { }
        public Line(Point3d pointer1, Point3d pointer2) { s = pointer1; e = pointer2; }
        internal override List<Point3d> Verts { get { return new List<Point3d> { s, e }; } }
        internal override double SegToParam(double v) { return v * Length; }
        internal override double ParamToSeg(double p) { return Length == 0 ? 0 : p / Length; }
        public override Point3d StartPoint { get { return s; } set { s = value; } }
        public override Point3d EndPoint { get { return e; } set { e = value; } }
        public double Length { get { return s.DistanceTo(e); } }
        public override double Area { get { return 0; } }
        internal override Curve Piece(List<Point3d> pts, bool closed) { return pts.Count == 2 && !closed ? Props(new Line(pts[0], pts[1])) : base.Piece(pts, closed); }
        public override void TransformBy(Matrix3d m) { s = s.TransformBy(m); e = e.TransformBy(m); }
        public override void ReverseCurve() { var t = s; s = e; e = t; }
        internal override void Save(JObject o) { base.Save(o); o["start"] = J(s); o["end"] = J(e); }
        internal override void Load(JObject o) { base.Load(o); s = P(o["start"]); e = P(o["end"]); }
    }

    public partial class Polyline : Curve
    {
        List<Point2d> v = new List<Point2d>();
        bool closed;
        public Polyline() { }
        internal override List<Point3d> Verts { get { return v.Select(p => new Point3d(p.X, p.Y, Elevation)).ToList(); } }
        public override bool Closed { get { return closed; } set { closed = value; } }
        public double Elevation { get; set; }
        public int NumberOfVertices { get { return v.Count; } }
        static void NoBulge(double bulge) { if (bulge != 0) throw new Runtime.Exception(ErrorStatus.NotApplicable, "polyline arcs (bulge) are not in the stand-in"); }
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth) { NoBulge(bulge); v.Insert(index, pt); }
        public void RemoveVertexAt(int index) { v.RemoveAt(index); }
        public override void ReverseCurve() { v.Reverse(); }
        public void SetPointAt(int index, Point2d pt) { v[index] = pt; }
        public Point3d GetPoint3dAt(int value) { return new Point3d(v[value].X, v[value].Y, Elevation); }
        public override void Explode(DBObjectCollection entitySet)
        {
            for (int i = 0; i < NSeg; i++) entitySet.Add(Props(new Line(Vx(i), Vx(i + 1))));
        }
        public override void TransformBy(Matrix3d m)
        {
            for (int i = 0; i < v.Count; i++) { var p = GetPoint3dAt(i).TransformBy(m); v[i] = new Point2d(p.X, p.Y); }
            if (v.Count > 0) Elevation = new Point3d(0, 0, Elevation).TransformBy(m).Z;
        }
        internal override void Save(JObject o)
        {
            base.Save(o); o["vertices"] = new JArray(v.Select(p => new JArray(p.X, p.Y)));
            Put(o, "closed", closed, false); Put(o, "elevation", Elevation, 0.0);
        }
        internal override void Load(JObject o)
        {
            base.Load(o);
            v = (o["vertices"] ?? new JArray()).Select(t => new Point2d((double)t[0], (double)t[1])).ToList();
            closed = Get(o, "closed", false); Elevation = Get(o, "elevation", 0.0);
        }
    }

    /// <summary>Old-style polylines: only their type is asked for (no member is in the stand-in).</summary>
    public partial class Polyline2d : Curve { internal override List<Point3d> Verts { get { return new List<Point3d>(); } } }
    public partial class Polyline3d : Curve { internal override List<Point3d> Verts { get { return new List<Point3d>(); } } }

    public partial class Circle : Curve
    {
        public Circle() { }
        /// <summary>
        /// The normal argument is dropped here, unlike AutoCAD, which keeps it as the circle's
        /// Normal. Circles in this stub always lie parallel to XY.
        /// </summary>
        public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Radius = radius; }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public override bool Closed { get { return true; } }
        public override double EndParam { get { return 2 * Math.PI; } }
        public override double Area { get { return Math.PI * Radius * Radius; } }
        internal override IEnumerable<Point3d> ExtentPoints
        {
            get { yield return Center - new Vector3d(Radius, Radius, 0); yield return Center + new Vector3d(Radius, Radius, 0); }
        }
        public override Point3d GetPointAtParameter(double value) { return Center + new Vector3d(Math.Cos(value), Math.Sin(value), 0) * Radius; }
        public override double GetDistanceAtParameter(double value) { return value * Radius; }
        internal override Point3d Closest(Point3d p, bool extend, out double param)
        {
            param = Math.Atan2(p.Y - Center.Y, p.X - Center.X);
            if (param < 0) param += 2 * Math.PI;
            return GetPointAtParameter(param);
        }
        internal override IEnumerable<Seg> Segs(bool extend) { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
        /// <summary>Points where a (possibly extended) segment meets the circle.</summary>
        internal IEnumerable<Point3d> Cut(Seg g)
        {
            Vector3d d = g.B - g.A, f = g.A - Center;
            double a = d.X * d.X + d.Y * d.Y, b = 2 * (f.X * d.X + f.Y * d.Y), c = f.X * f.X + f.Y * f.Y - Radius * Radius, disc = b * b - 4 * a * c;
            if (a == 0 || disc < 0) yield break;
            foreach (var t in new[] { (-b - Math.Sqrt(disc)) / (2 * a), (-b + Math.Sqrt(disc)) / (2 * a) }.Distinct())
                if (t >= g.Lo - 1e-9 && t <= g.Hi + 1e-9) yield return g.At(t);
        }
        public override DBObjectCollection GetOffsetCurves(double offsetDist)
        {
            var r = new DBObjectCollection();
            if (Radius + offsetDist > 0) r.Add(Props(new Circle(Center, Vector3d.ZAxis, Radius + offsetDist)));
            return r;
        }
        /// <summary>
        /// AutoCAD returns the arcs between the parameters; this stub throws.
        /// </summary>
        public override DBObjectCollection GetSplitCurves(DoubleCollection parameters) { throw new Runtime.Exception(ErrorStatus.NotApplicable, "circle arcs are not in the stand-in"); }
        public override void TransformBy(Matrix3d m) { Center = Center.TransformBy(m); Radius *= m.ScaleXY; }
        internal override void Save(JObject o) { base.Save(o); o["center"] = J(Center); o["radius"] = Radius; }
        internal override void Load(JObject o) { base.Load(o); Center = P(o["center"]); Radius = (double)o["radius"]; }
    }
}
