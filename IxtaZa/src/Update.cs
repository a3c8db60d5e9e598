using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace IxtaZa
{
    /// <summary>
    /// Fetches the new main DLL from the account service ("cap-nhat": version and the file in base64) into the
    /// plug-in folder under a new name and points active.txt at it; the loaders then ask for a restart.
    /// </summary>
    public static class Update
    {
        public static void AutoUpdate()
        {
            string loi;
            try { loi = TaiVaKichHoat(); }
            catch (Exception ex) { loi = ex.Message; }
            MessageBox.Show(loi ?? "Đã tải bản cập nhật. Vui lòng khởi động lại Autocad.", "Cập nhật phần mềm phân lớp IxtaZa", MessageBoxButtons.OK,
                loi == null ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }

        /// <summary>null when done, otherwise why not.</summary>
        static string TaiVaKichHoat()
        {
            JObject r = api.POST_TOKEN("cap-nhat", CL_Credential.Load("hkpl_refresh_token"));
            if (r == null) return "Lỗi kết nối. Không tải được bản cập nhật.";
            if (!(bool)r["success"]) return "Không tải được bản cập nhật: " + (string)r["msg"];
            string dll = Assembly.GetExecutingAssembly().Location, folder = Path.GetDirectoryName(dll), active = Path.Combine(folder, "active.txt");
            if (!File.Exists(active)) return "Không tìm thấy active.txt trong " + folder;
            string moi = "IxtaZa_" + (string)r["version"] + ".dll";
            File.WriteAllBytes(Path.Combine(folder, moi), Convert.FromBase64String((string)r["file"]));
            string cu = Path.GetFileName(dll);
            File.WriteAllLines(active, File.ReadAllLines(active).Select(l =>
            {
                string[] kv = l.Split('=');
                return kv.Length == 2 && !l.TrimStart().StartsWith("#") && kv[1].Trim().Equals(cu, StringComparison.OrdinalIgnoreCase) ? kv[0] + "=" + moi : l;
            }).ToArray());
            return null;
        }
    }
}
