using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxtaZa.Contracts;
using Xunit;

namespace IxtaZa.Tests
{
    [Collection("Host")]
    public class AccountShowFormTests
    {
        /// <summary>Runs <paramref name="action"/> and closes every window it opens, returning "Type: message or title" of each.</summary>
        static List<string> Closing(Action action)
        {
            var seen = new List<string>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    seen.Add(f.GetType().Name + ": " + (f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) ?? f.Text));
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return seen;
        }

        [Fact]
        public void SignInRefusedShowsServiceMessage()
        {
            using (new AccountService())
            using (var form = new Form1())
            {
                TaiKhoan.is_login = false;
                foreach (var (name, text) in new[] { ("textBox5", "a@mail.example"), ("textBox9", "x") })
                    ((TextBox)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Text = text;
                var seen = Closing(() => typeof(Form1).GetMethod("button36_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }));
                Assert.Contains(seen, s => s.Contains("từ chối dang-nhap"));
                Assert.False(TaiKhoan.is_login);
            }
        }

        [Fact]
        public void CheckVersionRefusedStillOpensMainWindow()
        {
            using (new AccountService())
            {
                var seen = Closing(() => new ShowForm().Run());
                Assert.Contains("từ chối check-version", seen[0]);
                Assert.Contains(seen, s => s.StartsWith("Form1: "));
            }
        }

        [Fact]
        public void DomainLoaderFindsShowForm()
        {
            string dll = Path.Combine(HostProcess.BuildDir, "IxtaZa.dll");
            Assert.Equal("IxtaZa.ShowForm", new DomainLoader().LoadApi(dll).GetType().FullName);
            Assert.Equal("IxtaZa.ShowForm", new DomainLoader().LoadApiSN(dll).GetType().FullName);
        }

        [Fact]
        public void HknOpensForm5InHost()
        {
            AcadStandIn.Host.Start(null);
            AcadStandIn.Host.Execute("hkn");
            var f5 = Application.OpenForms.OfType<Form5>().Single();
            try { Assert.Contains("|", f5.Controls["textBoxMaMay"].Text); }
            finally { f5.Close(); }
        }
    }
}
