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
    public abstract partial class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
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
        public void SetRejectMessage(string message) { RejectMessage = message; }
        public void AddAllowedClass(Type type, bool exactMatch)
        {
            if (RejectMessage == null) throw new Runtime.Exception(Runtime.ErrorStatus.NotApplicable, "SetRejectMessage must come first");
            Allowed.Add(new KeyValuePair<Type, bool>(type, exactMatch));
        }
    }

    public partial class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; }
    }

    public partial class PromptResult
    {
        internal PromptResult(PromptStatus status) { Status = status; }
        public PromptStatus Status { get; private set; }
    }

    public partial class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status) : base(status) { }
        public Point3d Value { get; internal set; }
    }

    public partial class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status) : base(status) { }
        public ObjectId ObjectId { get; internal set; }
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
        public ObjectId[] GetObjectIds() { return ids.ToArray(); }
        public IEnumerator GetEnumerator() { return ids.Select(i => new SelectedObject(i)).GetEnumerator(); }
    }

    /// <summary>All values must match (AND); the code the project filters by: 0 type (DXF name), with AutoCAD wildcards
    /// (*, ?, comma lists, leading ~).</summary>
    public partial class SelectionFilter
    {
        readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] value) { values = value; }
        internal bool Matches(Entity e)
        {
            foreach (var v in values)
            {
                // Any code but 0 throws here, while AutoCAD also filters on layer, color, other
                // DXF codes and relational operators.
                if (v.TypeCode != 0) throw new Runtime.Exception(Runtime.ErrorStatus.NotApplicable, "filter code " + v.TypeCode + " is not in the stand-in");
                if (!Like(e.GetRXClass().DxfName, (string)v.Value)) return false;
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
