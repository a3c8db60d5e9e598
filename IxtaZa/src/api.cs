using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace IxtaZa
{
    /// <summary>
    /// Client of the account service. The base address comes from the environment variable IXTAZA_API_URL
    /// (the vendor's service when unset). Every call returns the reply as a JObject, or null when the request fails.
    /// </summary>
    public static class api
    {
        public static string BaseUrl => (Environment.GetEnvironmentVariable("IXTAZA_API_URL") ?? "https://vendor.example/api").TrimEnd('/');

        public static JObject POST(string endpoint, string ten, string email, string password, string otp, string a5, string a6, string a7, string a8)
        {
            var body = new JObject { ["ten"] = ten, ["email"] = email, ["password"] = password, ["otp"] = otp, ["a5"] = a5, ["a6"] = a6, ["a7"] = a7, ["a8"] = a8 };
            return Send(endpoint, body, null);
        }

        /// <summary>The token (null before any sign-in) goes as a Bearer header.</summary>
        public static JObject POST_TOKEN(string endpoint, string token) => Send(endpoint, new JObject(), token);

        static JObject Send(string endpoint, JObject body, string token)
        {
            try
            {
                var req = (HttpWebRequest)WebRequest.Create(BaseUrl + "/" + endpoint);
                req.Method = "POST";
                req.ContentType = "application/json; charset=utf-8";
                req.Timeout = 20000;
                if (!string.IsNullOrEmpty(token)) req.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                byte[] data = Encoding.UTF8.GetBytes(body.ToString());
                using (var s = req.GetRequestStream()) s.Write(data, 0, data.Length);
                HttpWebResponse res;
                // A refusal may come with an error status and still carry the JSON reply.
                try { res = (HttpWebResponse)req.GetResponse(); }
                catch (WebException ex) when (ex.Response != null) { res = (HttpWebResponse)ex.Response; }
                using (res)
                using (var r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                    return JObject.Parse(r.ReadToEnd());
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
