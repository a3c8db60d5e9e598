// AutoCAD stand-in: Autodesk.AutoCAD.ApplicationServices (acmgd) and .Core (accoremgd), only the members the
// project calls. The net35 build (for Loader.NET35) compiles just Version and ShowAlertDialog.
using System;
#if !NET35
using System.Collections.Generic;
using System.Windows.Forms;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
#endif

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        /// <summary>The version the host reports (24.1 unless the host is started with --version).</summary>
        public static Version Version { get; set; } = new Version(24, 1);

        /// <summary>There is no alert box: the message goes to the host's output.</summary>
        public static void ShowAlertDialog(string message)
        {
            Console.Out.WriteLine("[Alert] " + message);
        }
#if !NET35
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static object GetSystemVariable(string name)
        {
            var doc = DocumentManager.MdiActiveDocument;
            object value;
            return doc != null && doc.Database.SystemVariables.TryGetValue(name.ToUpperInvariant(), out value) ? value : null;
        }

        public static void SetSystemVariable(string name, object value)
        {
            var doc = DocumentManager.MdiActiveDocument;
            if (doc != null) doc.Database.SystemVariables[name.ToUpperInvariant()] = value;
        }
#endif
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed class Application
    {
        public static Version Version { get { return Core.Application.Version; } }
        public static void ShowAlertDialog(string message) { Core.Application.ShowAlertDialog(message); }
#if !NET35
        public static DocumentCollection DocumentManager { get { return Core.Application.DocumentManager; } }
        public static object GetSystemVariable(string name) { return Core.Application.GetSystemVariable(name); }
        public static void ShowModelessDialog(Form form) { form.Show(); }
#endif
    }
#if !NET35

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; }
        public void Add(Document doc) { MdiActiveDocument = doc; }
    }

    public class Document
    {
        public Document(Database database, string name)
        {
            Database = database;
            Name = name;
            Editor = new Editor(this);
        }
        public Database Database { get; private set; }
        public Editor Editor { get; private set; }
        public string Name { get; set; }
        /// <summary>The instance that runs the instance command methods of a type in this document.</summary>
        internal readonly Dictionary<Type, object> CommandInstances = new Dictionary<Type, object>();
    }
#endif
}
