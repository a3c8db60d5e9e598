using System;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace IxtaZa
{
    public static class CL_token
    {
        /// <summary>Verifies an HS256 JWT with the key and returns its payload; null when the token is malformed or its signature does not match.</summary>
        public static JObject XacThucVaGiaiMaTokenJWT(string token, string key)
        {
            try
            {
                string[] p = token.Split('.');
                if (p.Length != 3 || (string)JObject.Parse(Encoding.UTF8.GetString(Base64Url(p[0])))["alg"] != "HS256") return null;
                byte[] sig;
                using (var h = new HMACSHA256(Encoding.UTF8.GetBytes(key))) sig = h.ComputeHash(Encoding.ASCII.GetBytes(p[0] + "." + p[1]));
                byte[] got = Base64Url(p[2]);
                // Starts non-zero on a length mismatch and ORs in every byte difference, so the
                // time taken does not depend on where the first mismatch is.
                int diff = sig.Length ^ got.Length;
                for (int i = 0; i < Math.Min(sig.Length, got.Length); i++) diff |= sig[i] ^ got[i];
                return diff == 0 ? JObject.Parse(Encoding.UTF8.GetString(Base64Url(p[1]))) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        static byte[] Base64Url(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            // Pads to a multiple of 4, so length 6 gets "==" and length 8 gets none.
            return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
        }
    }
}
