/*
 * Picks a DLL from this plugin's folder by matching the running AutoCAD major.minor version
 * against active.txt, loads it and creates the first concrete type implementing INorraliaApp. This
 * happens at startup and again from "hk" while no instance exists. The chosen file name is kept in
 * dll_loaded and the instance in _app. When an instance exists, "hk" repeats the selection and
 * calls Run only if the name is unchanged. Otherwise it shows an alert.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;
using IxtaZa.Contracts;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace IxtaZa
{
    public class Loader : IExtensionApplication
    {
        /// <summary>
        /// Set before the file-exists check and the type search, so it can hold a name while _app
        /// is still null.
        /// </summary>
        private static string dll_loaded;
        private static INorraliaApp _app;
        public void Initialize()
        {
            LoadApiCad();
        }

        public void Terminate()
        {

        }
        [CommandMethod("hk")]
        public void CmdHK()
        {
            // When no instance exists, this only attempts loading, and Run waits for a later "hk".
            if (_app == null)
            {
                LoadApiCad();
            }
            else
            {
                string folder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var currentVer = Application.Version.ToString();
                string dllName = this.GetFileNameDLL(currentVer, folder);
                if (dllName == null) return;
                // A different name means active.txt now selects another DLL, so the command stops
                // with an alert instead of running the old instance.
                if (dllName != dll_loaded) {
                    Application.ShowAlertDialog("Đã update xong vui lòng khởi động lại Autocad" + dllName);
                    return;
                }
                _app.Run();
            }
        }

        private void LoadApiCad()
        {
            try
            {
                string folder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var currentVer = Application.Version.ToString();
                string dllName = this.GetFileNameDLL(currentVer, folder);
                if (dllName == null) return;
                dll_loaded = dllName;
                string dllPath = System.IO.Path.Combine(folder, dllName);
                if (!System.IO.File.Exists(dllPath)) return;

                var asm = Assembly.LoadFrom(dllPath);
                // Exceptions from loading or GetTypes reach the catch below and are shown as an
                // alert.
                foreach (var type in asm.GetTypes())
                {
                    // The first matching concrete type wins, and if none matches, _app stays null.
                    if (typeof(INorraliaApp).IsAssignableFrom(type) && !type.IsInterface && !type.IsAbstract)
                    {
                        _app = (INorraliaApp)Activator.CreateInstance(type);
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Application.ShowAlertDialog(ex.ToString());
            }
        }

        /// <summary>
        /// Returns null when active.txt is missing, the version does not parse or no entry
        /// qualifies. For version 24.2 with entries 24.0=a.dll, 24.3=b.dll and 23.1=c.dll, it
        /// returns a.dll.
        /// </summary>
        private string GetFileNameDLL(string version, string dir)
        {
            if (!System.IO.File.Exists(System.IO.Path.Combine(dir, "active.txt"))) return null;
            // Lấy 2 phần đầu
            string[] parts = version.Split('.');
            // The two parts are compared as one decimal, so "24.10" equals 24.1.
            string majorMinor = string.Join(".", parts.Take(2)); // "23.1"

            // Chuyển sang number
            if (!double.TryParse(majorMinor, NumberStyles.Float, CultureInfo.InvariantCulture, out double cadVer)) return null;
            double bestVer = double.MinValue;
            string dllName = null;
            foreach (var line in System.IO.File.ReadAllLines(System.IO.Path.Combine(dir, "active.txt")))
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue; // bỏ dòng trống
                string trimmedLine = line.Trim();
                if (trimmedLine.StartsWith("#"))
                    continue;
                var keyValue = trimmedLine.Split('=');
                // Lines with no '=' or with more than one '=' are skipped.
                if (keyValue.Length != 2) continue;
                if (!double.TryParse(keyValue[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double listedVer)) continue;
                // Strict > keeps the earlier line when two entries list the same version.
                if (listedVer <= cadVer && listedVer > bestVer) {
                    bestVer = listedVer;
                    dllName = keyValue[1].Trim();
                }
            }
            return dllName;
        }
    }
}
