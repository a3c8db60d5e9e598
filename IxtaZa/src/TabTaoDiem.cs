/*
 * Static commands that work through registered sections (Bao1MatCat) found in the user's
 * selection, or near picked points. For each section they hand earlier entities on "hk_" layers
 * inside its bounds to Functions.XoaDoiTuong_ById, then create polylines, points and text labels
 * from polylines on the layers the caller names. Most commands follow one pattern: read entities
 * into EntInfo records, build sections with Functions.Get_ListBaoMC_byTim, stop when none exist or
 * isCheckTrungBaoMC reports an overlap, process each section, show a count summary, then commit.
 * TaoDiemTheoPL and TaoDiemDaoKTH use a caller's transaction and never commit it. DaoKhuon1ben
 * serves TaoDiemDaoKhuon, once for each side.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace IxtaZa
{
    /// <summary>
    /// Has no fields, so each command works only on the document, transaction and arguments it is
    /// given; nothing carries over from one call to the next.
    /// </summary>
    class TabTaoDiem
    {
        #region /////Tạo Diem Có Đăng ký mặt cắt
        /// <summary>
        /// Lets the user pick points, then handles each section whose ptMin–ptMax rectangle holds
        /// at least one of them. Entities on "hk_tenketcau" inside that section go to
        /// XoaDoiTuong_ById. The contained points and the section's CDTK value go to
        /// CL_Ve.TaoDiemCDKC_thu_cong, and a TenKetCau label in colour MaMauTenKetCau is added. The
        /// values those calls return are summed into the total reported at the end.
        /// </summary>
        public static void TaoDiemCDKCThuCong(string layerName_diem, string TenKetCau, Int16 MaMauTenKetCau)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Only null is rejected here; an empty layer name passes on to
            // CL_Ve.TaoDiemCDKC_thu_cong unchanged.
            if (layerName_diem == null)
            {
                MessageBox.Show("Thiếu Layer tương ứng với kết cấu ", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Points are gathered before any transaction is opened, so nothing is held open while
            // the user is picking.
            List<Point3d> lspt = new List<Point3d>();
            ed.WriteMessage("\nChọn điểm (Nhấn phím Esc để kết thúc)");
            // Each pass asks for one point. The loop stops on the first reply whose status is not
            // OK, which covers Esc as well as an empty reply, and that final reply adds nothing to
            // lspt.
            while (true)
            {
                PromptPointOptions pPtOpts = new PromptPointOptions("\nChọn điểm (Nhấn phím Esc để kết thúc): ");
                PromptPointResult pPtRes = ed.GetPoint(pPtOpts);
                if (pPtRes.Status != PromptStatus.OK)
                {
                    break;
                }
                lspt.Add(pPtRes.Value);
            }

            // Every early return inside this block happens before any entity is changed, and
            // leaving the using block without Commit aborts the transaction.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Entities come from Functions.Get_Ent_All, called with the database rather than
                // the editor, so no selection prompt follows the point picking. The other commands
                // here call Get_Ent_Selected instead.
                List<EntInfo> listAllEnt = Functions.Get_Ent_All(tr, db);
                // Pressing Esc at the very first prompt leaves lspt empty and ends the command
                // with only an editor message.
                if (lspt.Count == 0)
                {
                    ed.WriteMessage("\nVui lòng chọn điểm cần tạo cao độ khoảng cách");
                    return;
                }
                // The search window is a 200 by 200 square around the first picked point only, at
                // Z 0. For example, a first point at (500, 300, 12) gives corners (400, 200, 0)
                // and (600, 400, 0). Later picks do not widen the window.
                Point3d ptMinAll = new Point3d(lspt[0].X - 100, lspt[0].Y - 100, 0);
                Point3d ptMaxAll = new Point3d(lspt[0].X + 100, lspt[0].Y + 100, 0);
                // This overload of Get_ListBaoMC_byTim takes the window corners as well as the
                // entity list; the other commands use the overload without bounds.
                List<Bao1MatCat> lstbao1MC = Functions.Get_ListBaoMC_byTim(listAllEnt, ptMinAll, ptMaxAll);

                if (lstbao1MC == null || lstbao1MC.Count == 0)
                {
                    MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \n Vui lòng đăng ký mặt cắt trước khi tạo điểm.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Any overlap reported by isCheckTrungBaoMC cancels the whole command, not just
                // the sections involved.
                if (Functions.isCheckTrungBaoMC(lstbao1MC))
                {
                    MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ed.WriteMessage("Có mặt cắt giao nhau");
                    return;
                }
                // Running total of the values returned by CL_Ve.TaoDiemCDKC_thu_cong, shown in the
                // final message; it is not a count of sections.
                int SoMatCatTaoDiem = 0;
                foreach (Bao1MatCat item_1BaoMC in lstbao1MC)
                {
                    List<Point3d> lspt1Mat_in = new List<Point3d>();
                    // Picked points are tested against this section's ptMin–ptMax rectangle; a
                    // point outside every rectangle is ignored without any message.
                    HCN HCNkiemTraDiem = new HCN(item_1BaoMC.ptMin, item_1BaoMC.ptMax);
                    bool flag_co_diem_trong_Bao_MC = false;
                    foreach (Point3d ptkiemtra in lspt)
                    {
                        if (Functions.is_Point_in_HCN(ptkiemtra, HCNkiemTraDiem))
                        {
                            ed.WriteMessage("\n Điểm " + ptkiemtra.ToString() + " nằm trong MC " + item_1BaoMC.TextLyTrinh);
                            lspt1Mat_in.Add(ptkiemtra);
                            flag_co_diem_trong_Bao_MC = true;
                        }
                    }
                    // Sections with no picked point inside are left as they are: nothing is
                    // removed, created or labelled there.
                    if (flag_co_diem_trong_Bao_MC == true)
                    {
                        foreach (EntInfo item_1EntAll1MatCat in listAllEnt)
                        {
                            // Entities outside this section's bounds are skipped, so removal only
                            // touches the section being rebuilt.
                            if (!Functions.is_1ent_in_Bao1MC(item_1BaoMC, item_1EntAll1MatCat)) continue;
                            //////Xóa Tên Kết cấu và điểm đã có trong vùng vẽ
                            //Tên Kết cấu
                            if (item_1EntAll1MatCat.layer == "hk_tenketcau")
                            {
                                // Only entities on layer "hk_tenketcau" are handed to
                                // XoaDoiTuong_ById here. Points on other "hk_" layers stay, unlike
                                // the wider "hk_" sweeps in the later commands.
                                if (Functions.XoaDoiTuong_ById(tr, item_1EntAll1MatCat.id))
                                {
                                    continue;
                                }
                            }
                        }
                        ////// Tạo Điểm CDKC
                        SoMatCatTaoDiem += CL_Ve.TaoDiemCDKC_thu_cong(db, tr, ed, lspt1Mat_in, item_1BaoMC.ptTim, Convert.ToDouble(item_1BaoMC.CDTK, CultureInfo.InvariantCulture), listAllEnt, item_1BaoMC, layerName_diem);
                        // The label goes to Functions.DiemChenTenKetCau of the section, with the
                        // caller's colour and a size argument of 0.5.
                        Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1BaoMC), TenKetCau, MaMauTenKetCau, 0.5);
                    }

                }
                // The message box is modal and appears before Commit, so the work is committed
                // only after the user closes it.
                MessageBox.Show("Đã tạo và cập nhật: " + SoMatCatTaoDiem.ToString() + " điểm", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                tr.Commit();
            }
        }
        #endregion
        #region /////Tạo Diem Có từ PL

        /// <summary>
        /// Works inside the caller's transaction tr and never commits it; committing is left to the
        /// caller. For each section in the current selection it sweeps old "hk_" entities and
        /// collects the polylines on layer LayerNamePLcoSan lying in the section. It passes them to
        /// CL_Ve.TaoDiemCDKC_input_PL with LayerNameDiem as the point layer, then adds a TenKetCau
        /// label.
        /// </summary>
        public static void TaoDiemTheoPL(Autodesk.AutoCAD.DatabaseServices.Transaction tr, string LayerNamePLcoSan, string LayerNameDiem, string TenKetCau, Int16 MaMauTenKetCau)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Only null is checked; an empty name is not rejected here.
            if (LayerNamePLcoSan == null)
            {
                MessageBox.Show("Vui lòng chọn Layer: Đường PL đã có sẵn trên bản vẽ", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Entities come from the user's selection through Functions.Get_Ent_Selected, so
            // sections and source polylines outside the selection are not seen.
            List<EntInfo> ListAllEnt = Functions.Get_Ent_Selected(tr, ed);
            List<Bao1MatCat> lstbao1MC = Functions.Get_ListBaoMC_byTim(ListAllEnt);
            // Returning here changes nothing, and the caller's transaction stays open for the
            // caller to end.
            if (lstbao1MC == null || lstbao1MC.Count == 0)
            {
                MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \n Vui lòng đăng ký mặt cắt trước.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (Functions.isCheckTrungBaoMC(lstbao1MC))
            {
                MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ed.WriteMessage("Có mặt cắt giao nhau");
                return;
            }

            foreach (Bao1MatCat item_1MatCat in lstbao1MC)
            {
                // A null section is skipped here, whereas TaoDiemDuongDen and TaoDiemDaoKTH stop
                // the whole command on one.
                if (item_1MatCat == null) continue;
                ////// Tạo Điểm CDKC
                ////// Xóa đối tượng  cũ trong vùng vẽ
                foreach (EntInfo item_1EntAll1MatCat in ListAllEnt)
                {
                    // Only entities inside the current section's bounds take part in the sweep.
                    if (!Functions.is_1ent_in_Bao1MC(item_1MatCat, item_1EntAll1MatCat)) continue;
                    //////Xóa Tên Kết cấu và điểm đã có trong vùng vẽ
                    //Tên Kết cấu và Điểm 
                    if (item_1EntAll1MatCat.layer.Trim().StartsWith("hk_"))
                    {
                        // Names are trimmed before the "hk_" test, so " hk_x" is swept too.
                        // Entities whose layer equals LayerNamesDoc.TaoDiemTheoPLCoSan are spared
                        // by this exact comparison, which uses no trimming and no colour suffix.
                        if (item_1EntAll1MatCat.layer != LayerNamesDoc.TaoDiemTheoPLCoSan)
                        {
                            if (Functions.XoaDoiTuong_ById(tr, item_1EntAll1MatCat.id))
                            {
                                continue;
                            }
                        }

                    }
                }

                // Collects, for this section only, the polylines whose layer equals
                // LayerNamePLcoSan exactly. Colour is not part of the match here, unlike the
                // "layer|colorIndex" keys used by TaoDiemDaoKTH and DaoKhuon1ben.
                List<Polyline> lstPolyline_PLcoSan_trong1MatCat = new List<Polyline>();
                double dienTichCDKC = 0;
                double ChieuDaiCDKC = 0;
                foreach (EntInfo ent in ListAllEnt)
                {
                    if (!Functions.is_1ent_in_Bao1MC(item_1MatCat, ent)) continue;
                    if (ent == null) continue;
                    // Only entries whose type string is "Polyline" qualify, and their ent.pl
                    // object is what gets passed on.
                    if (ent.type == ("Polyline"))
                    {
                        if (ent.layer == LayerNamePLcoSan)
                        {
                            lstPolyline_PLcoSan_trong1MatCat.Add(ent.pl);
                            dienTichCDKC = dienTichCDKC + ent.pl.Area;
                            ChieuDaiCDKC = ChieuDaiCDKC + Functions.GetCurveLength(ent.pl);
                        }
                    }
                }
                // When the section holds no matching polyline nothing is created, but the label
                // below is still added.
                if (lstPolyline_PLcoSan_trong1MatCat.Count > 0)
                {
                    Boolean flagDaoNenDuongKin = false;
                    // The last argument to TaoDiemCDKC_input_PL is true only when TenKetCau equals
                    // Form1.KC_DaoNenDuongKin exactly.
                    if (TenKetCau == Form1.KC_DaoNenDuongKin) flagDaoNenDuongKin = true;
                    CL_Ve.TaoDiemCDKC_input_PL(db, tr, ed, lstPolyline_PLcoSan_trong1MatCat, item_1MatCat, LayerNameDiem, flagDaoNenDuongKin);

                }
                // Added for every non-null section, whether or not points were created.
                Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1MatCat), TenKetCau, MaMauTenKetCau, 0.5);

            }
        }
        #endregion
        #region /////Tạo Điểm Đường Đen dựa PL hoàn thiện và tự nhiên
        /// <summary>
        /// For each selected section this sweeps old "hk_" entities and finds pltn on the first
        /// ListLayerdtn layer, plus plHoanThien from CL_Ve.DuongHoanThien_hoac_HienTrang. It takes
        /// the points Functions.Tim_list_pt_CurveAhuuhan_x_CurveBhuuhan returns for the pair. It
        /// then creates on "hk_pltn" a polyline from the first returned point, through the pltn
        /// vertices lying between, to the last. Each section gets a status label, and a success
        /// ratio is shown before Commit.
        /// </summary>
        public static void TaoDiemDuongDen(List<string> ListLayerdtn, List<string> ListLayerHoanThien)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            string LayerTuNhien = "";
            if (ListLayerdtn.Count == 0)
            {
                MessageBox.Show("Vui lòng chọn Layer: Đường tự nhiên", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else
            {
                // Only the first entry of ListLayerdtn is used; any further entries are ignored.
                LayerTuNhien = ListLayerdtn[0];
            }
            // Text handed to CL_Ve.DuongHoanThien_hoac_HienTrang together with the layer list.
            string tentao = "Đường đen";
            // All sections share this one transaction, so nothing is kept unless the loop finishes
            // and Commit runs.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                List<EntInfo> ListallEnt = Functions.Get_Ent_Selected(tr, ed);
                List<Bao1MatCat> lstbao1MC = Functions.Get_ListBaoMC_byTim(ListallEnt);
                if (lstbao1MC == null || lstbao1MC.Count == 0)
                {
                    MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \n Vui lòng đăng ký mặt cắt trước.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (Functions.isCheckTrungBaoMC(lstbao1MC))
                {
                    MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ed.WriteMessage("Có mặt cắt giao nhau");
                    return;
                }
                int SoMatCatthanhCong = 0;
                int tongsomat = 0;
                foreach (Bao1MatCat item_1MatCat in lstbao1MC)
                {
                    // A null section ends the whole command. The return leaves the using block
                    // without Commit, so everything done for earlier sections is rolled back.
                    if (item_1MatCat == null)
                    {
                        ed.WriteMessage("Không tìm thấy mặt cắt");
                        return;
                    }
                    tongsomat += 1;
                    // Functions.ZoomToBlock is called on each section's ptTim before work starts,
                    // and the percentage of sections reached goes to Functions.UpdateProcess.
                    Functions.ZoomToBlock(ed, item_1MatCat.ptTim, 40, 20);
                    // The share of sections reached so far is truncated to an int. Section 3 of 8
                    // gives 3 / 8 * 100 = 37.5, sent as 37; the last section always sends 100.
                    int percent_process = (int)((double)tongsomat / (double)lstbao1MC.Count * 100);
                    Functions.UpdateProcess(percent_process);
                    if (item_1MatCat != null)
                    {
                        ////// Xóa đối tượng  cũ trong vùng vẽ
                        foreach (EntInfo item_1EntAll1MatCat in ListallEnt)
                        {
                            if (!Functions.is_1ent_in_Bao1MC(item_1MatCat, item_1EntAll1MatCat)) continue;
                            //////Xóa Tên Kết cấu và điểm đã có trong vùng vẽ
                            //Tên Kết cấu và Điểm 
                            if (item_1EntAll1MatCat.layer.Trim().StartsWith("hk_"))
                            {
                                // Every entity in the section whose trimmed layer starts with
                                // "hk_" is handed over, including output from the other commands
                                // in this class and from an earlier run of this one.
                                if (Functions.XoaDoiTuong_ById(tr, item_1EntAll1MatCat.id))
                                {
                                    continue;
                                }
                            }
                        }


                        /////Kiểm tra pl tự nhiên có tồn tại và hoàn thiện
                        bool istontai = false;
                        // A section without an entity on the pltn layer is skipped before
                        // DuongHoanThien_hoac_HienTrang runs. It still counts in tongsomat, as a
                        // failure.
                        istontai = Functions.is_TonTaiEnt_bool(ListallEnt, ed, item_1MatCat, LayerTuNhien);
                        Polyline pltn = null;
                        if (istontai == false)
                        {
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + "Không tìm thấy đường pl tự nhiên");
                            continue;
                        }
                        pltn = Functions.GetPL(ListallEnt, item_1MatCat, LayerTuNhien);
                        Polyline plHoanThien = null;
                        // Receives the whole ListLayerHoanThien list, the target layer
                        // "hk_hoanthien" and colour ColorIndexs.DuongHoanThien. It runs before the
                        // null checks below, so anything it adds stays even when the section is
                        // then skipped.
                        plHoanThien = CL_Ve.DuongHoanThien_hoac_HienTrang(tr, db, ed, ListallEnt, item_1MatCat, ListLayerHoanThien, "hk_hoanthien", ColorIndexs.DuongHoanThien, tentao, false);
                        if (pltn == null)
                        {
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Không tìm thấy pltn");
                            continue;
                        }
                        if (plHoanThien == null)
                        {
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Không tìm thấy pl hoàn thiện");
                            continue;
                        }
                        // Fewer than two returned points marks the section with an error label
                        // (colour 1, size 2 instead of 0.5) and skips it.
                        List<Point3d> ls_pt_2DuongHoanThien_tmp = Functions.Tim_list_pt_CurveAhuuhan_x_CurveBhuuhan(pltn, plHoanThien);
                        if (ls_pt_2DuongHoanThien_tmp.Count < 2)
                        {
                            Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1MatCat), "Đường đen: Lỗi", 1, 2);
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Không tìm thấy đủ 2 điểm giao giữa pltn và pl hoàn thiện");
                            continue;
                        }

                        Point3d pt_min_pldenGiua = new Point3d();
                        Point3d pt_max_pldenGiua = new Point3d();
                        if (ls_pt_2DuongHoanThien_tmp[0].X < ls_pt_2DuongHoanThien_tmp[ls_pt_2DuongHoanThien_tmp.Count - 1].X)
                        {
                            pt_min_pldenGiua = ls_pt_2DuongHoanThien_tmp[0];
                            pt_max_pldenGiua = ls_pt_2DuongHoanThien_tmp[ls_pt_2DuongHoanThien_tmp.Count - 1];
                        }
                        // The new polyline starts with the left end point, then every pltn vertex
                        // that is_P_namGiuaDoanPL_AB accepts for the two ends (both tolerances
                        // 0.000001), kept in pltn's own vertex order, then the right end point.
                        List<Point3d> lst_cac_Vertex_pldenGiua = new List<Point3d>();
                        lst_cac_Vertex_pldenGiua.Add(pt_min_pldenGiua);
                        for (int i = 0; i < pltn.NumberOfVertices; i++)
                        {
                            Point3d ptcurrent = pltn.GetPoint3dAt(i);
                            if (Functions.is_P_namGiuaDoanPL_AB(pltn, ptcurrent, pt_min_pldenGiua, pt_max_pldenGiua, 0.000001, 0.000001))
                            {
                                lst_cac_Vertex_pldenGiua.Add(pltn.GetPoint3dAt(i));

                            }
                        }
                        lst_cac_Vertex_pldenGiua.Add(pt_max_pldenGiua);
                        Polyline pl_den_giua = null;
                        // Created on "hk_pltn" with colour ColorIndexs.KC_DuongDen and false as
                        // the last argument, whereas TaoDiemDuongDaoDatKin passes true for its
                        // outline.
                        pl_den_giua = CL_Ve.PL_PL(tr, db, lst_cac_Vertex_pldenGiua, "hk_pltn", ColorIndexs.KC_DuongDen, false);
                        // Only a non-null result from PL_PL counts as a success and earns the
                        // colour 4 label.
                        if (pl_den_giua != null)
                        {
                            Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1MatCat), "Đã vẽ Đường đen", 4, 0.5);
                            SoMatCatthanhCong += 1;
                        }
                        else
                        {
                            Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1MatCat), "Vẽ Đường đen: Lỗi", 1, 2);
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Vẽ đường đen thất bại");
                            continue;
                        }
                    }
                }
                // The summary compares successes with sections reached. For 5 of 8 it shows "5/
                // 8", 3 failed, and Math.Round(62.5) under the default to-even rule gives 62%.
                // tongsomat is at least 1 here, since the list was checked non-empty and a null
                // section returns earlier.
                if (SoMatCatthanhCong == tongsomat)
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString() + " (100%)", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString()
                        + "\n Tổng số mặt cắt tạo thất bại: " + (tongsomat - SoMatCatthanhCong).ToString() + "/ " + tongsomat.ToString()
                        + "\n Tỷ lệ thành công: " + Math.Round(((double)SoMatCatthanhCong / (double)tongsomat) * 100, 0).ToString() + "%", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                };
                // Commit runs only after the modal summary is dismissed.
                tr.Commit();
            }
        }
        #endregion
        #region////Tạo điểm Đường đen + 2 điểm dựa vào PL hoàn thiện và pltn
        /// <summary>
        /// Same flow as TaoDiemDuongDen, but the end points come from Functions.Tim_list_pt_PLxPL
        /// and are ordered by X. The result is extended by one pltn vertex past each end: the
        /// closest vertex with smaller X than the left end, and the closest with larger X than the
        /// right end. Output goes to layer "hk_pltn_2pt".
        /// </summary>
        public static void TaoDiemDuongDen_them_2pt(List<string> ListLayerdtn, List<string> ListLayerHoanThien)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            string LayerTuNhien = "";
            if (ListLayerdtn.Count == 0)
            {
                MessageBox.Show("Vui lòng chọn Layer: Đường tự nhiên", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else
            {
                // Only the first entry of ListLayerdtn is used, as in TaoDiemDuongDen.
                LayerTuNhien = ListLayerdtn[0];
            }
            string tentao = "Đường đen + 2 điểm";
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                List<EntInfo> ListallEnt = Functions.Get_Ent_Selected(tr, ed);
                List<Bao1MatCat> lstbao1MC = Functions.Get_ListBaoMC_byTim(ListallEnt);
                if (lstbao1MC == null || lstbao1MC.Count == 0)
                {
                    MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \n Vui lòng đăng ký mặt cắt trước khi phân lớp.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (Functions.isCheckTrungBaoMC(lstbao1MC))
                {
                    MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ed.WriteMessage("Có mặt cắt giao nhau");
                    return;
                }
                int SoMatCatthanhCong = 0;
                int tongsomat = 0;
                foreach (Bao1MatCat item_1MatCat in lstbao1MC)
                {
                    if (item_1MatCat == null)
                    {
                        ed.WriteMessage("Không tìm thấy mặt cắt");
                        return;
                    }
                    tongsomat += 1;
                    Functions.ZoomToBlock(ed, item_1MatCat.ptTim, 40, 20);
                    int percent_process = (int)((double)tongsomat / (double)lstbao1MC.Count * 100);
                    Functions.UpdateProcess(percent_process);
                    if (item_1MatCat != null)
                    {
                        ////// Xóa đối tượng  cũ trong vùng vẽ
                        foreach (EntInfo item_1EntAll1MatCat in ListallEnt)
                        {
                            if (!Functions.is_1ent_in_Bao1MC(item_1MatCat, item_1EntAll1MatCat)) continue;
                            //////Xóa Tên Kết cấu và điểm đã có trong vùng vẽ
                            //Tên Kết cấu và Điểm 
                            if (item_1EntAll1MatCat.layer.StartsWith("hk_"))
                            {
                                if (Functions.XoaDoiTuong_ById(tr, item_1EntAll1MatCat.id))
                                {
                                    continue;
                                }
                            }
                        }


                        /////Kiểm tra pl tự nhiên có tồn tại và hoàn thiện
                        bool istontai = false;
                        istontai = Functions.is_TonTaiEnt_bool(ListallEnt, ed, item_1MatCat, LayerTuNhien);
                        Polyline pltn = null;
                        if (istontai == false)
                        {
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + "Không tìm thấy đường pl tự nhiên");
                            continue;
                        }
                        pltn = Functions.GetPL(ListallEnt, item_1MatCat, LayerTuNhien);
                        Polyline plHoanThien = null;
                        plHoanThien = CL_Ve.DuongHoanThien_hoac_HienTrang(tr, db, ed, ListallEnt, item_1MatCat, ListLayerHoanThien, "hk_hoanthien", ColorIndexs.DuongHoanThien, tentao, false);
                        if (pltn == null)
                        {
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Không tìm thấy pltn");
                            continue;
                        }
                        if (plHoanThien == null)
                        {
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Không tìm thấy pl hoàn thiện");
                            continue;
                        }
                        // Intersection points of pltn and plHoanThien; only the first and last
                        // entries of the list are used below.
                        List<Point3d> ls_pt_2PL_tmp = Functions.Tim_list_pt_PLxPL(pltn, plHoanThien);
                        if (ls_pt_2PL_tmp.Count < 2)
                        {
                            Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1MatCat), "Đường đen + 2 điểm: Lỗi", 1, 2);
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Không tìm thấy đủ 2 điểm giao giữa pltn và pl hoàn thiện");
                            continue;
                        }

                        Point3d pt_min_pldenGiua = new Point3d();
                        Point3d pt_max_pldenGiua = new Point3d();
                        // The end with the smaller X becomes pt_min_pldenGiua. When both X values
                        // are equal, the else branch makes the last entry the left end.
                        if (ls_pt_2PL_tmp[0].X < ls_pt_2PL_tmp[ls_pt_2PL_tmp.Count - 1].X)
                        {
                            pt_min_pldenGiua = ls_pt_2PL_tmp[0];
                            pt_max_pldenGiua = ls_pt_2PL_tmp[ls_pt_2PL_tmp.Count - 1];
                        }
                        else
                        {
                            pt_min_pldenGiua = ls_pt_2PL_tmp[ls_pt_2PL_tmp.Count - 1];
                            pt_max_pldenGiua = ls_pt_2PL_tmp[0];
                        }
                        List<Point3d> lst_cac_Vertex_pldenGiua = new List<Point3d>();
                        // Looks for the pltn vertex strictly left of the left end that is closest
                        // to it by DistanceTo, a 3D distance, so Y differences count too. For
                        // example, with ends at X 10 and 40 and pltn vertices at X 2, 7, 25, 45,
                        // 50 at one level, 7 is chosen here and 45 below, giving 7, 10, 25, 40,
                        // 45.
                        double dmin = double.MaxValue;
                        Point3d ptVertexTrai = new Point3d();
                        for (int i = 0; i < pltn.NumberOfVertices; i++)
                        {
                            if (pltn.GetPoint3dAt(i).X < pt_min_pldenGiua.X)
                            {
                                if (pltn.GetPoint3dAt(i).DistanceTo(pt_min_pldenGiua) < dmin)
                                {
                                    dmin = pltn.GetPoint3dAt(i).DistanceTo(pt_min_pldenGiua);
                                    ptVertexTrai = pltn.GetPoint3dAt(i);
                                }
                            }
                        }
                        // When no vertex lies left of the end, dmin stays at double.MaxValue,
                        // nothing is prepended, and the polyline starts at the intersection
                        // itself.
                        if (dmin < double.MaxValue) lst_cac_Vertex_pldenGiua.Add(ptVertexTrai);
                        lst_cac_Vertex_pldenGiua.Add(pt_min_pldenGiua);
                        for (int i = 0; i < pltn.NumberOfVertices; i++)
                        {
                            Point3d ptcurrent = pltn.GetPoint3dAt(i);
                            if (Functions.is_P_namGiuaDoanPL_AB(pltn, ptcurrent, pt_min_pldenGiua, pt_max_pldenGiua, 0.000001, 0.000001))
                            {
                                lst_cac_Vertex_pldenGiua.Add(pltn.GetPoint3dAt(i));

                            }
                        }
                        lst_cac_Vertex_pldenGiua.Add(pt_max_pldenGiua);
                        // dmax also starts at double.MaxValue and keeps the smallest distance
                        // found, mirroring the left-side search.
                        double dmax = double.MaxValue;
                        Point3d ptVertexPhai = new Point3d();
                        for (int i = 0; i < pltn.NumberOfVertices; i++)
                        {
                            if (pltn.GetPoint3dAt(i).X > pt_max_pldenGiua.X)
                            {
                                if (pltn.GetPoint3dAt(i).DistanceTo(pt_max_pldenGiua) < dmax)
                                {
                                    dmax = pltn.GetPoint3dAt(i).DistanceTo(pt_max_pldenGiua);
                                    ptVertexPhai = pltn.GetPoint3dAt(i);
                                }
                            }
                        }
                        // As on the left: with no vertex beyond the right end, nothing is
                        // appended.
                        if (dmax < double.MaxValue) lst_cac_Vertex_pldenGiua.Add(ptVertexPhai);
                        Polyline pl_den_giua = null;
                        // Created on "hk_pltn_2pt" with colour ColorIndexs.KC_DuongDen2Diem.
                        pl_den_giua = CL_Ve.PL_PL(tr, db, lst_cac_Vertex_pldenGiua, "hk_pltn_2pt", ColorIndexs.KC_DuongDen2Diem, false);
                        if (pl_den_giua != null)
                        {
                            Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1MatCat), "Đã vẽ Đường đen + 2 điểm", 5, 0.5);
                            SoMatCatthanhCong += 1;
                        }
                        else
                        {
                            // A failed creation only writes to the editor here; no error label is
                            // added, unlike TaoDiemDuongDen.
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Vẽ đường đen + 2 điểm thất bại");
                            continue;
                        }
                    }
                }
                if (SoMatCatthanhCong == tongsomat)
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString() + " (100%)", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString()
                        + "\n Tổng số mặt cắt tạo thất bại: " + (tongsomat - SoMatCatthanhCong).ToString() + "/ " + tongsomat.ToString()
                        + "\n Tỷ lệ thành công: " + Math.Round(((double)SoMatCatthanhCong / (double)tongsomat) * 100, 0).ToString() + "%", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                };
                tr.Commit();
            }
        }
        #endregion
        #region //////Tạo Điểm cao độ tự nhiên full
        /// <summary>
        /// For each selected section this optionally sweeps old "hk_" entities, then passes the
        /// single polyline found on the first ListLayerdtn layer to CL_Ve.TaoDiemCDKC_input_PL,
        /// with "hk_diem_dtn_full" as the point layer. Sections lacking that polyline get their own
        /// warning box; the others count as successes.
        /// </summary>
        public static void TaoDiemDuongTNfull(List<string> ListLayerdtn, bool TuDongXoa)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            string LayerTuNhien = "";
            if (ListLayerdtn.Count == 0)
            {
                MessageBox.Show("Vui lòng chọn Layer: Đường tự nhiên", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else
            {
                // Only the first entry of ListLayerdtn is used.
                LayerTuNhien = ListLayerdtn[0];
            }

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                List<EntInfo> ListallEnt = Functions.Get_Ent_Selected(tr, ed);
                List<Bao1MatCat> lstbao1MC = Functions.Get_ListBaoMC_byTim(ListallEnt);
                if (lstbao1MC == null || lstbao1MC.Count == 0)
                {
                    MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \n Vui lòng đăng ký mặt cắt trước khi phân lớp.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (Functions.isCheckTrungBaoMC(lstbao1MC))
                {
                    MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ed.WriteMessage("\nCó mặt cắt giao nhau");
                    return;
                }
                int SoMatCatthanhCong = 0;
                int tongsomat = 0;
                foreach (Bao1MatCat item_1MatCat in lstbao1MC)
                {
                    if (item_1MatCat == null)
                    {
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + "Không tìm thấy mặt cắt");
                        continue;
                    }
                    tongsomat += 1;
                    Functions.ZoomToBlock(ed, item_1MatCat.ptTim, 40, 20);
                    int percent_process = (int)((double)tongsomat / (double)lstbao1MC.Count * 100);
                    Functions.UpdateProcess(percent_process);
                    // When TuDongXoa is false, entities from earlier runs stay and new ones are
                    // added beside them.
                    if (TuDongXoa == true)
                    {
                        ////// Xóa đối tượng  cũ trong vùng vẽ
                        foreach (EntInfo item_1EntAll1MatCat in ListallEnt)
                        {
                            if (!Functions.is_1ent_in_Bao1MC(item_1MatCat, item_1EntAll1MatCat)) continue;
                            //////Xóa Tên Kết cấu và điểm đã có trong vùng vẽ
                            //Tên Kết cấu và Điểm 
                            if (item_1EntAll1MatCat.layer.StartsWith("hk_"))
                            {
                                if (Functions.XoaDoiTuong_ById(tr, item_1EntAll1MatCat.id))
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    /////Kiểm tra pl tự nhiên có tồn tại và hoàn thiện
                    bool istontai = false;
                    // is_TonTaiEnt_bool decides whether GetPL is tried at all; a false result
                    // leads to the warning box in the else branch.
                    istontai = Functions.is_TonTaiEnt_bool(ListallEnt, ed, item_1MatCat, LayerTuNhien);
                    Polyline pltn = null;
                    if (istontai == true)
                    {
                        pltn = Functions.GetPL(ListallEnt, item_1MatCat, LayerTuNhien);
                        if (pltn != null)
                        {
                            ///// Vẽ điểm
                            Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1MatCat), "Đường đen full", 3, 0.5);
                            List<Polyline> lstPolyline_PLcoSan_trong1MatCat = new List<Polyline>();
                            lstPolyline_PLcoSan_trong1MatCat.Add(pltn);
                            // pltn is wrapped in a one-element list because TaoDiemCDKC_input_PL
                            // takes a list of polylines; the final false is the same flag
                            // TaoDiemTheoPL sets only for Form1.KC_DaoNenDuongKin.
                            CL_Ve.TaoDiemCDKC_input_PL(db, tr, ed, lstPolyline_PLcoSan_trong1MatCat, item_1MatCat, "hk_diem_dtn_full", false);
                            SoMatCatthanhCong += 1;
                        }
                        else
                        {
                            Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1MatCat), "Đường đen full: lỗi", 1, 0.5);
                            ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Vẽ đường đen full thất bại");
                            continue;
                        }
                    }
                    else
                    {
                        // A modal box appears for every section lacking the polyline, so the user
                        // must close one box per such section. These sections count in tongsomat
                        // but not as successes.
                        MessageBox.Show("Không tìm thấy đường đen tại mặt cắt " + item_1MatCat.TextLyTrinh, "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    }
                }
                if (SoMatCatthanhCong == tongsomat)
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString() + " (100%)", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString()
                        + "\n Tổng số mặt cắt tạo thất bại: " + (tongsomat - SoMatCatthanhCong).ToString() + "/ " + tongsomat.ToString()
                        + "\n Tỷ lệ thành công: " + Math.Round(((double)SoMatCatthanhCong / (double)tongsomat) * 100, 0).ToString() + "%", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                };
                tr.Commit();
            }
        }
        #endregion
        #region ////Tạo Đường đào đắp hở dựa pl hoàn thiện và hiện trạng
        /// <summary>
        /// Returns false when a layer list is null or empty, when no section is found, or when
        /// sections overlap. Otherwise it returns true after Commit, however many sections failed.
        /// For each section, plHoanThien and the existing ground pl_hientrang come from
        /// CL_Ve.DuongHoanThien_hoac_HienTrang. The points returned for the pair split plHoanThien
        /// into spans, and each span whose inside vertices all pass is_P_nam_duoi_PL is created on
        /// "hk_daodat".
        /// </summary>
        public static bool TaoDiemDuongDaoDatHo(List<string> ListLayerHoanThien, List<string> ListLayerHienTrang, bool TuDongXoa)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            // The pl_hientrang layer list is checked first, so when both lists are empty only its
            // warning appears.
            if (ListLayerHienTrang == null || ListLayerHienTrang.Count == 0)
            {
                MessageBox.Show("Vui lòng thêm layer đường hiện trạng", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (ListLayerHoanThien == null || ListLayerHoanThien.Count == 0)
            {
                MessageBox.Show("Vui lòng thêm layer đường hoàn thiện", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // Text handed to both DuongHoanThien_hoac_HienTrang calls below.
            string TenTao = "Đào nền đường - hở";
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                List<EntInfo> ListallEnt = Functions.Get_Ent_Selected(tr, ed);
                List<Bao1MatCat> lstbao1MC = Functions.Get_ListBaoMC_byTim(ListallEnt);
                if (lstbao1MC == null || lstbao1MC.Count == 0)
                {
                    MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \nVui lòng đăng ký mặt cắt trước.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (Functions.isCheckTrungBaoMC(lstbao1MC))
                {
                    MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ed.WriteMessage("Có mặt cắt giao nhau");
                    return false;
                }
                int SoMatCatthanhCong = 0;
                int tongsomat = 0;
                bool isTaoDaoDatHoKinOk = false;
                foreach (Bao1MatCat item_1MatCat in lstbao1MC)
                {
                    // The status label sits 2 units right of and above ptTim, at Z 0: ptTim (1000,
                    // 50, 3) gives (1002, 52, 0). Most other commands place it at
                    // Functions.DiemChenTenKetCau instead.
                    Point3d ptTextTenKetCau = new Point3d(item_1MatCat.ptTim.X + 2, item_1MatCat.ptTim.Y + 2, 0);
                    if (item_1MatCat == null)
                    {
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + "Không tìm thấy mặt cắt");
                        continue;
                    }
                    tongsomat += 1;
                    Functions.ZoomToBlock(ed, item_1MatCat.ptTim, 40, 20);
                    int percent_process = (int)((double)tongsomat / (double)lstbao1MC.Count * 100);
                    Functions.UpdateProcess(percent_process);
                    // TuDongXoa gates the sweep; when it is false, older "hk_" entities stay in
                    // the section.
                    if (TuDongXoa == true)
                    {
                        ////// Xóa đối tượng  cũ trong vùng vẽ
                        foreach (EntInfo item_1EntAll1MatCat in ListallEnt)
                        {
                            if (!Functions.is_1ent_in_Bao1MC(item_1MatCat, item_1EntAll1MatCat)) continue;
                            //////Xóa Tên Kết cấu và điểm đã có trong vùng vẽ
                            //Tên Kết cấu và Điểm 
                            if (item_1EntAll1MatCat.layer.StartsWith("hk_"))
                            {
                                if (Functions.XoaDoiTuong_ById(tr, item_1EntAll1MatCat.id))
                                {
                                    continue;
                                }
                            }
                        }
                    }


                    Polyline plHoanThien = null;
                    Polyline pl_hientrang = null;
                    // Both calls run before either null check, so anything the first adds stays
                    // even when the second returns null and the section is skipped.
                    plHoanThien = CL_Ve.DuongHoanThien_hoac_HienTrang(tr, db, ed, ListallEnt, item_1MatCat, ListLayerHoanThien, "hk_hoanthien", ColorIndexs.DuongHoanThien, TenTao, false);
                    pl_hientrang = CL_Ve.DuongHoanThien_hoac_HienTrang(tr, db, ed, ListallEnt, item_1MatCat, ListLayerHienTrang, "hk_hientrang", ColorIndexs.DuongHienTrang, TenTao, false);
                    if (plHoanThien == null)
                    {
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + "Không tìm thấy pl hoàn thiện");
                        continue;
                    }
                    if (pl_hientrang == null)
                    {
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Không tìm thấy pl hiện trạng");
                        continue;
                    }

                    // The points are used in the order returned, and each consecutive pair forms
                    // one span. Four points give spans 0–1, 1–2 and 2–3, each tested on its own.
                    List<Point3d> ls_pt_2DuongHoanThien_tmp = Functions.Tim_list_pt_CurveAhuuhan_x_CurveBhuuhan(pl_hientrang, plHoanThien);
                    if (ls_pt_2DuongHoanThien_tmp.Count < 2)
                    {
                        Functions.ChenBlockText_ATT(ptTextTenKetCau, "Đào nền đường - hở: Lỗi", 1, 2);
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " lỗi vẽ đường hoàn thiện");
                        continue;
                    }
                    int demSoDiemDaoDat = 0;
                    for (int iLineHoanThien = 0; iLineHoanThien < ls_pt_2DuongHoanThien_tmp.Count - 1; iLineHoanThien++)
                    {
                        List<Point3d> lspt_tongCuaLine = new List<Point3d>();
                        List<Point3d> lspt_btw_2HoanThien = new List<Point3d>();
                        Point3d pt_min_2HoanThien = ls_pt_2DuongHoanThien_tmp[iLineHoanThien];
                        Point3d pt_max_2HoanThien = ls_pt_2DuongHoanThien_tmp[iLineHoanThien + 1];
                        Boolean ktraSoVoiPLxanh_flag = false;
                        // Scans plHoanThien for vertices inside the span. Vertices within 0.000001
                        // of either end are skipped. The first inside vertex that fails
                        // is_P_nam_duoi_PL against pl_hientrang rejects the span at once.
                        for (int i = 0; i < plHoanThien.NumberOfVertices; i++)
                        {
                            Point3d ptplxanh = plHoanThien.GetPoint3dAt(i);
                            if (Functions.is_2DiemTrungNhau(pt_min_2HoanThien, ptplxanh, 0.000001) || Functions.is_2DiemTrungNhau(pt_max_2HoanThien, ptplxanh, 0.000001))
                            {
                                continue;
                            }
                            if (Functions.is_P_namGiuaDoanPL_AB(plHoanThien, ptplxanh, pt_min_2HoanThien, pt_max_2HoanThien, 0.000001, 0.000001))
                            {
                                if (Functions.is_P_nam_duoi_PL(ptplxanh, pl_hientrang))
                                {
                                    lspt_btw_2HoanThien.Add(ptplxanh);
                                    ktraSoVoiPLxanh_flag = true;
                                    continue;
                                }
                                else
                                {
                                    ktraSoVoiPLxanh_flag = false;
                                    break;
                                }
                            }
                        }
                        // The flag is true only when at least one inside vertex was found and
                        // every one of them passed. A span with no inside vertex is rejected even
                        // if its straight chord would pass.
                        if (ktraSoVoiPLxanh_flag == true)
                        {
                            // The two ends are placed around the collected vertices, so the span
                            // polyline runs pt_min_2HoanThien, then the inside vertices in
                            // plHoanThien order, then pt_max_2HoanThien.
                            lspt_btw_2HoanThien.Insert(0, pt_min_2HoanThien);
                            lspt_btw_2HoanThien.Add(pt_max_2HoanThien);
                            lspt_tongCuaLine.AddRange(lspt_btw_2HoanThien);
                            demSoDiemDaoDat += 1;
                        }
                        else
                        {
                            isTaoDaoDatHoKinOk = false;
                            continue;
                        }
                        if (lspt_tongCuaLine.Count < 2)
                        {
                            continue;
                        }
                        // Functions.LoaiBoDiemTrung gets tolerance 0.000001, the same value used
                        // for the end checks above.
                        Functions.LoaiBoDiemTrung(lspt_tongCuaLine, 0.000001);
                        Polyline pl_dao_dat_ho = null;
                        // Created on "hk_daodat" with colour ColorIndexs.KC_DaoDatHo.
                        pl_dao_dat_ho = CL_Ve.PL_PL(tr, db, lspt_tongCuaLine, "hk_daodat", ColorIndexs.KC_DaoDatHo, false);
                        if (pl_dao_dat_ho != null && pl_dao_dat_ho.NumberOfVertices > 1)
                        {
                            isTaoDaoDatHoKinOk = true;
                        }
                    }
                    // A section succeeds when at least one span was accepted, whether or not PL_PL
                    // returned a polyline for it.
                    if (demSoDiemDaoDat > 0)
                    {
                        Functions.ChenBlockText_ATT(ptTextTenKetCau, "Đã vẽ đường Đào nền đường - hở", 6, 0.5);
                        SoMatCatthanhCong += 1;
                    }
                    else
                    {
                        // With no accepted span, a label in the same colour 6 is still added, and
                        // the section counts as failed.
                        Functions.ChenBlockText_ATT(ptTextTenKetCau, "Đào nền đường - hở: Không có KL", 6, 0.5);
                        ed.WriteMessage("Lỗi mặt cắt lý trình " + item_1MatCat.TextLyTrinh + " không tạo được điểm đào đất.");
                    }


                }
                if (SoMatCatthanhCong == tongsomat)
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString() + " (100%)", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
                else
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString()
                        + "\n Tổng số mặt cắt tạo thất bại: " + (tongsomat - SoMatCatthanhCong).ToString() + "/ " + tongsomat.ToString()
                        + "\n Tỷ lệ thành công: " + Math.Round(((double)SoMatCatthanhCong / (double)tongsomat) * 100, 0).ToString() + "%", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                };
                tr.Commit();
            }

            // Reached only after Commit, whatever the per-section results were.
            return true;
        }
        #endregion 
        #region ////Tạo Đường đào đắp kín dựa pl hoàn thiện và hiện trạng

        /// <summary>
        /// Like TaoDiemDuongDaoDatHo, but the points come from Functions.Tim_list_pt_PLxPL, and
        /// each accepted span becomes an outline. The outline is plBao's vertices followed by the
        /// pl_hientrang vertices inside the span, created on "hk_daodatkin" with true as PL_PL's
        /// last argument. Outline areas are summed per section and shown in the label. Unlike that
        /// method, the layer lists are not checked before use.
        /// </summary>
        public static void TaoDiemDuongDaoDatKin(List<string> ListLayerHoanThien, List<string> ListLayerHienTrang, bool TuDongXoa)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            string TenTao = "Đào nền đường - kín";
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                List<EntInfo> ListallEnt = Functions.Get_Ent_Selected(tr, ed);
                List<Bao1MatCat> lstbao1MC = Functions.Get_ListBaoMC_byTim(ListallEnt);
                if (lstbao1MC == null || lstbao1MC.Count == 0)
                {
                    MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \nVui lòng đăng ký mặt cắt trước.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (Functions.isCheckTrungBaoMC(lstbao1MC))
                {
                    MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ed.WriteMessage("Có mặt cắt giao nhau");
                    return;
                }
                int SoMatCatthanhCong = 0;
                int tongsomat = 0;
                bool isTaoDaoDatHoKinOk = false;
                foreach (Bao1MatCat item_1MatCat in lstbao1MC)
                {
                    Point3d ptTextTenKetCau = new Point3d(item_1MatCat.ptTim.X + 2, item_1MatCat.ptTim.Y + 2, 0);
                    if (item_1MatCat == null)
                    {
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + "Không tìm thấy mặt cắt");
                        continue;
                    }
                    tongsomat += 1;
                    Functions.ZoomToBlock(ed, item_1MatCat.ptTim, 40, 20);
                    int percent_process = (int)((double)tongsomat / (double)lstbao1MC.Count * 100);
                    Functions.UpdateProcess(percent_process);
                    if (TuDongXoa == true)
                    {
                        ////// Xóa đối tượng  cũ trong vùng vẽ
                        foreach (EntInfo item_1EntAll1MatCat in ListallEnt)
                        {
                            if (!Functions.is_1ent_in_Bao1MC(item_1MatCat, item_1EntAll1MatCat)) continue;
                            //////Xóa Tên Kết cấu và điểm đã có trong vùng vẽ
                            //Tên Kết cấu và Điểm 
                            if (item_1EntAll1MatCat.layer.StartsWith("hk_"))
                            {
                                if (Functions.XoaDoiTuong_ById(tr, item_1EntAll1MatCat.id))
                                {
                                    continue;
                                }
                            }
                        }
                    }


                    Polyline plHoanThien = null;
                    Polyline pl_hientrang = null;
                    plHoanThien = CL_Ve.DuongHoanThien_hoac_HienTrang(tr, db, ed, ListallEnt, item_1MatCat, ListLayerHoanThien, "hk_hoanthien", ColorIndexs.DuongHoanThien, TenTao, false);
                    pl_hientrang = CL_Ve.DuongHoanThien_hoac_HienTrang(tr, db, ed, ListallEnt, item_1MatCat, ListLayerHienTrang, "hk_hientrang", ColorIndexs.DuongHienTrang, TenTao, false);
                    if (plHoanThien == null)
                    {
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + "Không tìm thấy pl hoàn thiện");
                        continue;
                    }
                    if (pl_hientrang == null)
                    {
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " Không tìm thấy pl hiện trạng");
                        continue;
                    }

                    // Intersection points of pl_hientrang and plHoanThien, paired consecutively
                    // into spans as in TaoDiemDuongDaoDatHo.
                    List<Point3d> ls_pt_2DuongHoanThien_tmp = Functions.Tim_list_pt_PLxPL(pl_hientrang, plHoanThien);
                    if (ls_pt_2DuongHoanThien_tmp.Count < 2)
                    {
                        Functions.ChenBlockText_ATT(ptTextTenKetCau, "Đào nền đường - kín: Lỗi", 1, 2);
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + " lỗi vẽ đường hoàn thiện");
                        continue;
                    }
                    int demSoDiemDaoDat = 0;
                    double dbDienTichDaoDat1MatCat = 0;
                    // Counter value before this section. For example, with 3 successes so far and
                    // two outlines created here, each creation sets the counter to 4, not 5.
                    int SoMatCatthanhCongTruoc = SoMatCatthanhCong;
                    for (int iLineHoanThien = 0; iLineHoanThien < ls_pt_2DuongHoanThien_tmp.Count - 1; iLineHoanThien++)
                    {
                        List<Point3d> lspt_tongCuaLine = new List<Point3d>();
                        List<Point3d> lspt_btw_2HoanThien = new List<Point3d>();
                        Point3d pt_min_2HoanThien = ls_pt_2DuongHoanThien_tmp[iLineHoanThien];
                        Point3d pt_max_2HoanThien = ls_pt_2DuongHoanThien_tmp[iLineHoanThien + 1];
                        Boolean ktraSoVoiPLxanh_flag = false;
                        // Same span test as in TaoDiemDuongDaoDatHo: ends are skipped within
                        // 0.000001, and the first inside vertex failing is_P_nam_duoi_PL rejects
                        // the span.
                        for (int i = 0; i < plHoanThien.NumberOfVertices; i++)
                        {
                            Point3d ptplxanh = plHoanThien.GetPoint3dAt(i);
                            if (Functions.is_2DiemTrungNhau(pt_min_2HoanThien, ptplxanh, 0.000001) || Functions.is_2DiemTrungNhau(pt_max_2HoanThien, ptplxanh, 0.000001))
                            {
                                continue;
                            }
                            if (Functions.is_P_namGiuaDoanPL_AB(plHoanThien, ptplxanh, pt_min_2HoanThien, pt_max_2HoanThien, 0.000001, 0.000001))
                            {
                                if (Functions.is_P_nam_duoi_PL(ptplxanh, pl_hientrang))
                                {
                                    lspt_btw_2HoanThien.Add(ptplxanh);
                                    ktraSoVoiPLxanh_flag = true;
                                }
                                else
                                {
                                    ktraSoVoiPLxanh_flag = false;
                                    break;
                                }
                            }
                        }

                        // Accepted only when at least one inside vertex was found and all of them
                        // passed.
                        if (ktraSoVoiPLxanh_flag == true)
                        {
                            lspt_btw_2HoanThien.Insert(0, pt_min_2HoanThien);
                            lspt_btw_2HoanThien.Add(pt_max_2HoanThien);
                            isTaoDaoDatHoKinOk = true;
                            lspt_tongCuaLine.AddRange(lspt_btw_2HoanThien);
                            demSoDiemDaoDat += 1;
                        }

                        else
                        {
                            isTaoDaoDatHoKinOk = false;
                            continue;
                        }

                        if (lspt_tongCuaLine.Count < 2)
                        {
                            continue;
                        }
                        // Builds a polyline from the span points through CL_Ve.PL_AO, which gets
                        // no transaction or database; afterwards only its vertices are read.
                        Polyline plBao = CL_Ve.PL_AO(lspt_tongCuaLine, false);
                        List<Point3d> lspt_HienTrangGiua = new List<Point3d>();
                        // Collects pl_hientrang vertices that is_P_namGiuaDoanPL_AB accepts for
                        // plBao's first and last vertices, in pl_hientrang's own order. Those
                        // vertices are read before plBao is reordered below.
                        for (int i = 0; i < pl_hientrang.NumberOfVertices; i++)
                        {
                            Point3d ptHienTrang = pl_hientrang.GetPoint3dAt(i);
                            Point3d ptDauBao = plBao.GetPoint3dAt(0);
                            Point3d ptCuoiBao = plBao.GetPoint3dAt(plBao.NumberOfVertices - 1);
                            if (Functions.is_P_namGiuaDoanPL_AB(pl_hientrang, ptHienTrang, ptDauBao, ptCuoiBao, 0.000001, 0.000001))
                            {
                                lspt_HienTrangGiua.Add(ptHienTrang);
                            }

                        }


                        Polyline pl_dao_kin_middle = CL_Ve.PL_AO(lspt_HienTrangGiua, false);
                        List<Point3d> lspt_VungKin = new List<Point3d>();
                        // Both polylines are reordered by the SapXep_VertexPL_Ao_Ho helpers before
                        // their vertices are joined: all of plBao's first, then the pl_hientrang
                        // ones.
                        Functions.SapXep_VertexPL_Ao_Ho_TheoChieuXGiam(pl_dao_kin_middle);
                        Functions.SapXep_VertexPL_Ao_Ho_TheoChieuXTang(plBao);
                        lspt_VungKin.AddRange(Functions.Get_ListVertex_PL(plBao));
                        // With exactly one pl_hientrang vertex inside the span, lspt_HienTrangGiua
                        // is used directly instead of reading the vertices of pl_dao_kin_middle.
                        if (lspt_HienTrangGiua.Count == 1)
                        {
                            lspt_VungKin.AddRange(lspt_HienTrangGiua);
                        }
                        else
                        {
                            lspt_VungKin.AddRange(Functions.Get_ListVertex_PL(pl_dao_kin_middle));
                        }
                        // Functions.LoaiBoDiemTrung gets tolerance 0.000001 on the joined list
                        // before it is handed to PL_PL.
                        Functions.LoaiBoDiemTrung(lspt_VungKin, 0.000001);
                        // Created on "hk_daodatkin" with colour ColorIndexs.KC_DaoDatKin; only a
                        // non-null result raises the count and adds area.
                        Polyline pl_dao_dat_kin = CL_Ve.PL_PL(tr, db, lspt_VungKin, "hk_daodatkin", ColorIndexs.KC_DaoDatKin, true);
                        if (pl_dao_dat_kin != null)
                        {
                            // A section counts once, however many of its spans are drawn.
                            SoMatCatthanhCong = SoMatCatthanhCongTruoc + 1;
                            // Each created outline's Area is added to the section total, which
                            // starts again at 0 for the next section.
                            dbDienTichDaoDat1MatCat += pl_dao_dat_kin.Area;
                        }
                    }


                    if (demSoDiemDaoDat > 0)
                    {


                        // The total is rounded to 2 decimals away from zero: 7.125 becomes 7.13
                        // here, where the default to-even rule would give 7.12. The label uses
                        // colour 34.
                        Functions.ChenBlockText_ATT(ptTextTenKetCau, "Đã vẽ đường bao Đào nền đường - kín: " + Math.Round(dbDienTichDaoDat1MatCat, 2, MidpointRounding.AwayFromZero).ToString() + " m2", 34, 0.5);

                    }
                    else
                    {
                        // Without an accepted span, the label reports no quantity and the section
                        // counts as failed, since SoMatCatthanhCong was not raised.
                        Functions.ChenBlockText_ATT(ptTextTenKetCau, "Đào nền đường - kín: KHÔNG có KL ", 6, 0.5);
                    }

                }

                if (SoMatCatthanhCong == tongsomat)
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString() + " (100%)", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString()
                        + "\n Tổng số mặt cắt tạo thất bại: " + (tongsomat - SoMatCatthanhCong).ToString() + "/ " + tongsomat.ToString()
                        + "\n Tỷ lệ thành công: " + Math.Round(((double)SoMatCatthanhCong / (double)tongsomat) * 100, 0).ToString() + "%", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                };
                tr.Commit();
            }
        }
        #endregion
        #region ////Tạo điểm đào khuôn
        /// <summary>
        /// For each section this optionally sweeps old "hk_" entities and builds pl_hientrang with
        /// CL_Ve.DuongHoanThien_hoac_HienTrang. It then has DaoKhuon1ben handle the "Trái" side and
        /// then the "Phải" side of ptTim. A section succeeds when either side reports a piece.
        /// LayerName_DayKhuonK98 is compared in DaoKhuon1ben against "layer|colorIndex" strings.
        /// </summary>
        public static void TaoDiemDaoKhuon(string LayerName_DayKhuonK98, List<string> ListLayerHienTrang, bool TuDongXoa)
        {

            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            // Both an empty and a null name are rejected before any transaction starts.
            if (LayerName_DayKhuonK98 == "" || LayerName_DayKhuonK98 == null)
            {

                MessageBox.Show("Vui lòng chọn Layer: Đáy khuôn K98 rồi thử lại.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string TenTao = "Đào khuôn";
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                List<EntInfo> ListallEnt = Functions.Get_Ent_Selected(tr, ed);
                List<Bao1MatCat> lstbao1MC = Functions.Get_ListBaoMC_byTim(ListallEnt);
                if (lstbao1MC == null || lstbao1MC.Count == 0)
                {
                    MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \nVui lòng đăng ký mặt cắt trước.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (Functions.isCheckTrungBaoMC(lstbao1MC))
                {
                    MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ed.WriteMessage("Có mặt cắt giao nhau");
                    return;
                }
                int SoMatCatthanhCong = 0;
                int tongsomat = 0;
                foreach (Bao1MatCat item_1MatCat in lstbao1MC)
                {
                    // tongsomat is raised first in the loop, so a section skipped later still
                    // counts in the total as a failure.
                    tongsomat += 1;
                    Point3d ptTextTenKetCau = new Point3d(item_1MatCat.ptTim.X + 2, item_1MatCat.ptTim.Y + 2, 0);
                    if (item_1MatCat == null)
                    {
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + "Không tìm thấy mặt cắt");
                        continue;
                    }
                    Functions.ZoomToBlock(ed, item_1MatCat.ptTim, 40, 20);
                    int percent_process = (int)((double)tongsomat / (double)lstbao1MC.Count * 100);
                    Functions.UpdateProcess(percent_process);
                    if (TuDongXoa == true)
                    {
                        ////// Xóa đối tượng  cũ trong vùng vẽ
                        foreach (EntInfo item_1EntAll1MatCat in ListallEnt)
                        {
                            if (!Functions.is_1ent_in_Bao1MC(item_1MatCat, item_1EntAll1MatCat)) continue;
                            //////Xóa Tên Kết cấu và điểm đã có trong vùng vẽ
                            //Tên Kết cấu và Điểm 
                            if (item_1EntAll1MatCat.layer.StartsWith("hk_"))
                            {
                                if (Functions.XoaDoiTuong_ById(tr, item_1EntAll1MatCat.id))
                                {
                                    continue;
                                }
                            }
                        }
                    }


                    Polyline pl_hientrang = null;
                    // A section where no pl_hientrang is returned is skipped, and no label is
                    // added for it.
                    pl_hientrang = CL_Ve.DuongHoanThien_hoac_HienTrang(tr, db, ed, ListallEnt, item_1MatCat, ListLayerHienTrang, "hk_hientrang", ColorIndexs.DuongHienTrang, TenTao, false);
                    if (pl_hientrang == null)
                    {
                        ed.WriteMessage("\nLý trình " + item_1MatCat.TextLyTrinh + "Không tạo được đường hiện trạng");
                        continue;
                    }
                    bool isCoBenTrai = false;
                    bool isCoBenPhai = false;
                    bool isDaovedaukhuon = false;

                    // Both sides always run. A polyline with vertices on both sides of ptTim
                    // qualifies in both calls, so its pieces can be created twice.
                    isCoBenTrai = DaoKhuon1ben(tr, db, ed, ListallEnt, item_1MatCat, LayerName_DayKhuonK98, pl_hientrang, "Trái");
                    isCoBenPhai = DaoKhuon1ben(tr, db, ed, ListallEnt, item_1MatCat, LayerName_DayKhuonK98, pl_hientrang, "Phải");

                    if ((isCoBenTrai == true || isCoBenPhai == true) && isDaovedaukhuon == false)
                    {
                        Functions.ChenBlockText_ATT(ptTextTenKetCau, "Đã vẽ đường Đào khuôn", 6, 0.5);
                        SoMatCatthanhCong += 1;
                        isDaovedaukhuon = true;
                    }
                    else
                    {
                        // Neither side reported a piece: the label is still added, and the section
                        // counts as failed.
                        Functions.ChenBlockText_ATT(ptTextTenKetCau, "Đào khuôn: Không có KL", 6, 0.5);
                    }

                }
                if (SoMatCatthanhCong == tongsomat)
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString() + " (100%)", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Tổng số mặt cắt tạo thành công: " + SoMatCatthanhCong.ToString() + "/ " + tongsomat.ToString()
                        + "\n Tổng số mặt cắt tạo thất bại: " + (tongsomat - SoMatCatthanhCong).ToString() + "/ " + tongsomat.ToString()
                        + "\n Tỷ lệ thành công: " + Math.Round(((double)SoMatCatthanhCong / (double)tongsomat) * 100, 0).ToString() + "%", "Kết quả", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                };
                // Commit runs after the summary box is closed.
                tr.Commit();
            }
            return;
        }
        #endregion
        #region/////Tạo Đào không thích hợp từ PL
        /// <summary>
        /// Uses the caller's transaction, database and editor and never commits. For each selected
        /// section it optionally sweeps old "hk_" entities, sparing the one matching
        /// LayerNamesDoc.DuongBaoTongThuCong. It gathers lstDayDen and lstPLTuNhien by
        /// "layer|colorIndex" and creates each lstDayDen polyline on "hk_daokhongthichhop". It then
        /// joins those points with the lstPLTuNhien vertices between their ends and passes the
        /// summed PL_Area results to a label and to CL_Ve.TaoDiemCDKC_input_PL_v2.
        /// </summary>
        public static void TaoDiemDaoKTH(Transaction tr, Database db, Editor ed, List<string> ListLayerHoanThien, List<string> ListLayerHienTrang, bool TuDongXoa)
        {

            // Missing layers are reported only on the command line, without a message box, and
            // nothing is changed.
            if (ListLayerHoanThien.Count == 0)
            {
                ed.WriteMessage("\nVui lòng chọn layer Đào không thích hợp");
                return;
            }
            if (ListLayerHienTrang.Count == 0)
            {
                ed.WriteMessage("\nVui lòng chọn layer đường tự nhiên");
                return;
            }
            // Entities come from the user's selection, read through the caller's transaction.
            List<EntInfo> ListAllEnt = Functions.Get_Ent_Selected(tr, ed);
            List<Bao1MatCat> lstbao1MC = Functions.Get_ListBaoMC_byTim(ListAllEnt);
            if (lstbao1MC == null || lstbao1MC.Count == 0)
            {
                MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \n Vui lòng đăng ký mặt cắt trước khi phân lớp.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (Functions.isCheckTrungBaoMC(lstbao1MC))
            {
                MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ed.WriteMessage("Có mặt cắt giao nhau");
                return;
            }

            foreach (Bao1MatCat item_1MatCat in lstbao1MC)
            {
                // A null section ends the command. Work already done for earlier sections stays
                // pending in the caller's transaction.
                if (item_1MatCat == null)
                {
                    ed.WriteMessage("Không tìm thấy mặt cắt");
                    return;
                }
                if (TuDongXoa == true)
                {
                    ////// Xóa đối tượng  cũ trong vùng vẽ
                    foreach (EntInfo item_1EntAll1MatCat in ListAllEnt)
                    {
                        if (!Functions.is_1ent_in_Bao1MC(item_1MatCat, item_1EntAll1MatCat)) continue;
                        //////Xóa Tên Kết cấu và điểm đã có trong vùng vẽ
                        //Tên Kết cấu và Điểm 
                        if (item_1EntAll1MatCat.layer.StartsWith("hk_") && item_1EntAll1MatCat.layer + "|" + item_1EntAll1MatCat.colorIndex.ToString() != LayerNamesDoc.DuongBaoTongThuCong)
                        {
                            // The sweep keeps any entity whose "layer|colorIndex" string equals
                            // LayerNamesDoc.DuongBaoTongThuCong; every other "hk_" entity in the
                            // section is handed over.
                            if (Functions.XoaDoiTuong_ById(tr, item_1EntAll1MatCat.id))
                            {
                                continue;
                            }
                        }
                    }
                }
                List<Polyline> lstDayDen = new List<Polyline>();
                List<Polyline> lstPLTuNhien = new List<Polyline>();
                string tenLayerDay = "";
                double sumarea = 0;
                foreach (EntInfo ent in ListAllEnt)
                {
                    // A null entry ends the whole command instead of skipping just that entry.
                    if (ent == null) return;
                    if (!Functions.is_1ent_in_Bao1MC(item_1MatCat, ent)) continue;
                    // An entity whose key is in both lists lands in both. Entries whose pl is null
                    // are not added, though tenLayerDay still takes their layer.
                    if (ListLayerHoanThien.Contains(ent.layer + "|" + ent.colorIndex.ToString()))
                    {
                        if (ent.pl != null) lstDayDen.Add(ent.pl);
                        // tenLayerDay ends as the layer of the last matching entity in list order,
                        // and stays empty when none match.
                        tenLayerDay = ent.layer;
                    }
                    if (ListLayerHienTrang.Contains(ent.layer + "|" + ent.colorIndex.ToString()))
                    {
                        if (ent.pl != null) lstPLTuNhien.Add(ent.pl);
                    }

                }
                List<Polyline> lstPLDayDaVe = new List<Polyline>();
                foreach (Polyline plDay in lstDayDen)
                {
                    List<Point3d> lsptDay = Functions.Get_ListVertex_PL(plDay);
                    List<Point3d> lsptVungKin = new List<Point3d>();
                    Point3d pt_dau_Day = new Point3d();
                    Point3d pt_cuoi_Day = new Point3d();
                    // With fewer than two vertices, both end points stay at the default (0, 0, 0).
                    if (lsptDay.Count > 1)
                    {
                        pt_dau_Day = lsptDay[0];
                        pt_cuoi_Day = lsptDay[lsptDay.Count - 1];
                    }
                    // lsptDay is reversed when its first vertex has the smaller X, so it always
                    // runs towards smaller X. pt_dau_Day and pt_cuoi_Day keep the ends as read: X
                    // 10, 20, 30 become 30, 20, 10, while pt_dau_Day stays at X 10.
                    if (pt_dau_Day.X < pt_cuoi_Day.X) lsptDay.Reverse();
                    List<Point3d> lsptTuNhien = new List<Point3d>();

                    // Every lstPLTuNhien polyline adds its vertices that is_P_namGiuaDoanPL_AB
                    // accepts for the two ends. The position tolerance here is 0.001 rather than
                    // the 0.000001 used elsewhere, and the points keep each polyline's own vertex
                    // order.
                    foreach (Polyline plTuNhien in lstPLTuNhien)
                    {
                        for (int i = 0; i < plTuNhien.NumberOfVertices; i++)
                        {
                            Point3d ptTuNhien = plTuNhien.GetPoint3dAt(i);
                            if (Functions.is_P_namGiuaDoanPL_AB(plTuNhien, ptTuNhien, pt_dau_Day, pt_cuoi_Day, 0.001, 0.000001))
                            {
                                lsptTuNhien.Add(ptTuNhien);
                            }

                        }
                    }
                    Point3d pt_dau_TuNhien = new Point3d();
                    Point3d pt_cuoi_TuNhien = new Point3d();
                    if (lsptTuNhien.Count > 1)
                    {
                        pt_dau_TuNhien = lsptTuNhien[0];
                        pt_cuoi_TuNhien = lsptTuNhien[lsptTuNhien.Count - 1];
                    }
                    // This test reads the ends captured before lsptDay was reversed, so
                    // lsptTuNhien is reversed only when the source polyline ran towards smaller X.
                    if (pt_dau_Day.X > pt_cuoi_Day.X) lsptTuNhien.Reverse();
                    Polyline plDayVe = null;
                    // Created on "hk_daokhongthichhop" with colour
                    // ColorIndexs.KC_DaoKhongThichHop; only non-null results go into lstPLDayDaVe.
                    plDayVe = CL_Ve.PL_PL(tr, db, lsptDay, "hk_daokhongthichhop", ColorIndexs.KC_DaoKhongThichHop, false);
                    if (plDayVe != null)
                        lstPLDayDaVe.Add(plDayVe);
                    // The outline is the lsptDay points followed by lsptTuNhien. PL_Area gets it
                    // with layer "hk_daokhongthichhopkin" and true, and its returned value is
                    // added to sumarea, so several polylines in one section add up.
                    lsptVungKin.AddRange(lsptDay);
                    lsptVungKin.AddRange(lsptTuNhien);
                    sumarea += CL_Ve.PL_Area(tr, db, lsptVungKin, "hk_daokhongthichhopkin", ColorIndexs.KC_DaoKhongThichHopKin, true);
                }
                // A section gets a label and points only when at least one polyline was created.
                // The area is formatted to two decimals, so 3.456 shows as 3.46.
                if (lstPLDayDaVe.Count > 0)
                {
                    Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1MatCat), "Đào không thích hợp: " + tenLayerDay + " " + sumarea.ToString("0.00") + "m2", 2, 0.5);
                    // The created polylines, the full entity list, sumarea and the side text "2
                    // bên" go to CL_Ve.TaoDiemCDKC_input_PL_v2.
                    CL_Ve.TaoDiemCDKC_input_PL_v2(db, tr, ed, lstPLDayDaVe, ListAllEnt, item_1MatCat, "hk_diem_dao_khong_thich_hop", sumarea, "2 bên");
                }

            }



        }

        #endregion
        #region///Tạo 1 bên đào khuôn
        /// <summary>
        /// For one side of the section's ptTim, joins the lowest segments of the matching polylines
        /// into one line and merges in its intersections with pl_hientrang. It creates on
        /// "hk_daokhuonk98" each piece whose midpoint passes is_P_nam_duoi_hoac_trung_PL. Returns
        /// true when at least one piece passed. Returns false when an entry was null, fewer than
        /// two points were gathered, or no piece passed.
        /// </summary>
        public static bool DaoKhuon1ben(Transaction tr, Database db, Editor ed, List<EntInfo> ListEnt, Bao1MatCat item_1BaoMC, string LayerName_DayKhuonK98, Polyline pl_hientrang, string ben)
        {
            List<Point3d> lspt_dk98 = new List<Point3d>();
            List<Point3d> lspt_giao = new List<Point3d>();

            Polyline plDayKhuon;


            foreach (EntInfo ent in ListEnt)
            {
                // A null entry returns false at once, ending the scan for this side.
                if (ent == null)
                {
                    return false;
                }
                if (ent.type == "Polyline")
                {
                    // Matching uses the "layer|colorIndex" string, and only entities inside the
                    // section's bounds count.
                    if (ent.layer + "|" + ent.colorIndex.ToString() == LayerName_DayKhuonK98)
                    {
                        if (!Functions.is_1ent_in_Bao1MC(item_1BaoMC, ent)) continue;
                        Boolean isThuocBen = false;
                        List<Point3d> lstTongdaykhuon = new List<Point3d>();
                        // ben must be exactly "Phải" or "Trái"; any other value leaves isThuocBen
                        // false for every polyline. One vertex strictly past ptTim.X is enough, so
                        // a polyline crossing ptTim qualifies for both sides.
                        foreach (Point3d ptVertex in ent.listVertex)
                        {
                            if (ben == "Phải")
                            {
                                if (ptVertex.X > item_1BaoMC.ptTim.X)
                                    isThuocBen = true;
                            }
                            else if (ben == "Trái")
                            {
                                if (ptVertex.X < item_1BaoMC.ptTim.X)
                                    isThuocBen = true;
                            }
                        }
                        if (isThuocBen == true)
                        {
                            lstTongdaykhuon.AddRange(ent.listVertex);
                            // Picks the segment whose two end vertices have the lowest mean Y; on
                            // a tie the first one wins, because the comparison is strict. Vertices
                            // (0, 5), (2, 3), (6, 3), (8, 5) give segment means 4, 3, 4, so (2,
                            // 3)–(6, 3) is chosen.
                            double AYmin = double.MaxValue;
                            Point3d pt_DayKhuon_Min = new Point3d();
                            Point3d pt_DayKhuon_Max = new Point3d();
                            for (int i = 0; i < lstTongdaykhuon.Count - 1; i++)
                            {
                                Point3d p1day = lstTongdaykhuon[i];
                                Point3d p2day = lstTongdaykhuon[i + 1];
                                double AYTB = (p1day.Y + p2day.Y) / 2;
                                if (AYTB < AYmin)
                                {
                                    AYmin = AYTB;
                                    pt_DayKhuon_Min = p1day;
                                    pt_DayKhuon_Max = p2day;
                                }
                            }
                            // Each qualifying polyline adds exactly two points, so the chosen
                            // segments of several polylines on one side are gathered into one
                            // list.
                            lspt_dk98.Add(pt_DayKhuon_Min);
                            lspt_dk98.Add(pt_DayKhuon_Max);

                        }
                    }
                }
            }
            // Fewer than two points means no polyline qualified on this side; nothing is created.
            if (lspt_dk98.Count < 2)
            {
                ed.WriteMessage("\n Bên " + ben + " không có đào khuôn");
                return false;
            }

            // LoaiBoDiemTrung (tolerance 0.000001), SapXep_ListPt_TangTheoX and
            // LoaiBoDiemThangHang run in that order on the points before plDayKhuon is built from
            // them.
            Functions.LoaiBoDiemTrung(lspt_dk98, 0.000001);
            Functions.SapXep_ListPt_TangTheoX(ref lspt_dk98);

            Functions.LoaiBoDiemThangHang(lspt_dk98);
            // This polyline is built only for the intersection call; it is never given to PL_PL.
            plDayKhuon = new Polyline();
            for (int i = 0; i < lspt_dk98.Count; i++)
            {
                // Bulge 0 and both widths 0 make every segment straight, and Z is dropped because
                // Point2d holds only X and Y.
                plDayKhuon.AddVertexAt(i, new Point2d(lspt_dk98[i].X, lspt_dk98[i].Y), 0, 0, 0);
            }
            // plDayKhuon is never added to the database. It exists only so its intersections
            // with the existing ground can be found.
            lspt_giao.AddRange(Functions.Tim_list_pt_PLxPL(plDayKhuon, pl_hientrang));

            // The intersections join the points, and the list is re-sorted, so consecutive entries
            // bound the pieces that are tested one by one below.
            lspt_dk98.AddRange(lspt_giao);
            Functions.SapXep_ListPt_TangTheoX(ref lspt_dk98);
            Boolean isCoDaoKhuon = false;
            for (int i = 0; i < lspt_dk98.Count - 1; i++)
            {
                // Example: consecutive points (0, 2) and (4, 2) give midpoint (2, 2). Only that
                // midpoint is tested against pl_hientrang, and when it passes, the two points
                // become one straight piece.
                Point3d pt = Functions.TrungDiemGiuaHaiDiem(lspt_dk98[i], lspt_dk98[i + 1]);
                if (Functions.is_P_nam_duoi_hoac_trung_PL(pt, pl_hientrang))
                {
                    List<Point3d> lspt_doan = new List<Point3d>();
                    lspt_doan.Add(lspt_dk98[i]);
                    lspt_doan.Add(lspt_dk98[i + 1]);
                    Polyline pl_doan = null;
                    if (lspt_doan.Count > 1) pl_doan = CL_Ve.PL_PL(tr, db, lspt_doan, "hk_daokhuonk98", ColorIndexs.KC_DaoKhuon, false);
                    // Set whether or not PL_PL returned a polyline, so the result reports pieces
                    // that passed the test rather than pieces created.
                    isCoDaoKhuon = true;
                }
            }
            if (isCoDaoKhuon == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
