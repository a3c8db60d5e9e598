/*
 * Keeps the form in step with the calculation type picked in comboBox2, comboBox1 or comboBox13,
 * and also handles two layer-saving buttons, a layer-removal double-click and the resizing of
 * textBox11. Each combo handler compares SelectedItem by reference against the KC_ instances and
 * passes a match to SetLoai_KC_TaoDiem. It then enables a fixed set of controls in its group box
 * by first disabling each child and re-enabling the listed ones. The caption of button55 comes
 * from Functions.Get_SL_LineWeight_Default_ListEnt_PL for a layer tied to the type, through
 * HienThi, HienThi_NuaSoLuong or inline copies of the same rule. textBox11's double-click and
 * mouse-leave handlers work as a pair: the first widens the box and hides its neighbours, and the
 * second restores them.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using System.Drawing;
using System.Globalization;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The count from Functions decides the caption. Above 0 shows the count, -1 disables the
        /// button and shows 0, and any other value, 0 included, shows "Tắt". This method never
        /// re-enables the button.
        /// </summary>
        private void HienThi(Button button, string LayerName_CanDem)
        {
            // Each call counts afresh for the layer name given, so the caption reflects the
            // drawing at the moment of the call.
            int SL_LineWeight_Default = Functions.Get_SL_LineWeight_Default_ListEnt_PL(LayerName_CanDem);
            if (SL_LineWeight_Default > 0)
            {
                button.Text = "Hiển thị (" + SL_LineWeight_Default + ")";
            }
            else if (SL_LineWeight_Default == -1)
            {
                // Enabled is cleared before the caption is set; callers that loop over groupBox7
                // re-enable button55 on every type switch, so this disable lasts only until the
                // next switch.
                button.Enabled = false;
                button.Text = "Hiển thị (0)";
            }
            else
            {
                button.Text = "Tắt";
            }
        }

        /// <summary>
        /// This uses the same three-way rule as HienThi on the same count, but a positive count is
        /// halved before it is shown; comboBox2's KC_DaoKhuonK98 branch calls it.
        /// </summary>
        private void HienThi_NuaSoLuong(Button button, string LayerName_CanDem)
        {
            int SL_LineWeight_Default = Functions.Get_SL_LineWeight_Default_ListEnt_PL(LayerName_CanDem);
            // The count is halved for display, so 8 shows "4" and 7 shows "3.5". Dividing by 2d
            // avoids integer truncation.
            double soLuong = SL_LineWeight_Default / 2d;
            string soLuongText;
            // The cast truncates toward zero, so this test holds just when the halved value has no
            // fraction, which is the case for even counts.
            if (soLuong == (int)soLuong)
            {
                soLuongText = ((int)soLuong).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // Without a culture argument, "0.0" uses the current culture, so the separator may
                // be a comma, as in "3,5".
                soLuongText = soLuong.ToString("0.0");
            }
            // soLuongText is only used when the count is positive; -1 would give -0.5 but never
            // reaches the caption.
            if (SL_LineWeight_Default > 0)
            {
                button.Text = "Hiển thị (" + soLuongText + ")";
            }
            else if (SL_LineWeight_Default == -1)
            {
                button.Enabled = false;
                button.Text = "Hiển thị (0)";
            }
            else
            {
                button.Text = "Tắt";
            }
        }
        
        /// <summary>
        /// In comboBox2's type branches, SetLoai_KC_TaoDiem runs before the enable loop, while
        /// comboBox1 and comboBox13 run their loops first. The branches differ in their closing
        /// calls: KC_DuongDenFull and KC_DaoKhuonK98 call only UpdateNutXoaDuongHienTrang,
        /// KC_DaoRanh calls neither, and the others call both update methods.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is compared by reference against the KC_ instances. Each branch enables
            // a subset of groupBox7, where the negated chain means "c is one of these" plus the
            // trailing control.
            if (comboBox2.SelectedItem == KC_DuongDenFull)
            {
                SetLoai_KC_TaoDiem(KC_DuongDenFull, comboBox2);
                foreach (System.Windows.Forms.Control c in groupBox7.Controls)
                {
                    
                    c.Enabled = false;
                    // The enabled set here is comboBox2, label14, groupBox8, button15, linkLabel13
                    // and button55. groupBox10 is not in it, so it stays disabled for this type
                    // even though its caption is set below.
                    if (!(c != comboBox2 && c != label14 && c != groupBox8 && c != button15 && c != linkLabel13) || c == button55)
                    {
                        c.Enabled = true;
                    }
                }
                groupBox10.Text = "Layers | mã màu đường hoàn thiện:";
                groupBox8.Text = "Layer | mã màu đường tự nhiên";
                // Passing null removes the tooltip text that the KC_DaoKhongThichHop branch puts
                // on button20 and button71.
                toolTip.SetToolTip(button20, null);
                toolTip.SetToolTip(button71, null);
                // HienThi must run after the loop, because the loop re-enables button55 and
                // HienThi may then disable it for a count of -1. In the reverse order, the loop
                // would undo that disable.
                HienThi(button55, LayerNamesDoc.dtn);
                UpdateNutXoaDuongHienTrang();
            }
            else if (comboBox2.SelectedItem == KC_DuongDen || comboBox2.SelectedItem == KC_DuongDen2Diem)
            {
                // Both tests are evaluated, but SelectedItem matches at most one of them, so one
                // SetLoai_KC_TaoDiem call runs.
                if (comboBox2.SelectedItem == KC_DuongDen)
                    SetLoai_KC_TaoDiem(KC_DuongDen, comboBox2);
                if (comboBox2.SelectedItem == KC_DuongDen2Diem)
                    SetLoai_KC_TaoDiem(KC_DuongDen2Diem, comboBox2);
                foreach (System.Windows.Forms.Control c in groupBox7.Controls)
                {

                    c.Enabled = false;
                    // This is the KC_DuongDenFull set plus groupBox10, giving seven enabled
                    // controls.
                    if (!(c != comboBox2 && c != label14 && c != groupBox8 && c != groupBox10 && c != button15 && c != linkLabel13) || c == button55)
                    {
                        c.Enabled = true;
                    }
                }
                if (comboBox2.SelectedItem == KC_DuongDen)
                {
                    // The counted layer depends on the type: "hk_pltn" here, "hk_pltn_2pt" for
                    // KC_DuongDen2Diem, and LayerNamesDoc.dtn for KC_DuongDenFull.
                    HienThi(button55, "hk_pltn");
                } else if (comboBox2.SelectedItem == KC_DuongDen2Diem)
                {
                    HienThi(button55, "hk_pltn_2pt");
                }
                groupBox10.Text = "Layers | mã màu đường hoàn thiện:";
                groupBox8.Text = "Layer | mã màu đường tự nhiên";
                toolTip.SetToolTip(button20, null);
                toolTip.SetToolTip(button71, null);
                UpdateNutXoaDuongHoanThien();
                UpdateNutXoaDuongHienTrang();
            }    
            else if (comboBox2.SelectedItem == KC_DaoKhongThichHop)
            {
                SetLoai_KC_TaoDiem(KC_DaoKhongThichHop, comboBox2);
                foreach (System.Windows.Forms.Control c in groupBox7.Controls)
                {

                    c.Enabled = false;
                    // The enabled set here holds the same seven controls as the KC_DuongDen
                    // branch, listed in a different order.
                    if (!(c != comboBox2 && c != label14 && c != linkLabel13 && c != groupBox10 && c != groupBox8 && c != button55) || c == button15)
                    {
                        c.Enabled = true;
                    }
                }
                HienThi(button55, "hk_daokhongthichhop");
                // This is the only branch that gives button20 and button71 tooltip text, and every
                // other branch that touches them passes null to remove it.
                groupBox8.Text = "Layers | mã màu đường tự nhiên:";
                groupBox10.Text = "Layers | mã màu đường đào không thích hợp:";
                toolTip.SetToolTip(button20, "Chọn layer của 1 loại đào không thích hợp cần lấy cao độ, khoảng cách và khối lượng\nVD: layer đường vét hữu cơ hoặc vét bùn hoặc đánh cấp, lưu ý chỉ chọn loại duy nhất");
                toolTip.SetToolTip(button71, "Chọn layer đường phía trên đường đào không thích hợp, kết hợp với đường đào không thích hợp sẽ tạo thành vùng kín, thường là đường tự nhiên");
                UpdateNutXoaDuongHoanThien();
                UpdateNutXoaDuongHienTrang();
            }
            else if (comboBox2.SelectedItem == KC_DaoRanh)
            {
                // Apart from the enable loop, this branch changes nothing else: group captions,
                // tooltips and button55 keep whatever the previous type left.
                SetLoai_KC_TaoDiem(KC_DaoRanh, comboBox2);
                foreach (System.Windows.Forms.Control c in groupBox7.Controls)
                {
                    c.Enabled = false;
                    // Only the combo, label14 and linkLabel13 stay usable; the rest of groupBox7
                    // is disabled and button55's caption is left unchanged.
                    if (!(c != comboBox2 && c != label14) || c == linkLabel13)
                    {
                        c.Enabled = true;
                    }
                }
            }
            else if (comboBox2.SelectedItem == KC_DaoNenDuong || comboBox2.SelectedItem == KC_DaoNenDuongKin)
            {
                if (comboBox2.SelectedItem == KC_DaoNenDuong)
                    SetLoai_KC_TaoDiem(KC_DaoNenDuong, comboBox2);
                if (comboBox2.SelectedItem == KC_DaoNenDuongKin)
                    SetLoai_KC_TaoDiem(KC_DaoNenDuongKin, comboBox2);
                foreach (System.Windows.Forms.Control c in groupBox7.Controls)
                {

                    c.Enabled = false;
                    // The enabled controls are comboBox2, label14, button15, button55,
                    // linkLabel13, groupBox8 and groupBox10, the same set as for KC_DuongDen.
                    if (!(c != comboBox2 && c != label14 && c != button15 && c != button55 && c != linkLabel13 && c != groupBox8 && c != groupBox10) || c == groupBox10)
                    {
                        c.Enabled = true;
                    }
                }
                // This follows the same rule as HienThi, written inline for the hk_daodat and
                // hk_daodatkin layers.
                if (comboBox2.SelectedItem == KC_DaoNenDuong)
                {
                    // button55 was just re-enabled by the loop, so it ends up disabled here only
                    // when the count is -1.
                    int SL_LineWeight_Default = Functions.Get_SL_LineWeight_Default_ListEnt_PL("hk_daodat");
                    if (SL_LineWeight_Default > 0)
                    {
                        button55.Text = "Hiển thị (" + SL_LineWeight_Default + ")";
                    }
                    else if (SL_LineWeight_Default == -1)
                    {
                        button55.Enabled = false;
                        button55.Text = "Hiển thị (0)";
                    }
                    else
                    {
                        button55.Text = "Tắt";
                    }
                }
                else if (comboBox2.SelectedItem == KC_DaoNenDuongKin)
                {
                    int SL_LineWeight_Default = Functions.Get_SL_LineWeight_Default_ListEnt_PL("hk_daodatkin");

                    if (SL_LineWeight_Default > 0)
                    {
                        button55.Text = "Hiển thị (" + SL_LineWeight_Default + ")";
                    }
                    else if (SL_LineWeight_Default == -1)
                    {
                        button55.Enabled = false;
                        button55.Text = "Hiển thị (0)";
                    }
                    else
                    {
                        button55.Text = "Tắt";
                    }


                }
                groupBox10.Text = "Layers | mã màu đường hoàn thiện:";
                groupBox8.Text = "Layers | mã màu đường hiện trạng:";
                toolTip.SetToolTip(button20, null);
                toolTip.SetToolTip(button71, null);
                UpdateNutXoaDuongHoanThien();
                UpdateNutXoaDuongHienTrang();

            }
            else if (comboBox2.SelectedItem == KC_DaoKhuonK98)
            {
                SetLoai_KC_TaoDiem(KC_DaoKhuonK98, comboBox2);
                foreach (System.Windows.Forms.Control c in groupBox7.Controls)
                {

                    c.Enabled = false;
                    // groupBox10 is left out and groupBox1 is enabled in its place; groupBox10's
                    // caption is also not changed in this branch, so it keeps the text from the
                    // previous type.
                    if (!(c != comboBox2 && c != label14 && c != button15 && c != linkLabel13 && c != button55 && c != groupBox8) || c == groupBox1)
                    {
                        c.Enabled = true;
                    }
                }
                // K98 counts are halved by HienThi_NuaSoLuong, unlike the other types.
                HienThi_NuaSoLuong(button55, "hk_daokhuonk98");
                groupBox8.Text = "Layers | mã màu đường hiện trạng:";
                toolTip.SetToolTip(button20, null);
                toolTip.SetToolTip(button71, null);
                UpdateNutXoaDuongHienTrang();
            }    
            else
            {
                // SetLoai_KC_TaoDiem is not called in this branch, and button55's caption and the
                // tooltips are left untouched.
                foreach (System.Windows.Forms.Control c in groupBox7.Controls)
                {
                    // comboBox2 and label14 are left as they were so another type can still be
                    // chosen.
                    if (c != comboBox2 && c != label14)
                    {
                        c.Enabled = false;
                    }
                }
                comboBox2.ForeColor = System.Drawing.Color.Red;

            }
        }
        
        /// <summary>
        /// The layer and color index are stored under "layer_name_matduong_day_khuon_phai". Both
        /// labels are then re-read from LayerNamesDoc.DayKhuon_K98, so they show the same value.
        /// </summary>
        private void button48_Click(object sender, EventArgs e)
        {
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "layer_name_matduong_day_khuon_phai");
            label49.Text = LayerNamesDoc.DayKhuon_K98;
            label74.Text = LayerNamesDoc.DayKhuon_K98;
        }
        /// <summary>
        /// The enable loop runs for any selection other than CBB_ChuaChon, including an item that
        /// matches no KC_ instance further down. In that case the controls are enabled but no type
        /// is set.
        /// </summary>
        private void comboBox1_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // SelectedItem is compared by reference against CBB_ChuaChon.
            if (!(comboBox1.SelectedItem == CBB_ChuaChon))
            {
               
                foreach (Control c in groupBox3.Controls)
                {
                    c.Enabled = false;
                    // Any chosen type leaves only comboBox1, button5 and label15 enabled in
                    // groupBox3.
                    if (!(c != comboBox1 && c != button5) || c == label15)
                    {
                        c.Enabled = true;
                    }
                }
            }
            else
            {
                foreach (Control c in groupBox3.Controls)
                {
                    c.Enabled = false;
                    // Unlike the chosen-type set, button5 is left disabled here, so only the combo
                    // and label15 remain usable.
                    if (c == comboBox1 || c == label15)
                    {
                        c.Enabled = true;
                    }
                }
                comboBox1.ForeColor = Color.Red;

            }

            // When CBB_ChuaChon is selected, no branch matches and SetLoai_KC_TaoDiem is not
            // called.
            if (comboBox1.SelectedItem == KC_DuongDen)
            {
                SetLoai_KC_TaoDiem(KC_DuongDen, comboBox1);
            }
            else if (comboBox1.SelectedItem == KC_DuongDen2Diem)
            {

                SetLoai_KC_TaoDiem(KC_DuongDen2Diem, comboBox1);

            }
            else if (comboBox1.SelectedItem == KC_DuongDenFull)
            {
                SetLoai_KC_TaoDiem(KC_DuongDenFull, comboBox1);
            }
            else if (comboBox1.SelectedItem == KC_DaoKhongThichHop)
            {
                SetLoai_KC_TaoDiem(KC_DaoKhongThichHop, comboBox1);
            }
            else if (comboBox1.SelectedItem == KC_DaoNenDuong)
            {
                SetLoai_KC_TaoDiem(KC_DaoNenDuong, comboBox1);
            }
            else if (comboBox1.SelectedItem == KC_DaoNenDuongKin)
            {
                SetLoai_KC_TaoDiem(KC_DaoNenDuongKin, comboBox1);
                
            }
            else if (comboBox1.SelectedItem == KC_DaoKhuonK98)
            {
                SetLoai_KC_TaoDiem(KC_DaoKhuonK98, comboBox1);
                
            }
            else if (comboBox1.SelectedItem == KC_DaoRanh)
            {
                SetLoai_KC_TaoDiem(KC_DaoRanh, comboBox1);
                
            }
        }
        /// <summary>
        /// This handler follows the same pattern as comboBox1's, applied to groupBox22. It also
        /// updates button55 when the type is KC_DaoNenDuong or KC_DaoNenDuongKin.
        /// </summary>
        private void comboBox13_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(comboBox13.SelectedItem == CBB_ChuaChon))
            {
                foreach (Control c in groupBox22.Controls)
                {
                    c.Enabled = false;
                    // For a chosen type, the combo, two buttons, four labels and linkLabel24 stay
                    // enabled, and the rest of groupBox22 is disabled.
                    if (!(c != comboBox13 && c != button30 && c != button16 && c != label73 && c != label79 && c != label59 && c != label88) || c == linkLabel24) 
                    {
                        c.Enabled = true;
                    }
                }
            }
            else
            {
                foreach (Control c in groupBox22.Controls)
                {
                    c.Enabled = false;
                    // With no type chosen, button30, button16, label73 and label59 drop out of the
                    // enabled set, while label79, label88 and linkLabel24 stay enabled.
                    if (!(c != comboBox13 && c != label79 && c != label88) || c == linkLabel24) 
                    {
                        c.Enabled = true;
                    }
                }
                comboBox13.ForeColor = Color.Red;

            }

            if (comboBox13.SelectedItem == KC_DuongDen)
            {
                SetLoai_KC_TaoDiem(KC_DuongDen, comboBox13);
            }
            else if (comboBox13.SelectedItem == KC_DuongDen2Diem)
            {

                SetLoai_KC_TaoDiem(KC_DuongDen2Diem, comboBox13);

            }
            else if (comboBox13.SelectedItem == KC_DuongDenFull)
            {
                SetLoai_KC_TaoDiem(KC_DuongDenFull, comboBox13);
            }
            else if (comboBox13.SelectedItem == KC_DaoKhongThichHop)
            {
                SetLoai_KC_TaoDiem(KC_DaoKhongThichHop, comboBox13);
            }
            else if (comboBox13.SelectedItem == KC_DaoNenDuong)
            {
                SetLoai_KC_TaoDiem(KC_DaoNenDuong, comboBox13);
                HienThi(button55, "hk_daodat");
                // This overrides any disable done by HienThi just above. The block further down
                // recounts hk_daodat and disables button55 again when the count is -1.
                button55.Enabled = true;
            }
            else if (comboBox13.SelectedItem == KC_DaoNenDuongKin)
            {
                // Unlike the KC_DaoNenDuong branch, nothing re-enables button55 here. If button55
                // was disabled earlier, it stays disabled even when the recount below finds lines.
                SetLoai_KC_TaoDiem(KC_DaoNenDuongKin, comboBox13);

            }
            else if (comboBox13.SelectedItem == KC_DaoKhuonK98)
            {
                // Choosing KC_DaoKhuonK98 or KC_DaoRanh through comboBox13 leaves button55 as it
                // was.
                SetLoai_KC_TaoDiem(KC_DaoKhuonK98, comboBox13);

            }
            else if (comboBox13.SelectedItem == KC_DaoRanh)
            {
                SetLoai_KC_TaoDiem(KC_DaoRanh, comboBox13);

            }

            // Recounts button55 for KC_DaoNenDuong and KC_DaoNenDuongKin after the type has been
            // set.
            if (comboBox13.SelectedItem == KC_DaoNenDuong)
            {
                // hk_daodat is counted a second time here. For a count of -1, HienThi disables
                // button55, the line above enables it, and this block disables it again. For a
                // count of 5, both passes write "Hiển thị (5)" and the button stays enabled.
                int SL_LineWeight_Default = Functions.Get_SL_LineWeight_Default_ListEnt_PL("hk_daodat");
                if (SL_LineWeight_Default > 0)
                {
                    button55.Text = "Hiển thị (" + SL_LineWeight_Default + ")";
                }
                else if (SL_LineWeight_Default == -1)
                {
                    button55.Enabled = false;
                    button55.Text = "Hiển thị (0)";

                }
                else
                {
                    button55.Text = "Tắt";
                }
            }
            else if (comboBox13.SelectedItem == KC_DaoNenDuongKin)
            {
                int SL_LineWeight_Default = Functions.Get_SL_LineWeight_Default_ListEnt_PL("hk_daodatkin");
                if (SL_LineWeight_Default > 0)
                {
                    button55.Text = "Hiển thị (" + SL_LineWeight_Default + ")";
                }
                else if (SL_LineWeight_Default == -1)
                {
                    button55.Enabled = false;
                    button55.Text = "Hiển thị (0)";
                }
                else
                {
                    button55.Text = "Tắt";
                }
            }
        }
        private void button49_Click(object sender, EventArgs e)
        {
            // SNAPMODE 0 turns snap off before the layer is stored under "layer_name_dinh_khuon".
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("SNAPMODE", 0);
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "layer_name_dinh_khuon");


            // label90 and label102 are both refreshed from LayerNamesDoc.DinhKhuon_K98, so they
            // show the value that was just stored.
            label90.Text = LayerNamesDoc.DinhKhuon_K98;
            label102.Text = LayerNamesDoc.DinhKhuon_K98;
        }

        private void label90_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // label90 and label102 both show this key, so both are refreshed.
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_dinh_khuon");
            // After the key is removed, the labels show whatever LayerNamesDoc.DinhKhuon_K98
            // returns without it.
            label90.Text = LayerNamesDoc.DinhKhuon_K98;
            label102.Text = LayerNamesDoc.DinhKhuon_K98;
        }

        private void textBox11_Enter(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// This undoes every change the double-click makes. It runs on each mouse leave, whether or
        /// not the box was widened, and it also hides the tooltip that MouseHover shows.
        /// </summary>
        private void textBox11_MouseLeave(object sender, EventArgs e)
        {
            toolTip2.Hide(textBox11);
            // Restores the 44-pixel width and the controls hidden by the double-click.
            textBox11.Width = 44;

            textBox15.Visible = true;
            checkBox4.Visible = true;
            label78.Visible = true;
            label84.Visible = true;

        }

        private void textBox11_Click(object sender, EventArgs e)
        {
            
        }

        private void textBox11_Leave(object sender, EventArgs e)
        {

        }

        private void textBox11_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click widens the box from 44 to 110 and hides the right-side controls so a
            // long thickness expression has room.
            textBox11.Width = 110;

            // These are the same four controls that MouseLeave makes visible again, so the two
            // lists must be kept in step.
            textBox15.Visible = false;
            checkBox4.Visible = false;
            label78.Visible = false;
            label84.Visible = false;

            textBox11.SelectionStart = 0;
            textBox11.SelectionLength = 0;
            // Setting SelectionStart to the text length puts the caret at the end with nothing
            // selected.
            textBox11.SelectionStart = textBox11.Text.Length;
            textBox11.SelectionLength = 0;
        }

        private void textBox11_MouseHover(object sender, EventArgs e)
        {
            // Both branches assign the prefix, so the empty initial value is never shown.
            string tienTo = "";
            // The prefix follows checkBox4: "2 bên" when one value serves both sides, otherwise
            // "Trái".
            if (checkBox4.Checked)
            {
                tienTo = "2 bên: ";
            }
            else
            {
                tienTo = "Trái: ";
            }    
            // Shows the full expression with its side prefix, 5 px above the box, for up to 60000
            // ms, since the narrow box may not show it all.
            toolTip2.Show( tienTo +textBox11.Text, textBox11, 0, -textBox11.Height - 5, 60000);

        }
    }
}
