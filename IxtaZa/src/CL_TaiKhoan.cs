/*
 * Manages the plugin's sign-in state: automatic sign-in from a stored refresh token, sign-out of
 * this session, and sign-out of all sessions. Each method posts the stored refresh token to a
 * server endpoint and checks the "success" flag in the JSON reply. Each then updates the shared
 * static TaiKhoan.is_login flag, and on sign-out the AccessTokenInfo.LoaiThueBao text. Auto
 * sign-in stores the new access token before it marks the session online.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using System.Windows;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using System.Security.Policy;
using Newtonsoft.Json;
using IxtaZa.Contracts;
namespace IxtaZa
{
    internal class CL_TaiKhoan
    {
        static public bool DangNhapTuDong()
        {
            string refresh_token = CL_Credential.Load("hkpl_refresh_token");
            // With no stored refresh token there is no earlier session, so the method returns
            // false without contacting the server.
            if (refresh_token != null)
            {
                JObject json = api.POST_TOKEN("refresh-token", refresh_token);//XÁC ĐỊNH PHIÊN LÀM VIỆC REFRESH-TOKEN CÒN HẠN HAY KHÔNG

                if ((bool)json["success"])
                {
                    var access_token = (string)json["access_token"];
                    AccessToken.token = access_token;
                    Functions.ReadAccessTokenToClass();
                    JObject json1 = api.POST_TOKEN("update-is-online", refresh_token);
                    if ((bool)json1["success"])
                    {
                        TaiKhoan.is_login = true;
                        return true;
                    }
                    else
                    {
                        // The token refresh succeeded here, but is_login is left as it was and
                        // false is returned. The server's message is shown, or an empty text if
                        // the reply has none.
                        System.Windows.Forms.MessageBox.Show(json1["msg"]?.ToString() ?? "", "IxtaZa - Cảnh báo",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else
                {
                    TaiKhoan.is_login = false;
                    return false;
                }
            }
            else
            {
                return false;
            }

        }
        static public bool DangXuat()
        {
            // Signing out while not signed in returns false without contacting the server.
            if (TaiKhoan.is_login == false)
            {
                return false;
            }
            // The flag is cleared before the request, so the local session ends and true is
            // returned even when the server reports failure.
            TaiKhoan.is_login = false;
            JObject json = api.POST_TOKEN("dang-xuat", CL_Credential.Load("hkpl_refresh_token"));
            if ((bool)json["success"])
            {
                AccessTokenInfo.LoaiThueBao = "Chưa đăng nhập";
                System.Windows.Forms.MessageBox.Show((string)json["msg"], "IxtaZa - Phần mềm phân lớp đắp đất nền đường", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            return true;
        }
        static public bool DangXuatAll()
        {
            // Unlike DangXuat, there is no login check, so the request is always sent and true is
            // returned.
            TaiKhoan.is_login = false;
            JObject json = api.POST_TOKEN("dang-xuat-all", CL_Credential.Load("hkpl_refresh_token"));
            if ((bool)json["success"])
            {
                AccessTokenInfo.LoaiThueBao = "Chưa đăng nhập";
                System.Windows.Forms.MessageBox.Show((string)json["msg"], "IxtaZa - Phần mềm phân lớp đắp đất nền đường", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            return true;
        }
    }
}
