// AutoCAD stand-in: Autodesk.AutoCAD.Geometry, plain vector math for the members the project calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; private set; }
        public double Y { get; private set; }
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
        public Vector3d MultiplyBy(double f) { return new Vector3d(X * f, Y * f, Z * f); }
        public static Vector3d operator *(Vector3d v, double f) { return v.MultiplyBy(f); }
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
        public Point3d TransformBy(Matrix3d m) { return m.Apply(this); }
        public static Vector3d operator -(Point3d a, Point3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Point3d operator +(Point3d a, Vector3d v) { return new Point3d(a.X + v.X, a.Y + v.Y, a.Z + v.Z); }
        public static Point3d operator -(Point3d a, Vector3d v) { return new Point3d(a.X - v.X, a.Y - v.Y, a.Z - v.Z); }
        /// <summary>
        /// Compares coordinates exactly. AutoCAD compares within the global tolerance, so points
        /// that differ by rounding are unequal here.
        /// </summary>
        public static bool operator ==(Point3d a, Point3d b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Point3d a, Point3d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Point3d && this == (Point3d)obj; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 17); }
        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
    }

    /// <summary>Affine transform in the XY plane and Z: x' = a*x + b*y + c, y' = d*x + e*y + f, z' = s*z + tz.</summary>
    public struct Matrix3d
    {
        /// <summary>
        /// Holds only an XY affine map plus a Z scale and shift. AutoCAD's Matrix3d is a full 4x4
        /// transform, so rotations that tilt Z out of the plane cannot be expressed here.
        /// </summary>
        readonly double a, b, c, d, e, f, s, tz;
        bool set;
        Matrix3d(double a, double b, double c, double d, double e, double f, double s, double tz)
        { this.a = a; this.b = b; this.c = c; this.d = d; this.e = e; this.f = f; this.s = s; this.tz = tz; set = true; }
        internal static Matrix3d Affine(double a, double b, double c, double d, double e, double f, double s, double tz) { return new Matrix3d(a, b, c, d, e, f, s, tz); }
        public static Matrix3d Displacement(Vector3d v) { return new Matrix3d(1, 0, v.X, 0, 1, v.Y, 1, v.Z); }
        public Point3d Apply(Point3d p)
        {
            if (!set) return p;
            return new Point3d(a * p.X + b * p.Y + c, d * p.X + e * p.Y + f, s * p.Z + tz);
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
    }

    public class Point3dCollection : IEnumerable<Point3d>
    {
        readonly List<Point3d> items = new List<Point3d>();
        public int Count { get { return items.Count; } }
        public int Add(Point3d p) { items.Add(p); return items.Count - 1; }
        public IEnumerator<Point3d> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
