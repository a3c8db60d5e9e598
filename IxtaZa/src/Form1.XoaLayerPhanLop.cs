/*
 * Double-click handlers for the layering tab that delete one stored layer entry by key, put the
 * default LayerNamesDoc text back on the labels showing it, and where needed reset a button
 * caption to "Chọn".
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
        private void label75_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Removes the same key that button44_Click saves, so a double-click undoes that
            // button's choice.
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_duong_bao_dap_dat_thu_cong");
            label75.Text = LayerNamesDoc.DuongBaoThuCong;
            // Also posts a confirmation message through WriteMessage.
            ed.WriteMessage($"\nĐã xóa Layer Đường bao trái");
        }

        private void label75_Click(object sender, EventArgs e)
        {

        }

        private void label80_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void label49_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_matduong_day_khuon_phai");
            // This entry is shown on three labels, and each one is reset.
            label49.Text = LayerNamesDoc.DayKhuon_K98;
            label74.Text = LayerNamesDoc.DayKhuon_K98;
            label103.Text = LayerNamesDoc.DayKhuon_K98;
        }

        private void label66_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_matduong_phai");
            label66.Text = LayerNamesDoc.MatDuongPhai;
            // The caption goes back to "Chọn" so the button no longer reflects the removed choice.
            button18.Text = "Chọn";
        }

        private void label50_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_matduong_trai");
            label50.Text = LayerNamesDoc.MatDuongTrai;
            button12.Text = "Chọn";
        }
    }
}
