using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
        /// <summary>Per structure type: point layer (button34's table), line layer (button58's table), label colour.</summary>
        static (string diem, string duong, short mau) LoaiKC(object kc)
        {
            // kc is an object, so == compares references here. Only items that are these same
            // static string instances match, and an equal string built elsewhere falls through to
            // (null, null, 0).
            if (kc == KC_DuongDen) return ("hk_diem_dtn", "hk_pltn", ColorIndexs.KC_DuongDen);
            if (kc == KC_DuongDen2Diem) return ("hk_diem_dtn_plus_2pt", "hk_pltn_2pt", ColorIndexs.KC_DuongDen2Diem);
            // These two kinds have no line layer, so button75 and button74 stay disabled for them
            // (see comboBox12).
            if (kc == KC_DuongDenFull) return ("hk_diem_dtn_full", null, ColorIndexs.KC_DuongDenFull);
            if (kc == KC_DaoKhongThichHop) return ("hk_diem_dao_khong_thich_hop", null, ColorIndexs.KC_DaoKhongThichHop);
            if (kc == KC_DaoNenDuong) return ("hk_diem_duong_dao_dat", "hk_daodat", ColorIndexs.KC_DaoDatHo);
            if (kc == KC_DaoNenDuongKin) return ("hk_diem_duong_dao_dat_kin", "hk_daodatkin", ColorIndexs.KC_DaoDatKin);
            if (kc == KC_DaoKhuonK98) return ("hk_diem_dao_k98", "hk_daokhuonk98", ColorIndexs.KC_DaoKhuon);
            if (kc == KC_DapLe) return ("hk_diem_pld_le_duong", "hk_baodapleduong1ben", ColorIndexs.KC_DapLe);
            if (kc == KC_DapKhuonK98) return ("hk_diem_dap_k98", "hk_dapkhuonk98_1ben", ColorIndexs.KC_DapKhuon);
            if (kc == KC_DapNen) return ("hk_diem_pld_nen_duong", "hk_baodapnenduong1ben", ColorIndexs.KC_DapNen);
            if (kc == KC_DapNenVSLe) return ("hk_diem_pld_nen_vs_le_duong", "hk_plbaodapdat_1ben", ColorIndexs.KC_DapNenVSLe);
            // A null point or line layer means "no kind chosen". Callers use this to disable
            // buttons or warn.
            return (null, null, 0);
        }

        /// <summary>
        /// This is also a reference comparison. Fill kinds are the only ones that go through
        /// TaoDuongBao and SetLoai_KC_PLD.
        /// </summary>
        static bool isKCDap(object kc) => kc == KC_DapLe || kc == KC_DapKhuonK98 || kc == KC_DapNen || kc == KC_DapNenVSLe;

        /// <summary>Hides the form while the job picks in the drawing, then shows it again.</summary>
        void AnFormChay(Action viec)
        {
            // Show runs in finally, so the form comes back even when the job throws or the pick is
            // cancelled.
            Hide();
            try { viec(); }
            finally { Show(); }
        }

        /// <summary>
        /// UseShellExecute lets the shell open web and tel: targets with their default handler
        /// instead of starting them as a program.
        /// </summary>
        static void MoTrang(string url) => Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });

        static void CanhBao(string noiDung) => MessageBox.Show(noiDung, "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        void ChonLayer(string key, Label label, bool coMau = true)
        {
            // Turns snap off so the pick in the drawing is not pulled onto the snap grid.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("SNAPMODE", 0);
            if (coMau) CL_Xrecord.Save_LayerName_ColorIndex(db, ed, key);
            else CL_Xrecord.Save_LayerName(db, ed, key);
            // The label shows the value read back from storage, so a cancelled pick leaves it
            // showing the previous layer.
            label.Text = CL_Xrecord.LoadStringWithKey(key);
        }

        void XoaLayer(string key, Label label)
        {
            CL_Xrecord.RemoveWithKey(db, ed, key);
            label.Text = CL_Xrecord.LoadStringWithKey(key);
        }

        void NapListView1()
        {
            listView1.Items.Clear();
            List<Bao1MatCat> ds = DanhSachMC();
            for (int i = 0; i < ds.Count; i++)
                Functions.Them1DongVaoListView1(listView1, (i + 1).ToString(CultureInfo.InvariantCulture), ds[i].TextTenCoc, ds[i].TextLyTrinh, ds[i].ptMin, ds[i].ptTim, ds[i].ptMax, ds[i].CDTK);
            AutoFitColumnsListView(listView1);
            // The list was rebuilt, so the current position restarts at the first section.
            currentIndex = 0;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            ViTriForm1 = Location;
            lastTabIndex = tabControl1.SelectedIndex;
        }

        #region Mặt cắt
        private void radioButton6_CheckedChanged(object sender, EventArgs e)
        {
            // The handler fires for both the button being unchecked and the one being checked, so
            // only the checked one records its Tag. The Tag must be integer text.
            if (sender is RadioButton rb && rb.Checked) lastRadioCheckedTagTabDangKy = int.Parse(rb.Tag.ToString(), CultureInfo.InvariantCulture);
            groupBox2.Enabled = radioButton6.Checked;
            groupBox6.Enabled = radioButton7.Checked;
        }

        private void radioButton7_CheckedChanged(object sender, EventArgs e) => radioButton6_CheckedChanged(sender, e);

        private void xóaĐăngKýToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0) { MessageBox.Show("Vui lòng chọn mặt cắt cần xóa đăng ký"); return; }
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                List<EntInfo> ents = Functions.Get_Ent_All(tr, db);
                foreach (ListViewItem row in listView1.SelectedItems)
                {
                    // Column 0 holds the 1-based row number. Because DanhSachMC refills ListMC in
                    // listView1's row order, number n maps to ListMC[n - 1].
                    HCN vung = CL_TimVungBaoMC.VungBao1MC(ListMC[int.Parse(row.SubItems[0].Text, CultureInfo.InvariantCulture) - 1].Position);
                    Bao1MatCat bao = new Bao1MatCat(vung.pt_min, vung.pt_max);
                    foreach (EntInfo ent in ents)
                        if (CL_DangKyMC.LaDauDangKy(ent) && Functions.is_1ent_in_Bao1MC(bao, ent)) Functions.XoaDoiTuong_ById(tr, ent.id);
                }
                // All deletions are committed together once every selected row is done. An
                // exception before this point leaves the transaction uncommitted.
                tr.Commit();
            }
            // The count is read before NapListView1 clears the list. Reloading first would report
            // 0.
            ed.WriteMessage("\nĐã xóa đăng ký " + listView1.SelectedItems.Count + " mặt cắt");
            NapListView1();
        }
        #endregion

        #region Tạo đường
        private void button80_Click(object sender, EventArgs e) =>
            AnFormChay(() => TabPLD.TaoDuongHienTrangHoacHoanThien(LayerNames.Hkkx_HienTrang, LayerNamesDoc.ListHienTrang, "Đường hiện trạng", ColorIndexs.DuongHienTrangKhongXoa, checkBox11.Checked, true));

        private void button81_Click(object sender, EventArgs e) =>
            AnFormChay(() => TabPLD.TaoDuongHienTrangHoacHoanThien(LayerNames.Hkkx_HoanThien, LayerNamesDoc.ListHoanThien, "Đường hoàn thiện", ColorIndexs.DuongHoanThienKhongXoa, checkBox11.Checked));

        private void button77_Click(object sender, EventArgs e) => button81_Click(sender, e);

        private void button75_Click(object sender, EventArgs e)
        {
            object kc = comboBox12.SelectedItem;
            var loai = LoaiKC(kc);
            if (loai.duong == null) { CanhBao("Vui lòng chọn loại kết cấu trước khi tạo đường bao"); return; }
            // Fill types with a total-boundary layer use it as it is; every other run builds from the surface lists.
            bool canDuong = !(isKCDap(kc) && !string.IsNullOrEmpty(LayerNamesDoc.DuongBaoTongThuCong));
            if (canDuong && kc != KC_DaoKhuonK98 && listBox3.Items.Count == 0) { CanhBao("Vui lòng chọn các layer đường hoàn thiện"); return; }
            if (canDuong && listBox4.Items.Count == 0) { CanhBao("Vui lòng chọn các layer đường hiện trạng"); return; }
            if (kc == KC_DaoKhuonK98 && string.IsNullOrEmpty(LayerNamesDoc.DayKhuon_K98)) { CanhBao("Vui lòng chọn layer đáy khuôn"); return; }
            AnFormChay(() =>
            {
                if (isKCDap(kc)) TabPLD.TaoDuongBao(loai.duong, LayerNamesDoc.DinhKhuon_K98, LayerNamesDoc.DayKhuon_K98, LayerNamesDoc.ListHoanThien, LayerNamesDoc.ListHienTrang, (string)kc, loai.mau, LayerNamesDoc.DuongBaoTongThuCong, checkBox11.Checked);
                else if (kc == KC_DuongDen) TabTaoDiem.TaoDiemDuongDen(LayerNamesDoc.ListHienTrang, LayerNamesDoc.ListHoanThien);
                else if (kc == KC_DuongDen2Diem) TabTaoDiem.TaoDiemDuongDen_them_2pt(LayerNamesDoc.ListHienTrang, LayerNamesDoc.ListHoanThien);
                else if (kc == KC_DaoNenDuong) TabTaoDiem.TaoDiemDuongDaoDatHo(LayerNamesDoc.ListHoanThien, LayerNamesDoc.ListHienTrang, checkBox11.Checked);
                else if (kc == KC_DaoNenDuongKin) TabTaoDiem.TaoDiemDuongDaoDatKin(LayerNamesDoc.ListHoanThien, LayerNamesDoc.ListHienTrang, checkBox11.Checked);
                else TabTaoDiem.TaoDiemDaoKhuon(LayerNamesDoc.DayKhuon_K98, LayerNamesDoc.ListHienTrang, checkBox11.Checked);
            });
            // Reruns the selection handler to refresh button74 and the combo state after the job.
            comboBox12_SelectedIndexChanged(comboBox12, EventArgs.Empty);
        }

        private void comboBox12_SelectedIndexChanged(object sender, EventArgs e)
        {
            object kc = comboBox12.SelectedItem;
            var loai = LoaiKC(kc);
            // Both buttons need the line layer.
            button75.Enabled = button74.Enabled = loai.duong != null;
            if (loai.duong == null) { comboBox12.ForeColor = Color.Red; return; }
            if (isKCDap(kc)) SetLoai_KC_PLD((string)kc, comboBox12);
            else SetLoai_KC_TaoDiem((string)kc, comboBox12);
            if (kc == KC_DaoKhuonK98) HienThi_NuaSoLuong(button74, loai.duong);
            else HienThi(button74, loai.duong);
        }

        /// <summary>Thickens (0.50 mm) or resets the listed layers, sends them to the back and closes, like button50/button8.</summary>
        void HienAnLayers(List<string> layers, LineWeight lw)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Functions.Set_LineWeight_ListEnt_2(tr, db, ed, layers, lw);
                // List entries may carry a suffix after '|'. The draw-order call takes only the
                // part before it, and an entry without '|' passes unchanged.
                Functions.Set_DisplayToBottom_Ent(tr, db, layers.Select(s => s.Split('|')[0]).ToList());
                tr.Commit();
            }
            // The lineweight display is turned on only when thickening. Resetting leaves that
            // setting as it was.
            if (lw == LineWeight.LineWeight050) Functions.Set_LineWeightDisplay_On(true);
            Close();
        }

        private void button62_Click(object sender, EventArgs e) => HienAnLayers(LayerNamesDoc.ListHienTrang, LineWeight.LineWeight050);

        private void button63_Click(object sender, EventArgs e) => HienAnLayers(LayerNamesDoc.ListHienTrang, LineWeight.ByLayer);

        private void button67_Click(object sender, EventArgs e)
        {
            // listBox4 and listBox5 hold the same items, so the selection carries over to button64's list.
            listBox4.SelectedIndex = listBox5.SelectedIndex;
            button64_Click(sender, e);
        }

        private void button73_Click(object sender, EventArgs e) => ChonLayer("key_duong_bao_dap_dat_tong_thu_cong", label100);

        private void label100_MouseDoubleClick(object sender, MouseEventArgs e) => XoaLayer("key_duong_bao_dap_dat_tong_thu_cong", label100);
        #endregion

        #region Tạo điểm
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton rb && rb.Checked) lastRadioTagTabTaoDiem = int.Parse(rb.Tag.ToString(), CultureInfo.InvariantCulture);
            groupBox3.Enabled = radioButton3.Checked;
            groupBox22.Enabled = radioButton4.Checked;
            groupBox7.Enabled = radioButton5.Checked;
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e) => radioButton3_CheckedChanged(sender, e);

        private void radioButton5_CheckedChanged(object sender, EventArgs e) => radioButton3_CheckedChanged(sender, e);

        private void button5_Click_1(object sender, EventArgs e)
        {
            var loai = LoaiKC(comboBox1.SelectedItem);
            if (loai.diem == null) { CanhBao("Vui lòng chọn loại kết cấu trước khi tạo điểm"); return; }
            AnFormChay(() =>
            {
                TabTaoDiem.TaoDiemCDKCThuCong(loai.diem, (string)comboBox1.SelectedItem, loai.mau);
                // Runs in its own transaction after the points are made, so the new point blocks
                // also get the stored scale.
                using (Transaction tr = db.TransactionManager.StartTransaction()) { ScaleBlockDiem(tr); tr.Commit(); }
            });
        }

        private void button30_Click_1(object sender, EventArgs e) =>
            // TaoDiemTheoPL compares bare layer names, so this key holds the layer alone.
            ChonLayer("layer_name_dPLcoSan", label59, false);

        private void button16_Click_1(object sender, EventArgs e)
        {
            var loai = LoaiKC(comboBox13.SelectedItem);
            if (loai.diem == null) { CanhBao("Vui lòng chọn loại kết cấu trước khi tạo điểm"); return; }
            AnFormChay(() =>
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    TabTaoDiem.TaoDiemTheoPL(tr, LayerNamesDoc.TaoDiemTheoPLCoSan, loai.diem, (string)comboBox13.SelectedItem, loai.mau);
                    ScaleBlockDiem(tr);
                    tr.Commit();
                }
            });
        }
        #endregion

        #region Phân lớp đắp
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            object kc = comboBox4.SelectedItem;
            bool chon = isKCDap(kc);
            if (chon) SetLoai_KC_PLD((string)kc, comboBox4);
            else comboBox4.ForeColor = Color.Red;
            foreach (Control c in tabPage3.Controls)
                c.Enabled = chon || c == groupBox4 || c == linkLabel12;
        }

        private void button11_Click_1(object sender, EventArgs e) => ChonLayer("layer_name_duong_tao_doc_trai", label49);

        private void button87_Click(object sender, EventArgs e) => ChonLayer("layer_name_duong_tao_doc_phai", label116);

        private void label116_MouseDoubleClick(object sender, MouseEventArgs e) => XoaLayer("layer_name_duong_tao_doc_phai", label116);

        // label66 (cleared with button18's caption) shows the right key, label50 (button12) the left one.
        private void button18_Click(object sender, EventArgs e) => ChonLayer("layer_name_matduong_phai", label66);

        private void button12_Click(object sender, EventArgs e) => ChonLayer("layer_name_matduong_trai", label50);

        /// <summary>Slope in % of the line through two picked points; the side's direction is read outward from the centre (huong -1 left, +1 right).</summary>
        void LayDoDoc(TextBox textBox, ComboBox comboBox, int huong)
        {
            AnFormChay(() =>
            {
                PromptPointResult p1 = ed.GetPoint(new PromptPointOptions("\nChọn điểm thứ nhất: "));
                if (p1.Status != PromptStatus.OK) return;
                PromptPointResult p2 = ed.GetPoint(new PromptPointOptions("\nChọn điểm thứ hai: "));
                if (p2.Status != PromptStatus.OK) return;
                double dx = p2.Value.X - p1.Value.X, dy = p2.Value.Y - p1.Value.Y;
                // Guards the division below. The 1e-9 tolerance also rejects points that are
                // almost vertical.
                if (Math.Abs(dx) < 1e-9) { CanhBao("Hai điểm không được nằm trên cùng một đường thẳng đứng"); return; }
                // Example: points (0,0) and (10,-0.25) give |-0.025| × 100 = 2.5.
                textBox.Text = Math.Round(Math.Abs(dy / dx) * 100, 2).ToString(CultureInfo.InvariantCulture);
                // dy/dx keeps its sign whichever point is picked first. For example, on the left
                // side (huong -1) a slope of -0.025 gives 0.025, which is not negative, so index
                // 1; on the right side the same slope gives index 0.
                comboBox.SelectedIndex = dy / dx * huong < 0 ? 0 : 1;
            });
        }

        private void button85_Click(object sender, EventArgs e) => LayDoDoc(textBox20, comboBox16, -1);

        private void button86_Click(object sender, EventArgs e) => LayDoDoc(textBox21, comboBox17, 1);

        private void comboBox16_SelectedIndexChanged(object sender, EventArgs e) => KieuDocTrai = comboBox16.SelectedIndex;

        private void comboBox17_SelectedIndexChanged(object sender, EventArgs e) => KieuDocPhai = comboBox17.SelectedIndex;

        private void textBox20_TextChanged(object sender, EventArgs e) => DoDocTrai = textBox20.Text;

        private void textBox21_TextChanged(object sender, EventArgs e) => DoDocPhai = textBox21.Text;

        private void textBox16_TextChanged(object sender, EventArgs e)
        {
            // Only invariant-format numbers ('.' as decimal point) are taken. Other text keeps the
            // last value.
            if (double.TryParse(textBox16.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double v)) ChieuDayMinLopEnd = v;
        }

        private void textBox17_TextChanged(object sender, EventArgs e) => textBox14.Text = textBox17.Text;

        private void radioButton13_CheckedChanged(object sender, EventArgs e)
        {
            isDoDocAuto = radioButton13.Checked;
            isDoDocCustom = radioButton14.Checked;
            groupBox27.Enabled = isDoDocAuto;
            groupBox34.Enabled = isDoDocCustom;
        }

        private void radioButton14_CheckedChanged(object sender, EventArgs e) => radioButton13_CheckedChanged(sender, e);

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // "Đã có": a boundary exists, so its layer is picked in groupBox24.
            lastRadioCheckedTagTabPLD = radioButton1.Checked ? 1 : 2;
            groupBox24.Enabled = radioButton1.Checked;
        }

        /// <summary>Stores the layering options in the drawing; also run after a layering (sender and args unused).</summary>
        private void checkBox9_MouseClick(object sender, MouseEventArgs e)
        {
            // Stored as "True" or "False".
            CL_Xrecord.Save_Text_WithKey(db, ed, checkBox9.Checked.ToString(), "DapTuDuoiLen");
            CL_Xrecord.Save_Text_WithKey(db, ed, checkBox12.Checked.ToString(), "DapSongSongCanhDayTracDoc");
        }

        private void checkBox9_CheckedChanged(object sender, EventArgs e)
        {
            // Nothing is written while the form loads and sets the saved state.
            if (isFormLoaded) checkBox9_MouseClick(null, null);
        }

        private void checkBox10_MouseClick(object sender, MouseEventArgs e) =>
            CL_Xrecord.Save_Text_WithKey(db, ed, checkBox10.Checked.ToString(), "HienThiBangCDKC");

        private void checkBox10_CheckedChanged(object sender, EventArgs e)
        {
            if (isFormLoaded) checkBox10_MouseClick(null, null);
        }
        #endregion

        #region Xuất Excel
        private void comboBox8_SelectedIndexChanged(object sender, EventArgs e)
        {
            object kc = comboBox8.SelectedItem;
            string layer = LoaiKC(kc).diem;
            listView2.Items.Clear();
            foreach (ComboBox cb in new[] { comboBox18, comboBox19, comboBox20, comboBox21 }) cb.Items.Clear();
            if (layer == null) return;
            List<int> lop;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                lop = TabExport.listView(db, tr, layer, listView2, comboBox9.SelectedItem?.ToString() ?? "0.00", isKCDap(kc) ? "PLD" : "PCN");
            // No layered point gives an empty range; layer 1 keeps the range lists usable.
            if (lop[0] > lop[1]) lop = new List<int> { 1, 1 };
            // Example: range {3, 5} adds 3, 4 and 5 to both layer lists.
            for (int i = lop[0]; i <= lop[1]; i++) { comboBox18.Items.Add(i); comboBox19.Items.Add(i); }
            foreach (ListViewItem row in listView2.Items) { comboBox20.Items.Add(row.SubItems[2].Text); comboBox21.Items.Add(row.SubItems[2].Text); }
            if (comboBox20.Items.Count == 0) return;
            // First and last row are selected, so the chainage range starts out covering every
            // row.
            comboBox20.SelectedIndex = 0;
            comboBox21.SelectedIndex = comboBox21.Items.Count - 1;
        }

        private void comboBox9_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // A new rounding redraws the list; the layer range (comboBox18/19) is checked by its own handlers.
            if (sender == comboBox9) comboBox8_SelectedIndexChanged(comboBox8, EventArgs.Empty);
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking checkBox3 unticks checkBox5. Unticking checkBox3 leaves checkBox5 as it is.
            if (checkBox3.Checked) checkBox5.Checked = false;
            // allowCheckByCode is true only while this loop ticks the rows.
            allowCheckByCode = true;
            foreach (ListViewItem row in listView2.Items) row.Checked = checkBox3.Checked;
            allowCheckByCode = false;
            // Unticked, no row is chosen and the layer range would empty, which TinhLaiSoLopMax_CacMC_DuocChon cannot read back.
            if (checkBox3.Checked && comboBox18.Items.Count > 0) TinhLaiSoLopMax_CacMC_DuocChon();
        }

        private void button41_Click_1(object sender, EventArgs e)
        {
            using (var f = new FormCaiDatExcel()) f.ShowDialog(this);
        }
        #endregion

        #region Cài đặt, tài khoản
        private void comboBox14_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes only when the text differs from the stored value, so the two events firing
            // for one change store it once.
            if (isFormLoaded && comboBox14.SelectedItem != null && comboBox14.Text != CL_Xrecord.LoadStringWithKey("LamTronBanVe"))
                CL_Xrecord.Save_Text_WithKey(db, ed, comboBox14.Text, "LamTronBanVe");
        }

        private void comboBox14_SelectionChangeCommitted(object sender, EventArgs e) => comboBox14_SelectedIndexChanged(sender, e);

        private void comboBox14_MouseCaptureChanged(object sender, EventArgs e) => comboBox14.ForeColor = SystemColors.WindowText;

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (!isFormLoaded) return;
            // Invariant format matches the culture ScaleBlockDiem parses with.
            CL_Xrecord.Save_Text_WithKey(db, ed, numericUpDown1.Value.ToString(CultureInfo.InvariantCulture), "TyLeScaleBlockDiem");
            using (Transaction tr = db.TransactionManager.StartTransaction()) { ScaleBlockDiem(tr); tr.Commit(); }
        }

        private void numericUpDown1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only control keys such as Backspace, digits and '.' get through. Any other key is
            // dropped.
            e.Handled = !(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || e.KeyChar == '.');
        }

        private void textBox5_TextChanged(object sender, EventArgs e)
        {
            // Saved on every keystroke once the form has loaded.
            if (isFormLoaded) CL_Registry.SaveRegistry("email", textBox5.Text);
        }
        #endregion

        #region Liên kết
        private void linkLabel7_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => MoTrang(((Control)sender).Text);

        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) =>
            MoTrang(((Control)sender).Text == "Zalo" ? "https://vendor.example/zalo/" : "https://vendor.example");

        private void linkLabel5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => MoTrang("https://vendor.example/thanh-toan/");

        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => MoTrang("https://vendor.example/quen-mat-khau/");

        private void linkLabel21_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => MoTrang("https://support.example/docs/app/#dang-ky-tai-khoan");

        private void linkLabel22_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => MoTrang("https://vendor.example/docs/app/#tao-duong-hien-trang-hoan-thien");

        /// <summary>
        /// Keeps only the digits. For example, "(028) 1234" opens "tel:0281234".
        /// </summary>
        private void linkLabel23_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => MoTrang("tel:" + new string(linkLabel23.Text.Where(char.IsDigit).ToArray()));

        private void button82_Click(object sender, EventArgs e) => MoTrang("https://vendor.example/tiktok/");

        private void button83_Click(object sender, EventArgs e) => MoTrang("https://vendor.example/youtube/");

        private void button84_Click(object sender, EventArgs e) => MoTrang("https://vendor.example/facebook/");
        #endregion
    }
}
