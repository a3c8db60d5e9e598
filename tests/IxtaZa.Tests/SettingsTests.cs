using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace IxtaZa.Tests
{
    /// <summary>Settings that write the registry, each run in hosts of their own (their own HOME, so their own registry).</summary>
    public class SettingsTests
    {
        /// <summary>A plug-in folder of the test's own: IxtaZa.dll, the loader, the add-in manifest, and this assembly as
        /// app.dll (its RecordingApp is what active.txt names and its SettingsCommands tick the boxes).</summary>
        static HostProcess PluginFolder()
        {
            Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
            var h = new HostProcess("IxtaZa.dll", "Loader.NET48.dll", "IxtaZa.Contracts.dll", "IxtaZaExcelAddIn.vsto");
            string bin = Path.GetDirectoryName(typeof(SettingsTests).Assembly.Location);
            File.Copy(typeof(SettingsTests).Assembly.Location, h.Path_("app.dll"));
            foreach (string xunit in Directory.GetFiles(bin, "xunit.*.dll")) File.Copy(xunit, h.Path_(Path.GetFileName(xunit)));
            File.WriteAllText(h.Path_("active.txt"), "19=app.dll\n");
            return h;
        }

        /// <summary>Runs the command in a host that has IxtaZa.dll and app.dll loaded from the folder; returns what it printed.</summary>
        static string RunCommand(HostProcess h, string command)
        {
            int from = h.Printed.Length;
            return h.Run("", "NETLOAD " + h.Path_("IxtaZa.dll"), "NETLOAD " + h.Path_("app.dll"), command).Substring(from);
        }

        [Fact]
        public void StartWithAutoCadLoadsLoaderInNextHostUntilUnticked()
        {
            using (var h = PluginFolder())
            {
                RunCommand(h, "ixtazatest_khoidong_bat");
                int from = h.Printed.Length;
                string next = h.Run("", "hk").Substring(from);
                Assert.Contains("Loaded " + h.Path_("Loader.NET48.dll"), next);
                Assert.Contains(RecordingApp.Ran, next);

                RunCommand(h, "ixtazatest_khoidong_tat");
                from = h.Printed.Length;
                next = h.Run("", "hk").Substring(from);
                Assert.DoesNotContain("Loader.NET48", next);
                Assert.Contains("Unknown command \"HK\"", next);
            }
        }

        [Fact]
        public void ExcelAddInInstallsUpdatesAndUninstallsThroughInstaller()
        {
            using (var h = PluginFolder())
            {
                string output = RunCommand(h, "ixtazatest_excel");
                Assert.Contains("off: False 0.0.0.0", output);
                Assert.Contains("ticked: True 1.0.0.0\n[Box] Addin hỗ trợ in ấn trong Excel Có phiên bản mới 1.0.0.0", output);
                Assert.Contains("newer: True 1.0.0.1\n[Box] Addin hỗ trợ in ấn trong Excel Có phiên bản mới 1.0.0.1", output);
                Assert.Contains("unticked: False 0.0.0.0\n[Box] Đã tắt Addin", output);
            }
        }
    }

    /// <summary>Commands the SettingsTests run inside a host: they tick the settings boxes of a Form1 and print the result.</summary>
    public class SettingsCommands
    {
        static string Tick(Form1 f, string box, bool value) => Shared.Answering(() => Shared.Field<CheckBox>(f, box).Checked = value);

        [CommandMethod("ixtazatest_khoidong_bat")]
        public static void KhoiDongBat() { using (var f = new Form1()) Tick(f, "checkBox2", true); }

        [CommandMethod("ixtazatest_khoidong_tat")]
        public static void KhoiDongTat()
        {
            using (var f = new Form1()) { Tick(f, "checkBox2", true); Tick(f, "checkBox2", false); }
        }

        [CommandMethod("ixtazatest_excel")]
        public static void Excel()
        {
            Environment.SetEnvironmentVariable("IXTAZA_VSTOINSTALLER", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VSTOInstaller.exe"));
            string vsto = Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), "IxtaZaExcelAddIn.vsto");
            Func<string> state = () =>
            {
                bool on = (bool)typeof(Form1).Assembly.GetType("IxtaZa.CL_Registry").GetMethod("KiemTraTrangThaiAddinExcel").Invoke(null, null);
                using (var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\IxtaZaExcelAddIn"))
                    return on + " " + (k?.GetValue("Version") ?? "0.0.0.0");
            };
            Console.WriteLine("off: " + state());
            using (var f = new Form1())
            {
                string m = Tick(f, "checkBox6", true);
                Console.WriteLine("ticked: " + state() + m);
            }
            File.WriteAllText(vsto, File.ReadAllText(vsto).Replace("version=\"1.0.0.0\"", "version=\"1.0.0.1\""));
            using (var f = new Form1())
            {
                // As Form1_Load does when the add-in is on.
                string m = Tick(f, "checkBox6", true);
                Console.WriteLine("newer: " + state() + m);
                m = Tick(f, "checkBox6", false);
                Console.WriteLine("unticked: " + state() + m);
            }
        }
    }
}
