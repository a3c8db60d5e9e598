// AutoCAD stand-in: Autodesk.AutoCAD.Geometry, plain vector math for the members the project calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public class Tolerance
    {
        public Tolerance(double equalVector, double equalPoint) { EqualVector = equalVector; EqualPoint = equalPoint; }
        public double EqualVector { get; private set; }
        public double EqualPoint { get; private set; }
        public static Tolerance Global { get { return new Tolerance(1e-12, 1e-10); } }
    }

    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double GetDistanceTo(Point2d p) { return Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y)); }
        public override string ToString() { return "(" + X + "," + Y + ")"; }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
        public double Length { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }
        public static Vector3d XAxis { get { return new Vector3d(1, 0, 0); } }
        public static Vector3d YAxis { get { return new Vector3d(0, 1, 0); } }
        public static Vector3d ZAxis { get { return new Vector3d(0, 0, 1); } }
        public Vector3d GetNormal() { double l = Length; return l == 0 ? this : new Vector3d(X / l, Y / l, Z / l); }
        public double DotProduct(Vector3d v) { return X * v.X + Y * v.Y + Z * v.Z; }
        public Vector3d CrossProduct(Vector3d v) { return new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X); }
        public double GetAngleTo(Vector3d v)
        {
            double d = Length * v.Length;
            return d == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(v) / d)));
        }
        public bool IsParallelTo(Vector3d v) { return CrossProduct(v).Length <= 1e-9 * Math.Max(1, Length * v.Length); }
        public bool IsPerpendicularTo(Vector3d v) { return Math.Abs(DotProduct(v)) <= 1e-9 * Math.Max(1, Length * v.Length); }
        public Vector3d Negate() { return new Vector3d(-X, -Y, -Z); }
        public Vector3d MultiplyBy(double f) { return new Vector3d(X * f, Y * f, Z * f); }
        public static Vector3d operator *(Vector3d v, double f) { return v.MultiplyBy(f); }
        public static Vector3d operator *(double f, Vector3d v) { return v.MultiplyBy(f); }
        public static Vector3d operator /(Vector3d v, double f) { return new Vector3d(v.X / f, v.Y / f, v.Z / f); }
        public static Vector3d operator +(Vector3d a, Vector3d b) { return new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3d operator -(Vector3d a, Vector3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3d operator -(Vector3d a) { return a.Negate(); }
        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
        public static Point3d Origin { get { return new Point3d(0, 0, 0); } }
        public double DistanceTo(Point3d p) { return (p - this).Length; }
        public Vector3d GetVectorTo(Point3d p) { return p - this; }
        public Point3d Add(Vector3d v) { return this + v; }
        public Point2d Convert2d() { return new Point2d(X, Y); }
        public bool IsEqualTo(Point3d p) { return DistanceTo(p) <= Tolerance.Global.EqualPoint; }
        public bool IsEqualTo(Point3d p, Tolerance t) { return DistanceTo(p) <= t.EqualPoint; }
        public Point3d TransformBy(Matrix3d m) { return m.Apply(this); }
        public static Vector3d operator -(Point3d a, Point3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Point3d operator +(Point3d a, Vector3d v) { return new Point3d(a.X + v.X, a.Y + v.Y, a.Z + v.Z); }
        public static Point3d operator -(Point3d a, Vector3d v) { return new Point3d(a.X - v.X, a.Y - v.Y, a.Z - v.Z); }
        public static bool operator ==(Point3d a, Point3d b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Point3d a, Point3d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Point3d && this == (Point3d)obj; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 17); }
        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
    }

    /// <summary>Affine transform in the XY plane and Z: x' = a*x + b*y + c, y' = d*x + e*y + f, z' = s*z + tz.</summary>
    public struct Matrix3d
    {
        readonly double a, b, c, d, e, f, s, tz;
        bool set;
        Matrix3d(double a, double b, double c, double d, double e, double f, double s, double tz)
        { this.a = a; this.b = b; this.c = c; this.d = d; this.e = e; this.f = f; this.s = s; this.tz = tz; set = true; }
        public static Matrix3d Identity { get { return new Matrix3d(1, 0, 0, 0, 1, 0, 1, 0); } }
        internal static Matrix3d Affine(double a, double b, double c, double d, double e, double f, double s, double tz) { return new Matrix3d(a, b, c, d, e, f, s, tz); }
        public static Matrix3d Displacement(Vector3d v) { return new Matrix3d(1, 0, v.X, 0, 1, v.Y, 1, v.Z); }
        public static Matrix3d Scaling(double k, Point3d center)
        { return new Matrix3d(k, 0, center.X * (1 - k), 0, k, center.Y * (1 - k), k, center.Z * (1 - k)); }
        /// <summary>Rotation about an axis parallel to Z (the only axis the project rotates about).</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            double sign = axis.Z < 0 ? -1 : 1, cs = Math.Cos(angle * sign), sn = Math.Sin(angle * sign);
            return new Matrix3d(cs, -sn, center.X - cs * center.X + sn * center.Y, sn, cs, center.Y - sn * center.X - cs * center.Y, 1, 0);
        }
        public Point3d Apply(Point3d p)
        {
            if (!set) return p;
            return new Point3d(a * p.X + b * p.Y + c, d * p.X + e * p.Y + f, s * p.Z + tz);
        }
        /// <summary>The transform applied after <paramref name="other"/> (this * other).</summary>
        public Matrix3d PostMultiplyBy(Matrix3d other) { return Compose(this, other); }
        public Matrix3d PreMultiplyBy(Matrix3d other) { return Compose(other, this); }
        public static Matrix3d operator *(Matrix3d m1, Matrix3d m2) { return Compose(m1, m2); }
        static Matrix3d Compose(Matrix3d m1, Matrix3d m2)
        {
            if (!m1.set) return m2;
            if (!m2.set) return m1;
            return new Matrix3d(m1.a * m2.a + m1.b * m2.d, m1.a * m2.b + m1.b * m2.e, m1.a * m2.c + m1.b * m2.f + m1.c,
                m1.d * m2.a + m1.e * m2.d, m1.d * m2.b + m1.e * m2.e, m1.d * m2.c + m1.e * m2.f + m1.f,
                m1.s * m2.s, m1.s * m2.tz + m1.tz);
        }
        public double ScaleXY { get { return set ? Math.Sqrt(Math.Abs(a * e - b * d)) : 1; } }
    }

    public struct Scale3d
    {
        public Scale3d(double factor) : this(factor, factor, factor) { }
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
    }

    public class DoubleCollection : List<double>
    {
        public DoubleCollection() { }
        public DoubleCollection(double[] values) : base(values) { }
    }

    public class Point3dCollection : IEnumerable<Point3d>
    {
        readonly List<Point3d> items = new List<Point3d>();
        public Point3dCollection() { }
        public Point3dCollection(Point3d[] points) { items.AddRange(points); }
        public int Count { get { return items.Count; } }
        public Point3d this[int i] { get { return items[i]; } set { items[i] = value; } }
        public int Add(Point3d p) { items.Add(p); return items.Count - 1; }
        public void Clear() { items.Clear(); }
        public bool Contains(Point3d p) { return items.Contains(p); }
        public int IndexOf(Point3d p) { return items.IndexOf(p); }
        public void RemoveAt(int i) { items.RemoveAt(i); }
        public IEnumerator<Point3d> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
