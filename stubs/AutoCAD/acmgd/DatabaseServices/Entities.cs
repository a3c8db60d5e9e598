// AutoCAD stand-in: texts, block references with attributes, and regions. There are no fonts: a text's extents are
// approximate (each character 0.7 x height wide, times the width factor). Regions are polygons; their booleans go to
// Clipper2. A circle becomes a 720-sided polygon in a region (area error about 1.3e-5 of the circle's).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Clipper2Lib;
using Newtonsoft.Json.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class DBText : Entity
    {
        Point3d pos, align;
        string style = "Standard";
        public Point3d Position
        {
            get { return IsDefaultAlignment ? pos : Anchor + Rot(Box().Item1, Baseline); }
            set { pos = value; }
        }
        public Point3d AlignmentPoint { get { return IsDefaultAlignment ? pos : align; } set { align = value; } }
        public double Height { get; set; } = 0.2;
        public string TextString { get; set; } = "";
        public double Rotation { get; set; }
        public double WidthFactor { get; set; } = 1;
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        public bool IsDefaultAlignment { get { return HorizontalMode == TextHorizontalMode.TextLeft && VerticalMode == TextVerticalMode.TextBase; } }
        public ObjectId TextStyleId
        {
            get { var t = db == null ? null : db.Get<TextStyleTable>(db.TextStyleTableId); return t != null && t.Has(style) ? t[style] : ObjectId.Null; }
            set { style = value.Database.Get<TextStyleTableRecord>(value).Name; }
        }
        Point3d Anchor { get { return IsDefaultAlignment ? pos : align; } }
        double Baseline { get { return VerticalMode == TextVerticalMode.TextTop ? -Height : VerticalMode == TextVerticalMode.TextVerticalMid || HorizontalMode == TextHorizontalMode.TextMid ? -Height / 2 : 0; } }
        /// <summary>Left and right of the text box along its direction, from the anchor.</summary>
        Tuple<double, double> Box()
        {
            double w = 0.7 * Height * WidthFactor * (TextString ?? "").Length;
            double x0 = HorizontalMode == TextHorizontalMode.TextRight ? -w : HorizontalMode == TextHorizontalMode.TextLeft ? 0 : -w / 2;
            return Tuple.Create(x0, x0 + w);
        }
        Vector3d Rot(double x, double y) { return new Vector3d(x * Math.Cos(Rotation) - y * Math.Sin(Rotation), x * Math.Sin(Rotation) + y * Math.Cos(Rotation), 0); }
        internal override IEnumerable<Point3d> ExtentPoints
        {
            get
            {
                var b = Box();
                foreach (var x in new[] { b.Item1, b.Item2 }) foreach (var y in new[] { Baseline, Baseline + Height }) yield return Anchor + Rot(x, y);
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            var x = (new Point3d(1, 0, 0).TransformBy(m) - Point3d.Origin.TransformBy(m));
            pos = pos.TransformBy(m); align = align.TransformBy(m); Height *= m.ScaleXY; Rotation += Math.Atan2(x.Y, x.X);
        }
        internal override void Save(JObject o)
        {
            base.Save(o);
            if (IsDefaultAlignment) o["position"] = J(pos); else o["alignment"] = J(align); Put(o, "height", Height, 0.2); o["text"] = TextString;
            Put(o, "rotation", Rotation, 0.0); Put(o, "widthFactor", WidthFactor, 1.0);
            Put(o, "horizontal", HorizontalMode.ToString(), "TextLeft"); Put(o, "vertical", VerticalMode.ToString(), "TextBase"); Put(o, "style", style, "Standard");
        }
        internal override void Load(JObject o)
        {
            base.Load(o);
            pos = P(o["position"]); align = P(o["alignment"]); Height = Get(o, "height", 0.2); TextString = Get(o, "text", "");
            Rotation = Get(o, "rotation", 0.0); WidthFactor = Get(o, "widthFactor", 1.0);
            HorizontalMode = (TextHorizontalMode)Enum.Parse(typeof(TextHorizontalMode), Get(o, "horizontal", "TextLeft"));
            VerticalMode = (TextVerticalMode)Enum.Parse(typeof(TextVerticalMode), Get(o, "vertical", "TextBase")); style = Get(o, "style", "Standard");
        }
    }

    public partial class AttributeDefinition : DBText
    {
        public string Tag { get; set; } = "";
        public string Prompt { get; set; } = "";
        public bool Invisible { get; set; }
        public bool Constant { get; set; }
        internal override void Save(JObject o) { base.Save(o); o["tag"] = Tag; Put(o, "prompt", Prompt, ""); Put(o, "invisible", Invisible, false); Put(o, "constant", Constant, false); }
        internal override void Load(JObject o) { base.Load(o); Tag = Get(o, "tag", ""); Prompt = Get(o, "prompt", ""); Invisible = Get(o, "invisible", false); Constant = Get(o, "constant", false); }
    }

    public partial class AttributeReference : DBText
    {
        public string Tag { get; set; } = "";
        public bool Invisible { get; set; }
        /// <summary>Takes the definition's tag, text, modes and look, placed by the block reference's transform.</summary>
        public void SetAttributeFromBlock(AttributeDefinition attDef, Matrix3d blkXform)
        {
            var j = attDef.ToJson();
            base.Load(j);
            Tag = attDef.Tag; Invisible = attDef.Invisible;
            TransformBy(blkXform);
        }
        internal override void Save(JObject o) { base.Save(o); o["tag"] = Tag; Put(o, "invisible", Invisible, false); }
        internal override void Load(JObject o) { base.Load(o); Tag = Get(o, "tag", ""); Invisible = Get(o, "invisible", false); }
    }

    public partial class MText : Entity
    {
        string style = "Standard";
        public Point3d Location { get; set; }
        public string Contents { get; set; } = "";
        /// <summary>The contents without formatting codes (paragraphs as new lines).</summary>
        public string Text { get { return System.Text.RegularExpressions.Regex.Replace(Contents.Replace("\\P", "\n"), @"\\[A-Za-z][^;\\]*;|[{}]", ""); } }
        public double TextHeight { get; set; } = 0.2;
        public double Width { get; set; }
        public double Rotation { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        /// <summary>
        /// Width and height here come from character counts and a fixed line spacing, where AutoCAD
        /// measures the text with its font.
        /// </summary>
        public double ActualWidth { get { return Math.Max(Width, Text.Split('\n').Max(l => l.Length) * 0.7 * TextHeight); } }
        public double ActualHeight { get { return TextHeight * (1.6667 * Text.Split('\n').Length - 0.6667); } }
        internal override IEnumerable<Point3d> ExtentPoints
        {
            get
            {
                int a = (int)Attachment - 1;
                double w = ActualWidth, h = ActualHeight, x0 = -(a % 3) * w / 2, y0 = -h + (a / 3) * h / 2;
                foreach (var x in new[] { x0, x0 + w }) foreach (var y in new[] { y0, y0 + h })
                    yield return Location + new Vector3d(x * Math.Cos(Rotation) - y * Math.Sin(Rotation), x * Math.Sin(Rotation) + y * Math.Cos(Rotation), 0);
            }
        }
        /// <summary>
        /// Rotation is left unchanged in this stub, so a rotating matrix moves the text without
        /// turning it. In AutoCAD the text turns with the matrix.
        /// </summary>
        public override void TransformBy(Matrix3d m) { Location = Location.TransformBy(m); TextHeight *= m.ScaleXY; Width *= m.ScaleXY; }
        internal override void Save(JObject o)
        {
            base.Save(o); o["location"] = J(Location); o["contents"] = Contents; Put(o, "height", TextHeight, 0.2); Put(o, "width", Width, 0.0);
            Put(o, "rotation", Rotation, 0.0); Put(o, "attachment", Attachment.ToString(), "TopLeft"); Put(o, "style", style, "Standard");
        }
        internal override void Load(JObject o)
        {
            base.Load(o); Location = P(o["location"]); Contents = Get(o, "contents", ""); TextHeight = Get(o, "height", 0.2); Width = Get(o, "width", 0.0);
            Rotation = Get(o, "rotation", 0.0); Attachment = (AttachmentPoint)Enum.Parse(typeof(AttachmentPoint), Get(o, "attachment", "TopLeft")); style = Get(o, "style", "Standard");
        }
    }

    public partial class AttributeCollection : IEnumerable
    {
        readonly BlockReference owner;
        internal AttributeCollection(BlockReference owner) { this.owner = owner; }
        public ObjectId AppendAttribute(AttributeReference attributeToAdd) { return owner.Own(attributeToAdd); }
        public IEnumerator GetEnumerator() { return owner.Live.ToList().GetEnumerator(); }
    }

    public partial class BlockReference : Entity
    {
        string block;
        /// <summary>The drawing whose block this is, kept by copies that are in no drawing (explode, clone).</summary>
        Database home;
        Database Db { get { return db ?? home; } }
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            ids = new List<ObjectId>();
            Position = position;
            home = blockTableRecord.Database;
            if (!blockTableRecord.IsNull) block = home.Get<BlockTableRecord>(blockTableRecord).Name;
        }
        public override object Clone() { var c = (BlockReference)base.Clone(); c.home = Db; return c; }
        BlockReference() : this(Point3d.Origin, ObjectId.Null) { }
        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
        public string Name { get { return block; } }
        public ObjectId BlockTableRecord { get { return Db.Get<BlockTable>(Db.BlockTableId)[block]; } }
        public AttributeCollection AttributeCollection { get { return new AttributeCollection(this); } }
        /// <summary>Block coordinates to drawing coordinates: scale, rotate, move (Z scaled only).</summary>
        public Matrix3d BlockTransform
        {
            get
            {
                var o = Db == null ? Point3d.Origin : Db.Get<BlockTableRecord>(BlockTableRecord).Origin;
                double c = Math.Cos(Rotation), s = Math.Sin(Rotation), sx = ScaleFactors.X, sy = ScaleFactors.Y;
                return Matrix3d.Affine(c * sx, -s * sy, Position.X - c * sx * o.X + s * sy * o.Y, s * sx, c * sy, Position.Y - s * sx * o.X - c * sy * o.Y, ScaleFactors.Z, Position.Z - ScaleFactors.Z * o.Z);
            }
        }
        /// <summary>Copies of the block's entities placed as this reference places them (attributes not included).</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            var m = BlockTransform;
            foreach (var id in Db.Get<BlockTableRecord>(BlockTableRecord).Live)
            {
                var e = (Entity)Db.Get<Entity>(id).Clone();
                e.TransformBy(m);
                entitySet.Add(e);
            }
        }
        internal override IEnumerable<Point3d> ExtentPoints
        {
            get
            {
                var parts = new DBObjectCollection();
                Explode(parts);
                foreach (Entity e in parts.Cast<Entity>().Where(e => !(e is AttributeDefinition)).Concat(Live.Select(i => db.Get<AttributeReference>(i)).Where(a => !a.Invisible)))
                {
                    var x = Extents3d.Empty;
                    try { x = e.GeometricExtents; } catch (Runtime.Exception) { continue; }
                    yield return x.MinPoint; yield return x.MaxPoint;
                }
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            var x = new Point3d(1, 0, 0).TransformBy(m) - Point3d.Origin.TransformBy(m);
            Position = Position.TransformBy(m); Rotation += Math.Atan2(x.Y, x.X);
            ScaleFactors = new Scale3d(ScaleFactors.X * m.ScaleXY, ScaleFactors.Y * m.ScaleXY, ScaleFactors.Z);
            if (db != null) foreach (var id in Live) ((Entity)id.GetObject(OpenMode.ForWrite)).TransformBy(m);
        }
        internal override void Save(JObject o)
        {
            base.Save(o); o["block"] = block; o["position"] = J(Position); Put(o, "rotation", Rotation, 0.0);
            if (ScaleFactors.X != 1 || ScaleFactors.Y != 1 || ScaleFactors.Z != 1) o["scale"] = new JArray(ScaleFactors.X, ScaleFactors.Y, ScaleFactors.Z);
        }
        internal override void Load(JObject o)
        {
            base.Load(o); block = (string)o["block"]; Position = P(o["position"]); Rotation = Get(o, "rotation", 0.0);
            var s = o["scale"];
            ScaleFactors = s == null ? new Scale3d(1) : new Scale3d((double)s[0], (double)s[1], (double)s[2]);
        }
    }

    public partial struct RegionAreaProperties
    {
        public Point2d Centroid { get; internal set; }
    }

    public partial class Region : Entity
    {
        internal PathsD loops = new PathsD();
        public Region() { }
        public double Area { get { return Math.Abs(Clipper.Area(loops)); } }
        internal override IEnumerable<Point3d> ExtentPoints { get { return loops.SelectMany(l => l).Select(p => new Point3d(p.x, p.y, 0)); } }

        /// <summary>One region for each closed curve and for each smallest loop that open curves make by meeting end to end.</summary>
        public static DBObjectCollection CreateFromCurves(DBObjectCollection curveSegments)
        {
            var res = new DBObjectCollection();
            var open = new List<Curve>();
            foreach (DBObject o in curveSegments)
            {
                var c = o as Curve;
                if (c == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "not a curve");
                var ci = c as Circle;
                if (ci != null) res.Add(Make(ci, Enumerable.Range(0, 720).Select(i => ci.GetPointAtParameter(i * Math.PI / 360))));
                else if (c.Closed) res.Add(Make(c, c.Verts));
                else open.Add(c);
            }
            foreach (var face in Faces(open)) res.Add(Make(face.Item1, face.Item2));
            return res;
        }
        static Region Make(Entity from, IEnumerable<Point3d> pts)
        {
            var path = new PathD(pts.Select(p => new PointD(p.X, p.Y)));
            if (Clipper.Area(path) < 0) path.Reverse();
            var r = from.Props(new Region());
            r.loops.Add(path);
            return r;
        }

        /// <summary>Bounded faces of the graph the open curves make (curves hanging loose are dropped first).</summary>
        static IEnumerable<Tuple<Curve, List<Point3d>>> Faces(List<Curve> curves)
        {
            var nodes = new List<Point3d>();
            Func<Point3d, int> node = p =>
            {
                int i = nodes.FindIndex(q => q.DistanceTo(p) <= 1e-6 * Math.Max(1, Math.Abs(p.X) + Math.Abs(p.Y)));
                if (i < 0) { nodes.Add(p); i = nodes.Count - 1; }
                return i;
            };
            var edges = curves.Select(c => new { c, pts = c.Verts, u = node(c.StartPoint), v = node(c.EndPoint) }).ToList();
            foreach (var e in edges.Where(e => e.u == e.v)) yield return Tuple.Create(e.c, e.pts);
            edges.RemoveAll(e => e.u == e.v);
            while (true)
            {
                var deg = new int[nodes.Count];
                foreach (var e in edges) { deg[e.u]++; deg[e.v]++; }
                if (edges.RemoveAll(e => deg[e.u] < 2 || deg[e.v] < 2) == 0) break;
            }
            // Half-edge 2k runs along edge k, 2k+1 against it; the face on the left is followed by turning as far right as possible.
            Func<int, List<Point3d>> pts = h => { var l = edges[h / 2].pts.ToList(); if (h % 2 == 1) l.Reverse(); return l; };
            Func<int, int> from = h => h % 2 == 0 ? edges[h / 2].u : edges[h / 2].v;
            Func<int, double> angle = h => { var l = pts(h); return Math.Atan2(l[1].Y - l[0].Y, l[1].X - l[0].X); };
            var outgoing = Enumerable.Range(0, edges.Count * 2).GroupBy(from).ToDictionary(g => g.Key, g => g.OrderBy(angle).ToList());
            var seen = new HashSet<int>();
            for (int h0 = 0; h0 < edges.Count * 2; h0++)
            {
                if (seen.Contains(h0)) continue;
                var ring = new List<Point3d>();
                int h = h0;
                while (seen.Add(h))
                {
                    var l = pts(h);
                    ring.AddRange(l.Take(l.Count - 1));
                    var at = outgoing[from(h ^ 1)];
                    h = at[(at.IndexOf(h ^ 1) + at.Count - 1) % at.Count];
                }
                if (h == h0 && Curve.SignedArea(ring) > 1e-12) yield return Tuple.Create(edges[h0 / 2].c, ring);
            }
        }

        public void BooleanOperation(BooleanOperationType operation, Region otherRegion)
        {
            var t = operation == BooleanOperationType.BoolUnite ? ClipType.Union : operation == BooleanOperationType.BoolIntersect ? ClipType.Intersection : ClipType.Difference;
            loops = Clipper.BooleanOp(t, loops, otherRegion.loops, FillRule.NonZero, 8);
            otherRegion.loops = new PathsD();
        }

        /// <summary>A region of several separate faces explodes into one region per face; a single face into the lines of its loops.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            var outers = loops.Where(l => Clipper.Area(l) > 0).ToList();
            if (outers.Count > 1)
                foreach (var o in outers)
                {
                    var r = Props(new Region());
                    r.loops.Add(o);
                    r.loops.AddRange(loops.Where(l => Clipper.Area(l) < 0 && Clipper.PointInPolygon(l[0], o) != PointInPolygonResult.IsOutside));
                    entitySet.Add(r);
                }
            else
                foreach (var l in loops)
                    for (int i = 0; i < l.Count; i++)
                        entitySet.Add(Props(new Line(new Point3d(l[i].x, l[i].y, 0), new Point3d(l[(i + 1) % l.Count].x, l[(i + 1) % l.Count].y, 0))));
        }

        /// <summary>The centroid is given in the frame origin/xAxis/yAxis.</summary>
        public RegionAreaProperties AreaProperties(ref Point3d origin, ref Vector3d xAxis, ref Vector3d yAxis)
        {
            double a = 0, cx = 0, cy = 0;
            foreach (var l in loops)
                for (int i = 0; i < l.Count; i++)
                {
                    PointD p = l[i], q = l[(i + 1) % l.Count];
                    double k = p.x * q.y - q.x * p.y;
                    a += k; cx += (p.x + q.x) * k; cy += (p.y + q.y) * k;
                }
            var c = a == 0 ? Point3d.Origin : new Point3d(cx / (3 * a), cy / (3 * a), 0);
            var v = c - origin;
            return new RegionAreaProperties { Centroid = new Point2d(v.DotProduct(xAxis.GetNormal()), v.DotProduct(yAxis.GetNormal())) };
        }

        public override void TransformBy(Matrix3d m)
        {
            loops = new PathsD(loops.Select(l => new PathD(l.Select(p => { var q = new Point3d(p.x, p.y, 0).TransformBy(m); return new PointD(q.X, q.Y); }))));
        }
        internal override void Save(JObject o) { base.Save(o); o["loops"] = new JArray(loops.Select(l => new JArray(l.Select(p => new JArray(p.x, p.y))))); }
        internal override void Load(JObject o)
        {
            base.Load(o);
            loops = new PathsD((o["loops"] ?? new JArray()).Select(l => new PathD(l.Select(p => new PointD((double)p[0], (double)p[1])))));
        }
    }
}
