// AutoCAD stand-in: symbol tables (blocks, layers, text styles), the named objects dictionary and draw order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Newtonsoft.Json.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>An object that owns others, in order (entities of a block, records of a table, entries of a dictionary).</summary>
    public partial class Container : DBObject, IEnumerable
    {
        public Container() { ids = new List<ObjectId>(); }
        public IEnumerator GetEnumerator() { return Live.ToList().GetEnumerator(); }
    }

    public abstract partial class SymbolTable : Container
    {
        SymbolTableRecord Find(string name)
        {
            return Live.Select(i => db.Get<SymbolTableRecord>(i)).FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
        }
        public bool Has(string name) { return Find(name) != null; }
        public ObjectId this[string name]
        {
            get { var r = Find(name); if (r == null) throw new Runtime.Exception(ErrorStatus.KeyNotFound, name); return r.Id; }
        }
        public ObjectId Add(SymbolTableRecord record)
        {
            if (string.IsNullOrEmpty(record.Name) || Has(record.Name)) throw new Runtime.Exception(ErrorStatus.DuplicateRecordName, record.Name);
            return Own(record);
        }
    }

    public abstract partial class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
        internal override void Save(JObject o) { o["name"] = Name; }
        internal override void Load(JObject o) { Name = (string)o["name"] ?? Name; }
    }

    public partial class BlockTable : SymbolTable { }
    public partial class LayerTable : SymbolTable { }
    public partial class TextStyleTable : SymbolTable { }

    public partial class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public BlockTableRecord() { ids = new List<ObjectId>(); }
        public IEnumerator GetEnumerator() { return Live.ToList().GetEnumerator(); }
        public const string ModelSpace = "*Model_Space";
        public Point3d Origin { get; set; }
        public ObjectId AppendEntity(Entity entity) { return Own(entity); }
        internal ObjectId drawOrder;
        /// <summary>The block's draw order table, made when first asked for.</summary>
        public ObjectId DrawOrderTableId
        {
            get
            {
                if (!drawOrder.IsValid) { var t = new DrawOrderTable(); db.Add(t, this); drawOrder = t.Id; }
                return drawOrder;
            }
        }
        internal override void Save(JObject o) { base.Save(o); Put(o, "origin", Origin, Point3d.Origin); if (drawOrder.IsValid) o["drawOrderTable"] = drawOrder.Handle.ToString(); }
        internal override void Load(JObject o)
        {
            base.Load(o); Origin = P(o["origin"]);
            var t = o["drawOrderTable"];
            drawOrder = t == null || db == null ? ObjectId.Null : new ObjectId(db, Convert.ToInt64((string)t, 16));
        }
    }

    public partial class DrawOrderTable : Container
    {
        /// <summary>Every entity of the block, bottom first.</summary>
        public ObjectIdCollection GetFullDrawOrder(byte honorSortentsMask)
        {
            // The mask is ignored in this stub, while AutoCAD weighs it against the SORTENTS
            // setting.
            var own = db.Get<BlockTableRecord>(OwnerId).Live.ToList();
            return new ObjectIdCollection(ids.Where(own.Contains).Concat(own.Where(i => !ids.Contains(i))).ToArray());
        }
        public void MoveToBottom(ObjectIdCollection objectIds)
        {
            var m = objectIds.Cast<ObjectId>().ToList();
            ids = m.Concat(GetFullDrawOrder(0).Cast<ObjectId>().Where(i => !m.Contains(i))).ToList();
        }
    }

    public partial class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;
        public bool IsOff { get; set; }
        public bool IsFrozen { get; set; }
        public bool IsLocked { get; set; }
        internal override void Save(JObject o)
        {
            // Only the ACI index is saved, and Load always rebuilds it by ACI, so a true color or
            // color book color does not survive as it would in AutoCAD.
            base.Save(o); Put(o, "color", (int)Color.ColorIndex, 7); Put(o, "lineweight", (int)LineWeight, -3);
            Put(o, "off", IsOff, false); Put(o, "frozen", IsFrozen, false); Put(o, "locked", IsLocked, false);
        }
        internal override void Load(JObject o)
        {
            base.Load(o); Color = Color.FromColorIndex(ColorMethod.ByAci, Get<short>(o, "color", 7)); LineWeight = (LineWeight)Get(o, "lineweight", -3);
            IsOff = Get(o, "off", false); IsFrozen = Get(o, "frozen", false); IsLocked = Get(o, "locked", false);
        }
    }

    public partial struct FontDescriptor
    {
        public FontDescriptor(string typeFace, bool bold, bool italic, int characterSet, int pitchAndFamily)
        { TypeFace = typeFace; Bold = bold; Italic = italic; CharacterSet = characterSet; PitchAndFamily = pitchAndFamily; }
        public string TypeFace { get; private set; }
        public bool Bold { get; private set; }
        public bool Italic { get; private set; }
        public int CharacterSet { get; private set; }
        public int PitchAndFamily { get; private set; }
    }

    public partial class TextStyleTableRecord : SymbolTableRecord
    {
        public string FileName { get; set; } = "";
        public double TextSize { get; set; }
        public FontDescriptor Font { get; set; }
        internal override void Save(JObject o)
        {
            base.Save(o); Put(o, "font", FileName, ""); Put(o, "height", TextSize, 0.0);
            if (Font.TypeFace != null) o["typeface"] = new JArray(Font.TypeFace, Font.Bold, Font.Italic, Font.CharacterSet, Font.PitchAndFamily);
        }
        internal override void Load(JObject o)
        {
            base.Load(o); FileName = Get(o, "font", ""); TextSize = Get(o, "height", 0.0);
            var f = o["typeface"] as JArray;
            Font = f == null ? default(FontDescriptor) : new FontDescriptor((string)f[0], (bool)f[1], (bool)f[2], (int)f[3], (int)f[4]);
        }
    }

    public partial struct DBDictionaryEntry
    {
        public DBDictionaryEntry(string key, ObjectId value) { Key = key; Value = value; }
        public string Key { get; private set; }
        public ObjectId Value { get; private set; }
    }

    /// <summary>Keys compare without case, as in AutoCAD.</summary>
    public partial class DBDictionary : Container, IEnumerable<DBDictionaryEntry>
    {
        public DBDictionary() { keys = new List<string>(); }
        int IndexOf(string key)
        {
            for (int i = 0; i < ids.Count; i++)
                if (string.Equals(keys[i], key, StringComparison.OrdinalIgnoreCase) && ids[i].IsValid && !ids[i].IsErased) return i;
            return -1;
        }
        public bool Contains(string key) { return IndexOf(key) >= 0; }
        public ObjectId GetAt(string key)
        {
            int i = IndexOf(key);
            if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound, key);
            return ids[i];
        }
        /// <summary>Adds the object under the key (into the drawing if it is not there yet); an object already under it is erased.</summary>
        public ObjectId SetAt(string key, DBObject value)
        {
            int i = IndexOf(key);
            if (i >= 0) { ids[i].GetObject(OpenMode.ForWrite).Erase(); ids.RemoveAt(i); keys.RemoveAt(i); }
            if (value.db == null) return Own(value, key);
            ids.Add(value.Id); keys.Add(key); value.OwnerId = Id;
            return value.Id;
        }
        public ObjectId Remove(string key)
        {
            int i = IndexOf(key);
            if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound, key);
            var id = ids[i];
            ids.RemoveAt(i); keys.RemoveAt(i);
            return id;
        }
        public new IEnumerator<DBDictionaryEntry> GetEnumerator()
        {
            return Enumerable.Range(0, ids.Count).Where(i => ids[i].IsValid && !ids[i].IsErased)
                .Select(i => new DBDictionaryEntry(keys[i], ids[i])).ToList().GetEnumerator();
        }
    }

    public static partial class SymbolUtilityServices
    {
        public static ObjectId GetBlockModelSpaceId(Database db) { return db.Get<BlockTable>(db.BlockTableId)[BlockTableRecord.ModelSpace]; }
    }

    public static partial class HostApplicationServices
    {
        public static Database WorkingDatabase { get; set; }
    }
}
