/*
 * Stores the plug-in's settings and startup entries in the Windows registry. It keeps a small
 * per-user name/value store under one fixed HKCU key, and it writes and removes AutoCAD autoload
 * entries, either for one fixed release and profile or for every ACAD- profile under every release
 * key found in the user's AutoCAD key. It also registers an Excel add-in and overwrites the user's
 * regional format settings. Each registration method has a removal method and a status check that
 * read the same key paths and value names, so a path or value name changed in one must change in
 * its partners. The methods are static and share no state. Error handling differs: some methods
 * swallow exceptions, some show a MessageBox, and some let exceptions reach the caller.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace IxtaZa
{
    /// <summary>
    /// Static helpers only; every method opens its own registry keys, so no call depends on an
    /// earlier one.
    /// </summary>
    class CL_Registry
    {
        /// <summary>
        /// Lưu dữ liệu với key name và giá trị data
        /// </summary>
        public static void SaveRegistry(string name, string data)
        {
            // CreateSubKey also creates any missing parent keys, so the first save works on a
            // profile that has none of them yet. A null result skips the write without any report.
            RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey(@"Software\NorraliaHome\IxtaZa");
            if (settingsKey != null )
            {
                settingsKey.SetValue(name, data);

                settingsKey.Close();
            }
        }
        /// <summary>
        /// Returns "" both when the key is missing and when the value is missing, so callers cannot
        /// tell an unset name from a stored empty string.
        /// </summary>
        public static string LoadRegistry(string name)
        {
            // Opened read-only. The result is null until SaveRegistry has created the key.
            RegistryKey settingsKey = Registry.CurrentUser.OpenSubKey(@"Software\NorraliaHome\IxtaZa");
            string s = "";
            if (settingsKey != null) // nếu đc add thì mới đọc 
            {
                // The "" default keeps GetValue from returning null for an absent name, so
                // ToString is always called on an object. A non-string value, such as a DWord,
                // comes back as its text, for example "14".
                s = settingsKey.GetValue(name, "").ToString();
                settingsKey.Close();
            }
            return s;
        }
        /// <summary>
        /// Deletes the whole key, so every value saved through SaveRegistry goes with it.
        /// </summary>
        public static void ClearAll_IxtaZa_Registry()
        {
            try
            {
                // DeleteSubKeyTree throws ArgumentException when the key does not exist, and the
                // catch below treats that as nothing to delete. Any other exception, such as one
                // caused by missing access rights, still reaches the caller.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\NorraliaHome\IxtaZa");
            }
            catch (ArgumentException)
            {
                // Không có gì để xóa
            }
        }
        /// <summary>
        /// Xóa Name Registry
        /// </summary>
        public static void XoaNameRegistry(string Name)
        {
            // Opened with write access (true) because DeleteValue needs it.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\NorraliaHome\IxtaZa", true);
            if (key != null)
            {
                // DeleteValue(name) throws when the value is absent, so the value is looked up
                // first. A missing name is then ignored.
                if (key.GetValue(Name) != null) key.DeleteValue(Name);
                key.Close();
            }

        }

        /// <summary>
        /// Writes the autoload entry for one release and profile under HKLM's 32-bit registry view.
        /// Writing to HKLM normally needs administrator rights, so a failure is reported through
        /// the error MessageBox.
        /// </summary>
        public static void KhoiDongCungAutocad_bỏ()
        {
            try
            {
                string keyPath = @"SOFTWARE\WOW6432Node\Autodesk\AutoCAD\R17.0\ACAD-5001:409\Applications\HKPL";
                RegistryKey baseKey = Registry.LocalMachine;

                // CreateSubKey creates any missing intermediate keys and opens the key for writing
                // if it already exists.
                RegistryKey key = baseKey.CreateSubKey(keyPath);
                if (key != null)
                {
                    // A null name sets the key's default (unnamed) value.
                    key.SetValue(null, "IxtaZa");
                    key.SetValue("DESCRIPTION", "Autocad");
                    key.SetValue("LOADCTRLS", 14, RegistryValueKind.DWord);
                    key.SetValue("MANAGED", 1, RegistryValueKind.DWord);
                    // A fixed absolute path, independent of where this assembly is running.
                    string loaderPath = @"C:\Users\Norralia Home\Documents\IxtaZa\IxtaZa\bin\Debug\IxtaZa.dll";
                    key.SetValue("LOADER", loaderPath, RegistryValueKind.String);

                    key.Close();
                    MessageBox.Show("Đăng ký thành công!", "Registry", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Không thể tạo khóa Registry!", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi ghi registry:\n" + ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the HKPL key that KhoiDongCungAutocad_bỏ writes under the same HKLM path. Every
        /// outcome is reported in a MessageBox.
        /// </summary>
        public static void HuyKhoiDongCungAutocad_bỏ()
        {
            try
            {
                string keyPath = @"SOFTWARE\WOW6432Node\Autodesk\AutoCAD\R17.0\ACAD-5001:409\Applications";
                RegistryKey baseKey = Registry.LocalMachine;

                RegistryKey appKey = baseKey.OpenSubKey(keyPath, true);
                if (appKey != null)
                {
                    string[] subKeys = appKey.GetSubKeyNames();
                    bool found = false;
                    foreach (string s in subKeys)
                    {
                        // The search ignores case, matching how the registry compares key names.
                        // DeleteSubKeyTree throws on a missing subkey, which is why the search
                        // comes first.
                        if (s.Equals("HKPL", StringComparison.OrdinalIgnoreCase))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        appKey.DeleteSubKeyTree("HKPL");
                        MessageBox.Show("Đã hủy khởi động phần mềm cùng Autocad.", "Đã xóa", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Không tìm thấy khóa HKPL để xóa.", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // Reached on both branches, whether or not HKPL was found.
                    appKey.Close();
                }
                else
                {
                    MessageBox.Show("Không thể mở key Applications.", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi xóa registry:\n" + ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same entry as KhoiDongCungAutocad_bỏ, but under HKCU, so no elevation is needed. Any
        /// exception, including one from the MessageBox, is swallowed with no message.
        /// </summary>
        public static void KhoiDongCungAutocad2007()
        {
            try
            {
                string keyPath = @"Software\Autodesk\AutoCAD\R17.0\ACAD-5001:409\Applications\HKPL";
                RegistryKey baseKey = Registry.CurrentUser;

                RegistryKey key = baseKey.CreateSubKey(keyPath);
                // Returns with no message shown.
                if (key == null) return;
                key.SetValue(null, "IxtaZa");
                key.SetValue("DESCRIPTION", "Norralia AutoCAD Plugin");
                key.SetValue("LOADCTRLS", 14, RegistryValueKind.DWord);
                key.SetValue("MANAGED", 1, RegistryValueKind.DWord);

                // The same fixed path as above. isKhoiDongCungAutocad2007 reports this entry as
                // active only while a file exists at this path.
                string loaderPath = @"C:\Users\Norralia Home\Documents\IxtaZa\IxtaZa\bin\Debug\IxtaZa.dll";
                key.SetValue("LOADER", loaderPath, RegistryValueKind.String);
                MessageBox.Show($"Đăng ký thành công {loaderPath}");
                key.Close();
            }
            catch { }
        }
        /// <summary>
        /// Undoes KhoiDongCungAutocad2007. It returns silently when the Applications key is missing
        /// or an error occurs.
        /// </summary>
        public static void HuyKhoiDongCungAutocad2007()
        {
            try
            {
                string keyPath = @"Software\Autodesk\AutoCAD\R17.0\ACAD-5001:409\Applications";
                RegistryKey baseKey = Registry.CurrentUser;

                RegistryKey appKey = baseKey.OpenSubKey(keyPath, true);
                if (appKey == null) return;
                // Array.IndexOf uses case-sensitive string equality, so only a subkey named
                // exactly "HKPL" is deleted. A subkey named, for example, "hkpl" is left in place.
                if (Array.IndexOf(appKey.GetSubKeyNames(), "HKPL") >= 0)
                {
                    appKey.DeleteSubKeyTree("HKPL");
                }
                appKey.Close();
            }
            catch { }
        }
        /// <summary>
        /// Returns true only when the HKPL key exists, it has a LOADER value, and that value names
        /// an existing file. MANAGED and LOADCTRLS are not checked, and any exception gives false.
        /// </summary>
        public static bool isKhoiDongCungAutocad2007()
        {
            try
            {
                string keyPath = @"Software\Autodesk\AutoCAD\R17.0\ACAD-5001:409\Applications\HKPL";
                RegistryKey baseKey = Registry.CurrentUser;

                RegistryKey key = baseKey.OpenSubKey(keyPath);
                if (key == null) return false;

                // Đọc biến LOADER
                object loaderValue = key.GetValue("LOADER");
                if (loaderValue == null)
                {
                    key.Close();
                    return false;
                }

                string dllPath = loaderValue.ToString();
                key.Close();
                // For example, if LOADER points to a DLL that has since been deleted, the method
                // returns false even though the registry entry remains.
                if (!System.IO.File.Exists(dllPath))
                    return false;          
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Walks every release key under the user's AutoCAD key. For each one it picks a loader DLL
        /// by release number, then writes an HKPL autoload entry under each ACAD- profile of that
        /// release. There is no try/catch, so registry exceptions reach the caller. Running it
        /// again rewrites the same values.
        /// </summary>
        public static void DangKyKhoiDongChoMoiPhienBanCad()
        {
            // Autocad\\Applications loader.net35 .net48
            const string APP_NAME = "HKPL";
            // Location is an empty string for an assembly loaded from bytes; the method then
            // returns without writing anything. The loader DLLs are expected in the same folder as
            // this assembly.
            string dllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            if (string.IsNullOrEmpty(dllPath)) return;
            string baseDirectory = System.IO.Path.GetDirectoryName(dllPath);
            // If the user has no AutoCAD key, nothing is registered.
            using (RegistryKey autocadRoot = Registry.CurrentUser.OpenSubKey(@"Software\Autodesk\AutoCAD", true))
            {
                if (autocadRoot == null) return;
                string[] versions = autocadRoot.GetSubKeyNames();
                foreach (var ver in versions)
                {
                    using (RegistryKey versionKey = autocadRoot.OpenSubKey(ver, true))
                    {
                        if (versionKey == null) {  continue; }
                        // Traces as "r24.0" → "R24.0" → "24.0" → "24". Replace removes every R in
                        // the name, not only the leading one.
                        string verStr = ver.ToUpperInvariant().Replace("R", "").Split('.')[0]; // version cad R16.0 -> 16

                        string loaderPath = null;
                        // When parsing fails, verNumber stays 0 and takes the <= 18 branch. For
                        // example, "R18.2" gives 18 and uses Loader.NET35.dll, while "R19.1" gives
                        // 19 and uses Loader.NET48.dll.
                        int.TryParse(verStr, out int verNumber);
                        if (verNumber <= 18)
                        {
                            loaderPath = System.IO.Path.Combine(baseDirectory, "Loader.NET35.dll"); 
                        }
                        else 
                        {
                            loaderPath = System.IO.Path.Combine(baseDirectory, "Loader.NET48.dll");
                        }
                        // Lặp từng config ( để tạo khóa khởi động cho mỗi cấu hình cad)
                        string[] configures = versionKey.GetSubKeyNames();
                        foreach (var config in configures)
                        {
                            // Only subkeys whose names start with "ACAD-" (any case) are treated
                            // as profiles; other subkeys of the release are skipped.
                            if (!config.ToUpperInvariant().StartsWith("ACAD-"))
                            {
                                continue;
                            }
                            // The path is built from HKCU's root using the original release and
                            // profile names, not relative to versionKey.
                            string regPath = $@"Software\Autodesk\AutoCAD\{ver}\{config}\Applications\{APP_NAME}";

                            // CreateSubKey opens an existing HKPL key as well, so the values below
                            // simply overwrite the earlier ones.
                            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
                            {
                                if (key == null)                               
                                    continue;

                                key.SetValue(null, APP_NAME);
                                key.SetValue("DESCRIPTION", "Norralia AutoCAD Plugin");
                                key.SetValue("LOADCTRLS", 14, RegistryValueKind.DWord);
                                key.SetValue("MANAGED", 1, RegistryValueKind.DWord);
                                key.SetValue("LOADER", loaderPath, RegistryValueKind.String);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the HKPL entry from each ACAD- profile's Applications key under every release,
        /// skipping profiles that have no Applications key. There is no try/catch, so registry
        /// exceptions reach the caller.
        /// </summary>
        public static void HuyDangKyChoMoiPhienBanCad()
        {
            const string APP_NAME = "HKPL";

            using (RegistryKey autocadRoot = Registry.CurrentUser.OpenSubKey(@"Software\Autodesk\AutoCAD", true))
            {
                if (autocadRoot == null)
                    return;
                string[] versions = autocadRoot.GetSubKeyNames();

                foreach (var ver in versions)
                {
                    using (RegistryKey versionKey = autocadRoot.OpenSubKey(ver, true))
                    {
                        if (versionKey == null)
                        {                     
                            continue;
                        }

                        string[] configures = versionKey.GetSubKeyNames();
                        foreach (var config in configures)
                        { 
                            if (!config.ToUpperInvariant().StartsWith("ACAD-"))
                            {                         
                                continue;
                            }
                            string appPath = $@"Software\Autodesk\AutoCAD\{ver}\{config}\Applications";

                            using (RegistryKey appKey = Registry.CurrentUser.OpenSubKey(appPath, true))
                            {
                                if (appKey == null)
                                {                               
                                    continue;
                                }

                                // Any-case match, as the registry names keys. DeleteSubKeyTree throws on a missing subkey,
                                // so it runs only after a hit.
                                if (Array.FindIndex(appKey.GetSubKeyNames(), n => n.ToUpperInvariant() == APP_NAME) >= 0)
                                    appKey.DeleteSubKeyTree(APP_NAME);

                                appKey.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any one profile has an HKPL entry with MANAGED equal to 1, a
        /// nonzero LOADCTRLS and a non-empty LOADER. Unlike isKhoiDongCungAutocad2007, it does not
        /// check that the LOADER file exists. Every key is opened read-only.
        /// </summary>
        public static bool isTrangThaiKhoiDongCadMoiPhienBan()
        {
            try
            {
                const string APP_NAME = "HKPL";

                using (RegistryKey autocadRoot = Registry.CurrentUser.OpenSubKey(@"Software\Autodesk\AutoCAD", false))
                {
                    if (autocadRoot == null) return false;

                    string[] versions = autocadRoot.GetSubKeyNames();
                    foreach (var ver in versions)
                    {
                        using (RegistryKey versionKey = autocadRoot.OpenSubKey(ver, false))
                        {
                            if (versionKey == null) continue;

                            string[] configures = versionKey.GetSubKeyNames();
                            foreach (var config in configures)
                            {
                                if (!config.ToUpperInvariant().StartsWith("ACAD-"))
                                    continue;

                                // Relative to versionKey, which is already the release key.
                                string appPath = $"{config}\\Applications\\{APP_NAME}";
                                using (RegistryKey key = versionKey.OpenSubKey(appPath, false))
                                {
                                    if (key == null) continue;

                                    object managedVal = key.GetValue("MANAGED");
                                    // If Convert.ToInt32 meets a non-numeric value it throws, and
                                    // the outer catch then returns false for the whole scan
                                    // instead of moving on to the next profile.
                                    if (managedVal == null || Convert.ToInt32(managedVal) != 1)
                                        continue; // nếu MANAGED != 1 thì bỏ qua, thử thư mục khác

                                    object loadCtrls = key.GetValue("LOADCTRLS");
                                    if (loadCtrls == null || Convert.ToInt32(loadCtrls) == 0)
                                        continue;

                                    object loaderVal = key.GetValue("LOADER");
                                    if (loaderVal == null || string.IsNullOrEmpty(loaderVal.ToString()))
                                        continue;
                                    return true;
                                }
                            }
                        }
                    }
                }
                // Reached when no profile qualifies, including when the AutoCAD key has no
                // releases.
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Registers an Excel add-in under HKCU whose manifest is expected next to this assembly.
        /// Returns true once all values are written, and false on a null key or any exception.
        /// </summary>
        public static bool KhoiDongAddinExcel()
        {
            try
            {
                // This name differs from ADDIN_NAME in XoaAddinExcel only in case. Registry names
                // ignore case, so both refer to the same key.
                string regPath = $@"Software\Microsoft\Office\Excel\Addins\IxtaZaExcelAddin";

                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
                {
                    if (key == null) return false;

                    key.SetValue("FriendlyName", "IxtaZa Excel Add-in");
                    key.SetValue("Description", "IxtaZa Excel plugin");
                    key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord); // 3 = kích hoạt khi mở

                    string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    string manifestPath = dir + "/IxtaZaExcelAddIn.vsto";
                    string url = "file:///" + manifestPath.Replace("\\", "/");

                    key.SetValue("Manifest", url, RegistryValueKind.String);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Also returns true when the add-in key was already absent. It returns false only when the
        /// Addins key is missing or an exception occurs.
        /// </summary>
        public static bool XoaAddinExcel()
        {
            try
            {
                const string ADDIN_NAME = "IxtaZaExcelAddIn";

                string addinsPath = $@"Software\Microsoft\Office\Excel\Addins";

                using (RegistryKey addinsKey = Registry.CurrentUser.OpenSubKey(addinsPath, true))
                {
                    if (addinsKey == null)
                        return false;   // thư mục không tồn tại => thất bại

                    // A read-only open serves as the existence test, and the key is closed before
                    // its tree is deleted.
                    RegistryKey addinKey = addinsKey.OpenSubKey(ADDIN_NAME);
                    if (addinKey != null)
                    {
                        addinKey.Close();
                        addinsKey.DeleteSubKeyTree(ADDIN_NAME);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Reverses the URL that KhoiDongAddinExcel writes. It returns true only when LoadBehavior
        /// is 3 and the manifest file exists on disk.
        /// </summary>
        public static bool KiemTraTrangThaiAddinExcel()
        {
            try
            {
                string regPath = $@"Software\Microsoft\Office\Excel\Addins\IxtaZaExcelAddin";

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, false))
                {
                    if (key == null) return false; // hoàn toàn chưa đăng ký => tắt

                    object loadBehavior = key.GetValue("LoadBehavior");
                    if (loadBehavior == null || Convert.ToInt32(loadBehavior) != 3)
                        return false; // tồn tại nhưng tắt

                    object manifestVal = key.GetValue("Manifest");
                    if (manifestVal == null)
                        return false;

                    string manifest = manifestVal.ToString();

                    if (!manifest.StartsWith("file:///"))
                        return false;

                    string path = manifest.Substring("file:///".Length);

                    // Only the text before the first '|' is kept as the file path.
                    if (path.Contains("|"))
                    {
                        path = path.Split('|')[0];
                    }

                    path = path.Replace("/", "\\");
                    return System.IO.File.Exists(path);
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Overwrites the current user's regional format values with fixed United States settings
        /// and reports the result in a MessageBox.
        /// </summary>
        public static void SetRegionToEnglishUS()
        {
            try
            {
                // Mở khóa chính cấu hình quốc tế
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Control Panel\International", true);

                if (regKey != null)
                {
                    // Đặt thông tin khu vực
                    regKey.SetValue("iCountry", "1");              // United States
                    // Each value is passed as a string, so SetValue stores it as REG_SZ,
                    // numeric-looking ones included.
                    regKey.SetValue("iCurrency", "0");
                    regKey.SetValue("iDate", "0");                 // 12/31/2025
                    regKey.SetValue("iFirstDayOfWeek", "6");       // Sunday
                    regKey.SetValue("iMeasure", "1");              // US (Inch)
                    regKey.SetValue("iNegCurr", "0");              // (1.00)
                    regKey.SetValue("iPaperSize", "1");            // US Letter
                    regKey.SetValue("Locale", "00000409");         // English (United States)
                    regKey.SetValue("LocaleName", "en-US");
                    regKey.SetValue("s1159", "AM");                // Sáng = AM
                    regKey.SetValue("s2359", "PM");                // Chiều = PM
                    regKey.SetValue("sCurrency", "$");             // Ký hiệu tiền tệ
                    regKey.SetValue("sDecimal", ".");              // Dấu thập phân
                    regKey.SetValue("sLanguage", "ENU");           // Ngôn ngữ hệ thống
                    regKey.SetValue("sList", ",");                 // Dấu phẩy
                    regKey.SetValue("sLongDate", "dddd, MMMM d, yyyy"); // Ngày đầy đủ
                    regKey.SetValue("sLongTime", "h:mm:ss tt");    // Giờ đầy đủ
                    regKey.SetValue("sMonDecimalSep", ".");
                    regKey.SetValue("sMonGrouping", "3;0");
                    regKey.SetValue("sMonThousandSep", ",");
                    regKey.SetValue("sNativeDigits", "0123456789");
                    regKey.SetValue("sNegativeSign", "-");
                    regKey.SetValue("sPositiveSign", "");
                    regKey.SetValue("sShortDate", "M/d/yyyy");
                    regKey.SetValue("sShortTime", "h:mm tt");
                    regKey.SetValue("sTime", ":");
                    regKey.SetValue("sTimeFormat", "h:mm:ss tt");
                    regKey.SetValue("sThousand", ",");
                    regKey.SetValue("sYearMonth", "MMMM yyyy");
                    // If a SetValue throws part way through, the values written before it stay
                    // changed, and the catch only reports the error.
                    regKey.Close();
                    MessageBox.Show("\nĐã chuyển format hệ điều hành sang English (United States).\nBạn nên đăng xuất hoặc khởi động lại để áp dụng thay đổi.");
                }
                else
                {
                    MessageBox.Show("\nKhông mở được khóa registry Region.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("\nLỗi khi thay đổi region: " + ex.Message);
            }
        }
    }
}
