using System;
using System.Globalization;
using IxtaZa;
using Newtonsoft.Json.Linq;

public static partial class Functions
{
    /// <summary>Days left until a dd/MM/yyyy date as "N ngày" (0 once passed); "" when there is no date.</summary>
    public static string ThoiHanConLai(string date)
    {
        DateTime d;
        if (!DateTime.TryParseExact(date, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return "";
        return Math.Max(0, (d - DateTime.Today).Days) + " ngày";
    }

    /// <summary>Signed in and the licence date (the refresh token's exp_db) not passed.</summary>
    public static bool isSuDung()
    {
        if (!TaiKhoan.is_login) return false;
        if (RefreshTokenInfo.HanBanQuyen == "") ReadRefreshTokenToClass();
        DateTime d;
        return DateTime.TryParseExact(RefreshTokenInfo.HanBanQuyen, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) && d >= DateTime.Today;
    }

    public static void ReadAccessTokenToClass()
    {
        JObject o = CL_token.XacThucVaGiaiMaTokenJWT(AccessToken.token, "ACCESS_KEY_PLACEHOLDER");
        if (o == null) return;
        AccessTokenInfo.userId = (string)o["userId"] ?? "";
        AccessTokenInfo.Ten = (string)(o["ten"] ?? o["name"]) ?? "";
        AccessTokenInfo.Email = (string)o["email"] ?? "";
        AccessTokenInfo.appId = (string)o["appId"] ?? "";
        AccessTokenInfo.LoaiThueBao = (string)o["loaiThueBao"] ?? AccessTokenInfo.LoaiThueBao;
        AccessTokenInfo.hardwareInfo = (string)o["hardwareInfo"] ?? "";
        AccessTokenInfo.HanAccessToken = (string)o["exp"] ?? "";
    }

    /// <summary>Reads the stored refresh token: exp is the session's end, exp_db the licence's (dd/MM/yyyy).</summary>
    public static void ReadRefreshTokenToClass()
    {
        string t = CL_Credential.Load("hkpl_refresh_token");
        JObject o = t == null ? null : CL_token.XacThucVaGiaiMaTokenJWT(t, "REFRESH_KEY_PLACEHOLDER");
        if (o == null) return;
        RefreshTokenInfo.HanToken = (string)o["exp"] ?? "";
        RefreshTokenInfo.HanBanQuyen = (string)o["exp_db"] ?? "";
    }
}
