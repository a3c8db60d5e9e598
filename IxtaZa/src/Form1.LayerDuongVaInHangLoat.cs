/*
 * Event handlers for one part of the main window of an AutoCAD plug-in. They mark two stored
 * groups of layer|colorIndex keys by raising the lineweight of their entities, and let the user
 * drop keys from those groups by picking objects or list entries. They also batch-plot every
 * closed frame polyline on a chosen layer|colorIndex key. Key lists are stored in the drawing
 * through CL_Xrecord and read back through LayerNamesDoc or CL_Xrecord, so the list boxes are
 * refilled after each change, and database work runs in a transaction committed at the end of the
 * action. Print choices are copied into form fields as they change, while the batch-plot button
 * reads the controls directly.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Policy;
using System.Security.Principal;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Color = Autodesk.AutoCAD.Colors.Color;
using ComboBox = System.Windows.Forms.ComboBox;
using MessageBox = System.Windows.Forms.MessageBox;
using Transaction = Autodesk.AutoCAD.DatabaseServices.Transaction;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shows the box's full text in a tooltip placed just above it (offset by its height plus 5
        /// pixels) for up to 60 seconds, since at its normal 44-pixel width long text is cut off.
        /// </summary>
        private void textBox15_MouseHover(object sender, EventArgs e)
        {
            toolTip2.Show("Phải: " + textBox15.Text, textBox15, 0, -textBox15.Height - 5, 60 * 1000);
        }
        /// <summary>
        /// Undoes the widening done by a double-click: the box returns to 48 pixels right of
        /// textBox11 at width 44, and the hidden neighbours reappear. These numbers must stay
        /// paired with the 48-pixel shift and 110 width in textBox15_DoubleClick, or the box drifts
        /// or overlaps its neighbours.
        /// </summary>
        private void textBox15_MouseLeave(object sender, EventArgs e)
        {
            toolTip2.Hide(textBox15);


            textBox15.Location = new Point(textBox11.Location.X + 48, textBox11.Location.Y);
            textBox15.Width = 44;

            textBox11.Visible = true;
            checkBox4.Visible = true;
            label77.Visible = true;
            label84.Visible = true;
        }

        /// <summary>
        /// Widens the box leftwards into textBox11's slot: moving it 48 pixels left with width 110
        /// covers the space of the neighbours, which are hidden so they don't show through. The
        /// caret then ends up after the last character with nothing selected, so typing appends.
        /// </summary>
        private void textBox15_DoubleClick(object sender, EventArgs e)
        {
            Point viTri = textBox15.Location;
            textBox15.Location = new Point(viTri.X - 48, viTri.Y);
            textBox15.Width = 110;
            label77.Visible = false;
            label84.Visible = false;
            textBox11.Visible = false;
            checkBox4.Visible = false;
            textBox15.SelectionStart = 0;
            textBox15.SelectionLength = 0;

            textBox15.SelectionStart = textBox15.Text.Length;
            textBox15.SelectionLength = 0;
        }

        /// <summary>
        /// Applies the finished look to every stored finishing key and closes the form. Entries in
        /// LayerNamesDoc.ListHoanThien have the form layer|colorIndex, and only the part before the
        /// first bar is a layer name, e.g. "Road|3" becomes "Road". That name list feeds the
        /// draw-order call, while the full keys drive the lineweight call.
        /// </summary>
        private void button50_Click(object sender, EventArgs e)
        {

            List<string> layerlist = new List<string>();
            foreach (string layerFull in LayerNamesDoc.ListHoanThien)
            {
                layerlist.Add(layerFull.Split('|')[0]);
            }
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // Both calls share one transaction, so the lineweight and draw-order changes are
                // kept together by the single Commit.
                Functions.Set_LineWeight_ListEnt_2(tr, db, ed, LayerNamesDoc.ListHoanThien, LineWeight.LineWeight050);
                Functions.Set_DisplayToBottom_Ent(tr, db, layerlist);
                tr.Commit();
            }


            // Lineweight display is switched on afterwards, otherwise the 0.50 mm weight would not
            // show on screen.
            Functions.Set_LineWeightDisplay_On(true);

            this.Close();
        }

        /// <summary>
        /// Lets the user remove finishing keys by picking objects. All stored keys first get 0.50
        /// mm so they stand out. Each picked entity then yields a layer|colorIndex key, and each
        /// distinct key is reset to ByLayer and removed from the list stored under
        /// "ListLayersTaoDuongHoanThien".
        /// </summary>
        private void button52_Click(object sender, EventArgs e)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Functions.Set_LineWeight_ListEnt_2(tr, db, ed, LayerNamesDoc.ListHoanThien, LineWeight.LineWeight050);

                // Yêu cầu chọn các đối tượng (LINE, POLYLINE, PLINE...)
                PromptSelectionOptions opts = new PromptSelectionOptions();
                opts.MessageForAdding = "\nChọn các đối tượng (ESC để kết thúc): ";

                PromptSelectionResult result = ed.GetSelection(opts);
                // Leaving here on Escape or a failed pick disposes the transaction without Commit,
                // so nothing done through tr in this handler is kept.
                if (result.Status != PromptStatus.OK) return;

                SelectionSet selSet = result.Value;
                List<string> processedLayers = new List<string>();

                foreach (SelectedObject selObj in selSet)
                {
                    if (selObj == null) continue;

                    Entity ent = tr.GetObject(selObj.ObjectId, OpenMode.ForRead) as Entity;
                    if (ent == null) continue;

                    // The key pairs the layer with the entity's own colour index, so two entities
                    // on one layer with different colours give two keys; repeated keys are
                    // collected once.
                    string key_Layer_ColorIndex = ent.Layer + "|" + ent.ColorIndex;

                    if (!processedLayers.Contains(key_Layer_ColorIndex))
                    {
                        processedLayers.Add(key_Layer_ColorIndex);
                    }
                }

                foreach (string key_Layer_ColorIndex in processedLayers)
                {
                    // Set_LineWeight_Ent_2 is called without the transaction, unlike the removal
                    // call that follows it.
                    Functions.Set_LineWeight_Ent_2(key_Layer_ColorIndex, LineWeight.ByLayer);
                    CL_Xrecord.RemoveLayerFromXrecordByNameWithKey(tr, db, ed, key_Layer_ColorIndex, "ListLayersTaoDuongHoanThien");
                }
                tr.Commit();
            }
            {
                // Both list boxes are refilled from LayerNamesDoc.ListHoanThien only after the
                // commit, so they show the list as now stored; the delete buttons are then
                // refreshed.
                List<string> layers = LayerNamesDoc.ListHoanThien;

                listBox2.Items.Clear();
                listBox3.Items.Clear();

                foreach (var item in layers)
                {
                    listBox2.Items.Add(item);
                    listBox3.Items.Add(item);

                }
                UpdateNutXoaDuongHoanThien();

            }
        }

        /// <summary>
        /// The form closes only when CL_DangKyMC.HienThi returns true; on false it stays open.
        /// </summary>
        private void button53_Click(object sender, EventArgs e)
        {
            if (CL_DangKyMC.HienThi())
                this.Close();
        }

        /// <summary>
        /// Same pattern as button53_Click, using CL_DangKyMC.An.
        /// </summary>
        private void button54_Click(object sender, EventArgs e)
        {
            if (CL_DangKyMC.An())
                this.Close();
        }

        /// <summary>
        /// Restores the normal text colour whenever the list is opened, whatever colour the combo
        /// box had before.
        /// </summary>
        private void comboBox4_DropDown(object sender, EventArgs e)
        {
            comboBox4.ForeColor = SystemColors.WindowText; // Reset lại màu bình thường khi mở danh sách
        }

        /// <summary>
        /// Same colour reset as comboBox4_DropDown; comboBox8, comboBox1 and comboBox13 below do
        /// the same.
        /// </summary>
        private void comboBox2_DropDown(object sender, EventArgs e)
        {
            comboBox2.ForeColor = SystemColors.WindowText;
        }
        private void comboBox8_DropDown(object sender, EventArgs e)
        {
            comboBox8.ForeColor = SystemColors.WindowText;
        }

        /// <summary>
        /// Toggles the marking of one layer, with the button caption deciding the direction: a
        /// caption containing "Hiển thị" sets 0.50 mm, and anything else resets to
        /// ByLineWeightDefault. The count returned by Functions.Set_LineWeight_Ent is echoed to the
        /// command line, and the change is kept through the single Commit.
        /// </summary>
        private void Set_UnSet_LineWeight_Ent(Button button, string LayerName)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                if (button.Text.Contains("Hiển thị"))
                {
                    int n = Functions.Set_LineWeight_Ent(tr, db, ed, LayerName, LineWeight.LineWeight050);
                    ed.WriteMessage("\nĐã hiển thị " + n.ToString() + " mặt cắt");
                }
                else
                {
                    int n = Functions.Set_LineWeight_Ent(tr, db, ed, LayerName, LineWeight.ByLineWeightDefault);
                    ed.WriteMessage("\nĐã tắt " + n.ToString() + " mặt cắt");
                }
                tr.Commit();
            }
        }


        /// <summary>
        /// Hides the form and maps the type chosen in comboBox13 to a fixed layer name, whose
        /// lineweight Set_UnSet_LineWeight_Ent toggles according to button55's caption. A selection
        /// that matches no branch does nothing, and the form is not shown again here.
        /// </summary>
        private void button55_Click(object sender, EventArgs e)
        {
            this.Hide();
            // SelectedItem is compared with the KC_ values using ==, and the first matching branch
            // wins.
            if (comboBox13.SelectedItem == KC_DaoNenDuong)
            {
                Set_UnSet_LineWeight_Ent(button55, "hk_daodat");
            }
            else if (comboBox13.SelectedItem == KC_DaoNenDuongKin)
            {
                Set_UnSet_LineWeight_Ent(button55, "hk_daodatkin");
            }
            else if (comboBox13.SelectedItem == KC_DaoKhuonK98)
            {
                Set_UnSet_LineWeight_Ent(button55, "hk_daokhuonk98");
            }
            else if (comboBox13.SelectedItem == KC_DuongDen)
            {
                Set_UnSet_LineWeight_Ent(button55, "hk_pltn");
            }
            else if (comboBox13.SelectedItem == KC_DuongDen2Diem)
            {
                Set_UnSet_LineWeight_Ent(button55, "hk_pltn_2pt");
            }
            else if (comboBox13.SelectedItem == KC_DuongDenFull)
            {
                // This branch takes its layer name from LayerNamesDoc.dtn instead of a literal.
                Set_UnSet_LineWeight_Ent(button55, LayerNamesDoc.dtn);
            }
        }

        private void comboBox1_DropDown(object sender, EventArgs e)
        {
            comboBox1.ForeColor = SystemColors.WindowText;
        }

        private void comboBox13_DropDown(object sender, EventArgs e)
        {
            comboBox13.ForeColor = SystemColors.WindowText;
        }

        /// <summary>
        /// Counterpart of button50_Click: the same keys get ByLayer lineweight and the same
        /// draw-order step in one transaction, then the form closes. Lineweight display is left as
        /// it is.
        /// </summary>
        private void button8_Click_1(object sender, EventArgs e)
        {
            List<string> layerlist = new List<string>();
            foreach (string layerFull in LayerNamesDoc.ListHoanThien)
            {
                layerlist.Add(layerFull.Split('|')[0]);
            }

            using (var tr = db.TransactionManager.StartTransaction())
            {
                Functions.Set_LineWeight_ListEnt_2(tr, db, ed, LayerNamesDoc.ListHoanThien, LineWeight.ByLayer);
                Functions.Set_DisplayToBottom_Ent(tr, db, layerlist);
                tr.Commit();
            }

            this.Close();
        }

        /// <summary>
        /// Signs out through CL_TaiKhoan and leaves only groupBox16 visible among the four panels.
        /// It also stores "false" under "nho_dang_nhap" through CL_Registry.
        /// </summary>
        private void button57_Click(object sender, EventArgs e)
        {
           CL_TaiKhoan.DangXuatAll();
            groupBox15.Visible = false;
            groupBox16.Visible = true;
            groupBox17.Visible = false;
            groupBox18.Visible = false;
           CL_Registry.SaveRegistry("nho_dang_nhap", "false");
        }

        /// <summary>
        /// Checking this box checks only the rows with data and unchecks checkBox3, while
        /// unchecking it clears every row. Either way, all rows are recounted afterwards and both
        /// check box captions show the totals.
        /// </summary>
        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            int count_MC_Dung = 0;
            int count_MC_All = 0;
            if (checkBox5.Checked)
            {
                checkBox3.Checked = false;
                // item nào có dữ liệu thì set checked

                foreach (ListViewItem item in listView2.Items)
                {
                    // TryParse writes 0 on failure, so blank or non-numeric cells in columns 3 to
                    // 5 count as zero. A row has data when any of the three values is above zero,
                    // e.g. 0, 2, 0.
                    int soLopTrai = 0, soLopTim = 0, soLopPhai = 0; // Khởi tạo giá trị mặc định
                    int.TryParse(item.SubItems[3].Text, out soLopTrai);
                    int.TryParse(item.SubItems[4].Text, out soLopTim);
                    int.TryParse(item.SubItems[5].Text, out soLopPhai);
                    if ((soLopTrai > 0 || soLopTim > 0) || soLopPhai > 0)
                    {
                        item.Checked = true;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                }
            }
            else
            {
                foreach (ListViewItem item in listView2.Items)
                {
                    item.Checked = false;
                }
            }

            // The count runs on every change, so the captions stay current. E.g. 5 rows of which 2
            // have data give "Tất cả (5)" and "MC có dữ liệu (2)".
            foreach (ListViewItem item in listView2.Items)
            {
                int soLopTrai = 0, soLopTim = 0, soLopPhai = 0; // Khởi tạo giá trị mặc định
                int.TryParse(item.SubItems[3].Text, out soLopTrai);
                int.TryParse(item.SubItems[4].Text, out soLopTim);
                int.TryParse(item.SubItems[5].Text, out soLopPhai);
                if ((soLopTrai > 0 || soLopTim > 0) || soLopPhai > 0)
                {
                    count_MC_Dung++;
                }
                count_MC_All++;
            }
            checkBox3.Text = "Tất cả (" + count_MC_All + ")";
            checkBox5.Text = "MC có dữ liệu (" + count_MC_Dung + ")";
        }

        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {

            string dllPath = Assembly.GetExecutingAssembly().Location;
            string pluginFolder = "";

            // If the directory cannot be derived, the folder stays empty and Path.Combine yields
            // just the file name.
            try { pluginFolder = Path.GetDirectoryName(dllPath); } catch { }
            string vstoPath = Path.Combine(pluginFolder, "IxtaZaExcelAddIn.vsto");

            string get_version_VSTO = Functions.LayVersionFileVSTO(vstoPath);

            string version_in = "0.0.0.0";
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\IxtaZaExcelAddin"))
            {
                if (key != null)
                    version_in = key.GetValue("Version")?.ToString() ?? "0.0.0.0";
            }



            // Versions are compared as strings, so any textual difference triggers the update, not
            // only a newer number. This happens only while the box is checked.
            if (get_version_VSTO != version_in && checkBox6.Checked)
            {
                MessageBox.Show("Addin hỗ trợ in ấn trong Excel Có phiên bản mới " + get_version_VSTO + ". Vui lòng cập nhật \n\n Click nút \"Install\" (nếu có)", "Cập nhật Addin Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (Functions.CaiDatHoacCapNhatAddinExcel(vstoPath))
                {
                    MessageBox.Show("Cập nhật thành công \n\nVui lòng khởi động lại excel sẽ thấy tab menu có tên \"IxtaZa\" \n\nHỗ trợ từ Excel 2013 trở lên.", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Cập nhật thất bại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }




            // Independent of the update above: when the box is checked but CL_Registry reports the
            // add-in off, it is installed; when unchecked and reported on, it is uninstalled. The
            // state is queried again here, after any update.
            if (checkBox6.Checked && CL_Registry.KiemTraTrangThaiAddinExcel() == false)
            {
                MessageBox.Show("Sau khi nhấn OK hãy nhấn nút \"Install\" để cài đặt Addin hỗ trợ in ấn trong Excel", "Cài đặt Addin Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (Functions.CaiDatHoacCapNhatAddinExcel(vstoPath)) MessageBox.Show("Đã bật Addin hỗ trợ in ấn trong Excel, Hỗ trợ từ Excel 2013 trở lên. \n\nVui lòng khởi động lại excel sẽ thấy tab menu có tên \"IxtaZa\" ", "Đã bật Addin Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                {
                    MessageBox.Show("cài đặt thất bại", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Setting Checked back to false raises CheckedChanged again, so this handler
                    // reruns with the box unchecked.
                    checkBox6.Checked = false;
                }
            }
            else if (checkBox6.Checked == false && CL_Registry.KiemTraTrangThaiAddinExcel() == true)
            {
                if (Functions.UninstallVSTO(vstoPath))
                {
                    MessageBox.Show("Đã tắt Addin hỗ trợ in ấn trong Excel", "Hoàn tất", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Lỗi không thể gỡ Addin Excel \n\nVui lòng vào control panel > Uninstall a Program > tìm phần mềm có tên \"IxtaZaExcelAddIn\" để gỡ thủ công", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
            }
        }

        /// <summary>
        /// Opens a web page through Process.Start, which hands the address to the default browser;
        /// the other link labels below do the same with their own pages.
        /// </summary>
        private void linkLabel15_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://support.example/gop-y/");
        }

        /// <summary>
        /// Same mapping as button55_Click, but over comboBox12's list, which adds the fill types.
        /// The caption of button74 decides whether the layer is shown or hidden.
        /// </summary>
        private void button58_Click(object sender, EventArgs e)
        {
            this.Hide();

            if (comboBox12.SelectedItem == KC_DapLe)
            {
                Set_UnSet_LineWeight_Ent(button74, "hk_baodapleduong1ben");
            }
            else if (comboBox12.SelectedItem == KC_DapKhuonK98)
            {
                Set_UnSet_LineWeight_Ent(button74, "hk_dapkhuonk98_1ben");
            }
            else if (comboBox12.SelectedItem == KC_DapNen)
            {
                Set_UnSet_LineWeight_Ent(button74, "hk_baodapnenduong1ben");
            }
            else if (comboBox12.SelectedItem == KC_DapNenVSLe)
            {
                Set_UnSet_LineWeight_Ent(button74, "hk_plbaodapdat_1ben");
            }
            else if (comboBox12.SelectedItem == KC_DaoNenDuong)
            {
                Set_UnSet_LineWeight_Ent(button74, "hk_daodat");
            }
            else if (comboBox12.SelectedItem == KC_DaoNenDuongKin)
            {
                Set_UnSet_LineWeight_Ent(button74, "hk_daodatkin");
            }
            else if (comboBox12.SelectedItem == KC_DaoKhuonK98)
            {
                Set_UnSet_LineWeight_Ent(button74, "hk_daokhuonk98");
            }
            else if (comboBox12.SelectedItem == KC_DuongDen)
            {
                Set_UnSet_LineWeight_Ent(button74, "hk_pltn");
            }
            else if (comboBox12.SelectedItem == KC_DuongDen2Diem)
            {
                Set_UnSet_LineWeight_Ent(button74, "hk_pltn_2pt");
            }
        }

        /// <summary>
        /// On a right-click, selects the row under the pointer before opening contextMenuStrip1, so
        /// the menu's handlers act on that row; a right-click on empty space opens nothing.
        /// </summary>
        private void listView1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListView lv = sender as ListView;
                ListViewItem item = lv.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    item.Selected = true; // Chọn item được click (quan trọng cho context menu) 
                    contextMenuStrip1.Show(lv, e.Location); // Hiển thị context menu 
                }
            }
        }

        private void linkLabel13_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://support.example/docs/app/#tao-diem-dao");
        }

        private void linkLabel14_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://support.example/docs/app/#tab-mat-cat");
        }

        private void linkLabel12_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://support.example/docs/app/#tab-phan-lop");
        }

        private void linkLabel10_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://support.example/docs/app/#tab-xuat-ket-qua");
        }

        private void linkLabel11_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://support.example/docs/app/#tab-tien-ich");
        }

        /// <summary>
        /// Tracks the chosen printer and ignores the placeholder entry "---Vui lòng chọn---". For a
        /// real printer, the paper list is rebuilt from Functions.ListKhoGiay. The stored size is
        /// then put back by text, or, when none is stored, the first size is selected, which raises
        /// comboBox7_SelectedIndexChanged and stores it.
        /// </summary>
        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            MayInDangChon = comboBox6.Text;
            if (MayInDangChon != "---Vui lòng chọn---")
            {
                comboBox7.Items.Clear();
                foreach (string nameIndex in Functions.ListKhoGiay(db, MayInDangChon))
                {
                    comboBox7.Items.Add(nameIndex);
                }
                comboBox7.Enabled = true;

                if (KhoGiayDangChon != null)
                {
                    comboBox7.Text = KhoGiayDangChon;
                }
                else
                {
                    comboBox7.SelectedIndex = 0;
                }
            }
        }

        private void comboBox7_SelectedIndexChanged(object sender, EventArgs e)
        {
            KhoGiayDangChon = comboBox7.Text;
        }

        /// <summary>
        /// Orientation is kept as a code matching the radio button: 10 or 11 here, and 12 for the
        /// automatic mode in radioButton12_CheckedChanged. Each handler acts only when its button
        /// becomes checked, because the button being unchecked fires too.
        /// </summary>
        private void radioButton10_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton10.Checked)
            {
                ChieuGiayDangChon = 10;
            }
        }
        private void radioButton11_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton11.Checked)
            {
                ChieuGiayDangChon = 11;
            }
        }
        /// <summary>
        /// Fit-to-page and a fixed scale exclude each other, so the scale combo box and both scale
        /// text boxes are disabled while the box is checked.
        /// </summary>
        private void checkBox7_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox7.Checked)
            {
                FitToPage = true;
                comboBox11.Enabled = false; // Tat combox chọn tỷ lệ 
                textBox18.Enabled = false; // Tat o nhap ty le
                textBox19.Enabled = false;
            }
            else
            {
                FitToPage = false;
                comboBox11.Enabled = true;
                textBox18.Enabled = true;
                textBox19.Enabled = true;
            }
        }

        private void checkBox8_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox8.Checked)
            {
                XuatPDF = true;
            }
            else
            {
                XuatPDF = false;
            }
        }

        /// <summary>
        /// Stores the index, whereas button59_Click reads comboBox10.Text.
        /// </summary>
        private void comboBox10_SelectedIndexChanged(object sender, EventArgs e)
        {
            MoNoChromeDangChon = comboBox10.SelectedIndex;

        }

        /// <summary>
        /// Splits a scale entry such as "1:100" at the colon into paper units ("1" into textBox18)
        /// and drawing units ("100" into textBox19). Entries without exactly one colon leave both
        /// boxes unchanged.
        /// </summary>
        private void comboBox11_SelectedIndexChanged(object sender, EventArgs e)
        {
            TyLeDangChon = comboBox11.SelectedIndex;
            string[] tyLe = comboBox11.Text.Split(':');

            if (tyLe.Length == 2)
            {
                textBox18.Text = tyLe[0];
                textBox19.Text = tyLe[1];
            }
        }

        private void textBox19_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Snaps the combo box to the first entry whose text contains what was typed, or to the
        /// last entry when none does. E.g. with "1:50" and "1:100", typing "100" selects "1:100",
        /// and typing "20" falls back to the last entry. A change of selection runs
        /// comboBox11_SelectedIndexChanged, which rewrites both text boxes from that entry. Empty
        /// text matches the first entry, because every string contains the empty string.
        /// </summary>
        private void textBox19_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (object item in comboBox11.Items)
            {
                if (item.ToString().Contains(textBox19.Text))
                {
                    comboBox11.SelectedItem = item;
                    return;
                }
            }

            comboBox11.SelectedIndex = comboBox11.Items.Count - 1;
        }

        /// <summary>
        /// Batch-plots every frame on the chosen key. It closes the form and reads the print
        /// settings from the controls. It then collects the extents of closed polylines whose
        /// layer|colorIndex equals the key in label97, orders them in reading order, and hands each
        /// window to Functions.inHangLoat, counting the plots.
        /// </summary>
        private void button59_Click(object sender, EventArgs e)
        {
            this.Close();

            string mayinDangChon = comboBox6.Text;

            string khoToDangChon = comboBox7.Text;

            // Defaults to 90 degrees: radioButton10 gives 90 and radioButton11 gives 0, and in
            // automatic mode each frame overrides this below.
            PlotRotation huongTo = PlotRotation.Degrees090;
            if (radioButton10.Checked) { huongTo = PlotRotation.Degrees090; }
            else if (radioButton11.Checked) { huongTo = PlotRotation.Degrees000; }

            bool vuaToDangChon = checkBox7.Checked;

            bool pdfDangChon = checkBox8.Checked;

            double tyleGiayDangChon = Convert.ToDouble(textBox18.Text, CultureInfo.InvariantCulture);
            double tyleBanVeDangChon = Convert.ToDouble(textBox19.Text, CultureInfo.InvariantCulture);


            string monoChromeDangChon = comboBox10.Text;

            string layerKhungTenDangChon = label97.Text;






            // label97 holds the layer|colorIndex key saved by button60_Click; without a key
            // nothing is plotted.
            if (layerKhungTenDangChon == "")
            {
                MessageBox.Show("Vui lòng chọn layer Khung tên");
            }
            else
            {
                // Lọc tất cả các polyline theo 
                List<Extents3d> dsKhung = new List<Extents3d>();
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    List<EntInfo> dsEntInfo = Functions.Get_Ent_All(tr, db);
                    foreach (var item in dsEntInfo)
                    {
                        // The full key must match, e.g. "Frame|2" accepts only polylines on layer
                        // Frame with colour index 2. Open polylines and other entity types are
                        // skipped.
                        if ((item.layer + "|" + item.colorIndex.ToString()) == layerKhungTenDangChon && item.pl != null)
                        {
                            Polyline pl = item.pl;
                            if (pl.Closed)
                            {
                                Extents3d hopKhung = item.hop; // Hộp chứa khung
                                dsKhung.Add(hopKhung);
                            }
                        }
                    }
                    tr.Commit();
                }

                // Sắp xếp từ trên xuống dưới, trái sang phải:
                // - MaxPoint.Y lớn hơn coi là trên
                // - Nếu MaxPoint.Y gần bằng nhau (trong ngưỡng 60%), coi là cùng "hàng"
                // - Trong cùng hàng thì sắp xếp theo X (trái sang phải)
                dsKhung.Sort((a, b) =>
                {
                    // Sorts by top edge, highest first. List.Sort is not stable, so frames with
                    // equal tops may come out in any order until the row sort below.
                    if (a.MaxPoint.Y > b.MaxPoint.Y) return -1;
                    if (a.MaxPoint.Y < b.MaxPoint.Y) return 1;
                    return 0;
                });

                // Sort trong cùng MaxPoint.Y theo X
                List<List<Extents3d>> groups = new List<List<Extents3d>>();
                foreach (var item in dsKhung)
                {
                    if (groups.Count == 0)
                    {
                        List<Extents3d> newGroup = new List<Extents3d>();
                        newGroup.Add(item);
                        groups.Add(newGroup);
                    }
                    else
                    {
                        List<Extents3d> lastGroup = groups[groups.Count - 1];
                        Extents3d refItem = lastGroup[lastGroup.Count - 1];
                        // Each frame is compared with the last frame added to the current row, and
                        // joins that row when their tops differ by less than 60% of that frame's
                        // height. E.g. with height 100, tops 500 and 460 differ by 40 < 60 and
                        // share a row, while a next top of 380 differs by 80 and starts a new row.
                        // Because the reference moves along the row, gently stepping tops can stay
                        // in one row.
                        double height = refItem.MaxPoint.Y - refItem.MinPoint.Y;

                        if (Math.Abs(item.MaxPoint.Y - refItem.MaxPoint.Y) < height * 0.6)
                        {
                            lastGroup.Add(item);
                        }
                        else
                        {
                            List<Extents3d> newGroup = new List<Extents3d>();
                            newGroup.Add(item);
                            groups.Add(newGroup);
                        }
                    }
                }

                // Mỗi hàng Sort trái sang phải
                foreach (var group in groups)
                {
                    // Within a row, frames go left to right by their left edge.
                    group.Sort((a, b) =>
                    {
                        if (a.MinPoint.X < b.MinPoint.X) return -1;
                        if (a.MinPoint.X > b.MinPoint.X) return 1;
                        return 0;
                    });
                }

                // Gộp lại thành 1 list duy nhất
                List<Extents3d> sortedFrameList = new List<Extents3d>();
                foreach (var group in groups)
                {
                    sortedFrameList.AddRange(group);
                }



                int count = 0;
                foreach (var item in sortedFrameList)
                    {
                        // In automatic mode, frames wider than tall plot at 90 degrees, and all
                        // others, squares included, plot at 0; e.g. a frame 420 wide and 297 tall
                        // gives 90.
                        if (radioButton12.Checked == true) // Khi chọn Auto
                        {
                            double width = Math.Abs(item.MaxPoint.X - item.MinPoint.X);
                            double height = Math.Abs(item.MaxPoint.Y - item.MinPoint.Y);

                            if (width > height)
                            {
                                huongTo = PlotRotation.Degrees090;
                            }
                            else
                            {
                                huongTo = PlotRotation.Degrees000;
                            }
                        }
                    Functions.inHangLoat(item.MinPoint, item.MaxPoint, mayinDangChon, monoChromeDangChon, khoToDangChon, vuaToDangChon, huongTo, tyleGiayDangChon, tyleBanVeDangChon, pdfDangChon);
                    count++;
                    }

                // Reports how many frames were passed to inHangLoat.
                MessageBox.Show("Đã in xong " + count.ToString() + " bản vẽ.", "Hoàn thành", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Has CL_Xrecord record a layer|colorIndex under "KeyKhungTen", then shows the stored text
        /// in label97, which button59_Click uses as the frame filter.
        /// </summary>
        private void button60_Click(object sender, EventArgs e)
        {
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "KeyKhungTen");
            label97.Text = CL_Xrecord.LoadStringWithKey("KeyKhungTen");
        }

        private void radioButton12_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton12.Checked)
            {
                ChieuGiayDangChon = 12;
            }
        }

        private void linkLabel19_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://support.example/docs/app-lich-su-phien-ban/");

        }

        private void linkLabel20_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://support.example/docs/app/#thanh-toan");
        }
        // Hàm cập nhật label placeholder
        void UpdatePlaceholder(System.Windows.Forms.Label label, System.Windows.Forms.ListBox listbox)
        {
            // The label is visible only while the list box has no items.
            label.Visible = (listbox.Items.Count == 0);
        }
        /// <summary>
        /// Hides the form while CL_Xrecord.SaveList_Layers_ColorIndex works on the drawing, with
        /// SNAPMODE set to 0 beforehand and left that way. Afterwards it refills both current-state
        /// list boxes from LayerNamesDoc.ListHienTrang, updates their empty-list labels and the
        /// delete buttons, and shows the form again.
        /// </summary>
        private void button61_Click(object sender, EventArgs e)
        {
            this.Hide();
            Application.SetSystemVariable("SNAPMODE", 0); // Turn off snap mode
            CL_Xrecord.SaveList_Layers_ColorIndex(db, ed, "ListLayersTaoDuongHienTrang");

            {
                List<string> layers = LayerNamesDoc.ListHienTrang;
                listBox4.Items.Clear();
                listBox5.Items.Clear();
                foreach (var item in layers)
                {
                    listBox4.Items.Add(item);
                    listBox5.Items.Add(item);
                }
                UpdatePlaceholder(label98, listBox4);
                UpdatePlaceholder(label99, listBox5);
                this.UpdateNutXoaDuongHienTrang();
            }
            this.Show();
        }

        /// <summary>
        /// Clears the whole current-state list: each key shown in listBox4 gets ByLayer lineweight
        /// and is removed from the stored list, and both boxes are emptied before the commit.
        /// Stored keys not shown in listBox4 are not touched.
        /// </summary>
        private void button65_Click(object sender, EventArgs e)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {

                foreach (object obj in listBox4.Items)
                {
                    string layerName = obj.ToString();
                    Functions.Set_LineWeight_Ent_2(layerName, LineWeight.ByLayer);
                    CL_Xrecord.RemoveLayerFromXrecordByNameWithKey(tr, db, ed, layerName, "ListLayersTaoDuongHienTrang");

                }
                listBox4.Items.Clear();
                listBox5.Items.Clear();

                tr.Commit();
            }
            this.UpdateNutXoaDuongHienTrang();

        }

        /// <summary>
        /// Removes only the selected key: its lineweight is reset, it is removed from the stored
        /// list in its own transaction, and both boxes are rebuilt from the list read back with
        /// LoadStringArrayWithKey after the commit. Without a selection, only a message is shown.
        /// </summary>
        private void button64_Click(object sender, EventArgs e)
        {
            if (listBox4.SelectedIndex != -1)
            {
                string selectedItem = listBox4.SelectedItem.ToString();
                Functions.Set_LineWeight_Ent_2(selectedItem, LineWeight.ByLayer);

                using (var tr = db.TransactionManager.StartTransaction())
                {
                    CL_Xrecord.RemoveLayerFromXrecordByNameWithKey(tr, db, ed, selectedItem, "ListLayersTaoDuongHienTrang");
                    tr.Commit();
                }

                List<string> layers = CL_Xrecord.LoadStringArrayWithKey("ListLayersTaoDuongHienTrang");

                listBox4.Items.Clear();
                listBox5.Items.Clear();

                foreach (var item in layers)
                {
                    listBox4.Items.Add(item);
                    listBox5.Items.Add(item);

                }
                this.UpdateNutXoaDuongHienTrang();
            }
            else
            {
                MessageBox.Show("Vui lòng chọn một Layer để xóa!");
            }
        }

        /// <summary>
        /// Current-state counterpart of button52_Click: all keys in LayerNamesDoc.ListHienTrang are
        /// marked 0.50 mm, and each distinct layer|colorIndex among the picked objects is reset to
        /// ByLayer and removed from "ListLayersTaoDuongHienTrang". Cancelling the pick returns
        /// before Commit.
        /// </summary>
        private void button66_Click(object sender, EventArgs e)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                Functions.Set_LineWeight_ListEnt_2(tr, db, ed, LayerNamesDoc.ListHienTrang, LineWeight.LineWeight050);

                // Yêu cầu chọn các đối tượng (LINE, POLYLINE, PLINE...)
                PromptSelectionOptions opts = new PromptSelectionOptions();
                opts.MessageForAdding = "\nChọn các đối tượng (ESC để kết thúc): ";

                PromptSelectionResult result = ed.GetSelection(opts);
                if (result.Status != PromptStatus.OK) return;

                SelectionSet selSet = result.Value;
                List<string> processedLayers = new List<string>();

                foreach (SelectedObject selObj in selSet)
                {
                    if (selObj == null) continue;

                    Entity ent = tr.GetObject(selObj.ObjectId, OpenMode.ForRead) as Entity;
                    if (ent == null) continue;

                    string key_Layer_ColorIndex = ent.Layer + "|" + ent.ColorIndex;

                    if (!processedLayers.Contains(key_Layer_ColorIndex))
                    {
                        processedLayers.Add(key_Layer_ColorIndex);
                    }
                }

                foreach (string key_Layer_ColorIndex in processedLayers)
                {
                    Functions.Set_LineWeight_Ent_2(key_Layer_ColorIndex, LineWeight.ByLayer);
                    CL_Xrecord.RemoveLayerFromXrecordByNameWithKey(tr, db, ed, key_Layer_ColorIndex, "ListLayersTaoDuongHienTrang");
                }
                tr.Commit();
            }
            {
                // The boxes are refilled only after the commit, so they match the list as now
                // stored.
                List<string> layers = LayerNamesDoc.ListHienTrang;

                listBox4.Items.Clear();
                listBox5.Items.Clear();

                foreach (var item in layers)
                {
                    listBox4.Items.Add(item);
                    listBox5.Items.Add(item);

                }
                this.UpdateNutXoaDuongHienTrang();

            }
        }
    }
}
