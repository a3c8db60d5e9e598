/*
 * Windows Forms handlers for the main command tab and the account panel of the IxtaZa form,
 * working on the AutoCAD drawing held in the form's db and ed fields. Point creation (button15)
 * and fill layering (button29) follow the same pattern: check the usage gate, check that the
 * needed layers and inputs are set, hide the form so the user can pick in the drawing, and call a
 * TabTaoDiem or TabPLD routine. Both then post-process the point blocks and commit, all inside one
 * transaction. Excel export maps the chosen structure type to a point block name and a PCN or PLD
 * exporter. The account handlers call api.POST, keep tokens and a remember-login flag, and switch
 * between groupBox15 to groupBox18, which act as panels.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Creates survey points for the structure type chosen in comboBox2. Each type needs its
        /// own layer lists: listBox5 (natural or existing road) for every type, and listBox2
        /// (finished road) for most of them. The K98 trench type needs the single bottom layer
        /// shown in label74 instead. A failed check returns before anything is drawn, so the
        /// transaction is disposed uncommitted.
        /// </summary>
        private void button15_Click(object sender, EventArgs e)// Tạo điểm
        {
            // When the usage check fails, the handler switches to tabPage5 and leaves only
            // groupBox16 visible, then stops without opening a transaction.
            if (!Functions.isSuDung())
            {
                tabControl1.SelectedTab = tabPage5; // Tab thông báo bổ sung email
                groupBox15.Visible = false;
                groupBox16.Visible = true;
                groupBox17.Visible = false;
                groupBox18.Visible = false;
                return;
            }
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // SelectedItem is typed object, so == compares references with the KC_ string
                // constants. The combo items must therefore be those same string instances for any
                // branch to match.
                if (comboBox2.SelectedItem == KC_DuongDenFull) // Đường đến full
                {
                    // The guard checks the list box count, while the call below takes
                    // LayerNamesDoc.ListHienTrang. The list box and that list are expected to hold
                    // the same layers.
                    if (listBox5.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường tự nhiên", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The form is hidden before the creation routine so the user can work in the
                    // drawing window while that routine runs.
                    this.Hide();
                    TabTaoDiem.TaoDiemDuongTNfull(LayerNamesDoc.ListHienTrang, checkBox11.Checked);
                }
                else if (comboBox2.SelectedItem == KC_DuongDen) // Đường đến
                {
                    if (listBox2.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường hoàn thiện", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (listBox5.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường tự nhiên", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    this.Hide();
                    TabTaoDiem.TaoDiemDuongDen(LayerNamesDoc.ListHienTrang, LayerNamesDoc.ListHoanThien);
                }
                else if (comboBox2.SelectedItem == KC_DuongDen2Diem) // Đường đến thêm 2 điểm
                {
                    if (listBox2.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường hoàn thiện", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (listBox5.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường tự nhiên", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    this.Hide();
                    TabTaoDiem.TaoDiemDuongDen_them_2pt(LayerNamesDoc.ListHienTrang, LayerNamesDoc.ListHoanThien);
                }
                else if (comboBox2.SelectedItem == KC_DaoNenDuong) // Đào nền đường
                {
                    if (listBox2.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường hoàn thiện", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (listBox5.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường hiện trạng", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    this.Hide();
                    // This is the only creation routine whose bool result is checked. On false the
                    // form is shown again, while the other branches leave it hidden.
                    if (!TabTaoDiem.TaoDiemDuongDaoDatHo(LayerNamesDoc.ListHoanThien, LayerNamesDoc.ListHienTrang, checkBox11.Checked))
                        this.Show();
                }
                else if (comboBox2.SelectedItem == KC_DaoNenDuongKin) // Đào nền đường kín
                {
                    if (listBox2.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường hoàn thiện", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (listBox5.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường hiện trạng", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    this.Hide();
                    TabTaoDiem.TaoDiemDuongDaoDatKin(LayerNamesDoc.ListHoanThien, LayerNamesDoc.ListHienTrang, checkBox11.Checked);
                }
                else if (comboBox2.SelectedItem == KC_DaoKhuonK98) // Đào khuôn K98
                {
                    // The K98 trench type checks the label text instead of a list box, because it
                    // takes one bottom layer, LayerNamesDoc.DayKhuon_K98, rather than a list.
                    if (label74.Text == "" || label74.Text == null) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn layer đáy khuôn", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (listBox5.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường hiện trạng", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    this.Hide();
                    TabTaoDiem.TaoDiemDaoKhuon(LayerNamesDoc.DayKhuon_K98, LayerNamesDoc.ListHienTrang, checkBox11.Checked);
                }
                else if (comboBox2.SelectedItem == KC_DaoKhongThichHop) // Đào không thích hợp
                {
                    if (listBox2.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường đào không thích hợp", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (listBox5.Items.Count == 0) // Chặn layer trống
                    {
                        MessageBox.Show("\nVui lòng chọn các layer đường tự nhiên", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    this.Hide();
                    // This branch alone passes the open transaction, database and editor into the
                    // creation routine. Its work is therefore committed together with the
                    // post-processing below.
                    TabTaoDiem.TaoDiemDaoKTH(trans, db, ed, LayerNamesDoc.ListHoanThien, LayerNamesDoc.ListHienTrang, checkBox11.Checked);
                }

                else // Lỗi
                {
                    MessageBox.Show("Vui lòng chọn loại kết cấu trước khi tạo điểm");
                }

                bool is_free = false;
                // Free status is an exact, case-sensitive match on two subscription strings.
                // Answering Yes shows the form on tabPage5, but processing carries on and the
                // points are still written with is_free set.
                if (AccessTokenInfo.LoaiThueBao == "Free" || AccessTokenInfo.LoaiThueBao == "Chưa đăng nhập")
                {
                    is_free = true;
                    DialogResult result_canh_bao = MessageBox.Show("\n- Bạn đang dùng phiên bản Free nên các điểm sẽ KHÔNG HIỂN THỊ HẾT cao độ, khoảng cách, một số điểm sẽ bị ẩn đi chỉ hiển thị dưới dạng dấu hỏi chấm \"(?)\"\n\n- Muốn hiển thị đầy đủ tất cả phải sử dụng phiên bản trả phí Standard/ Pro/ Enterprise\n\n Bạn có muốn nâng cấp tài khoản ngay không?", "Cảnh báo!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result_canh_bao == DialogResult.Yes)
                    {
                        this.Show();
                        tabControl1.SelectedTab = tabPage5;
                    }
                }
                // After creation, the point annotations are processed with the argument 2 and the
                // free flag, and the point blocks are rescaled. The commit comes last, so these
                // steps and the creation share one commit.
                Functions.An_CDKC_TrenBanVe_Random(trans, db, ed, 2, is_free);
                ScaleBlockDiem(trans);
                trans.Commit();
            }
        }

        /// <summary>
        /// Works in one of two ways. If no natural-ground layer is stored yet, it asks for one and
        /// saves it. Otherwise it toggles that layer's lineweight and then closes the form.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // An empty or null dtn name means this is the first use. The chosen layer is saved
                // under the key "layer_name_dtn", both labels show it, and both buttons read
                // "Hiện".
                if (LayerNamesDoc.dtn == null || LayerNamesDoc.dtn == "")
                {
                    CL_Xrecord.Save_LayerName(db, ed, "layer_name_dtn");
                    label16.Text = LayerNamesDoc.dtn;
                    label29.Text = LayerNamesDoc.dtn;
                    button17.Text = button28.Text = "Hiện";
                }
                else
                {
                    // The count decides the direction of the toggle. A positive count sets the
                    // entities on the layer to LineWeight050 (0.50 mm) and turns lineweight
                    // display on. A count of zero resets them to ByLayer and turns the display
                    // off.
                    int Sl_Ent_Line = Functions.Get_SL_LineWeight_Default_ListEnt_PL(LayerNamesDoc.dtn);
                    if (Sl_Ent_Line > 0) // Có nét dày
                    {
                        Functions.Set_LineWeight_Ent(trans, db, ed, LayerNamesDoc.dtn, LineWeight.LineWeight050); // Ghi
                        Functions.Set_LineWeightDisplay_On(true);
                        Close();
                    }
                    else // Không có nét dày
                    {
                        Functions.Set_LineWeight_Ent(trans, db, ed, LayerNamesDoc.dtn, LineWeight.ByLayer); // Ghi
                        Functions.Set_LineWeightDisplay_On(false);
                        Close();
                    }
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// Saves the picked layer under the key "layer_name_vet_huu_co", then reads it back by the
        /// same key so both labels show the stored value.
        /// </summary>
        private void button22_Click(object sender, EventArgs e)
        {
            CL_Xrecord.Save_LayerName(db, ed, "layer_name_vet_huu_co");
            label17.Text = CL_Xrecord.LoadStringWithKey("layer_name_vet_huu_co");
            label27.Text = CL_Xrecord.LoadStringWithKey("layer_name_vet_huu_co");
        }

        /// <summary>
        /// Same save-then-reload pattern as button22, using the key "layer_name_vet_bun".
        /// </summary>
        private void button23_Click(object sender, EventArgs e)
        {
            CL_Xrecord.Save_LayerName(db, ed, "layer_name_vet_bun");
            label18.Text = CL_Xrecord.LoadStringWithKey("layer_name_vet_bun");
            label25.Text = CL_Xrecord.LoadStringWithKey("layer_name_vet_bun");

        }
        /// <summary>
        /// After saving under "layer_name_dao_cap", the labels read LayerNamesDoc.DaoCap, so they
        /// show whatever that property holds once the save returns.
        /// </summary>
        private void button24_Click(object sender, EventArgs e) // Đáy cấp
        {
            CL_Xrecord.Save_LayerName(db, ed, "layer_name_dao_cap");
            label9.Text = LayerNamesDoc.DaoCap;
            label19.Text = LayerNamesDoc.DaoCap;
        }

        private void button16_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds fill layers (PLD) for the structure chosen in comboBox4. It reads slope mode and
        /// values, the layer thicknesses for each side, and the minimum last-layer thickness. It
        /// then calls TabPLD.PLD_ThuCong_V2 inside a transaction, and commits only when that call
        /// succeeds.
        /// </summary>
        private void button29_Click(object sender, EventArgs e) // PLD
        {
            if (!Functions.isSuDung())
            {
                tabControl1.SelectedTab = tabPage5; // Tab thông báo bổ sung email
                groupBox15.Visible = false;
                groupBox16.Visible = true;
                groupBox17.Visible = false;
                groupBox18.Visible = false;
                return;
            }
            // radioButton13 chooses automatic slopes taken from the slope-line layers. Any other
            // choice means custom slopes read from textBox20 and textBox21.
            bool DocTuDong = true; // Mặc định lấy cao độ từ cọc
            if (radioButton13.Checked) DocTuDong = true;
            else DocTuDong = false;
            double DocTrai = -1;
            double DocPhai = -1;
            if (!DocTuDong)
            {
                // TryParse sets the value to 0 on bad input, so -1 survives only when
                // radioButton13 is checked. For example, text "abc" gives DocTrai = 0, not -1.
                double.TryParse(textBox20.Text.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out DocTrai);
                double.TryParse(textBox21.Text.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out DocPhai);
            }
            // The direction flags default to true and become false only when the combo text is
            // exactly "Dốc lên". An empty or different text keeps true.
            bool Check_DoDoc_Trai = true;
            bool Check_DoDoc_Phai = true;
            if (comboBox16.Text == "Dốc lên") Check_DoDoc_Trai = false;
            if (comboBox17.Text == "Dốc lên") Check_DoDoc_Phai = false;
            // Đường tạo phân lớp
            List<double> CacLopDemTrai = new List<double>();
            List<double> CacLopDemPhai = new List<double>();
            // checkBox4 applies textBox11 to both sides. When it is unchecked, textBox11 sets the
            // left side and textBox15 the right.
            if (checkBox4.Checked)
            {
                // Empty thickness text is rejected only while radioButton9 is checked. Otherwise
                // the empty text still goes to ChieuDayPL.
                if (textBox11.Text == "" && radioButton9.Checked)
                {
                    MessageBox.Show("Vui lòng nhập chiều dày phân lớp", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                CacLopDemTrai = Functions.ChieuDayPL(textBox11.Text);
                CacLopDemPhai = Functions.ChieuDayPL(textBox11.Text);
            }
            else // Tách bên
            {
                if ((textBox11.Text == "" || textBox15.Text == "") && radioButton9.Checked)
                {
                    MessageBox.Show("Vui lòng nhập chiều dày phân lớp cả 2 bên", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                CacLopDemTrai = Functions.ChieuDayPL(textBox11.Text);
                CacLopDemPhai = Functions.ChieuDayPL(textBox15.Text);
            }
            double ChieuDayPL_Trai = 0;
            double ChieuDayPL_Phai = 0;
            double ChieuDayPL_Min = 0;
            // The last thickness in each list is the one compared below. An empty list leaves its
            // side at 0.
            if (CacLopDemTrai.Count > 0)
            {
                ChieuDayPL_Trai = CacLopDemTrai[CacLopDemTrai.Count - 1];
            }
            if (CacLopDemPhai.Count > 0)
            {
                ChieuDayPL_Phai = CacLopDemPhai[CacLopDemPhai.Count - 1];
            }
            // The minimum of the two last thicknesses is the limit. For left […, 0.3] and right
            // […, 0.25] the limit is 0.25, so textBox16 must be below 0.25. If one side is empty
            // the limit is 0, and any non-negative entry is rejected.
            ChieuDayPL_Min = Math.Min(ChieuDayPL_Trai, ChieuDayPL_Phai);
            // textBox16 is parsed with the invariant culture and Float style, so "0.1" is accepted
            // and "0,1" is not. The same text is converted again when PLD_ThuCong_V2 is called.
            if (double.TryParse(textBox16.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double ChieuDayLopCuoiMin))
            {
                if (ChieuDayLopCuoiMin >= ChieuDayPL_Min)
                {
                    MessageBox.Show("Chiều dày tối thiểu lớp cuối cùng phải nhỏ hơn chiều dày lớp điển hình đang chọn là " + ChieuDayPL_Min, "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                MessageBox.Show("Dữ liệu Chiều dày tối thiểu lớp cuối cùng nhập vào không hợp lệ, vui lòng nhập lại dạng số thập phân", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ChieuDayLopCuoiMin = 0;
                return;
            }
            string block_diem = "";
            string block_name = "";
            string TenKetCau = "";
            // KC_DapNen and KC_DapKhuonK98 share MauTenKetCau 3. They differ only in block names and
            // TenKetCau.
            short MauTenKetCau = 1;
            // Each fill type sets the point block name, the structure name and its colour index.
            // The form is hidden only when a type matches, so it stays visible for the error
            // messages.
            if (comboBox4.SelectedItem == KC_DapNen) // Đắp nền đường
            {
                block_name = "hk_baodapnenduong1ben";
                block_diem = "hk_diem_pld_nen_duong";
                TenKetCau = KC_DapNen;
                MauTenKetCau = ColorIndexs.KC_DapNen;
                this.Hide();
            }
            else if (comboBox4.SelectedItem == KC_DapLe) // Đắp lề đường
            {
                block_name = "hk_baodapleduong1ben";
                block_diem = "hk_diem_pld_le_duong";
                TenKetCau = KC_DapLe;
                MauTenKetCau = ColorIndexs.KC_DapLe;
                this.Hide();
            }
            else if (comboBox4.SelectedItem == KC_DapNenVSLe) // Đắp nền và lề đường
            {
                block_name = "hk_plbaodapdat_1ben";
                block_diem = "hk_diem_pld_nen_vs_le_duong";
                TenKetCau = KC_DapNenVSLe;
                MauTenKetCau = ColorIndexs.KC_DapNenVSLe;
                this.Hide();
            }
            else if (comboBox4.SelectedItem == KC_DapKhuonK98) // Đắp khuôn K98
            {
                block_name = "hk_dapkhuonk98_1ben";
                block_diem = "hk_diem_dap_k98";
                TenKetCau = KC_DapKhuonK98;
                MauTenKetCau = ColorIndexs.KC_DapKhuon;
                this.Hide();
            }
            else
            {
                // Both messages return. The first is chosen when comboBox12 still shows the
                // not-selected placeholder.
                if (comboBox12.Text == CBB_ChuaChon)
                {
                    MessageBox.Show("Vui lòng chọn loại kết cấu trước khi tạo đường bao", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                MessageBox.Show("Vui lòng chọn loại kết cấu trước khi phân lớp đắp", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // This check runs after the form was hidden, so it shows the form again before
            // warning. It tests only for null layer names, and only in automatic slope mode.
            if ((LayerNamesDoc.DuongTaoDocTrai == null || LayerNamesDoc.DuongTaoDocPhai == null) && radioButton13.Checked)
            {
                this.Show();
                MessageBox.Show("Vui lòng chọn layer Đường tạo dốc Trái và Phải hoặc chuyển sang độ dốc tùy chỉnh", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                bool is_free = false;
                // Same free-account prompt as in point creation. Yes shows the form on tabPage5,
                // but the layering still runs with is_free set.
                if (AccessTokenInfo.LoaiThueBao == "Free" || AccessTokenInfo.LoaiThueBao == "Chưa đăng nhập")
                {
                    is_free = true;
                    DialogResult result_canh_bao = MessageBox.Show("\n- Bạn đang dùng phiên bản Free nên các điểm sẽ KHÔNG HIỂN THỊ HẾT cao độ, khoảng cách, một số điểm sẽ bị ẩn đi chỉ hiển thị dưới dạng dấu hỏi chấm \"(?)\"\n\n- Muốn hiển thị đầy đủ tất cả phải sử dụng phiên bản trả phí Standard/ Pro/ Enterprise\n\n Bạn có muốn nâng cấp tài khoản ngay không?", "Cảnh báo!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result_canh_bao == DialogResult.Yes)
                    {
                        this.Show();
                        tabControl1.SelectedTab = tabPage5;
                    }
                }
                // textBox14 is parsed as an integer with the invariant culture. DocTrai and
                // DocPhai are still −1 when automatic slopes are used.
                bool OK = TabPLD.PLD_ThuCong_V2(trans, CacLopDemTrai, CacLopDemPhai, block_diem, int.Parse(textBox14.Text, System.Globalization.CultureInfo.InvariantCulture), LayerNamesDoc.DuongBaoThuCong, LayerNamesDoc.MatDuongTrai, LayerNamesDoc.MatDuongPhai, Convert.ToDouble(textBox16.Text, System.Globalization.CultureInfo.InvariantCulture), TenKetCau, MauTenKetCau, LayerNamesDoc.DayKhuon_K98, checkBox9.Checked, DocTrai, DocPhai, Check_DoDoc_Trai, Check_DoDoc_Phai, LayerNamesDoc.DuongTaoDocTrai, LayerNamesDoc.DuongTaoDocPhai, checkBox11.Checked, is_free);
                // Returning on failure disposes the transaction without a commit, so no part of
                // the layering is saved.
                if (!OK)
                    return;
                Functions.An_CDKC_TrenBanVe_Random(trans, db, ed, 2, is_free);
                ScaleBlockDiem(trans);
                // Calls the checkBox9 mouse-click handler directly with null sender and args. That
                // handler must not use those arguments.
                checkBox9_MouseClick(null, null);
                trans.Commit();
            }
        }
        /// <summary>
        /// Exports point data to Excel for the structure chosen in comboBox8. The button is
        /// disabled while the export runs. Any exception, including a parse error, ends in one
        /// alert, and the finally block restores the cursor and re-enables the button on every
        /// path, early returns included.
        /// </summary>
        private void button34_Click(object sender, EventArgs e) // Xuất Excel
        {
            Cursor originalCursor = this.Cursor; // Lưu trạng thái con trỏ ban đầu
            button34.Enabled = false;
            try
            {
                if (!Functions.isSuDung())
                {
                    tabControl1.SelectedTab = tabPage5; // Tab thông báo bổ sung email
                    groupBox15.Visible = false;
                    groupBox16.Visible = true;
                    groupBox17.Visible = false;
                    groupBox18.Visible = false;
                    return;
                }
                // doc, db and ed are read again from the active document, so the export uses
                // whichever drawing is active now rather than the one stored earlier.
                doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                db = doc.Database;
                ed = doc.Editor;
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    string block_name = "";
                    string ket_cau = "";
                    // The draw-from, unsuitable-excavation, road-excavation and K98-excavation
                    // types export through the PCN exporter. The fill types, whose point blocks
                    // are those set in button29, go through PLD.
                    if (comboBox8.SelectedItem == KC_DuongDen) // Xuất Đường đến
                    {
                        block_name = "hk_diem_dtn";
                        ket_cau = "PCN";
                    }
                    else if (comboBox8.SelectedItem == KC_DuongDen2Diem) // Xuất Đường đến 2 điểm
                    {
                        block_name = "hk_diem_dtn_plus_2pt";
                        ket_cau = "PCN";
                    }
                    else if (comboBox8.SelectedItem == KC_DuongDenFull) // Xuất Đường đến full
                    {
                        block_name = "hk_diem_dtn_full";
                        ket_cau = "PCN";
                    }
                    else if (comboBox8.SelectedItem == KC_DaoKhongThichHop) // Xuất Đào không thích hợp
                    {
                        block_name = "hk_diem_dao_khong_thich_hop";
                        ket_cau = "PCN";
                    }
                    else if (comboBox8.SelectedItem == KC_DaoNenDuong) // Xuất Đào nền đường
                    {
                        block_name = "hk_diem_duong_dao_dat";
                        ket_cau = "PCN";
                    }
                    else if (comboBox8.SelectedItem == KC_DaoNenDuongKin) // Xuất Đào nền đường kín
                    {
                        block_name = "hk_diem_duong_dao_dat_kin";
                        ket_cau = "PCN";
                    }
                    else if (comboBox8.SelectedItem == KC_DaoKhuonK98) // Xuất Đào khuôn K98
                    {
                        block_name = "hk_diem_dao_k98";
                        ket_cau = "PCN";
                    }
                    else if (comboBox8.SelectedItem == KC_DapLe) // Đắp lề đường
                    {
                        block_name = "hk_diem_pld_le_duong";
                        ket_cau = "PLD";
                    }
                    else if (comboBox8.SelectedItem == KC_DapKhuonK98) // Đắp khuôn K98
                    {
                        block_name = "hk_diem_dap_k98";
                        ket_cau = "PLD";
                    }
                    else if (comboBox8.SelectedItem == KC_DapNen) // Đắp nền đường
                    {
                        block_name = "hk_diem_pld_nen_duong";
                        ket_cau = "PLD";
                    }
                    else if (comboBox8.SelectedItem == KC_DapNenVSLe) // Đắp nền và lề đường
                    {
                        block_name = "hk_diem_pld_nen_vs_le_duong";
                        ket_cau = "PLD";
                    }
                    else // Lỗi
                    {
                        MessageBox.Show("Vui lòng chọn loại kết cấu cần xuất dữ liệu", "Chọn!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    int round = 2;
                    // Choosing "0.0" rounding shows a precision warning. Answering No returns
                    // before the wait cursor is set and before anything is exported.
                    if (comboBox9.SelectedItem == "0.0")
                    {
                        round = 1;
                        DialogResult result_canh_bao = MessageBox.Show("- Kết quả làm tròn 1 chữ số thập phân sau dấu phẩy không đủ độ chính xác để làm hồ sơ. \n - Kết quả chỉ mang tính chất tham khảo.\n\n- Muốn tăng độ chính xác vui lòng chọn lại mục \"Làm tròn số\" \n\n- Bạn có muốn tiếp tục xuất dữ liệu không?", "Cảnh báo!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result_canh_bao == DialogResult.No)
                        {
                            return;
                        }
                    }
                    this.Cursor = Cursors.WaitCursor;
                    if (ket_cau == "PCN")
                    {
                        TabExport.excel_PCN(doc, ed, db, trans, block_name, listView2, comboBox9.SelectedItem.ToString(), this);
                    }
                    else if (ket_cau == "PLD")
                    {
                        // The layer range comes from the selected texts of comboBox18 and
                        // comboBox19. The bounds are the first item of comboBox18 and the last
                        // item of comboBox19. A non-numeric text or an empty list throws, which
                        // the catch below reports.
                        int soLopTu = int.Parse(comboBox18.Text);
                        int soLopDen = int.Parse(comboBox19.Text);
                        int soLopMin = Convert.ToInt32(comboBox18.Items[0]);
                        int soLopMax = Convert.ToInt32(comboBox19.Items[comboBox19.Items.Count - 1]);
                        TabExport.excel_PLD(doc, ed, db, trans, block_name, listView2, comboBox9.SelectedItem.ToString(), soLopTu, soLopDen, soLopMin, soLopMax, this);
                    }
                    trans.Commit();
                }
            }
            catch (System.Exception ex)
            {
                // Every failure in the try block shows this alert. The text names an Excel file
                // that is already open as the likely cause, even when the error is something else.
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Xuất Excel lỗi: " + ex.Message + "\nCó thể do file Excel trùng tên đang mở nên không thể ghi đè. \nVui lòng tắt file Excel đang mở hoặc đổi tên khác. ");
            }
            finally
            {
                this.Cursor = originalCursor; // Khôi phục trạng thái con trỏ về ban đầu
                button34.Enabled = true;
            }
        }

        /// <summary>
        /// Switches from groupBox15 to groupBox16 and leaves the other panels as they are.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            groupBox15.Visible = false;
            groupBox16.Visible = true;
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://vendor.example/dang-ky");
        }
        /// <summary>
        /// Sends the registration request and branches on the text of the success field. Success
        /// shows groupBox17. A value other than "true" or "false" shows nothing.
        /// </summary>
        private void button35_Click(object sender, EventArgs e)
        {
            // Đăng ký
            Newtonsoft.Json.Linq.JObject obj1 = api.POST("dang-ky", "Tester", "tester@mail.example", "123", "", "", "", "", "");
            string success1 = obj1["success"].ToString();
            string msg1 = obj1["msg"].ToString();
            if (success1 == "true")
            {
                MessageBox.Show(msg1);
                groupBox15.Visible = false;
                groupBox16.Visible = false;
                groupBox17.Visible = true;

            }
            else if (success1 == "false")
            {
                MessageBox.Show(msg1);
            };
        }

        private void button38_Click(object sender, EventArgs e)
        {
            // Sends the verification code from textBox10. On success it returns to groupBox16, and
            // it shows the server message in both outcomes.
            Newtonsoft.Json.Linq.JObject obj4 = api.POST("xac-minh", "", "tester@mail.example", "0", textBox10.Text, "", "", "", "");
            string success4 = obj4["success"].ToString();
            string msg4 = obj4["msg"].ToString();
            if (success4 == "true")
            {
                MessageBox.Show(msg4);
                groupBox15.Visible = false;
                groupBox16.Visible = true;
                groupBox17.Visible = false;
            }
            else if (success4 == "false")
            {
                MessageBox.Show(msg4);
            };
        }

        /// <summary>
        /// Logs in with the email in textBox5 and the password in textBox9. On success it stores
        /// the refresh token, loads the token details into the info classes, fills the account
        /// labels and the window title, and shows groupBox18.
        /// </summary>
        private void button36_Click(object sender, EventArgs e)
        {
            string email = textBox5.Text;
            string password = textBox9.Text;

            var response = api.POST("dang-nhap", "", email, password, "", "", "", "", "");

            if (email == "" || password == "")
            {
                MessageBox.Show("Thiếu email hoặc mật khẩu", "Đăng nhập thất bại", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A null response is treated as a connection failure.
            if (response == null)
            {
                MessageBox.Show("Lỗi kết nối. Vui lòng kiểm tra internet và thử lại.", "Đăng nhập thất bại", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // success is cast to bool, so the response must hold a boolean or a value convertible
            // to one.
            bool success = (bool)response["success"];
            string msg = (string)response["msg"];

            if (success)
            {
                string access_token = (string)response["access_token"];
                string refresh_token = (string)response["refresh_token"];
                // The refresh token is decoded by CL_token with a fixed key. Its exp and exp_db
                // claims are read here.
                Newtonsoft.Json.Linq.JObject obj = CL_token.XacThucVaGiaiMaTokenJWT(refresh_token, "REFRESH_KEY_PLACEHOLDER");
                string exp = (string)obj["exp"];
                string exp_db = (string)obj["exp_db"];

                // The order matters: the token is stored and assigned first, then
                // ReadAccessTokenToClass and ReadRefreshTokenToClass fill AccessTokenInfo and
                // RefreshTokenInfo. The labels below read those classes, so they must come after
                // both calls.
                CL_Credential.Save("hkpl_refresh_token", refresh_token);
                AccessToken.token = access_token;
                Functions.ReadAccessTokenToClass();
                Functions.ReadRefreshTokenToClass();
                TaiKhoan.is_login = true;
                label42.Text = AccessTokenInfo.Ten;
                label44.Text = AccessTokenInfo.Email;
                label46.Text = AccessTokenInfo.LoaiThueBao;
                label48.Text = RefreshTokenInfo.HanBanQuyen;
                label55.Text = Functions.ThoiHanConLai(RefreshTokenInfo.HanBanQuyen);
                label128.Text = KiemTraPhanCung.GetMacAddress();
                this.Text = "IxtaZa - Phần mềm phân lớp đắp đất nền đường - V" + Version.phienBan + " " + AccessTokenInfo.LoaiThueBao;
                label63.Text = "Version " + Version.phienBan;
                groupBox15.Visible = false;
                groupBox16.Visible = false;
                groupBox17.Visible = false;
                groupBox18.Visible = true;
                // This free check trims and lower-cases the label text. The check in the drawing
                // commands is an exact match against "Free" or "Chưa đăng nhập". linkLabel5 is
                // shown to free accounts and linkLabel6 to others.
                if (label46.Text.Trim().ToLower() == "free")
                {
                    linkLabel5.Visible = true;
                    linkLabel6.Visible = false;
                }
                else
                {
                    linkLabel5.Visible = false;
                    linkLabel6.Visible = true;
                }
            }
            else if (!success)
            {
                // A message containing "Email chưa xác minh" opens the email verification page
                // through the shell after OK is pressed. Any other failure shows the server
                // message.
                if (msg.Contains("Email chưa xác minh"))
                {
                    DialogResult result = MessageBox.Show(msg, "Đăng nhập thất bại", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (result == DialogResult.OK)
                    {
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://vendor.example/nhap-email-can-xac-minh/") { UseShellExecute = true });
                    }
                }
                else
                {
                    MessageBox.Show("Lỗi : " + msg, "Đăng nhập thất bại", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Stores the remember-login choice in the registry as the string "true" or "false" under
        /// "nho_dang_nhap".
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                CL_Registry.SaveRegistry("nho_dang_nhap", "true");
            }
            else
            {
                CL_Registry.SaveRegistry("nho_dang_nhap", "false");
            }
        }

        private void button39_Click(object sender, EventArgs e)
        {
            // After logout the form shows groupBox16 and sets the remember-login flag to "false",
            // so the next start does not log in again automatically.
            CL_TaiKhoan.DangXuat();
            groupBox15.Visible = false;
            groupBox16.Visible = true;
            groupBox17.Visible = false;
            groupBox18.Visible = false;
            CL_Registry.SaveRegistry("nho_dang_nhap", "false");
        }

        private void button40_Click(object sender, EventArgs e) // Hiện mật khẩu
        {
            // UseSystemPasswordChar stays false in both branches, so masking depends only on
            // PasswordChar. '●' hides the text and '\0' shows it. hienMatKhau holds the current
            // state.
            if (hienMatKhau)
            {
                textBox9.UseSystemPasswordChar = false;
                textBox9.PasswordChar = '●';
                hienMatKhau = false;
                button40.Text = "Hiện";
            }
            else
            {
                textBox9.UseSystemPasswordChar = false;
                textBox9.PasswordChar = '\0';
                hienMatKhau = true;
                button40.Text = "Ẩn";
            }
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        private void button11_Click(object sender, EventArgs e)
        {
            // Snap mode is set to 0 before the pick, so the cursor moves freely while the layer is
            // chosen.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("SNAPMODE", 0);
            // Saves the layer and its colour index under "layer_name_matduong_day_khuon_phai".
            // Both labels then show LayerNamesDoc.DayKhuon_K98.
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "layer_name_matduong_day_khuon_phai");
            label74.Text = LayerNamesDoc.DayKhuon_K98;
            label103.Text = LayerNamesDoc.DayKhuon_K98;
        }
        /// <summary>
        /// Removes the layer selected in listBox3 from the finished-road layer list. Nothing is
        /// removed when no item is selected.
        /// </summary>
        private void button33_Click(object sender, EventArgs e) // Xòa 1
        {
            if (listBox3.SelectedIndex != -1)
            {
                string layer_xoa = listBox3.SelectedItem.ToString();
                // The removed layer's entities get ByLayer lineweight first, so they do not keep
                // the thick display weight after leaving the list.
                Functions.Set_LineWeight_Ent_2(layer_xoa, LineWeight.ByLayer);
                // Xóa , lưu lại
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    // The removal is committed before the list is reloaded by key below.
                    CL_Xrecord.RemoveLayerFromXrecordByNameWithKey(trans, db, ed, layer_xoa, "ListLayersTaoDuongHoanThien");
                    trans.Commit();
                }
                // Both listBox2 and listBox3 are rebuilt from the stored list so they stay
                // identical. The delete-button state is then updated for the new list.
                List<string> list_layer = CL_Xrecord.LoadStringArrayWithKey("ListLayersTaoDuongHoanThien");
                listBox2.Items.Clear();
                listBox3.Items.Clear();
                foreach (var item in list_layer)
                {
                    listBox2.Items.Add(item);
                    listBox3.Items.Add(item);
                }
                UpdateNutXoaDuongHoanThien();
            }
            else
            {
                MessageBox.Show("Vui lòng chọn một Layer để xóa!");
            }
        }
    }
}
