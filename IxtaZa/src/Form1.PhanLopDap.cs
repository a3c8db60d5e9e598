/*
 * Handlers for one tab of Form1: they store and reload layer choices through CL_Xrecord under
 * fixed string keys, copy the two thickness text boxes into form fields, and switch controls on
 * tabPage3 on or off. The two radio handlers share one pattern. Each saves the checked button's
 * Tag as an int in lastRadioCheckedTag_TaoDuongBao_PhanLop and sets button29's caption. It then
 * picks one of four enable patterns by comparing comboBox4.SelectedItem by reference with
 * KC_DapLe, KC_DapNen, KC_DapKhuonK98 and KC_DapNenVSLe. The list buttons save first and then read
 * the list back under the same key, so the save and load key strings must match.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
           
        }

        private void button44_Click(object sender, EventArgs e)
        {
            // Turns AutoCAD snap off (SNAPMODE 0) before the save call runs.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("SNAPMODE", 0);
            // The key must match the one that label75_MouseDoubleClick removes; otherwise
            // double-clicking the label would not clear this entry.
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "layer_name_duong_bao_dap_dat_thu_cong");
            // label75 gets the same LayerNamesDoc value that the double-click removal puts back,
            // so both paths leave the label showing the same text.
            label75.Text = LayerNamesDoc.DuongBaoThuCong;
            // The bitwise test also passes when Shift or Alt is held with Ctrl; this branch only
            // shows a message and changes nothing else.
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                MessageBox.Show("Giữ ctrl");
            }
        }

        private void button45_Click(object sender, EventArgs e)
        {
            
        }

        private void button46_Click(object sender, EventArgs e)
        {
            // The tooltip is placed right of and above the button (x = Width, y = -Height) and
            // stays up to 60000 ms. It explains the "count*thickness + ... + remaining thickness"
            // input with a 0.2 m default, for example 2*0.2 + 3*0.25 + 0.2.
            toolTip1.Show("- Chiều dày mặc định là 0,2m. \n- Cấu trúc: Số lớp * Chiều dày + Chiều dày các lớp còn lại \n       + Số lớp * Chiều dày: Tùy chọn, không bắt buộc. \n       + Chiều dày các lớp còn lại: Bắt buộc luôn có.\n- VD1: Tất cả các lớp đều bằng nhau bằng 0,2m chỉ cần nhập:  0.2 \n- VD2: 2 lớp đầu 0,2m + 3 lớp tiếp theo 0,25m + các lớp còn lại 0,2m nhập: 2*0.2 + 3*0.25 + 0.2 \n Lưu ý: Lớp đầu được hiểu là lớp bắt đầu có thể là ở trên cùng hoặc dưới cùng tùy vào lựa chọn hướng phân lớp từ trên xuống hay từ dưới lên", button46, button46.Width, -button46.Height, 60000);
        }

        private void button46_MouseLeave(object sender, EventArgs e)
        {
            // With a 60-second display time the tooltip would stay up after the pointer leaves, so
            // it is hidden here.
            toolTip1.Hide(button46);
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            // Checked means one thickness for both sides: textBox15 is locked and takes
            // textBox11's text, so the right value always equals the left.
            if (checkBox4.Checked) // 2 bên
            {
                textBox15.Enabled = false;
                label78.Text = "";
                label77.Text = "2 bên";
                Checkbox_GopChieuDayPL_bool = true;
                // Setting Text raises textBox15_TextChanged when the text differs, so
                // ChieuDayPLPhai is updated along with the box.
                textBox15.Text = textBox11.Text;
            }
            else
            {
                // After unchecking, textBox15 keeps the copied text until the user edits it.
                textBox15.Enabled = true;
                label78.Text = "Phải";
                label77.Text = "Trái";
                Checkbox_GopChieuDayPL_bool = false;
            }
        }

        private void textBox11_TextChanged(object sender, EventArgs e)
        {
            ChieuDayPLTrai = textBox11.Text;
            // Keeps the right side in step while "both sides" is on; typing 2*0.2 + 0.25 in
            // textBox11 ends up in both ChieuDayPLTrai and, through textBox15_TextChanged,
            // ChieuDayPLPhai.
            if (checkBox4.Checked)
                textBox15.Text = textBox11.Text;

        }

        private void textBox15_TextChanged(object sender, EventArgs e)
        {
            ChieuDayPLPhai = textBox15.Text;
        }

        private void button8_Click(object sender, EventArgs e)
        {
            List<string> listLayerNames;
            // The save runs inside a transaction that is committed; an AutoCAD transaction
            // disposed without Commit is rolled back.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                CL_Xrecord.SaveList_Layers_ColorIndex(db, ed, "ListLayersTaoDuongHoanThien");
                tr.Commit();
            }

            // The list is read back only after the commit, under the same key used for saving.
            listLayerNames = CL_Xrecord.LoadStringArrayWithKey("ListLayersTaoDuongHoanThien");

 
            // Both list boxes are cleared and refilled from one list, so after this button they
            // hold identical items in the stored order.
            listBox2.Items.Clear(); listBox3.Items.Clear();
            foreach (string layer in listLayerNames)
            {
                listBox2.Items.Add(layer);
                listBox3.Items.Add(layer);
            }

        }

        private void button47_Click(object sender, EventArgs e)
        {
            // Without a selection there is no layer name to add, so the handler stops before
            // touching stored data.
            if (comboBox5.SelectedIndex == -1)
            {
                MessageBox.Show("Vui lòng chọn layer cần thêm vào danh sách", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // comboBox5.Text, the shown text of the selected item, is passed as the layer name.
            CL_Xrecord.SaveList_LayersName_inputString(db, ed, "ListLayersQuickSelect", comboBox5.Text);
            List<string> listLayerNames = CL_Xrecord.LoadStringArrayWithKey("ListLayersQuickSelect");


            listBox1.Items.Clear();
            foreach (string layer in listLayerNames)
            {
                listBox1.Items.Add(layer);
                
            }
            // Clearing the selection raises comboBox5_SelectedIndexChanged, which already disables
            // button47; the next line makes sure of it.
            comboBox5.SelectedIndex = -1;
            button47.Enabled = false;
        }

        private void radioButton8_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both for the button losing its check and the one gaining it;
            // returning here lets only the newly checked button act.
            if (!radioButton8.Checked) return;

            // Tag must hold integer text: a null Tag throws on ToString, and non-numeric text
            // makes int.Parse throw.
            lastRadioCheckedTag_TaoDuongBao_PhanLop = int.Parse(
                radioButton8.Tag.ToString(), System.Globalization.CultureInfo.InvariantCulture);

            button29.Text = "Tạo đường bao";

            // These are reference comparisons against the KC_ items, not comparisons of their
            // text.
            if (comboBox4.SelectedItem == KC_DapLe || comboBox4.SelectedItem == KC_DapNen)
            {
                if (comboBox4.SelectedItem == KC_DapLe)
                    SetLoai_KC_PLD(KC_DapLe, comboBox4);
                if (comboBox4.SelectedItem == KC_DapNen)
                    SetLoai_KC_PLD(KC_DapNen, comboBox4);

                foreach (System.Windows.Forms.Control c in tabPage3.Controls)
                {
                    c.Enabled = false;
                    // By De Morgan this enables exactly groupBox4, groupBox23, groupBox26,
                    // groupBox13, groupBox14, button29, linkLabel12 and groupBox27; every other
                    // control on tabPage3 stays disabled.
                    if (!(c != groupBox4 && c != groupBox23 && c != groupBox26 && c != groupBox13 && c != groupBox14 && c != button29 && c != linkLabel12) || c == groupBox27)
                    {
                        c.Enabled = true;
                    }
                }
                foreach (System.Windows.Forms.Control c in groupBox27.Controls)
                {
                    c.Enabled = false;
                    // Inside groupBox27 only label52, button11 and label49 stay enabled.
                    if (!(c != label52 && c != button11) || c == label49)
                    {
                        c.Enabled = true;
                    }
                }

            }
            else if (comboBox4.SelectedItem == KC_DapKhuonK98)
            {
                SetLoai_KC_PLD(KC_DapKhuonK98, comboBox4);
                foreach (System.Windows.Forms.Control c in tabPage3.Controls)
                {
                    c.Enabled = false;
                    if (!(c != groupBox4 && c != groupBox23 && c != groupBox26 && c != groupBox13 && c != groupBox14 && c != button29 && c != linkLabel12) || c == groupBox27)
                    {
                        c.Enabled = true;
                    }
                }
                foreach (System.Windows.Forms.Control c in groupBox27.Controls)
                {
                    // For the K98 item every control in groupBox27 is enabled, unlike the
                    // DapLe/DapNen branch.
                    c.Enabled = true;
                }
            }
            else if(comboBox4.SelectedItem == KC_DapNenVSLe)
            {
                SetLoai_KC_PLD(KC_DapNenVSLe, comboBox4);
                foreach (System.Windows.Forms.Control c in tabPage3.Controls)
                {
                    c.Enabled = false;
                    // The enabled set is the same as above minus groupBox27, which stays disabled;
                    // its child controls are not touched.
                    if (!(c != groupBox4 && c != groupBox23 && c != groupBox26 && c != groupBox13 && c != groupBox14 && c != button29) || c == linkLabel12)
                    {
                        c.Enabled = true;
                    }
                }
            }    
            else
            {
                foreach (System.Windows.Forms.Control c in tabPage3.Controls)
                {
                    c.Enabled = false;
                    // For an unknown or empty selection only groupBox4 and linkLabel12 stay
                    // usable, and comboBox4's text turns red to flag it.
                    if (c == groupBox4 || c == linkLabel12 )
                    {
                        c.Enabled = true;
                    }
                }
                comboBox4.ForeColor = Color.Red;

            }    

        }

        private void radioButton9_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButton9.Checked) return;
            lastRadioCheckedTag_TaoDuongBao_PhanLop = int.Parse(
               radioButton9.Tag.ToString(), System.Globalization.CultureInfo.InvariantCulture);

            // Same structure as radioButton8_CheckedChanged, but the enabled sets below also take
            // in groupBox9 and groupBox25 for layering.
            button29.Text = "Phân lớp";

            if (comboBox4.SelectedItem == KC_DapLe || comboBox4.SelectedItem == KC_DapNen)
            {
                if (comboBox4.SelectedItem == KC_DapLe)
                    SetLoai_KC_PLD(KC_DapLe, comboBox4);
                if (comboBox4.SelectedItem == KC_DapNen)
                    SetLoai_KC_PLD(KC_DapNen, comboBox4);

                foreach (System.Windows.Forms.Control c in tabPage3.Controls)
                {
                    c.Enabled = false;
                    // Enables groupBox4, groupBox23, groupBox26, groupBox13, groupBox14, button29,
                    // linkLabel12, groupBox27, groupBox9 and groupBox25.
                    if (!(c != groupBox4 && c != groupBox23 && c != groupBox26 && c != groupBox13 && c != groupBox14 && c != button29 && c != linkLabel12 && c != groupBox27 && c != groupBox9) || c == groupBox25)
                    {
                        c.Enabled = true;
                    }
                }
                foreach (System.Windows.Forms.Control c in groupBox27.Controls)
                {
                    c.Enabled = false;
                    if (!(c != label52 && c != button11) || c == label49)
                    {
                        c.Enabled = true;
                    }
                }
            }
            else if (comboBox4.SelectedItem == KC_DapKhuonK98)
            {
                SetLoai_KC_PLD(KC_DapKhuonK98, comboBox4);
                foreach (System.Windows.Forms.Control c in tabPage3.Controls)
                {
                    c.Enabled = false;
                    if (!(c != groupBox4 && c != groupBox23 && c != groupBox26 && c != groupBox13 && c != groupBox14 && c != button29 && c != linkLabel12 && c != groupBox27 && c != groupBox9) || c == groupBox25)
                    {
                        c.Enabled = true;
                    }
                }
                foreach (System.Windows.Forms.Control c in groupBox27.Controls)
                {
                    c.Enabled = true;
                }
            }
            else if (comboBox4.SelectedItem == KC_DapNenVSLe)
            {
                SetLoai_KC_PLD(KC_DapNenVSLe, comboBox4);
                foreach (System.Windows.Forms.Control c in tabPage3.Controls)
                {
                    c.Enabled = false;
                    // In layering mode with KC_DapNenVSLe, groupBox27 stays disabled while
                    // groupBox9 and groupBox25 are enabled.
                    if (!(c != groupBox4 && c != groupBox23 && c != groupBox26 && c != groupBox13 && c != groupBox14 && c != button29 && c != linkLabel12 && c != groupBox9) || c == groupBox25)
                    {
                        c.Enabled = true;
                    }
                }
            }
            else
            {
                foreach (System.Windows.Forms.Control c in tabPage3.Controls)
                {
                    c.Enabled = false;
                    if (c == groupBox4 || c == linkLabel12)
                    {
                        c.Enabled = true;
                    }
                }
                comboBox4.ForeColor = Color.Red;

            }

        }
    }
}
