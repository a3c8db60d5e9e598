// Office add-in installer stand-in (VSTOInstaller.exe, part of Office): does to this machine what the installer does for an
// add-in deployment manifest, nothing more. "/Install <manifest.vsto>" registers the manifest's add-in under
// HKCU\Software\Microsoft\Office\<application>\Addins\<keyName> (Manifest, LoadBehavior, FriendlyName, Description);
// "/Uninstall <manifest.vsto>" removes that key. There is no trust prompt: it installs at once. Exit code 0 = done.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;

static class Program
{
    static int Main(string[] args)
    {
        int i = Array.FindIndex(args, a => a.Equals("/Install", StringComparison.OrdinalIgnoreCase) || a.Equals("/Uninstall", StringComparison.OrdinalIgnoreCase));
        if (i < 0 || i + 1 >= args.Length)
        {
            Console.Error.WriteLine("Usage: VSTOInstaller /Install|/Uninstall <manifest.vsto> [/Silent]");
            return 1;
        }
        string path = Path.GetFullPath(args[i + 1].StartsWith("file:///") ? args[i + 1].Substring(8) : args[i + 1]);
        XNamespace vsto = "urn:schemas-microsoft-com:vsto.v4";
        XElement addIn;
        try { addIn = XDocument.Load(path).Descendants(vsto + "appAddIn").First(); }
        catch (Exception ex)
        {
            Console.Error.WriteLine("Cannot read the add-in manifest " + path + ": " + ex.Message);
            return 2;
        }
        string key = $@"Software\Microsoft\Office\{(string)addIn.Attribute("application")}\Addins\{(string)addIn.Attribute("keyName")}";
        if (args[i].Equals("/Uninstall", StringComparison.OrdinalIgnoreCase))
        {
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
            Console.WriteLine("Uninstalled " + key);
            return 0;
        }
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
        {
            k.SetValue("Manifest", "file:///" + path.Replace('\\', '/') + "|vstolocal");
            k.SetValue("LoadBehavior", (int?)addIn.Attribute("loadBehavior") ?? 3, RegistryValueKind.DWord);
            k.SetValue("FriendlyName", (string)addIn.Element(vsto + "friendlyName") ?? "");
            k.SetValue("Description", (string)addIn.Element(vsto + "description") ?? "");
        }
        Console.WriteLine("Installed " + key);
        return 0;
    }
}
