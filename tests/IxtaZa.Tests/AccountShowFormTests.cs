using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxtaZa.Contracts;
using Xunit;

namespace IxtaZa.Tests
{
    /// <summary>
    /// Sharing the "Host" collection keeps xUnit from running these tests in parallel with the
    /// others that touch TaiKhoan.is_login and IXTAZA_API_URL.
    /// </summary>
    [Collection("Host")]
    public class AccountShowFormTests
    {
        [Fact]
        public void SignInRefusedShowsServiceMessage()
        {
            using (new AccountService())
            using (var form = new Form1())
            {
                // The flag is static and may still be set by an earlier test, so it is reset
                // before the sign-in attempt.
                TaiKhoan.is_login = false;
                Shared.Field<TextBox>(form, "textBox5").Text = "a@mail.example";
                Shared.Field<TextBox>(form, "textBox9").Text = "x";
                Assert.Contains("từ chối dang-nhap", Shared.Click(form, "button36_Click"));
                Assert.False(TaiKhoan.is_login);
            }
        }

        [Fact]
        public void CheckVersionRefusedStillOpensMainWindow()
        {
            using (new AccountService())
            {
                string seen = Shared.Answering(() => new ShowForm().Run(), all: true);
                Assert.Contains("từ chối check-version", seen);
                Assert.Contains("[Box] Form1: ", seen);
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
