/*
 * Double-click handlers that delete one stored layer-name entry with CL_Xrecord.RemoveWithKey and
 * put the matching LayerNamesDoc value back on every label showing it. Two small handlers keep
 * STT_Lop_Bat_Dau in step with textBox14 and tie button47's enabled state to comboBox5's
 * selection.
 */
using System;
using System.Windows.Forms;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
        private void label9_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The same entry is shown on two labels, so both are reset; missing one would leave an
            // old name on screen.
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_dao_cap");
            label9.Text = LayerNamesDoc.DaoCap;
            label19.Text = LayerNamesDoc.DaoCap;
        }

        private void label25_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_vet_bun");
            label25.Text = LayerNamesDoc.VetBun;
            label18.Text = LayerNamesDoc.VetBun;
        }

        private void label27_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_vet_huu_co");
            label27.Text = LayerNamesDoc.VetHC;
            label17.Text = LayerNamesDoc.VetHC;
        }

        private void label29_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_dtn");
            label29.Text = LayerNamesDoc.dtn;
            label16.Text = LayerNamesDoc.dtn;
            // A chained assignment also puts "Chọn" back on both button17 and button28.
            button17.Text = button28.Text = "Chọn";
        }

        private void label7_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_ten_coc");
            label7.Text = LayerNamesDoc.TenCoc;
        }

        private void label8_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_ly_trinh");
            label8.Text = LayerNamesDoc.LyTrinh;
        }

        private void label13_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_dong_tk");
            label13.Text = LayerNamesDoc.DongTK;
        }

        private void label11_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_text_tk");
            label11.Text = LayerNamesDoc.TextTK;
        }

        private void textBox14_TextChanged(object sender, EventArgs e)
        {
            // The raw text is stored without parsing, so any value, including an empty one, is
            // kept as typed.
            STT_Lop_Bat_Dau = textBox14.Text;
        }

        private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            // button47 is enabled only while an item is selected, which matches the guard and
            // reset in button47_Click.
            if (comboBox5.SelectedIndex >= 0)
            {
                button47.Enabled = true;
            }
            else
            {
                button47.Enabled = false;
            }
        }

        
    }
}
