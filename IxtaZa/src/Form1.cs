/*
 * Runs the main dialog of an AutoCAD add-in. On load it restores saved choices from drawing
 * Xrecords, the Windows registry and static fields, fills the combo boxes and list boxes, and
 * settles the login state. The button handlers hide the form while work runs in the drawing, then
 * refresh labels and lists from LayerNamesDoc or the Xrecord store so the controls show what was
 * saved. The next and previous buttons move a shared currentIndex through ListMC, zoom the editor
 * to each entry's bounding region and keep the list view row in step. Two static setters store the
 * values of LoaiKCPLD and LoaiKCTaoDiem and reset each one to a fixed prompt string 30 seconds
 * later using one-shot timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using static System.Net.Mime.MediaTypeNames;
using IxtaZa;
using Autodesk.AutoCAD.Internal;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using System.Security.Cryptography;
using System.Drawing;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json.Linq;
using static Autodesk.AutoCAD.EditorInput.PromptPointOptions;
using Newtonsoft.Json;
using System.Runtime.ExceptionServices;
using System.Management;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using Autodesk.AutoCAD.Windows;
using Font = System.Drawing.Font;
using System.Diagnostics.Eventing.Reader;
using System.Xml.Linq;
using static IxtaZa.CL_Xrecord;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Restores every control from stored state, so it must finish before the handlers that
        /// read these controls are used. isFormLoaded is set as its very last step.
        /// </summary>
        void Form1_Load(object sender, EventArgs e)
        {
            // Switches the UI thread to the invariant culture before any number is converted. From
            // here on, values turned into text, such as ChieuDayMinLopEnd, use '.' as the decimal
            // separator whatever the Windows regional settings are.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            textBox16.Text = ChieuDayMinLopEnd.ToString();
            checkBox11.Checked = TuDongXoaDuLieuCu;
            string scaleTyLeBanVe = CL_Xrecord.LoadStringWithKey("TyLeScaleBlockDiem");
            // A missing or empty Xrecord value for the scale falls back to "1", so the spinner
            // never starts blank.
            if (scaleTyLeBanVe == null || scaleTyLeBanVe == "")
            {
                numericUpDown1.Text = "1";
            }
            else
            {
                numericUpDown1.Text = scaleTyLeBanVe;
            }
            radioButton13.Checked = isDoDocAuto;
            radioButton14.Checked = isDoDocCustom;
            comboBox16.SelectedIndex = KieuDocTrai;
            comboBox17.SelectedIndex = KieuDocPhai;
            textBox20.Text = DoDocTrai;
            textBox21.Text = DoDocPhai;
            // Limits the scale spinner to 0.1 through 4.0 in steps of 0.1 with one decimal place.
            // For example, pressing up from 1.0 gives 1.1.
            numericUpDown1.DecimalPlaces = 1;
            numericUpDown1.Increment = new decimal(0.1);
            numericUpDown1.Minimum = new decimal(0.1);
            numericUpDown1.Maximum = new decimal(4.0);
            string luuDapTuDuoiLen = CL_Xrecord.LoadStringWithKey("DapTuDuoiLen");
            // Only a stored text that parses as true ticks checkBox9. A stored "false", a missing
            // value or unparseable text leaves the box in its designer state, because a failed
            // TryParse sets the out value to false.
            if (Boolean.TryParse(luuDapTuDuoiLen, out bool dapTuDuoiLen))
            {
                if (dapTuDuoiLen) checkBox9.Checked = true;
            }
            else
            {
                if (dapTuDuoiLen) checkBox9.Checked = false;
            }
            // Same restore rule as for checkBox9: only a stored true ticks checkBox12.
            string luuDapSongSong = CL_Xrecord.LoadStringWithKey("DapSongSongCanhDayTracDoc");
            if (Boolean.TryParse(luuDapSongSong, out bool dapSongSong))
            {
                if (dapSongSong) checkBox12.Checked = true;
            }
            else
            {
                if (dapSongSong) checkBox12.Checked = false;
            }
            // Same restore rule for checkBox10: only a stored true ticks it.
            string luuHienThiBangCDKC = CL_Xrecord.LoadStringWithKey("HienThiBangCDKC");
            if (Boolean.TryParse(luuHienThiBangCDKC, out bool hienThiBangCDKC))
            {
                if (hienThiBangCDKC) checkBox10.Checked = true;
            }
            else
            {
                if (hienThiBangCDKC) checkBox10.Checked = false;
            }

            // Puts the form back at the position held in ViTriForm1.
            Location = ViTriForm1;

            // comboBox1, comboBox2 and comboBox13 get the same eight entries in the same order, so
            // one stored LoaiKCTaoDiem value can be selected in all three later in this method.
            System.Windows.Forms.ComboBox[] arrayLoaiTaoDiem = { comboBox1, comboBox2, comboBox13 };
            foreach (var combobox in arrayLoaiTaoDiem)
            {
                combobox.Items.Add(CBB_ChuaChon);
                combobox.Items.Add(KC_DuongDen);
                combobox.Items.Add(KC_DuongDen2Diem);
                combobox.Items.Add(KC_DuongDenFull);
                combobox.Items.Add(KC_DaoKhongThichHop);
                combobox.Items.Add(KC_DaoNenDuong);
                combobox.Items.Add(KC_DaoNenDuongKin);
                combobox.Items.Add(KC_DaoKhuonK98);
            }

            //ComboBox12 (Lọc trong Exel bảng CDKC)
            System.Windows.Forms.ComboBox[] arrayLocBangCDKC = { comboBox12 };
            // comboBox12 gets a list that differs from the one above: it has the KC_Dap entries
            // but lacks KC_DuongDenFull and KC_DaoKhongThichHop.
            foreach (var combobox in arrayLocBangCDKC)
            {
                combobox.Items.Add(CBB_ChuaChon);
                combobox.Items.Add(KC_DuongDen);
                combobox.Items.Add(KC_DuongDen2Diem);
                combobox.Items.Add(KC_DaoNenDuong);
                combobox.Items.Add(KC_DaoNenDuongKin);
                combobox.Items.Add(KC_DaoKhuonK98);
                combobox.Items.Add(KC_DapLe);
                combobox.Items.Add(KC_DapKhuonK98);
                combobox.Items.Add(KC_DapNen);
                combobox.Items.Add(KC_DapNenVSLe);
            }

            System.Windows.Forms.ComboBox[] arrayLoaiKCPLD = { comboBox4 };
            // comboBox4 gets only the placeholder and the four KC_Dap entries. The same LoaiKCPLD
            // value is later selected here and in comboBox12, and both lists contain those
            // entries.
            foreach (var combobox in arrayLoaiKCPLD)
            {
                combobox.Items.Add(CBB_ChuaChon);
                combobox.Items.Add(KC_DapLe);
                combobox.Items.Add(KC_DapKhuonK98);
                combobox.Items.Add(KC_DapNen);
                combobox.Items.Add(KC_DapNenVSLe);
            }

            //Vị trí thêm Combobox 3
            comboBox3.Items.Add(CBB_ChuaChon);
            // The order of these entries is the order the user sees in comboBox3. After the list
            // is built, the placeholder is selected so that no tool is chosen on load.
            comboBox3.Items.Add(Ti_DeleteAllinLayer);
            comboBox3.Items.Add(Ti_QuickSelectByLayer);
            comboBox3.Items.Add(Ti_LayOff);
            comboBox3.Items.Add(Ti_LayIso);
            comboBox3.Items.Add(Ti_LayOn);
            comboBox3.Items.Add(Ti_inDam_ByLayers);
            comboBox3.Items.Add(Ti_inThuong_All);
            comboBox3.Items.Add(Ti_insert_vertex_pl);
            comboBox3.Items.Add(Ti_Remove_vertex_pl);
            comboBox3.Items.Add(Ti_VeTiepPL);
            comboBox3.Items.Add(Ti_CopyHangLoat);
            comboBox3.Items.Add(Ti_CopyHangLoat_Start);
            comboBox3.Items.Add(Ti_CopyHangLoat_End);
            comboBox3.Items.Add(Ti_ConvertLineToPL);
            comboBox3.Items.Add(Ti_TaoChuU);
            comboBox3.Items.Add(Ti_TaoBaoQuanhBlock);
            comboBox3.Items.Add(Ti_TaoBaoQuanhHatch);
            comboBox3.Items.Add(Ti_TaoBaoQuanhEntSelected);

            comboBox3.Items.Add(Ti_CongDuongBao);
            comboBox3.Items.Add(Ti_TruDuongBao);
            // Fills comboBox5 with the layer names returned by Functions.GetBang_Layers.
            comboBox5.Items.AddRange(Functions.GetBang_Layers().ToArray());

            //Combobox 8 Loại KC (Kiểm tra lại cắt)
            comboBox8.Items.Add(CBB_ChuaChon);
            // comboBox8 gets the full set of twelve entries: the placeholder, every KC_Duong and
            // KC_Dao entry, and every KC_Dap entry.
            comboBox8.Items.Add(KC_DuongDen);
            comboBox8.Items.Add(KC_DuongDen2Diem);
            comboBox8.Items.Add(KC_DuongDenFull);
            comboBox8.Items.Add(KC_DaoKhongThichHop);
            comboBox8.Items.Add(KC_DaoNenDuong);
            comboBox8.Items.Add(KC_DaoNenDuongKin);
            comboBox8.Items.Add(KC_DaoKhuonK98);
            comboBox8.Items.Add(KC_DapLe);
            comboBox8.Items.Add(KC_DapKhuonK98);
            comboBox8.Items.Add(KC_DapNen);
            comboBox8.Items.Add(KC_DapNenVSLe);
            //Combobox 9 (Làm Tròn Số)
            comboBox9.Items.Add("0.0");
            comboBox9.Items.Add("0.00");
            comboBox9.Items.Add("0.000");

            comboBox14.Items.Add("0.0");
            comboBox14.Items.Add("0.00");
            comboBox14.Items.Add("0.000");
            // Calls the handler directly so the controls that depend on comboBox5 match its state
            // at load, without waiting for the user to change the selection.
            comboBox5_SelectedIndexChanged(comboBox5, EventArgs.Empty);

            checkBox4.Checked = Checkbox_GopChieuDayPL_bool;

            // Restores the last radio choice on the point tab: 3 selects radioButton3, and any
            // other stored value, including an unset one, selects radioButton4.
            if (lastRadioTagTabTaoDiem == 3)
            {
                radioButton3.Checked = true;
            }
            else if (lastRadioTagTabTaoDiem == 4)
            {
                radioButton4.Checked = true;
            }
            else
            {
                radioButton4.Checked = true;
            }
            // CheckedChanged fires only when Checked actually changes. These direct calls make
            // sure the dependent controls are updated even when the restored state equals the
            // designer state.
            radioButton3_CheckedChanged(radioButton3, EventArgs.Empty);
            radioButton4_CheckedChanged(radioButton4, EventArgs.Empty);
            radioButton5_CheckedChanged(radioButton5, EventArgs.Empty);


            // 6 selects radioButton6, while 7 or 0 selects radioButton7. Any other value leaves
            // both buttons as designed.
            if (lastRadioCheckedTagTabDangKy == 6)
            {
                radioButton6.Checked = true;
            }
            else if (lastRadioCheckedTagTabDangKy == 7)
            {
                radioButton7.Checked = true;
            }
            else if (lastRadioCheckedTagTabDangKy == 0)
            {
                radioButton7.Checked = true;
            }
            // Runs radioButton1's handler only when that button is already checked, so its
            // dependent controls are set for the current state.
            if (radioButton1.Checked)
            {
                radioButton1_CheckedChanged(radioButton1, EventArgs.Empty);
            }

            textBox11.Text = ChieuDayPLTrai;
            textBox15.Text = ChieuDayPLPhai;
            textBox14.Text = STT_Lop_Bat_Dau;
            //Tab4
            string nho_tk = CL_Registry.LoadRegistry("nho_dang_nhap");
            bool nho_tk_bool = false;
            if (!string.IsNullOrEmpty(nho_tk))
            {
                bool.TryParse(nho_tk, out nho_tk_bool);
            }
            checkBox1.Checked = nho_tk_bool;

            label63.Text = "Version " + Version.phienBan;
            // Three login paths. If already logged in, groupBox18 shows the account details. If
            // not logged in but remembered, an automatic login is tried. Otherwise the session is
            // logged out and groupBox16, the login panel, is shown.
            if (TaiKhoan.is_login)
            {
                groupBox15.Visible = false;
                groupBox16.Visible = false;
                groupBox17.Visible = false;
                groupBox18.Visible = true;
                label42.Text = AccessTokenInfo.Ten;
                label44.Text = AccessTokenInfo.Email;
                label46.Text = AccessTokenInfo.LoaiThueBao;
                label48.Text = RefreshTokenInfo.HanBanQuyen;
                label55.Text = Functions.ThoiHanConLai(RefreshTokenInfo.HanBanQuyen);
                label128.Text = KiemTraPhanCung.GetMacAddress();
                // The subscription type is trimmed and lower-cased before the check, so " Free "
                // and "FREE" also show linkLabel5 instead of linkLabel6.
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
            else
            {
                if (nho_tk_bool)
                {
                    // A successful automatic login fills the same account labels as the logged-in
                    // path and also sets the window title with the version and the subscription
                    // type.
                    if (CL_TaiKhoan.DangNhapTuDong())
                    {
                        groupBox15.Visible = false;
                        groupBox16.Visible = false;
                        groupBox17.Visible = false;
                        groupBox18.Visible = true;
                        label42.Text = AccessTokenInfo.Ten;
                        label44.Text = AccessTokenInfo.Email;
                        label46.Text = AccessTokenInfo.LoaiThueBao;
                        label48.Text = RefreshTokenInfo.HanBanQuyen;
                        label55.Text = Functions.ThoiHanConLai(RefreshTokenInfo.HanBanQuyen);
                        label128.Text = KiemTraPhanCung.GetMacAddress();
                        this.Text = "IxtaZa - Phần mềm phân lớp đắp đất nền đường - V" + Version.phienBan + " " + AccessTokenInfo.LoaiThueBao;
                        label63.Text = "Version " + Version.phienBan;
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
                    else
                    {
                        // When automatic login fails, the stored refresh token is deleted and the
                        // remember box is cleared. The next load therefore goes straight to the
                        // logout path instead of trying again.
                        System.Windows.Forms.MessageBox.Show("Phiên đăng nhập hết hạn. Vui lòng đăng nhập lại", "Đăng nhập thất bại", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        groupBox15.Visible = false;
                        groupBox16.Visible = true;
                        groupBox17.Visible = false;
                        groupBox18.Visible = false;
                        CL_Credential.Delete("hkpl_refresh_token");
                        checkBox1.Checked = false;
                    }
                }
                else
                {
                    // Without the remember flag, any existing session is ended on every load, and
                    // the login panel is shown.
                    CL_TaiKhoan.DangXuat();
                    groupBox15.Visible = false;
                    groupBox16.Visible = true;
                    groupBox17.Visible = false;
                    groupBox18.Visible = false;
                }
            }
            // The handler is attached before the saved tab is restored, so restoring lastTabIndex
            // runs it. An index outside 0 to TabCount-1 leaves the designer's tab selected.
            tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
            if (lastTabIndex >= 0 && lastTabIndex < tabControl1.TabCount)
                tabControl1.SelectedIndex = lastTabIndex;
            // An empty or missing LamTronBanVe Xrecord selects "0.00". Otherwise the stored text
            // is selected, which matches one of the three entries when it equals one of them
            // exactly.
            if (CL_Xrecord.LoadStringWithKey("LamTronBanVe") == null || CL_Xrecord.LoadStringWithKey("LamTronBanVe") == "")
            {
                comboBox14.SelectedItem = "0.00";
            }
            else
            {
                comboBox14.SelectedItem = CL_Xrecord.LoadStringWithKey("LamTronBanVe");
            }

            // Unlike the trimmed, lower-cased check above, this is an exact, case-sensitive
            // comparison. "Free" or "Chưa đăng nhập" selects "0.0", and every other value selects
            // "0.00".
            if (AccessTokenInfo.LoaiThueBao == "Free" || AccessTokenInfo.LoaiThueBao == "Chưa đăng nhập")
            {
                comboBox9.SelectedItem = "0.0";
            }
            else
            {
                comboBox9.SelectedItem = "0.00";
            }
            // Restores the tool choices from the static fields. These fields may already have been
            // reset to the prompt string by the 30-second timers in SetLoai_KC_TaoDiem and
            // SetLoai_KC_PLD.
            comboBox1.SelectedItem = LoaiKCTaoDiem;
            comboBox2.SelectedItem = LoaiKCTaoDiem;
            comboBox13.SelectedItem = LoaiKCTaoDiem;
            comboBox3.SelectedItem = CBB_ChuaChon;

            comboBox4.SelectedItem = LoaiKCPLD;
            comboBox12.SelectedItem = LoaiKCPLD;
            comboBox8.SelectedItem = CBB_ChuaChon;

            // label52 gets its alternate caption only when comboBox4 holds KC_DapLe after the
            // restore. In every other case the label keeps the text it already has.
            if (comboBox4.SelectedItem == KC_DapLe)
            {
                label52.Text = "Đáy khuôn K98";
            }
            // Each label shows the layer name currently stored for its role. Several roles appear
            // on two tabs, for example dtn in label16 and label29.
            label7.Text = LayerNamesDoc.TenCoc;
            label8.Text = LayerNamesDoc.LyTrinh;
            label11.Text = LayerNamesDoc.TextTK;
            label13.Text = LayerNamesDoc.DongTK;
            label16.Text = LayerNamesDoc.dtn;
            label17.Text = LayerNamesDoc.VetHC;
            label18.Text = LayerNamesDoc.VetBun;
            label19.Text = LayerNamesDoc.DaoCap;
            label29.Text = LayerNamesDoc.dtn;
            label27.Text = LayerNamesDoc.VetHC;
            label25.Text = LayerNamesDoc.VetBun;
            label9.Text = LayerNamesDoc.DaoCap;
            label50.Text = LayerNamesDoc.MatDuongTrai;
            label66.Text = LayerNamesDoc.MatDuongPhai;
            label75.Text = LayerNamesDoc.DuongBaoThuCong;
            label100.Text = LayerNamesDoc.DuongBaoTongThuCong;
            label49.Text = LayerNamesDoc.DuongTaoDocTrai;
            label116.Text = LayerNamesDoc.DuongTaoDocPhai;
            label74.Text = LayerNamesDoc.DayKhuon_K98;
            label103.Text = LayerNamesDoc.DayKhuon_K98;
            label90.Text = LayerNamesDoc.DinhKhuon_K98;
            label102.Text = LayerNamesDoc.DinhKhuon_K98;
            label59.Text = LayerNamesDoc.TaoDiemTheoPLCoSan;
            label119.Text = LayerNamesDoc.DuongHoanThien;
            label120.Text = LayerNamesDoc.DuongHienTrang;
            label97.Text = CL_Xrecord.LoadStringWithKey("KeyKhungTen");
            // The same finishing-layer list fills both listBox2 and listBox3, and both hazard
            // lists fill from ListHienTrang. The handlers further down keep each pair in step.
            List<string> getListHoanThien = LayerNamesDoc.ListHoanThien;
            listBox2.Items.Clear();
            foreach (var layer in getListHoanThien)
            {
                listBox2.Items.Add(layer);
            }


            // listBox1 holds the layers kept under the ListLayersQuickSelect Xrecord key.
            List<string> getListQuickSelect = CL_Xrecord.LoadStringArrayWithKey("ListLayersQuickSelect");
            listBox1.Items.Clear();
            foreach (var layer in getListQuickSelect)
            {
                listBox1.Items.Add(layer);
            }
            listBox3.Items.Clear();
            foreach (var layer in getListHoanThien)
            {
                listBox3.Items.Add(layer);
            }
            listBox4.Items.Clear();
            listBox5.Items.Clear();
            foreach (var layer in LayerNamesDoc.ListHienTrang)
            {
                listBox4.Items.Add(layer);
                listBox5.Items.Add(layer);
            }
            // Button states and placeholders read the item counts, so they are updated only after
            // all the lists are filled.
            UpdateNutXoaDuongHoanThien();
            UpdateNutXoaDuongHienTrang();
            UpdatePlaceholder(label98, listBox4);
            UpdatePlaceholder(label99, listBox5);
            UpdatePlaceholder(label105, listBox3);

            // The button43 action needs at least one quick-select layer, so it is disabled when
            // listBox1 is empty.
            if (listBox1.Items.Count > 0)
            {
                button43.Enabled = true;
            }
            else { button43.Enabled = false; }

            //Bảng XÁC NHẬN LỆNH ĐĂNG KÝ MC + LỆNH TẠO LIST MC
            if (ListMC != null && ListMC.Count > 0 && currentIndex < ListMC.Count)
            {
                // Shows the entry at currentIndex only when ListMC exists and the index is within
                // range, so reopening the form resumes at the same entry.
                var block = ListMC[currentIndex];
                textBox1.Text = block.TenCoc;
                textBox2.Text = block.LyTrinhText;
                textBox3.Text = block.CaoDoTK;
            }

            string email_save = CL_Registry.LoadRegistry("email");
            // Pre-fills the email box from the registry unless the stored value is an empty
            // string.
            if (email_save != "") textBox5.Text = CL_Registry.LoadRegistry("email");

            // The transaction is only read from and is disposed without Commit, which aborts it,
            // so building the list view leaves the drawing unchanged.
            using (Transaction tr_addRowListview = db.TransactionManager.StartTransaction())
            {
                var ent_alls = Functions.Get_Ent_All(tr_addRowListview, db);
                List <Bao1MatCat> ListBaoMC = Functions.Get_ListBaoMC_byTim(ent_alls, new Point3d(), new Point3d());
                if (ListBaoMC != null)
                {
                    // Sorts by the numeric value from ConvertTextLyTrinhToDouble rather than by
                    // the text. Rows therefore follow increasing distance even where the text
                    // order would differ.
                    ListBaoMC.Sort((a, b) =>
                    {
                        double lyTrinhA = Functions.ConvertTextLyTrinhToDouble(a.TextLyTrinh);
                        double lyTrinhB = Functions.ConvertTextLyTrinhToDouble(b.TextLyTrinh);
                        return lyTrinhA.CompareTo(lyTrinhB);
                    });
                    // Row numbers are 1-based and are assigned after sorting, so row 1 is the
                    // entry with the smallest converted value.
                    for (int i = 0; i < ListBaoMC.Count; i++)
                    {
                        Functions.Them1DongVaoListView1(listView1, (i + 1).ToString(System.Globalization.CultureInfo.InvariantCulture), ListBaoMC[i].TextTenCoc, ListBaoMC[i].TextLyTrinh, ListBaoMC[i].ptMin, ListBaoMC[i].ptTim, ListBaoMC[i].ptMax, ListBaoMC[i].CDTK);
                    }
                    AutoFitColumnsListView(listView1);
                }
            }
            // checkBox2 mirrors the registry state reported by isTrangThaiKhoiDongCadMoiPhienBan
            // in both directions.
            if (CL_Registry.isTrangThaiKhoiDongCadMoiPhienBan()) { checkBox2.Checked = true; } else { checkBox2.Checked = false; }

            // checkBox6 is only ever ticked here. When the Excel add-in is not reported, the box
            // keeps its designer state.
            if (CL_Registry.KiemTraTrangThaiAddinExcel())
            {
                checkBox6.Checked = true;
            }
            // The handlers for comboBox12 and comboBox4 run after their selections are restored,
            // so the dependent controls match. isFormLoaded turns true only after every load-time
            // handler call above has run.
            comboBox12_SelectedIndexChanged(comboBox12, EventArgs.Empty);
            comboBox4_SelectedIndexChanged(comboBox4, EventArgs.Empty);
            isFormLoaded = true;
        }
        /// <summary>
        /// Stores the value in the static LoaiKCPLD, which is read back into comboBox4 and
        /// comboBox12 on the next load, and restores the combo box's normal text colour.
        /// </summary>
        public static void SetLoai_KC_PLD(string val, System.Windows.Forms.ComboBox comboBox)
        {
            LoaiKCPLD = val;
            comboBox.ForeColor = System.Drawing.SystemColors.WindowText;

            // Each setter has its own timer, so calling one leaves the other's pending reset.
            if (t_PLD != null)
            {
                // Stopping and disposing the previous timer means each new choice restarts the
                // countdown. For example, choices made at 0 s and 20 s cause one reset at 50 s,
                // not at 30 s.
                t_PLD.Stop();
                t_PLD.Dispose();
                t_PLD = null;
            }
            // A one-shot, 30 000 ms timer, because AutoReset is false. System.Timers.Timer raises
            // Elapsed on a thread-pool thread, so the handler only touches the static field and
            // the timer, never a control.
            t_PLD = new System.Timers.Timer(30000);
            t_PLD.AutoReset = false;
            t_PLD.Elapsed += (a, b) =>
            {
                LoaiKCPLD = "---Vui lòng chọn---";
                // The timer that fired is disposed, not whatever t_PLD holds by now.
                ((System.Timers.Timer)a).Dispose();
                // The field is cleared only if it still refers to the timer that fired, so a newer
                // timer started in the meantime remains referenced and can still be stopped.
                if (t_PLD == a) t_PLD = null;
            };
            t_PLD.Start();
        }
        public static void SetLoai_KC_TaoDiem(string val, System.Windows.Forms.ComboBox comboBox)
        {
            // Stores the value in the static LoaiKCTaoDiem, which is read back into comboBox1,
            // comboBox2 and comboBox13 on load, and restores the normal text colour.
            LoaiKCTaoDiem = val;
            comboBox.ForeColor = System.Drawing.SystemColors.WindowText;

            if (t_TaoDiem != null)
            {
                t_TaoDiem.Stop();
                t_TaoDiem.Dispose();
                t_TaoDiem = null;
            }
            // The same 30 s one-shot reset as in SetLoai_KC_PLD, on a timer of its own.
            t_TaoDiem = new System.Timers.Timer(30000);
            t_TaoDiem.AutoReset = false;
            t_TaoDiem.Elapsed += (a, b) =>
            {
                LoaiKCTaoDiem = "---Vui lòng chọn---";
                ((System.Timers.Timer)a).Dispose();
                // Clears the field only when it still holds the timer that fired, leaving any
                // newer timer untouched.
                if (t_TaoDiem == a) t_TaoDiem = null;
            };
            t_TaoDiem.Start();
        }
        /// <summary>
        /// Hides the form while CL_DangKyMC.HangLoat works in the drawing. The transaction is
        /// committed only when HangLoat returns without throwing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            bool thuchien = false;
            try
            {
                this.Hide();
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    thuchien = CL_DangKyMC.HangLoat(tr, doc, db, ed, LayerNamesDoc.TenCoc, LayerNamesDoc.LyTrinh, LayerNamesDoc.DongTK, LayerNamesDoc.TextTK);
                    tr.Commit();
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Có lỗi xảy ra với hàm Đăng ký MC hàng loạt: " + ex.Message);
            }
            finally
            {
                // The form comes back only when HangLoat returned false or threw. On success it
                // stays hidden, and the editor gets a line such as "thanhcong True".
                if (thuchien == false)
                    this.Show();
                else ed.WriteMessage($"\nthanhcong {thuchien}");
            }
        }
        private void button2_Click(object sender, EventArgs e)
        {
            // Hides the form for the manual insertion. Nothing here shows it again.
            this.Hide();
            CL_DangKyMC.ChenBlockThuCongVaoTimMC();
        }
        private void button3_Click(object sender, EventArgs e)
        {
            // Advances only when a later entry exists. At the last entry the fields and the view
            // stay unchanged, but the list view selection below is still set again.
            if (currentIndex < ListMC.Count - 1)
            {
                currentIndex++;
                textBox1.Text = ListMC[currentIndex].TenCoc;
                textBox2.Text = ListMC[currentIndex].LyTrinhText;
                textBox3.Text = ListMC[currentIndex].CaoDoTK;
                HCN vung = CL_TimVungBaoMC.VungBao1MC(ListMC[currentIndex].Position);
                // The zoom window is the entry's region from VungBao1MC, grown by 5 drawing units
                // in each direction and centred on it. For example, pt_min (0,0) and pt_max
                // (100,40) give width 105, height 45 and centre (50,20).
                double width_HCN = vung.pt_max.X - vung.pt_min.X + 5;
                double height_HCN = vung.pt_max.Y - vung.pt_min.Y + 5;

                Point3d gia_tri_giua = new Point3d((vung.pt_max.X + vung.pt_min.X) / 2, (vung.pt_max.Y + vung.pt_min.Y) / 2, 0);

                Functions.ZoomToBlock(ed, gia_tri_giua, width_HCN, height_HCN);
            }
            listView1.SelectedItems.Clear();
            // Cấu hình selected row
            if (currentIndex >= listView1.Items.Count) return;

            var selectedItem = listView1.Items[currentIndex];
            selectedItem.Selected = true;
            selectedItem.Focused = true;
            selectedItem.EnsureVisible(); // Nếu bạn muốn đảm bảo hiển thị item được chọn
            listView1.Focus();
        }
        private void button4_Click(object sender, EventArgs e)
        {
            // Mirror of the next button: it steps back only while currentIndex is above 0 and uses
            // the same zoom calculation with a 5-unit margin.
            if (currentIndex > 0)
            {
                currentIndex--;
                textBox1.Text = ListMC[currentIndex].TenCoc;
                textBox2.Text = ListMC[currentIndex].LyTrinhText;
                textBox3.Text = ListMC[currentIndex].CaoDoTK;

                HCN vung = CL_TimVungBaoMC.VungBao1MC(ListMC[currentIndex].Position);
                double width_HCN = vung.pt_max.X - vung.pt_min.X + 5;
                double height_HCN = vung.pt_max.Y - vung.pt_min.Y + 5;

                Point3d gia_tri_giua = new Point3d((vung.pt_max.X + vung.pt_min.X) / 2, (vung.pt_max.Y + vung.pt_min.Y) / 2, 0);

                Functions.ZoomToBlock(ed, gia_tri_giua, width_HCN, height_HCN);
            }
            listView1.SelectedItems.Clear();
            // Cấu hình selected row
            if (currentIndex >= listView1.Items.Count) return;

            var selectedItem = listView1.Items[currentIndex];
            selectedItem.Selected = true;
            selectedItem.Focused = true;
            selectedItem.EnsureVisible(); // Nếu bạn muốn đảm bảo hiển thị item được chọn
            listView1.Focus();
        }
        private void button6_Click(object sender, EventArgs e)
        {
            // Each of these buttons saves the layer name and colour under its own Xrecord key,
            // then reads LayerNamesDoc again, so the label shows whatever the save left there.
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "layer_name_ten_coc");
            label7.Text = LayerNamesDoc.TenCoc;
        }
        private void button7_Click(object sender, EventArgs e)
        {
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "layer_name_ly_trinh");
            label8.Text = LayerNamesDoc.LyTrinh;
        }
        private void button9_Click(object sender, EventArgs e)
        {
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "layer_name_text_tk");
            label11.Text = LayerNamesDoc.TextTK;
        }
        private void button10_Click(object sender, EventArgs e)
        {
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "layer_name_dong_tk");
            label13.Text = LayerNamesDoc.DongTK;
        }
        private void button5_Click(object sender, EventArgs e)
        {
            string[] arr = { "Taluy Phai", "Ranh Phai", "Mat duong 1 Phai", "Mat duong 1 Trai", "Ranh Trai", "Taluy Trai" };
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The finishing-layer buttons stay enabled while either listBox2 or listBox3 has any item,
        /// and are disabled only when both are empty.
        /// </summary>
        void UpdateNutXoaDuongHoanThien()
        {
            bool hasItems = listBox2.Items.Count > 0 || listBox3.Items.Count > 0;
            button56.Enabled = hasItems;
            button45.Enabled = hasItems;
            button19.Enabled = hasItems;
            button51.Enabled = hasItems;
            button21.Enabled = hasItems;
            button50.Enabled = hasItems;
            button8.Enabled = hasItems;
            button31.Enabled = hasItems;
            button33.Enabled = hasItems;
            button52.Enabled = hasItems;
            button81.Enabled = hasItems;

        }
        void UpdateNutXoaDuongHienTrang()
        {
            // Only listBox5 is checked. listBox4 holds the same layers on load, but its count does
            // not affect these buttons.
            bool hasItems = listBox5.Items.Count > 0;
            button67.Enabled = hasItems;
            button68.Enabled = hasItems;
            button69.Enabled = hasItems;
            button70.Enabled = hasItems;
            button72.Enabled = hasItems;
            button62.Enabled = hasItems;
            button63.Enabled = hasItems;
            button66.Enabled = hasItems;
            button64.Enabled = hasItems;
            button65.Enabled = hasItems;
            button80.Enabled = hasItems;
        }
        /// <summary>
        /// Removes every finishing layer. For each name, the entity line weight is reset to ByLayer
        /// and the name is removed from the ListLayersTaoDuongHoanThien Xrecord.
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (var layer in listBox2.Items)
                {
                    string layerName = layer.ToString();
                    Functions.Set_LineWeight_Ent_2(layerName, LineWeight.ByLayer);
                    CL_Xrecord.RemoveLayerFromXrecordByNameWithKey(tr, db, ed, layerName, "ListLayersTaoDuongHoanThien");
                }
                listBox2.Items.Clear();
                listBox3.Items.Clear();
                // A single Commit after the loop saves all the Xrecord removals together. If an
                // exception is thrown before it, the transaction is disposed unsaved.
                tr.Commit();
            }
            UpdateNutXoaDuongHoanThien();
        }
        private void button20_Click(object sender, EventArgs e)
        {
            this.Hide();
            // SNAPMODE is set to 0 before the user picks in the drawing, so picks are not snapped
            // to the grid.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("SNAPMODE", 0);
            CL_Xrecord.SaveList_Layers_ColorIndex(db, ed, "ListLayersTaoDuongHoanThien");
            // Both lists are rebuilt from LayerNamesDoc.ListHoanThien after the save, so listBox2
            // and listBox3 always hold the same layers.
            var listHoanThien = LayerNamesDoc.ListHoanThien;
            listBox2.Items.Clear();
            listBox3.Items.Clear();
            foreach (var layer in listHoanThien)
            {
                listBox2.Items.Add(layer);
                listBox3.Items.Add(layer);
            }
            UpdatePlaceholder(label105, listBox3);
            UpdatePlaceholder(label105, listBox2);
            UpdateNutXoaDuongHoanThien();
            this.Show();
        }
        private void button19_Click(object sender, EventArgs e)
        {
            // Nothing is removed without a selection in listBox2. The user gets a message instead.
            if (listBox2.SelectedIndex != -1)
            {
                string selected = listBox2.SelectedItem.ToString();
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    CL_Xrecord.RemoveLayerFromXrecordByNameWithKey(tr, db, ed, selected, "ListLayersTaoDuongHoanThien");
                    tr.Commit();
                }

                // After the removal is committed, both lists are reloaded from the Xrecord itself
                // rather than from LayerNamesDoc, so they show exactly what is stored under the
                // key.
                var listHoanThien = CL_Xrecord.LoadStringArrayWithKey("ListLayersTaoDuongHoanThien");
                listBox2.Items.Clear();
                listBox3.Items.Clear();
                foreach (var layer in listHoanThien)
                {
                    listBox2.Items.Add(layer);
                    listBox3.Items.Add(layer);
                }
                UpdateNutXoaDuongHoanThien();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Vui lòng chọn một Layer để xóa!");
            }
        }
    }
}
