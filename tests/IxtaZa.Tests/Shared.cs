using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using AcadStandIn;

namespace IxtaZa.Tests
{
    /// <summary>What the tests share: hand-written drawings in the in-process host, registered sections, and running code as a
    /// user meets it (prompts answered from Host.Input, windows answered by closing them).</summary>
    static class Shared
    {
        /// <summary>Writes a drawing of these entities (JSON objects, ' for "), with <paramref name="more"/> members before
        /// them (e.g. "'layers':[…],"), and opens it.</summary>
        internal static Document Open(IEnumerable<string> entities, string more = "")
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dwg");
            File.WriteAllText(path, ("{" + more + "'entities':[" + string.Join(",", entities) + "]}").Replace('\'', '"'));
            return Host.Start(path);
        }

        internal static string Pl(string layer, bool closed, params double[] xy) => "{'type':'Polyline','layer':'" + layer + "','closed':" + (closed ? "true" : "false")
            + ",'vertices':[" + string.Join(",", Enumerable.Range(0, xy.Length / 2).Select(i => "[" + xy[2 * i] + "," + xy[2 * i + 1] + "]")) + "]}";

        /// <summary>A section as the registration reads it: design reference line DONG from (x, y - 9) up to the centre (x, y),
        /// pile name on COC (none when null), chainage on LYTRINH, design level "CĐTK: <paramref name="cdtk"/>" on TK.</summary>
        internal static IEnumerable<string> Section(double x, string tenCoc, string lyTrinh, string cdtk, double y = 9)
        {
            yield return $"{{'type':'Line','layer':'DONG','start':[{x},{y - 9}],'end':[{x},{y}]}}";
            if (tenCoc != null) yield return $"{{'type':'DBText','layer':'COC','position':[{x - 3},{y - 12}],'height':1,'text':'{tenCoc}'}}";
            yield return $"{{'type':'DBText','layer':'LYTRINH','position':[{x - 3},{y - 14}],'height':1,'text':'{lyTrinh}'}}";
            yield return $"{{'type':'MText','layer':'TK','location':[{x + 1},{y + 2}],'height':1,'contents':'CĐTK: {cdtk}'}}";
        }

        /// <summary>"Đăng ký hàng loạt" on the sections the window selects.</summary>
        internal static bool Register(Document doc, string window = "W -50,-50 250,50")
        {
            Host.Input = new StringReader(window + "\n");
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                bool ok = CL_DangKyMC.HangLoat(tr, doc, doc.Database, doc.Editor, "COC|256", "LYTRINH|256", "DONG|256", "TK|256");
                tr.Commit();
                return ok;
            }
        }

        internal static List<EntInfo> All(Database db)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction()) return Functions.Get_Ent_All(tr, db);
        }

        /// <summary>Runs the action, closing every window it opens (Form1 too only when <paramref name="all"/>); returns what
        /// it printed and, after "\n[Box] ", each window's message (or "Type: title").</summary>
        internal static string Answering(Action action, bool all = false)
        {
            var said = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(said);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => all || !(f is Form1)).ToList())
                {
                    said.Write("\n[Box] " + (f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) ?? f.GetType().Name + ": " + f.Text));
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); Console.SetOut(console); }
            return said.ToString();
        }

        internal static T Field<T>(Form1 f, string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        /// <summary>Runs a private handler of the form as a click does, <paramref name="input"/> answering the prompts.</summary>
        internal static string Click(Form1 f, string handler, string input = "")
        {
            Host.Input = new StringReader(input);
            return Answering(() => typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty }));
        }
    }
}
