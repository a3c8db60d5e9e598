// AutoCAD stand-in: Autodesk.AutoCAD.EditorInput.Editor. Messages go to the host's output; every prompt prints its
// message and answers from one line of the host's input (AcadStandIn.Host.ReadLine), as the README lists:
// a point "x,y[,z]" (or "@dx,dy" from the base point), an entity by hex handle or by a point (nearest entity within
// the aperture), a selection "ALL" / "W x1,y1 x2,y2" (inside) / "C x1,y1 x2,y2" (touching) / handles or points.
// An empty line answers None where the prompt allows it, else Cancel; "ESC" or end of input Cancel.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using AcadStandIn;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public partial class Editor
    {
        internal Editor(Document document) { Document = document; }
        public Document Document { get; private set; }
        Database Db { get { return Document.Database; } }
        ObjectId[] implied = new ObjectId[0];
        ViewTableRecord view = new ViewTableRecord();

        public void WriteMessage(string message, params object[] parameter)
        {
            System.Console.Out.Write(parameter == null || parameter.Length == 0 ? message : string.Format(message, parameter));
        }
        /// <summary>
        /// Does nothing here because there is no display, unlike AutoCAD, which regenerates the
        /// drawing.
        /// </summary>
        public void Regen() { }
        public ViewTableRecord GetCurrentView() { return (ViewTableRecord)view.Clone(); }
        public void SetCurrentView(ViewTableRecord value) { view = (ViewTableRecord)value.Clone(); }

        /// <summary>Prints the prompt and reads one answer: null = Cancel (ESC or end of input).</summary>
        static string Ask(string message)
        {
            System.Console.Out.Write(message);
            string line = Host.ReadLine();
            if (line == null || line.Trim().Equals("ESC", StringComparison.OrdinalIgnoreCase)) return null;
            return line.Trim();
        }
        static PromptStatus Empty(bool allowNone) { return allowNone ? PromptStatus.None : PromptStatus.Cancel; }
        static bool TryPoint(string s, Point3d? basePoint, out Point3d p)
        {
            p = Point3d.Origin;
            bool rel = s.StartsWith("@");
            var n = s.TrimStart('@').Split(',');
            var v = new double[3];
            if (n.Length < 2 || n.Length > 3) return false;
            for (int i = 0; i < n.Length; i++) if (!double.TryParse(n[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return false;
            p = new Point3d(v[0], v[1], v[2]);
            if (rel) p = (basePoint ?? Point3d.Origin) + (p - Point3d.Origin);
            return true;
        }

        public PromptPointResult GetPoint(string message) { return GetPoint(new PromptPointOptions(message)); }
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                string s = Ask(options.Message);
                if (s == null) return new PromptPointResult(PromptStatus.Cancel);
                if (s.Length == 0) return new PromptPointResult(Empty(options.AllowNone));
                Point3d p;
                if (TryPoint(s, options.UseBasePoint ? options.BasePoint : (Point3d?)null, out p)) return new PromptPointResult(PromptStatus.OK) { Value = p };
                WriteMessageStatic("\nInvalid point.");
            }
        }
        static void WriteMessageStatic(string m) { System.Console.Out.Write(m); }

        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                string s = Ask(options.Message);
                if (s == null || s.Length == 0) return new PromptEntityResult(PromptStatus.Cancel);
                Point3d p;
                ObjectId id = Pick(s, out p);
                if (id.IsNull) { WriteMessageStatic("\n*Invalid selection*"); continue; }
                var t = Db.Get<DBObject>(id).GetType();
                if (options.Allowed.Count > 0 && !options.Allowed.Any(a => a.Value ? a.Key == t : a.Key.IsAssignableFrom(t)))
                {
                    WriteMessageStatic(options.RejectMessage ?? "\n*Invalid selection*");
                    continue;
                }
                return new PromptEntityResult(PromptStatus.OK) { ObjectId = id };
            }
        }

        IEnumerable<Entity> ModelSpace
        {
            get { return Db.Get<BlockTableRecord>(Db.CurrentSpaceId).Live.Select(i => Db.Get<Entity>(i)).Where(e => e != null); }
        }
        /// <summary>An entity by hex handle, or the one nearest to a typed point within the aperture (1/200 of the drawing's size).</summary>
        ObjectId Pick(string s, out Point3d picked)
        {
            picked = Point3d.Origin;
            if (!TryPoint(s, null, out picked))
            {
                long h;
                if (!long.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out h)) return ObjectId.Null;
                var o = Db.Get<Entity>(new ObjectId(Db, h));
                return o == null || o.IsErased ? ObjectId.Null : o.Id;
            }
            var all = ModelSpace.ToList();
            var ext = Extents3d.Empty;
            foreach (var e in all) ext.AddExtents(Ext(e));
            double aperture = ext.IsEmpty ? 0 : Math.Max(1e-6, ext.MinPoint.DistanceTo(ext.MaxPoint) / 200);
            var p = picked;
            var best = all.Select(e => new { e, d = Distance(e, p) }).Where(x => x.d <= aperture).OrderBy(x => x.d).FirstOrDefault();
            return best == null ? ObjectId.Null : best.e.Id;
        }
        static Extents3d Ext(Entity e) { try { return e.GeometricExtents; } catch (Runtime.Exception) { return Extents3d.Empty; } }
        static double Distance(Entity e, Point3d p)
        {
            var flat = new Point3d(p.X, p.Y, 0);
            var c = e as Curve;
            if (c != null) { var q = c.GetClosestPointTo(p, false); return new Point3d(q.X, q.Y, 0).DistanceTo(flat); }
            var r = e as Region;
            if (r != null) { var parts = new DBObjectCollection(); r.Explode(parts); return parts.OfType<Curve>().Select(x => Distance(x, p)).DefaultIfEmpty(double.MaxValue).Min(); }
            var x = Ext(e);
            if (x.IsEmpty) return double.MaxValue;
            double dx = Math.Max(0, Math.Max(x.MinPoint.X - p.X, p.X - x.MaxPoint.X)), dy = Math.Max(0, Math.Max(x.MinPoint.Y - p.Y, p.Y - x.MaxPoint.Y));
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public PromptSelectionResult GetSelection(PromptSelectionOptions options) { return GetSelection(options, null); }
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            while (true)
            {
                string s = Ask(options.MessageForAdding ?? "\nSelect objects: ");
                if (s == null || s.Length == 0) return new PromptSelectionResult(PromptStatus.Cancel, null);
                var parts = s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string head = parts[0].ToUpperInvariant();
                IEnumerable<ObjectId> ids;
                Point3d a, b;
                if (head == "ALL") ids = ModelSpace.Select(e => e.Id);
                else if ((head == "W" || head == "C") && parts.Length == 3 && TryPoint(parts[1], null, out a) && TryPoint(parts[2], null, out b))
                    ids = Window(a, b, head == "C");
                else
                {
                    var picked = parts.Select(t => { Point3d q; return Pick(t, out q); }).ToList();
                    if (picked.Any(i => i.IsNull)) { WriteMessageStatic("\n*Invalid selection*"); continue; }
                    ids = picked;
                }
                return Result(ids, filter);
            }
        }
        PromptSelectionResult Result(IEnumerable<ObjectId> ids, SelectionFilter filter)
        {
            var list = ids.Distinct().Where(i => filter == null || filter.Matches(Db.Get<Entity>(i))).ToArray();
            return list.Length == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, SelectionSet.FromObjectIds(list));
        }
        IEnumerable<ObjectId> Window(Point3d a, Point3d b, bool crossing)
        {
            var w = new Extents3d(new Point3d(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), 0), new Point3d(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), 0));
            foreach (var e in ModelSpace)
            {
                var x = Ext(e);
                if (x.IsEmpty) continue;
                bool inside = w.Contains(x.MinPoint) && w.Contains(x.MaxPoint);
                if (inside || (crossing && Touches(e, x, w))) yield return e.Id;
            }
        }
        static bool Touches(Entity e, Extents3d x, Extents3d w)
        {
            if (x.MaxPoint.X < w.MinPoint.X || x.MinPoint.X > w.MaxPoint.X || x.MaxPoint.Y < w.MinPoint.Y || x.MinPoint.Y > w.MaxPoint.Y) return false;
            var c = e as Curve;
            if (c == null || c.Verts == null) return true;
            if (c.Verts.Any(p => w.Contains(p))) return true;
            var box = new Polyline();
            int k = 0;
            foreach (var p in w.Corners) box.AddVertexAt(k++, new Point2d(p.X, p.Y), 0, 0, 0);
            box.Closed = true;
            var pts = new Point3dCollection();
            c.Intersect(box, Intersect.OnBothOperands, pts);
            return pts.Count > 0;
        }
        public void SetImpliedSelection(ObjectId[] selectedObjects) { implied = selectedObjects ?? new ObjectId[0]; }
        public PromptSelectionResult SelectImplied() { return Result(implied.Where(i => i.IsValid && !i.IsErased), null); }
    }
}
