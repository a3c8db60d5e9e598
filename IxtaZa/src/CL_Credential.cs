using System;
using System.Security.Cryptography;
using System.Text;

namespace IxtaZa
{
    /// <summary>Keeps secrets (the refresh token) in the add-in's settings key, protected with DPAPI for the current user.</summary>
    public static class CL_Credential
    {
        public static void Save(string key, string value)
        {
            CL_Registry.SaveRegistry(key, Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser)));
        }

        /// <summary>null when nothing is stored or it cannot be unprotected by this user.</summary>
        public static string Load(string key)
        {
            string s = CL_Registry.LoadRegistry(key);
            if (s == "") return null;
            try { return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(s), null, DataProtectionScope.CurrentUser)); }
            catch (Exception) { return null; }
        }

        public static void Delete(string key) => CL_Registry.XoaNameRegistry(key);
    }
}
