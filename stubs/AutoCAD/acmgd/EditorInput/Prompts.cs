// AutoCAD stand-in: prompt options and results, selection sets and filters of Autodesk.AutoCAD.EditorInput.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public partial class Keyword
    {
        internal Keyword(string g, string l, string d) { GlobalName = g; LocalName = l; DisplayName = d; }
        public string GlobalName { get; private set; }
        public string LocalName { get; private set; }
        public string DisplayName { get; private set; }
    }

    public partial class KeywordCollection : IEnumerable
    {
        readonly List<Keyword> items = new List<Keyword>();
        public void Add(string globalName) { Add(globalName, globalName, globalName); }
        public void Add(string globalName, string localName) { Add(globalName, localName, localName); }
        public void Add(string globalName, string localName, string displayName) { items.Add(new Keyword(globalName, localName, displayName)); }
        public string Default { get; set; }
        public int Count { get { return items.Count; } }
        public void Clear() { items.Clear(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public string GetDisplayString(bool showNoDefault) { return items.Count == 0 ? "" : " [" + string.Join("/", items.Select(k => k.DisplayName).ToArray()) + "]"; }
    }

    public abstract partial class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        internal string FullMessage
        {
            get
            {
                if (Keywords.Count == 0 || (Message ?? "").Contains("[")) return Message;
                string m = (Message ?? "").TrimEnd(' ', ':');
                return m + Keywords.GetDisplayString(true) + (Keywords.Default != null ? " <" + Keywords.Default + ">" : "") + ": ";
            }
        }
    }

    public partial class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public bool AllowNone { get; set; }
    }

    public partial class PromptEntityOptions : PromptOptions
    {
        internal readonly List<KeyValuePair<Type, bool>> Allowed = new List<KeyValuePair<Type, bool>>();
        internal string RejectMessage;
        public PromptEntityOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public void SetRejectMessage(string message) { RejectMessage = message; }
        public void AddAllowedClass(Type type, bool exactMatch)
        {
            if (RejectMessage == null) throw new Runtime.Exception(Runtime.ErrorStatus.NotApplicable, "SetRejectMessage must come first");
            Allowed.Add(new KeyValuePair<Type, bool>(type, exactMatch));
        }
    }

    public partial class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public bool AllowSpaces { get; set; }
        public string DefaultValue { get; set; } = "";
        public bool UseDefaultValue { get; set; }
    }

    public partial class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
    }

    public abstract partial class PromptNumericalOptions : PromptOptions
    {
        protected PromptNumericalOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public bool AllowZero { get; set; } = true;
        public bool AllowNegative { get; set; } = true;
        public bool UseDefaultValue { get; set; }
    }

    public partial class PromptDoubleOptions : PromptNumericalOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
        public double DefaultValue { get; set; }
    }

    public partial class PromptIntegerOptions : PromptNumericalOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        public int DefaultValue { get; set; }
    }

    public partial class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; }
        public bool SingleOnly { get; set; }
    }

    public partial class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult = null) { Status = status; StringResult = stringResult; }
        public PromptStatus Status { get; private set; }
        public string StringResult { get; internal set; }
        public override string ToString() { return "(" + Status + "," + StringResult + ")"; }
    }

    public partial class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, string keyword = null) : base(status, keyword) { }
        public Point3d Value { get; internal set; }
    }

    public partial class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status) : base(status) { }
        public ObjectId ObjectId { get; internal set; }
        public Point3d PickedPoint { get; internal set; }
    }

    public partial class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, string keyword) : base(status, keyword) { }
        public double Value { get; internal set; }
    }

    public partial class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus status, string keyword) : base(status, keyword) { }
        public int Value { get; internal set; }
    }

    public partial class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value) { Status = status; Value = value; }
        public PromptStatus Status { get; private set; }
        public SelectionSet Value { get; private set; }
    }

    public partial class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; private set; }
    }

    public partial class SelectionSet : IEnumerable
    {
        readonly ObjectId[] ids;
        SelectionSet(ObjectId[] ids) { this.ids = ids; }
        public static SelectionSet FromObjectIds(ObjectId[] ids) { return new SelectionSet(ids.ToArray()); }
        public int Count { get { return ids.Length; } }
        public SelectedObject this[int index] { get { return new SelectedObject(ids[index]); } }
        public ObjectId[] GetObjectIds() { return ids.ToArray(); }
        public IEnumerator GetEnumerator() { return ids.Select(i => new SelectedObject(i)).GetEnumerator(); }
    }

    /// <summary>All values must match (AND); supported codes: 0 type (DXF name), 1 text, 2 block name, 7 text style,
    /// 8 layer, 62 colour index, 370 lineweight. Names take AutoCAD wildcards (*, ?, comma lists, leading ~).</summary>
    public partial class SelectionFilter
    {
        readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] value) { values = value; }
        internal bool Matches(Entity e)
        {
            foreach (var v in values)
            {
                string s = Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture);
                switch (v.TypeCode)
                {
                    case 0: if (!Like(e.GetRXClass().DxfName, s)) return false; break;
                    case 1: if (!Like(e is DBText ? ((DBText)e).TextString : e is MText ? ((MText)e).Contents : null, s)) return false; break;
                    case 2: if (!Like(e is BlockReference ? ((BlockReference)e).Name : null, s)) return false; break;
                    case 7: if (!Like(e is DBText ? ((DBText)e).TextStyleName : null, s)) return false; break;
                    case 8: if (!Like(e.Layer, s)) return false; break;
                    case 62: if (e.ColorIndex != Convert.ToInt32(v.Value)) return false; break;
                    case 370: if ((int)e.LineWeight != Convert.ToInt32(v.Value)) return false; break;
                    default: throw new Runtime.Exception(Runtime.ErrorStatus.NotApplicable, "filter code " + v.TypeCode + " is not in the stand-in");
                }
            }
            return true;
        }
        static bool Like(string value, string pattern)
        {
            if (value == null) return false;
            bool not = pattern.StartsWith("~");
            bool any = (not ? pattern.Substring(1) : pattern).Split(',').Any(p =>
                Regex.IsMatch(value, "^" + Regex.Escape(p.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase));
            return any != not;
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>The current view, kept for GetCurrentView/SetCurrentView (there is no renderer).</summary>
    public partial class ViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Width { get; set; } = 1;
        public double Height { get; set; } = 1;
        public override object Clone() { return MemberwiseClone(); }
    }
}
