// AutoCAD stand-in: DBObject, Entity, RXClass, Color, Extents3d, collections, Xrecord/ResultBuffer/TypedValue.
// Every object stores itself as JSON (Save/Load): the same form serves the drawing file, Clone and the undo log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Newtonsoft.Json.Linq;

namespace Autodesk.AutoCAD.Runtime
{
    public partial class DisposableWrapper : IDisposable
    {
        public bool IsDisposed { get; private set; }
        public void Dispose() { if (!IsDisposed) DeleteUnmanagedObject(); IsDisposed = true; }
        protected virtual void DeleteUnmanagedObject() { }
    }

    public partial class RXObject : DisposableWrapper
    {
        public RXClass GetRXClass() { return RXClass.GetClass(GetType()); }
    }

    public partial class RXClass
    {
        static readonly Dictionary<Type, RXClass> classes = new Dictionary<Type, RXClass>();
        RXClass(Type t) { Type = t; }
        internal Type Type { get; private set; }
        /// <summary>ObjectARX class name: AcDbLine, AcDbPolyline, ...</summary>
        public string Name { get { return "AcDb" + Names.Item1; } }
        /// <summary>DXF name: LINE, LWPOLYLINE, INSERT, ...</summary>
        public string DxfName { get { return Names.Item2; } }
        Tuple<string, string> Names
        {
            get
            {
                switch (Type.Name)
                {
                    case "DBText": return Tuple.Create("Text", "TEXT");
                    case "Polyline": return Tuple.Create("Polyline", "LWPOLYLINE");
                    case "Polyline2d": return Tuple.Create("2dPolyline", "POLYLINE");
                    case "Polyline3d": return Tuple.Create("3dPolyline", "POLYLINE");
                    case "AttributeReference": return Tuple.Create("Attribute", "ATTRIB");
                    case "AttributeDefinition": return Tuple.Create("AttributeDefinition", "ATTDEF");
                    case "BlockReference": return Tuple.Create("BlockReference", "INSERT");
                    case "DBDictionary": return Tuple.Create("Dictionary", "DICTIONARY");
                    case "DBObject": return Tuple.Create("Object", "");
                    default: return Tuple.Create(Type.Name, Type.Name.ToUpperInvariant());
                }
            }
        }
        public static RXClass GetClass(Type t)
        {
            lock (classes)
            {
                RXClass c;
                if (!classes.TryGetValue(t, out c)) classes[t] = c = new RXClass(t);
                return c;
            }
        }
        public override string ToString() { return Name; }
    }
}

namespace Autodesk.AutoCAD.Colors
{
    public sealed partial class Color
    {
        Color(short index) { ColorIndex = index; }
        /// <summary>ACI 1..255, 256 = ByLayer, 0 = ByBlock.</summary>
        public short ColorIndex { get; private set; }
        /// <summary>
        /// The color method argument is ignored in this stub and only the index is kept, whereas
        /// AutoCAD's Color also records its ColorMethod.
        /// </summary>
        public static Color FromColorIndex(ColorMethod m, short index) { return new Color(index); }
        public override string ToString() { return ColorIndex == 256 ? "BYLAYER" : ColorIndex == 0 ? "BYBLOCK" : ColorIndex.ToString(); }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    using Autodesk.AutoCAD.Runtime;

    public partial struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; private set; }
        public override string ToString() { return Value.ToString("X"); }
    }

    public partial struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        internal bool IsEmpty { get { return MinPoint.X > MaxPoint.X; } }
        internal static Extents3d Empty { get { return new Extents3d(new Point3d(1e300, 1e300, 1e300), new Point3d(-1e300, -1e300, -1e300)); } }
        public void AddPoint(Point3d p)
        {
            MinPoint = new Point3d(Math.Min(MinPoint.X, p.X), Math.Min(MinPoint.Y, p.Y), Math.Min(MinPoint.Z, p.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, p.X), Math.Max(MaxPoint.Y, p.Y), Math.Max(MaxPoint.Z, p.Z));
        }
        public void AddExtents(Extents3d e) { if (!e.IsEmpty) { AddPoint(e.MinPoint); AddPoint(e.MaxPoint); } }
        internal IEnumerable<Point3d> Corners
        {
            get
            {
                yield return MinPoint; yield return new Point3d(MaxPoint.X, MinPoint.Y, MinPoint.Z);
                yield return MaxPoint; yield return new Point3d(MinPoint.X, MaxPoint.Y, MaxPoint.Z);
            }
        }
        internal bool Contains(Point3d p, double tol = 1e-9)
        {
            return p.X >= MinPoint.X - tol && p.X <= MaxPoint.X + tol && p.Y >= MinPoint.Y - tol && p.Y <= MaxPoint.Y + tol;
        }
        public override string ToString() { return "(" + MinPoint + "," + MaxPoint + ")"; }
    }

    public partial class DBObject : RXObject
    {
        internal Database db;
        internal long handle;
        public ObjectId Id { get { return db == null ? ObjectId.Null : new ObjectId(db, handle); } }
        public ObjectId ObjectId { get { return Id; } }
        public ObjectId OwnerId { get; internal set; }
        public Handle Handle { get { return new Handle(handle); } }
        public bool IsErased { get; internal set; }
        public bool IsWriteEnabled { get; internal set; }
        public void UpgradeOpen() { IsWriteEnabled = true; }
        public void Erase() { Erase(true); }
        public void Erase(bool erasing)
        {
            if (db == null) throw new Runtime.Exception(ErrorStatus.NotInDatabase);
            IsErased = erasing;
        }
        /// <summary>A copy that is not in any drawing.</summary>
        public virtual object Clone()
        {
            var c = (DBObject)Activator.CreateInstance(GetType(), true);
            c.Load(ToJson());
            return c;
        }
        internal JObject ToJson() { var o = new JObject(); Save(o); return o; }
        /// <summary>Writes the object's own data (not its handle); values equal to the defaults are left out.</summary>
        internal virtual void Save(JObject o) { }
        internal virtual void Load(JObject o) { }
        /// <summary>What the object owns, in order (entities of a block, records of a table, attributes of a block
        /// reference, entries of a dictionary with their keys); null when it owns nothing.</summary>
        internal List<ObjectId> ids;
        internal List<string> keys;
        internal IEnumerable<ObjectId> Live { get { return ids.Where(i => i.IsValid && !i.IsErased); } }
        internal ObjectId Own(DBObject o, string key = null)
        {
            if (db == null) throw new Runtime.Exception(ErrorStatus.NotInDatabase);
            db.Add(o, this);
            ids.Add(o.Id);
            if (keys != null) keys.Add(key);
            return o.Id;
        }

        internal static JToken J(Point3d p) { return p.Z == 0 ? new JArray(p.X, p.Y) : new JArray(p.X, p.Y, p.Z); }
        internal static Point3d P(JToken t)
        {
            if (t == null) return Point3d.Origin;
            var a = (JArray)t;
            return new Point3d((double)a[0], (double)a[1], a.Count > 2 ? (double)a[2] : 0);
        }
        internal static void Put(JObject o, string key, object value, object dflt)
        {
            if (!Equals(value, dflt)) o[key] = value is Point3d ? J((Point3d)value) : JToken.FromObject(value);
        }
        internal static T Get<T>(JObject o, string key, T dflt) { var t = o[key]; return t == null ? dflt : t.ToObject<T>(); }
    }

    public partial class Entity : DBObject
    {
        string layer = "0";
        public string Layer { get { return layer; } set { layer = value; } }
        public int ColorIndex { get; set; } = 256;
        /// <summary>
        /// In this stub, only a pair of curves is intersected and both marker arguments are
        /// ignored. Any other pair throws NotApplicable, whereas AutoCAD's IntersectWith also
        /// accepts entities that are not curves, such as block references and text.
        /// </summary>
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            var a = this as Curve; var b = entityPointer as Curve;
            if (a == null || b == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "intersections of " + GetType().Name + " and " + entityPointer.GetType().Name + " are not in the stand-in");
            a.Intersect(b, intersectType, points);
        }
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;
        public bool Visible { get; set; } = true;
        public void SetDatabaseDefaults() { SetDatabaseDefaults(db ?? HostApplicationServices.WorkingDatabase); }
        public void SetDatabaseDefaults(Database d)
        {
            if (d == null) return;
            object v;
            layer = d.SystemVariables.TryGetValue("CLAYER", out v) ? (string)v : "0";
            ColorIndex = 256; LineWeight = LineWeight.ByLayer;
        }
        public virtual Extents3d GeometricExtents
        {
            get
            {
                var e = Extents3d.Empty;
                foreach (var p in ExtentPoints) e.AddPoint(p);
                if (e.IsEmpty) throw new Runtime.Exception(ErrorStatus.InvalidExtents);
                return e;
            }
        }
        internal virtual IEnumerable<Point3d> ExtentPoints { get { yield break; } }
        /// <summary>
        /// Entity types that do not override this throw NotApplicable in this stub, whereas
        /// AutoCAD's Entity.TransformBy applies to every entity type.
        /// </summary>
        public virtual void TransformBy(Matrix3d m) { throw new Runtime.Exception(ErrorStatus.NotApplicable, GetType().Name + ".TransformBy is not in the stand-in"); }
        public virtual void Explode(DBObjectCollection entitySet) { throw new Runtime.Exception(ErrorStatus.NotApplicable, GetType().Name + " cannot be exploded"); }
        internal override void Save(JObject o)
        {
            Put(o, "layer", layer, "0"); Put(o, "color", ColorIndex, 256); Put(o, "lineweight", (int)LineWeight, -1);
            Put(o, "visible", Visible, true);
        }
        internal override void Load(JObject o)
        {
            layer = Get(o, "layer", "0"); ColorIndex = Get(o, "color", 256); LineWeight = (LineWeight)Get(o, "lineweight", -1);
            Visible = Get(o, "visible", true);
        }
        /// <summary>Entity properties copied to an entity made from this one (explode, offset, split).</summary>
        internal T Props<T>(T e) where T : Entity
        {
            e.layer = layer; e.ColorIndex = ColorIndex; e.LineWeight = LineWeight;
            return e;
        }
    }

    public partial class DBObjectCollection : DisposableWrapper, IEnumerable
    {
        readonly List<DBObject> items = new List<DBObject>();
        public int Count { get { return items.Count; } }
        public int Add(DBObject o) { items.Add(o); return items.Count - 1; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public partial class ObjectIdCollection : IEnumerable
    {
        readonly List<ObjectId> items = new List<ObjectId>();
        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] ids) { items.AddRange(ids); }
        public int Count { get { return items.Count; } }
        public int Add(ObjectId id) { items.Add(id); return items.Count - 1; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public partial struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; private set; }
        public object Value { get; private set; }
        public override string ToString() { return "(" + TypeCode + "," + Value + ")"; }
        /// <summary>The .NET type a DXF group code carries, as the real API hands it back.</summary>
        internal static TypedValue FromJson(JArray a)
        {
            int c = (int)a[0];
            JToken v = a[1];
            object value;
            if ((c >= 10 && c < 40) || (c >= 1010 && c < 1040)) value = P(v);
            else if ((c >= 40 && c < 60) || (c >= 140 && c < 150) || (c >= 1040 && c < 1060)) value = (double)v;
            else if ((c >= 60 && c < 80) || (c >= 170 && c < 180) || c == 1070 || (c >= 270 && c < 290) || (c >= 370 && c < 390)) value = (short)v;
            else if ((c >= 90 && c < 100) || c == 1071) value = (int)v;
            else if (c >= 160 && c < 170) value = (long)v;
            else if (c >= 290 && c < 300) value = (bool)v;
            else value = v.Type == JTokenType.Null ? null : (string)v;
            return new TypedValue(c, value);
        }
        internal JArray ToJson() { return new JArray(TypeCode, Value is Point3d ? DBObject.J((Point3d)Value) : JToken.FromObject(Value ?? "")); }
        static Point3d P(JToken t) { return DBObject.P(t); }
    }

    public partial class ResultBuffer : DisposableWrapper, IEnumerable
    {
        readonly List<TypedValue> items = new List<TypedValue>();
        public ResultBuffer() { }
        public ResultBuffer(params TypedValue[] values) { items.AddRange(values); }
        public TypedValue[] AsArray() { return items.ToArray(); }
        public ResultBufferEnumerator GetEnumerator() { return new ResultBufferEnumerator(items); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class ResultBufferEnumerator : IEnumerator
    {
        readonly List<TypedValue> items;
        int i = -1;
        internal ResultBufferEnumerator(List<TypedValue> items) { this.items = items; }
        public TypedValue Current { get { return items[i]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++i < items.Count; }
        public void Reset() { i = -1; }
    }

    public partial class Xrecord : DBObject
    {
        TypedValue[] data = new TypedValue[0];
        /// <summary>A copy of the stored values, as the real API returns a new buffer.</summary>
        public ResultBuffer Data
        {
            get { return data.Length == 0 ? null : new ResultBuffer(data); }
            set { data = value == null ? new TypedValue[0] : value.AsArray(); }
        }
        internal override void Save(JObject o) { o["data"] = new JArray(data.Select(v => v.ToJson())); }
        internal override void Load(JObject o)
        {
            var a = o["data"] as JArray;
            data = a == null ? new TypedValue[0] : a.Select(t => TypedValue.FromJson((JArray)t)).ToArray();
        }
    }
}
