using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace IxtaZa.Tests
{
    public class LoaderTests
    {
        /// <summary>Asks the real loader's GetFileNameDLL which DLL it picks for a version from these active.txt lines, on a
        /// machine set to Vietnamese (',' as the decimal separator).</summary>
        static string Pick(string loader, string version, params string[] lines)
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // With ',' as the decimal separator, a culture-dependent parse of "23.1" would go
            // wrong. The culture is restored in finally even if the call throws.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("vi-VN");
            using (var h = new HostProcess())
            try
            {
                File.WriteAllLines(h.Path_("active.txt"), lines);
                // Loads the built loader assembly and calls its private GetFileNameDLL through
                // reflection.
                Type t = Assembly.LoadFrom(Path.Combine(HostProcess.BuildDir, loader)).GetType("IxtaZa.Loader");
                var m = t.GetMethod("GetFileNameDLL", BindingFlags.Instance | BindingFlags.NonPublic);
                return (string)m.Invoke(Activator.CreateInstance(t), new object[] { version, h.Folder });
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void Net48PicksHighestListedVersionNotAboveRunningOne()
        {
            // Comments, blank lines, a line without '=' and one with two '=' are all skipped.
            string[] lines = { "# comment", "", "22=a.dll", "24=b.dll", "bad line", "23=x=y.dll", "24=c.dll", "25=d.dll" };
            // 23.1 takes 22, the highest key not above 23; 24 and 25 are too high.
            Assert.Equal("a.dll", Pick("Loader.NET48.dll", "23.1.0.0", lines));
            // Of the two 24 lines, the first wins.
            Assert.Equal("b.dll", Pick("Loader.NET48.dll", "24.1.0.0", lines));
            // No key is at or below 21.
            Assert.Null(Pick("Loader.NET48.dll", "21.0.0.0", lines));
        }

        [Fact]
        public void Net35PicksFirstLineWhoseKeyIsMajorMinorOrMajor()
        {
            string[] lines = { "# R17/R18", "17=a.dll", "18.2=b.dll", "x", "18=c.dll=d", "18=c.dll" };
            Assert.Equal("b.dll", Pick("Loader.NET35.dll", "18.2.0.0", lines));
            // There is no "18.0" line, so the major key 18 is used. "18=c.dll=d" is skipped for
            // its second '='.
            Assert.Equal("c.dll", Pick("Loader.NET35.dll", "18.0.0.0", lines));
            // There is no fallback to a lower key such as 18.
            Assert.Null(Pick("Loader.NET35.dll", "19.1.0.0", lines));
        }

        [Fact]
        public void HkWithListedDllMissingLoadsNothing()
        {
            using (var h = new HostProcess("Loader.NET48.dll", "IxtaZa.Contracts.dll"))
            {
                // Only the loader and contracts are copied, so the listed DLL does not exist.
                File.WriteAllText(h.Path_("active.txt"), "19=missing.dll\n");
                string output = h.Run("", "NETLOAD " + h.Path_("Loader.NET48.dll"), "hk", "hk");
                Assert.Contains("Loaded", output);
                Assert.DoesNotContain("Exception", output);
                Assert.DoesNotContain("Unknown command", output);
            }
        }

        [Fact]
        public void Net35LoaderShowsACorruptPlugInInAnAlert()
        {
            using (var h = new HostProcess("Loader.NET35.dll", "IxtaZa.Contracts.dll"))
            {
                File.WriteAllText(h.Path_("active.txt"), "18.2=bad.dll\n");
                // Text in place of an assembly makes loading fail.
                File.WriteAllText(h.Path_("bad.dll"), "not an assembly");
                string output = h.Run("--version 18.2", "NETLOAD " + h.Path_("Loader.NET35.dll"));
                Assert.Contains("[Alert] System.BadImageFormatException", output);
                Assert.Contains("Loaded", output);
            }
        }

        [Theory]
        [InlineData("Loader.NET48.dll", "24.1")]
        [InlineData("Loader.NET35.dll", "18.2")]
        public void HkAfterActiveTxtChangedAsksForRestart(string loader, string version)
        {
            using (var h = new HostProcess(loader, "IxtaZa.Contracts.dll"))
            {
                string bin = Path.GetDirectoryName(typeof(RecordingApp).Assembly.Location);
                File.Copy(typeof(RecordingApp).Assembly.Location, h.Path_("app.dll"));
                // app.dll is the test assembly, which needs the xunit assemblies beside it.
                foreach (string xunit in Directory.GetFiles(bin, "xunit.*.dll")) File.Copy(xunit, h.Path_(Path.GetFileName(xunit)));
                // One line for each loader's key form, so both loaders find app.dll.
                File.WriteAllText(h.Path_("active.txt"), "18.2=app.dll\n19=app.dll\n");
                h.Start("--version " + version);
                h.Send("NETLOAD " + h.Path_(loader), "Loaded");
                h.Send("hk", RecordingApp.Ran);
                // The second hk must notice that active.txt changed after an app has run.
                File.WriteAllText(h.Path_("active.txt"), "18.2=app_2.dll\n19=app_2.dll\n");
                h.Send("hk");
                Assert.Contains("Đã update xong vui lòng khởi động lại Autocad", h.Finish());
            }
        }
    }

    /// <summary>An application the loaders can load in place of IxtaZa.dll; it only says that it ran.</summary>
    public class RecordingApp : IxtaZa.Contracts.INorraliaApp
    {
        /// <summary>
        /// The text the host run waits for, to know the app ran.
        /// </summary>
        public const string Ran = "RecordingApp ran";
        public void Run() { Console.WriteLine(Ran); }
    }
}
