// AutoCAD stand-in: Autodesk.AutoCAD.DatabaseServices.Database, the drawing held in memory, its ObjectIds and
// transactions, and its file: the stand-in's own plain JSON (README "Drawing file"). A transaction keeps the state of
// every object it opens or creates; disposed without Commit it puts them back (nested transactions hand theirs up).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Runtime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial struct ObjectId : IEquatable<ObjectId>
    {
        internal ObjectId(Database db, long handle) { Database = db; h = handle; }
        readonly long h;
        public Database Database { get; private set; }
        public static ObjectId Null { get { return default(ObjectId); } }
        public bool IsNull { get { return Database == null; } }
        public bool IsValid { get { return Database != null && Database.objects.ContainsKey(h); } }
        public bool IsErased { get { return IsValid && Database.objects[h].IsErased; } }
        public Handle Handle { get { return new Handle(h); } }
        /// <summary>Opened through the top transaction when there is one (so that its rollback covers the change).</summary>
        public DBObject GetObject(OpenMode mode)
        {
            var top = Database == null ? null : Database.TransactionManager.TopTransaction;
            return top != null ? top.GetObject(this, mode) : Database.Open(this, mode, false);
        }
        public bool Equals(ObjectId o) { return Database == o.Database && h == o.h; }
        public override bool Equals(object o) { return o is ObjectId && Equals((ObjectId)o); }
        public override int GetHashCode() { return h.GetHashCode(); }
        public static bool operator ==(ObjectId a, ObjectId b) { return a.Equals(b); }
        public static bool operator !=(ObjectId a, ObjectId b) { return !a.Equals(b); }
        public override string ToString() { return "(" + h + ")"; }
    }

    public partial class Database : IDisposable
    {
        internal readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        long nextHandle = 0x100;

        /// <summary>System variables of the drawing (LWDISPLAY, GRIDMODE, ...), by upper-case name.</summary>
        public Dictionary<string, object> SystemVariables { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public Database() : this(true, true) { }
        /// <summary>
        /// The noDocument flag is ignored in this stub; in AutoCAD it decides whether the new
        /// database is tied to the current document.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            if (buildDefaultDrawing) Init();
            if (HostApplicationServices.WorkingDatabase == null) HostApplicationServices.WorkingDatabase = this;
        }
        /// <summary>The empty drawing: the tables with model space, layer 0 and text style Standard, and the named objects dictionary.</summary>
        void Init()
        {
            objects.Clear(); SystemVariables.Clear(); nextHandle = 0x100;
            var bt = Fixed(new BlockTable(), 1); Fixed(new LayerTable(), 2); Fixed(new TextStyleTable(), 3); Fixed(new DBDictionary(), 0xC);
            bt.ids.Add(Fixed(new BlockTableRecord { Name = BlockTableRecord.ModelSpace }, 0x1F, bt).Id);
            Get<LayerTable>(LayerTableId).ids.Add(Fixed(new LayerTableRecord { Name = "0" }, 0x10, objects[2]).Id);
            Get<TextStyleTable>(TextStyleTableId).ids.Add(Fixed(new TextStyleTableRecord { Name = "Standard", FileName = "txt.shx" }, 0x11, objects[3]).Id);
            foreach (var v in new Dictionary<string, object> { { "CLAYER", "0" }, { "TEXTSTYLE", "Standard" }, { "LWDISPLAY", (short)0 }, { "GRIDMODE", (short)0 }, { "SNAPMODE", (short)0 } })
                SystemVariables[v.Key] = v.Value;
        }
        T Fixed<T>(T o, long handle, DBObject owner = null) where T : DBObject
        {
            o.db = this; o.handle = handle; objects[handle] = o;
            if (owner != null) o.OwnerId = owner.Id;
            return o;
        }

        public ObjectId BlockTableId { get { return new ObjectId(this, 1); } }
        public ObjectId LayerTableId { get { return new ObjectId(this, 2); } }
        public ObjectId TextStyleTableId { get { return new ObjectId(this, 3); } }
        public ObjectId NamedObjectsDictionaryId { get { return new ObjectId(this, 0xC); } }
        public ObjectId CurrentSpaceId { get { return SymbolUtilityServices.GetBlockModelSpaceId(this); } }
        public TransactionManager TransactionManager { get; private set; }
        /// <summary>
        /// Disposing frees nothing in this stub. In AutoCAD it deletes the unmanaged drawing, after
        /// which the database cannot be used.
        /// </summary>
        public void Dispose() { }

        internal T Get<T>(ObjectId id) where T : DBObject { DBObject o; return objects.TryGetValue(id.Handle.Value, out o) ? o as T : null; }

        internal DBObject Open(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.Database != this || !id.IsValid) throw new Runtime.Exception(id.IsNull ? ErrorStatus.NullObjectId : ErrorStatus.InvalidInput);
            var o = objects[id.Handle.Value];
            if (o.IsErased && !openErased) throw new Runtime.Exception(ErrorStatus.WasErased);
            if (mode == OpenMode.ForWrite) o.IsWriteEnabled = true;
            return o;
        }

        /// <summary>Puts a new object into the drawing, owned by <paramref name="owner"/>.</summary>
        internal void Add(DBObject o, DBObject owner, long handle = 0)
        {
            if (o.db != null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "already in a drawing");
            if (handle == 0 || objects.ContainsKey(handle)) handle = nextHandle;
            nextHandle = Math.Max(nextHandle, handle + 1);
            Fixed(o, handle, owner);
            o.IsWriteEnabled = true;
            var top = TransactionManager.TopTransaction;
            if (top != null) top.Log(o, true);
        }

        internal void Remove(DBObject o) { objects.Remove(o.handle); o.db = null; }

        // ---- the drawing file ----

        /// <summary>Reads a drawing of the stand-in's JSON format into this (empty) database.</summary>
        public void ReadDwgFile(string fileName, FileShare sharing, bool allowCPConversion, string password)
        {
            // The sharing mode, the code page flag and the password are ignored in this stub;
            // AutoCAD applies them when it opens a DWG file.
            if (!File.Exists(fileName)) throw new Runtime.Exception(ErrorStatus.FileNotFound, fileName);
            JObject j;
            try { j = JObject.Parse(File.ReadAllText(fileName)); }
            catch (JsonException ex) { throw new Runtime.Exception(ErrorStatus.InvalidFileFormat, fileName + ": " + ex.Message); }
            Init();
            Load(j);
        }

        /// <summary>
        /// The version is ignored in this stub; AutoCAD writes the file in the DWG version given.
        /// </summary>
        public void SaveAs(string fileName, DwgVersion version)
        {
            // Number arrays (points) stay on one line, so that the file reads and writes easily by hand.
            string text = Regex.Replace(ToJson().ToString(Formatting.Indented), @"\[[-\s\d.,eE+]*\]", m => Regex.Replace(m.Value, @"\s+", ""));
            File.WriteAllText(fileName, Regex.Replace(text, @"\[\s*(-?\d+),\s*(""(?:[^""\\]|\\.)*""|true|false|null)\s*\]", "[$1,$2]"));
        }

        JObject ToJson()
        {
            var j = new JObject();
            j["sysvars"] = JObject.FromObject(SystemVariables.OrderBy(v => v.Key).ToDictionary(v => v.Key, v => v.Value));
            j["layers"] = new JArray(Get<LayerTable>(LayerTableId).Live.Select(i => Write(objects[i.Handle.Value])));
            j["textStyles"] = new JArray(Get<TextStyleTable>(TextStyleTableId).Live.Select(i => Write(objects[i.Handle.Value])));
            var ms = Get<BlockTableRecord>(CurrentSpaceId);
            j["blocks"] = new JArray(Get<BlockTable>(BlockTableId).Live.Where(i => i != ms.Id).Select(i => Write(objects[i.Handle.Value])));
            j["entities"] = Write(ms)["entities"];
            if (ms.drawOrder.IsValid) j["drawOrder"] = Write(objects[ms.drawOrder.Handle.Value])["order"];
            j["dictionary"] = Write(objects[0xC])["entries"];
            return j;
        }

        static readonly HashSet<string> tableTypes = new HashSet<string> { "LayerTableRecord", "TextStyleTableRecord", "BlockTableRecord", "DrawOrderTable" };

        /// <summary>An object as it stands in the file: its data, its type (where a list may hold several), its handle and what it owns.</summary>
        JObject Write(DBObject o)
        {
            var j = new JObject();
            string type = o.GetType().Name;
            if (!tableTypes.Contains(type)) j["type"] = type;
            j["handle"] = o.Handle.ToString();
            foreach (var p in o.ToJson().Properties()) j[p.Name] = p.Value;
            j.Remove("drawOrderTable");
            if (o.ids == null) return j;
            if (o is DBDictionary)
            {
                var e = new JObject();
                foreach (var d in (DBDictionary)o) e[d.Key] = Write(objects[d.Value.Handle.Value]);
                j["entries"] = e;
            }
            else if (o is DrawOrderTable) j["order"] = new JArray(((DrawOrderTable)o).GetFullDrawOrder(0).Cast<ObjectId>().Select(i => i.Handle.ToString()));
            else j[o is BlockReference ? "attributes" : "entities"] = new JArray(o.Live.Select(i => Write(objects[i.Handle.Value])));
            if (o is BlockTableRecord && ((BlockTableRecord)o).drawOrder.IsValid && o.Id != CurrentSpaceId)
                j["drawOrder"] = Write(objects[((BlockTableRecord)o).drawOrder.Handle.Value])["order"];
            return j;
        }

        void Load(JObject j)
        {
            foreach (var p in (j["sysvars"] as JObject ?? new JObject()).Properties())
                SystemVariables[p.Name] = p.Value.Type == JTokenType.Integer ? (object)(short)p.Value : p.Value.ToObject<object>();
            // Objects with a handle first, so that those without get fresh handles that clash with none.
            foreach (var t in j.Descendants().OfType<JObject>())
            {
                var h = t["handle"];
                if (h != null && h.Type == JTokenType.String) nextHandle = Math.Max(nextHandle, Convert.ToInt64((string)h, 16) + 1);
            }
            Table<LayerTableRecord>(j["layers"], LayerTableId);
            Table<TextStyleTableRecord>(j["textStyles"], TextStyleTableId);
            Table<BlockTableRecord>(j["blocks"], BlockTableId);
            var ms = Get<BlockTableRecord>(CurrentSpaceId);
            Read(new JObject { ["entities"] = j["entities"] ?? new JArray(), ["drawOrder"] = j["drawOrder"] }, ms);
            Read(new JObject { ["entries"] = j["dictionary"] ?? new JObject() }, objects[0xC]);
        }

        void Table<T>(JToken list, ObjectId tableId) where T : SymbolTableRecord, new()
        {
            var table = Get<SymbolTable>(tableId);
            foreach (JObject r in (list as JArray ?? new JArray()))
            {
                string name = (string)r["name"];
                if (table.Has(name)) { Read(r, objects[table[name].Handle.Value]); continue; }
                var rec = new T();
                Add(rec, table, Hex(r));
                table.ids.Add(rec.Id);
                Read(r, rec);
            }
        }

        static long Hex(JObject j) { var h = j["handle"]; return h == null ? 0 : Convert.ToInt64((string)h, 16); }

        /// <summary>Fills <paramref name="o"/> from its file form, creating what it owns.</summary>
        void Read(JObject j, DBObject o)
        {
            o.Load(j);
            var c = o;
            if (c.ids == null) return;
            var children = j["entities"] ?? j["attributes"];
            if (children != null)
                foreach (JObject e in children) Child(e, c, null);
            if (j["entries"] != null)
                foreach (var p in ((JObject)j["entries"]).Properties()) Child((JObject)p.Value, c, p.Name);
            if (j["drawOrder"] is JArray && o is BlockTableRecord)
                ((DrawOrderTable)objects[((BlockTableRecord)o).DrawOrderTableId.Handle.Value]).ids =
                    j["drawOrder"].Select(h => new ObjectId(this, Convert.ToInt64((string)h, 16))).ToList();
        }

        void Child(JObject e, DBObject owner, string key)
        {
            string type = (string)e["type"];
            var t = typeof(Database).Assembly.GetType("Autodesk.AutoCAD.DatabaseServices." + type);
            if (t == null || !typeof(DBObject).IsAssignableFrom(t)) throw new Runtime.Exception(ErrorStatus.InvalidFileFormat, "unknown type " + type);
            var o = (DBObject)Activator.CreateInstance(t, true);
            Add(o, owner, Hex(e));
            owner.ids.Add(o.Id);
            if (owner.keys != null) owner.keys.Add(key);
            Read(e, o);
        }
    }

    public partial class TransactionManager
    {
        readonly Database db;
        internal readonly List<Transaction> stack = new List<Transaction>();
        internal TransactionManager(Database db) { this.db = db; }
        public Transaction StartTransaction() { var t = new Transaction(db, this); stack.Add(t); return t; }
        public Transaction TopTransaction { get { return stack.Count == 0 ? null : stack[stack.Count - 1]; } }
    }

    public partial class Transaction : DisposableWrapper
    {
        readonly Database db;
        readonly TransactionManager manager;
        bool ended;
        /// <summary>State of each object before this transaction first touched it; null state = created inside it.</summary>
        readonly Dictionary<DBObject, Saved> log = new Dictionary<DBObject, Saved>();

        internal class Saved
        {
            internal JObject Json; internal List<ObjectId> Ids; internal List<string> Keys; internal bool Erased; internal ObjectId Owner; internal long Handle;
        }

        internal Transaction(Database db, TransactionManager manager) { this.db = db; this.manager = manager; }

        internal void Log(DBObject o, bool created = false)
        {
            if (ended || log.ContainsKey(o)) return;
            log[o] = created ? null : new Saved
            {
                Json = o.ToJson(), Ids = o.ids == null ? null : o.ids.ToList(), Keys = o.keys == null ? null : o.keys.ToList(),
                Erased = o.IsErased, Owner = o.OwnerId, Handle = o.handle
            };
        }

        public DBObject GetObject(ObjectId id, OpenMode mode) { return GetObject(id, mode, false); }
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            var o = db.Open(id, mode, openErased);
            Log(o);
            return o;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            // The add flag is ignored in this stub, so false still logs the object. In AutoCAD,
            // false takes the object back out of the transaction.
            if (obj.db == null) throw new Runtime.Exception(ErrorStatus.NotInDatabase);
            Log(obj, true);
        }

        public void Commit()
        {
            if (ended) return;
            End();
            var parent = manager.TopTransaction;
            if (parent != null)
                foreach (var e in log) if (!parent.log.ContainsKey(e.Key)) parent.log[e.Key] = e.Value;
        }

        public void Abort()
        {
            if (ended) return;
            End();
            foreach (var e in log)
            {
                var o = e.Key;
                if (e.Value == null) { if (o.db == db) db.Remove(o); continue; }
                if (o.db == null) { o.db = db; o.handle = e.Value.Handle; db.objects[o.handle] = o; }
                o.Load(e.Value.Json);
                o.IsErased = e.Value.Erased; o.OwnerId = e.Value.Owner;
                o.ids = e.Value.Ids; o.keys = e.Value.Keys;
            }
        }

        void End()
        {
            ended = true;
            manager.stack.Remove(this);
            foreach (var o in log.Keys) o.IsWriteEnabled = false;
        }

        protected override void DeleteUnmanagedObject() { if (!ended) Abort(); }
    }
}
