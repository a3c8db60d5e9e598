using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using IxtaZa;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxtaZa.Tests
{
    /// <summary>build/AccountService.exe on a free loopback port, with api pointed at it (IXTAZA_API_URL).</summary>
    public sealed class AccountService : IDisposable
    {
        readonly Process process;
        readonly StringBuilder printed = new StringBuilder();

        public AccountService()
        {
            int port = FreePort();
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(HostProcess.BuildDir, "AccountService.exe") + "\" " + port)
                { UseShellExecute = false, RedirectStandardOutput = true });
            // Output lines arrive on another thread while WaitFor reads the buffer, so both sides
            // lock it.
            process.OutputDataReceived += (s, e) => { lock (printed) printed.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            // The service must be listening before IXTAZA_API_URL points at it, or the first api
            // call could find no listener.
            WaitFor("Listening");
            Environment.SetEnvironmentVariable("IXTAZA_API_URL", "http://127.0.0.1:" + port);
        }

        public static int FreePort()
        {
            // Port 0 lets the OS pick a free loopback port. The listener is stopped at once so the
            // service can bind that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Waits until the service has printed <paramref name="text"/>; returns all it printed.</summary>
        public string WaitFor(string text)
        {
            // Polls every 50 ms for up to 30 s. On timeout, the exception message carries all the
            // output so far.
            for (var end = DateTime.Now.AddSeconds(30); ; System.Threading.Thread.Sleep(50))
            {
                lock (printed) if (printed.ToString().Contains(text)) return printed.ToString();
                if (DateTime.Now > end) throw new TimeoutException(printed.ToString());
            }
        }

        public void Dispose()
        {
            // This undoes the constructor's setting before the process is killed, so later tests
            // do not keep the port of a dead service.
            Environment.SetEnvironmentVariable("IXTAZA_API_URL", null);
            if (!process.HasExited) process.Kill();
        }
    }

    [Collection("Host")]
    public class AccountTests
    {
        /// <summary>
        /// Finds the class by name in api's assembly and calls a public static parameterless
        /// method. A wrong name or method fails with a NullReferenceException.
        /// </summary>
        internal static object TaiKhoanCall(string method) =>
            typeof(api).Assembly.GetType("IxtaZa.CL_TaiKhoan").GetMethod(method).Invoke(null, null);

        [Fact]
        public void AutoSignInWithRefusedStoredTokenStaysSignedOut()
        {
            using (var service = new AccountService())
            {
                // The stored token is refused by the service. The finally block removes it so no
                // later test signs in with it.
                CL_Credential.Save("hkpl_refresh_token", "a.b.c");
                try
                {
                    TaiKhoan.is_login = false;
                    Assert.False((bool)TaiKhoanCall("DangNhapTuDong"));
                    Assert.False(TaiKhoan.is_login);
                    // WaitFor returns the whole log once POST /refresh-token has appeared, and no
                    // update-is-online request may be in it.
                    Assert.DoesNotContain("update-is-online", service.WaitFor("POST /refresh-token"));
                }
                finally { CL_Credential.Delete("hkpl_refresh_token"); }
            }
        }

        [Fact]
        public void SignOutWhenNotSignedInSendsNothing()
        {
            using (var service = new AccountService())
            {
                TaiKhoan.is_login = false;
                Assert.False((bool)TaiKhoanCall("DangXuat"));
                JObject reply = api.POST_TOKEN("check-version", null);
                Assert.Equal("false", reply["success"].ToString());
                Assert.False((bool)reply["success"]);
                // The check-version request serves only as a marker in the log after DangXuat, and
                // no dang-xuat request may appear before it.
                Assert.DoesNotContain("dang-xuat", service.WaitFor("POST /check-version"));
            }
        }

        [Fact]
        public void ApiWithNothingListeningReturnsNull()
        {
            // Nothing listens on this free port, so the connection is refused, and POST must
            // return null instead of throwing.
            Environment.SetEnvironmentVariable("IXTAZA_API_URL", "http://127.0.0.1:" + AccountService.FreePort());
            try { Assert.Null(api.POST("dang-nhap", "", "a@mail.example", "x", "", "", "", "", "")); }
            finally { Environment.SetEnvironmentVariable("IXTAZA_API_URL", null); }
        }

        /// <summary>
        /// Base64url without padding, as JWT parts use. For example, "ab+/==" becomes "ab-_".
        /// </summary>
        static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        static string Jwt(string payload, string key)
        {
            string head = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + B64(Encoding.UTF8.GetBytes(payload));
            // The signature is HMAC-SHA256 over the ASCII bytes of "header.payload", keyed with
            // the UTF-8 bytes of the key.
            using (var h = new HMACSHA256(Encoding.UTF8.GetBytes(key))) return head + "." + B64(h.ComputeHash(Encoding.ASCII.GetBytes(head)));
        }

        [Fact]
        public void TokenIsAcceptedOnlyWithItsKeyAndUntouched()
        {
            string token = Jwt("{\"exp\":1760000000,\"exp_db\":\"11/10/2025\"}", "test key");
            Assert.Equal("11/10/2025", (string)CL_token.XacThucVaGiaiMaTokenJWT(token, "test key")["exp_db"]);
            string[] p = token.Split('.');
            // The payload is changed but the old signature is kept, so verification must fail.
            string tampered = p[0] + "." + B64(Encoding.UTF8.GetBytes("{\"exp\":1760000000,\"exp_db\":\"11/10/2035\"}")) + "." + p[2];
            Assert.Null(CL_token.XacThucVaGiaiMaTokenJWT(tampered, "test key"));
            // A well-formed token signed with another key must also be refused.
            Assert.Null(CL_token.XacThucVaGiaiMaTokenJWT(Jwt("{\"exp_db\":\"11/10/2025\"}", "other key"), "test key"));
        }

        [Fact]
        public void ThoiHanConLaiCountsDaysLeft()
        {
            // A date long past gives "0 ngày", never a negative count.
            Assert.Equal("0 ngày", Functions.ThoiHanConLai("01/01/2000"));
            // The date is written as dd/MM/yyyy in the invariant culture, the same form as exp_db.
            Assert.Equal("10 ngày", Functions.ThoiHanConLai(DateTime.Today.AddDays(10).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
            Assert.Equal("", Functions.ThoiHanConLai(""));
        }

        [Fact]
        public void CredentialRoundTrip()
        {
            // A fresh key per run keeps leftover registry values from earlier runs out of the way.
            string key = "test_" + Guid.NewGuid().ToString("N");
            CL_Credential.Save(key, "token ă");
            Assert.Equal("token ă", CL_Credential.Load(key));
            // The registry value must not hold the token as plain text.
            using (var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\NorraliaHome\IxtaZa")) Assert.DoesNotContain("token", (string)k.GetValue(key));
            CL_Credential.Delete(key);
            Assert.Null(CL_Credential.Load(key));
        }
    }
}
