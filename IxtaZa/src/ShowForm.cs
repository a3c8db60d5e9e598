/*
 * Commands that run the plug-in inside AutoCAD. Run first checks the saved refresh token against
 * the server's version check. Depending on the reply it logs out and opens Form1, starts the
 * updater, or opens Form1. The "hkn" command opens Form5 without blocking AutoCAD. Both report
 * exceptions in a MessageBox.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using IxtaZa.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;

namespace IxtaZa
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets code in another AppDomain call these methods through a
    /// proxy.
    /// </summary>
    public class ShowForm: MarshalByRefObject,INorraliaApp,INorraliaSNApp
    {    
        public void Run()
        {
            try
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("GRIDMODE", 0);
                // A null reply takes the logout path but still opens Form1.
                JObject check = api.POST_TOKEN("check-version", CL_Credential.Load("hkpl_refresh_token"));
                if (check == null)
                {                
                    CL_TaiKhoan.DangXuat();
                    Form1 form1 = new Form1();
                    form1.ShowDialog();

                    return;
                }
                if ((bool)check["success"])
                {
                    // InvariantCulture parses the local version with a dot separator on any
                    // locale. For example, a local "1.5" against a server 1.6 starts the update,
                    // and Form1 is not shown.
                    if (double.Parse(Version.phienBan, System.Globalization.CultureInfo.InvariantCulture) < (double)check["version"])
                    {
                        MessageBox.Show($"Có phiên bản mới V{(double)check["version"]}.\n\n Nội dung cập nhật xem tại tab About > Lịch sử cập nhật \n\n Vui lòng cập nhật.", "Cập nhật phần mềm phân lớp IxtaZa", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Update.AutoUpdate();
                    }
                    else 
                    {    
                        Form1 form = new Form1();
                        form.ShowDialog();
                    }   
                   
                }
                else
                {
                    MessageBox.Show((string)check["msg"]);

               
                    Form1 form = new Form1();
                    form.ShowDialog();
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("LỖI TRONG API:\n" + ex.ToString());
            }

        }
        [Autodesk.AutoCAD.Runtime.CommandMethod("hkn")]
        public void ShowFormSN()
        {
            try
            {
                Form5 f = new Form5();
                // Modeless, so the drawing stays usable while Form5 is open.
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(f);
            }
            catch (Exception ex)
            {
                MessageBox.Show("LỖI:\n" + ex.ToString());
            }
        }
    }

}
