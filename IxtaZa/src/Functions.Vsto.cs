using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;

public static partial class Functions
{
    /// <summary>The Office add-in installer: the IXTAZA_VSTOINSTALLER setting, else where Office puts it on Windows.</summary>
    public static string VstoInstallerPath =>
        Environment.GetEnvironmentVariable("IXTAZA_VSTOINSTALLER")
        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"microsoft shared\VSTO\10.0\VSTOInstaller.exe");

    /// <summary>The version of the deployment manifest's own assemblyIdentity ("0.0.0.0" when it cannot be read).</summary>
    public static string LayVersionFileVSTO(string vstoPath)
    {
        try
        {
            return (string)XDocument.Load(vstoPath).Root.Elements().First(e => e.Name.LocalName == "assemblyIdentity").Attribute("version") ?? "0.0.0.0";
        }
        catch (Exception) { return "0.0.0.0"; }
    }

    /// <summary>Installs (or reinstalls over) the add-in through the installer, then records the installed version under its Excel key.</summary>
    public static bool CaiDatHoacCapNhatAddinExcel(string vstoPath)
    {
        if (!ChayVstoInstaller("/Install", vstoPath)) return false;
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Excel\Addins\IxtaZaExcelAddin"))
            key.SetValue("Version", LayVersionFileVSTO(vstoPath));
        return true;
    }

    public static bool UninstallVSTO(string vstoPath) => ChayVstoInstaller("/Uninstall", vstoPath);

    static bool ChayVstoInstaller(string lenh, string vstoPath)
    {
        try
        {
            using (Process p = Process.Start(new ProcessStartInfo(VstoInstallerPath, lenh + " \"" + vstoPath + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                return p.ExitCode == 0;
            }
        }
        catch (Exception) { return false; }
    }
}
