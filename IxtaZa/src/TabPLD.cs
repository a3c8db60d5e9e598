/*
 * Draws cross-section geometry in the active AutoCAD drawing for every registered section box
 * (Bao1MatCat) found in the current selection. Each public command follows the same path: collect
 * the selected entities, derive the section boxes from them, stop if there are none or if boxes
 * overlap, then, per box, zoom to it, update progress, optionally erase earlier "hk_" output
 * inside the box, and draw. The drawing step is one of three: finished or existing ground lines,
 * total fill boundaries split into left and right parts with per-structure handling, or layered
 * fill bounded by reference surface lines. Entities are matched throughout by a "layer|colorIndex"
 * key string, and the helper methods find slope lines, mould bottom lines and mould outline
 * polylines for one side of the centre line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;

using Acad = Autodesk.AutoCAD.ApplicationServices.Application;
using Windows = Autodesk.AutoCAD.Windows;
using System.Xml.Linq;
using Newtonsoft.Json;





namespace IxtaZa
{
    /// <summary>
    /// Groups static command bodies and their helpers; it keeps no state of its own, and each
    /// method reads the active document or receives the transaction from its caller.
    /// </summary>
    class TabPLD
    {
        /// <summary>
        /// Opens one transaction for the whole run. For each section box it optionally erases
        /// earlier output inside the box, then asks CL_Ve to draw one polyline from the layers in
        /// ListLayerHoanThienHoacHienTrang onto LayerNameVePLmoi. isHienTrang chooses which "hkkx_"
        /// prefix is erased and is also passed on as the shared-line flag. Every early return
        /// leaves the using block without Commit, so AutoCAD aborts the transaction and drops the
        /// work already done on earlier sections.
        /// </summary>
        public static void TaoDuongHienTrangHoacHoanThien(string LayerNameVePLmoi, List<string> ListLayerHoanThienHoacHienTrang, string TenKetCau, Int16 Color_TenKetCau, bool TuDongXoa, bool isHienTrang = false)
        {
            
            Document doc = Acad.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                
               
                // Get_Ent_Selected reads the user's selection into EntInfo records, and the
                // section boxes are derived from those same records, so a section outside the
                // selection is never processed.
                List<EntInfo> ListEnt = Functions.Get_Ent_Selected(tr, ed);
                List<Bao1MatCat> ListBaoMC = Functions.Get_ListBaoMC_byTim(ListEnt);

                // A null or empty list stops the command with a warning box before anything is
                // changed.
                if (ListBaoMC == null || ListBaoMC.Count == 0) { System.Windows.Forms.MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \n Vui lòng đăng ký mặt cắt trước khi phân lớp.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                // Overlapping boxes would let one entity belong to two sections and be erased or
                // redrawn twice, so the whole command stops instead.
                if (Functions.isCheckTrungBaoMC(ListBaoMC))
                {
                    System.Windows.Forms.MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ed.WriteMessage("Có mặt cắt giao nhau");
                    return;
                }
                int DemBaoMC = 0;
                foreach (Bao1MatCat item_1BaoMC in ListBaoMC)
                {
                    // A null entry ends the whole command without Commit, so erasures already made
                    // for earlier sections are rolled back with the transaction.
                    if (item_1BaoMC == null) { ed.WriteMessage("Không tìm thấy mặt cắt"); return; }
                    DemBaoMC += 1;
                    Functions.ZoomToBlock(ed, item_1BaoMC.ptTim, 40, 20);
                    // Progress is the share of boxes done so far, truncated to an int: with 8
                    // boxes, the 3rd gives 3/8 = 0.375, times 100 = 37.5, stored as 37, and the
                    // last box always gives 100.
                    int Process = (int)(((double)DemBaoMC / ListBaoMC.Count) * 100);
                    Functions.UpdateProcess(Process);


                    #region "Xóa"
                    if (TuDongXoa)
                    {
                        foreach (EntInfo item in ListEnt)
                        {
                            // Only entities that lie in the current box are considered, so output
                            // in other sections stays until their own turn.
                            if (!Functions.is_1ent_in_Bao1MC(item_1BaoMC, item)) { continue; }
                            // Any "hk_" layer output is erased except entities whose key matches
                            // LayerNamesDoc.DuongBaoTongThuCong; the key joins layer and colour,
                            // so layer "hk_a" with colour 3 gives "hk_a|3".
                            if (item.layer.StartsWith("hk_") && item.layer + "|" + item.colorIndex != LayerNamesDoc.DuongBaoTongThuCong)
                            {
                                if (Functions.XoaDoiTuong_ById(tr, item.id)) { } else { }
                            }
                            // The "hkkx_" prefixes cannot also match "hk_" because their third
                            // character is 'k', so these branches never erase the same entity as
                            // the check above.
                            if (isHienTrang)
                            {
                                if (item.layer.StartsWith("hkkx_hientrang"))
                                {
                                    if (Functions.XoaDoiTuong_ById(tr, item.id)) { } else { }
                                }
                            }
                            else
                            {
                                if (item.layer.StartsWith("hkkx_hoanthien"))
                                {
                                    if (Functions.XoaDoiTuong_ById(tr, item.id)) { } else { }
                                }
                            }
                        }
                    }
                    #endregion

                    #region "Tạo pl"

                    // The shared-line flag simply follows isHienTrang: true when drawing existing
                    // ground, false for finished lines.
                    bool isTaoDuongChung = false;
                    if (isHienTrang) isTaoDuongChung = true;


                    Polyline pl_all = null;
                    pl_all = CL_Ve.DuongHoanThien_hoac_HienTrang(tr, db, ed, ListEnt, item_1BaoMC, ListLayerHoanThienHoacHienTrang, LayerNameVePLmoi, Color_TenKetCau, TenKetCau, isTaoDuongChung);
                    // A null polyline just moves on to the next section; nothing else follows in
                    // the loop body.
                    if (pl_all == null) { continue; }
                    #endregion

                }

                // Everything done for all sections is committed at once here.
                tr.Commit();
            }
        }

        /// <summary>
        /// Runs the same collect, check and erase loop as the method above, then builds each
        /// section's total fill boundary. When LayerDuongBaoTong is empty the boundary is computed
        /// as a region between a finished line and an existing-ground line drawn here; otherwise
        /// existing polylines on that key are used. Each boundary is reordered clockwise and split
        /// into a left and a right part, and the side lists then go to the routine for the chosen
        /// structure type (TenKetCau). A missing bottom-mould layer for KC_DapLe returns without
        /// Commit, which discards all sections.
        /// </summary>
        public static void TaoDuongBao(
            string LayerNameVePLmoi, 
            string LayerName_DinhKhuonK98,
            string Layername_DayKhuonK98,
            List<string> ListLayerHoanThien, 
            List<string> ListLayerHienTrang, 
            string TenKetCau,
            Int16 Color_TenKetCau,
            string LayerDuongBaoTong, 
            bool TuDongXoa)
        {
            
            Document doc = Acad.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {


                List<EntInfo> ListEnt = Functions.Get_Ent_Selected(tr, ed);
                List<Bao1MatCat> ListBaoMC = Functions.Get_ListBaoMC_byTim(ListEnt);

                if (ListBaoMC == null || ListBaoMC.Count == 0) { System.Windows.Forms.MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \n Vui lòng đăng ký mặt cắt trước khi phân lớp.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                if (Functions.isCheckTrungBaoMC(ListBaoMC))
                {
                    System.Windows.Forms.MessageBox.Show("Có mặt cắt giao nhau. Vui lòng kiểm tra lại", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ed.WriteMessage("Có mặt cắt giao nhau");
                    return;
                }
                int DemBaoMC = 0;
                foreach (Bao1MatCat item_1BaoMC in ListBaoMC)
                {
                    if (item_1BaoMC == null) { ed.WriteMessage("Không tìm thấy mặt cắt"); return; }
                    DemBaoMC += 1;
                    Functions.ZoomToBlock(ed, item_1BaoMC.ptTim, 40, 20);
                    int Process = (int)(((double)DemBaoMC / ListBaoMC.Count) * 100);
                    Functions.UpdateProcess(Process);


                    #region "Xóa"
                    if (TuDongXoa)
                    {
                        foreach (EntInfo item in ListEnt)
                        {
                            if (!Functions.is_1ent_in_Bao1MC(item_1BaoMC, item)) { continue; }
                            // Erases every "hk_" entity in the box except those keyed
                            // LayerNamesDoc.DuongBaoTongThuCong; unlike the previous method, no
                            // "hkkx_" layers are erased here.
                            if (item.layer.StartsWith("hk_") && item.layer + "|" + item.colorIndex != LayerNamesDoc.DuongBaoTongThuCong)
                            {
                               if (Functions.XoaDoiTuong_ById(tr, item.id)) { } else { }
                            }
                        }
                    }
                    #endregion

                    #region "Tạo đường bao tổng"

                    bool isTaoDuongChung = false;
                    // An empty or null LayerDuongBaoTong means the total boundary has to be
                    // computed; any other value means it is taken from polylines already drawn on
                    // that key.
                    if(LayerDuongBaoTong == null || LayerDuongBaoTong == "")
                    {
                        isTaoDuongChung = false;
                    }
                    else
                    {
                        isTaoDuongChung = true;
                    }

                    Polyline pl_hoanthien = null;
                    Polyline pl_hientrang = null;
                    if(!isTaoDuongChung)
                    {
                        // The finished line is drawn onto layer "hk_hoanthien" with
                        // ColorIndexs.DuongHoanThien from the layers in ListLayerHoanThien; a null
                        // result skips the whole section.
                        pl_hoanthien = CL_Ve.DuongHoanThien_hoac_HienTrang(tr, db, ed, ListEnt, item_1BaoMC, ListLayerHoanThien, "hk_hoanthien", ColorIndexs.DuongHoanThien, TenKetCau);
                        if (pl_hoanthien == null) { ed.WriteMessage("\n pl_hoanthien == null"); continue; }
                    }
                    //Ve pl 2
                    if (!isTaoDuongChung)
                    {
                        // The existing-ground line is drawn onto "hk_hientrang" the same way; both
                        // lines are needed, because the region below is formed between them.
                        pl_hientrang = CL_Ve.DuongHoanThien_hoac_HienTrang(tr, db, ed, ListEnt, item_1BaoMC, ListLayerHienTrang, "hk_hientrang", ColorIndexs.DuongHienTrang, TenKetCau); //Hiện trạng
                        if (pl_hientrang == null) { ed.WriteMessage("\n pl_hientrang == null"); continue; }
                    }

                    // These guards name the station through TextLyTrinh, so a skipped section can
                    // be found in the command line output.
                    if (pl_hoanthien == null && !isTaoDuongChung) { ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + " Không tìm thấy pl hk_hoàn thiện"); continue; }
                    if (pl_hientrang == null && !isTaoDuongChung) { ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + " Không tìm thấy pl hk_hiện trạng"); continue; }

                    //Tạo pl bao tổng
                    List<Polyline> List_plbaodap_tong = null;
                    // With a given layer key, GetListPL picks the polylines on that key inside
                    // this box instead of computing a region.
                    if (isTaoDuongChung) { List_plbaodap_tong = Functions.GetListPL(ListEnt, item_1BaoMC, LayerDuongBaoTong); }
                    else { List_plbaodap_tong = CL_Ve.DuongBaoDapTong_Region(db, tr, ed, pl_hientrang, pl_hoanthien, item_1BaoMC, TenKetCau); }

                    // Without any total boundary there is nothing to split, so the section is
                    // skipped with a message.
                    if (List_plbaodap_tong == null || List_plbaodap_tong.Count == 0) { ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + " Không có đường bao tổng"); continue; }

                    List<Polyline> List_plbaodap_trai = new List<Polyline>();
                    List<Polyline> List_plbaodap_phai = new List<Polyline>();
                    List<Polyline> List_hk_boxmc = new List<Polyline>();

                    Polyline pltrai = null; Polyline plphai = null;
                    foreach (Polyline plbaodaptong in List_plbaodap_tong)
                    {
                        // Vertices are put into clockwise order in the database before splitting,
                        // so that the one-side region routine always receives boundaries with the
                        // same winding.
                        Functions.SapXep_VertexPL_TheoChieuKimDongHo(tr, plbaodaptong.Id);

                        // Each total boundary can yield at most one left and one right piece; a
                        // null piece is dropped, so the side lists can be shorter than the total
                        // list or empty.
                        pltrai = CL_Ve.DuongBao1Ben_Region(tr, db, ed, plbaodaptong, item_1BaoMC, "Trái");
                        plphai = CL_Ve.DuongBao1Ben_Region(tr, db, ed, plbaodaptong, item_1BaoMC, "Phải");

                        if (pltrai != null) List_plbaodap_trai.Add(pltrai);
                        if (plphai != null) List_plbaodap_phai.Add(plphai);

                    }
                    #region "1ben để trị số"
                    // KC_DapLe needs the bottom-mould key; without it the progress bar is forced
                    // to 100 and the method returns without Commit, so no section's drawing is
                    // kept.
                    if(TenKetCau == Form1.KC_DapLe)
                    {
                        if (Layername_DayKhuonK98 == null || Layername_DayKhuonK98 == "")
                        {
                            System.Windows.Forms.MessageBox.Show("Vui lòng chọn layer đáy khuôn", "Thiếu layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Functions.UpdateProcess(100);
                            return;
                        }

                        List_plbaodap_trai = CL_Ve.DuongBaoLe1Ben_Region(tr, db, ed, ListEnt, item_1BaoMC, List_plbaodap_trai, Layername_DayKhuonK98, LayerNameVePLmoi, "Trái");
                        List_plbaodap_phai = CL_Ve.DuongBaoLe1Ben_Region(tr, db, ed, ListEnt, item_1BaoMC, List_plbaodap_phai, Layername_DayKhuonK98, LayerNameVePLmoi, "Phải");

                    }
                    // KC_DapNen passes Layername_DayKhuonK98 through without checking it first,
                    // unlike the KC_DapLe branch.
                    if (TenKetCau == Form1.KC_DapNen)
                    {
                        List_plbaodap_trai = CL_Ve.DuongBaoNen1Ben_Region(tr, db, ed, ListEnt, item_1BaoMC, List_plbaodap_trai, Layername_DayKhuonK98, LayerNameVePLmoi, "Trái");
                        List_plbaodap_phai = CL_Ve.DuongBaoNen1Ben_Region(tr, db, ed, ListEnt, item_1BaoMC, List_plbaodap_phai, Layername_DayKhuonK98, LayerNameVePLmoi, "Phải");
                    }
                    // For KC_DapKhuonK98 the side pieces computed above are replaced by mould
                    // outlines built from the top-mould and bottom-mould keys, one call per side.
                    if(TenKetCau == Form1.KC_DapKhuonK98)
                    {
                        List_plbaodap_trai = TaoVungBaoDapKhuon_1ben(tr, db, ed, ListEnt, item_1BaoMC, LayerName_DinhKhuonK98, Layername_DayKhuonK98, "Trái", Color_TenKetCau, LayerNameVePLmoi);
                        List_plbaodap_phai = TaoVungBaoDapKhuon_1ben(tr, db, ed, ListEnt, item_1BaoMC, LayerName_DinhKhuonK98, Layername_DayKhuonK98, "Phải", Color_TenKetCau, LayerNameVePLmoi);


                    }


                    #endregion
                    #endregion
                }
                // A single Commit keeps the output of every section that was not skipped.
                tr.Commit();
            }
        }

        /// <summary>
        /// Splits hand-picked fill boundaries into layers, working inside the caller's transaction
        /// tr; it never commits, so the caller decides whether the changes are kept. It returns
        /// false on a failed input check or a null section entry, and true once every section has
        /// been visited, even if some were skipped. Per section it erases old output, collects the
        /// boundary polylines on LayerNameDuongBaoPL, checks that none crosses the centre line, and
        /// builds left and right surface reference lines from slopes or drawn lines. It then
        /// derives an upper and a lower bounding line for each side, runs PLD_1ben_KhiDaCoDuongBao
        /// per side and writes the structure label.
        /// </summary>
        public static bool PLD_ThuCong_V2(Transaction tr,
            List<double> listChieuDayPhanLopTrai, 
            List<double> listChieuDayPhanLopPhai, 
            string layerNameDiem,
            int STT_start, 
            string LayerNameDuongBaoPL,             
            string LayerNameMatDuongTrai, string LayerNameMatDuongPhai, 
            double ChieuDayLopCuoiMin, 
            string TenKetCau, Int16 Color_TenKetCau, 
            string Layername_DayKhuonK98, 
            bool DapTuDuoiLen, 
            double DocTrai, double DocPhai, 
            bool isDocXuongTrai, 
            bool isDocXuongPhai, 
            string LayerDuongTaoDocTrai, string LayerDuongTaoDocPhai,
            bool TuDongXoa, bool isFree)
        {
            
            Document doc = Acad.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;



            // The minimum last-layer thickness must not exceed 0.5: 0.6 is rejected with a
            // warning, while 0.5 itself passes.
            if (ChieuDayLopCuoiMin > 0.5)
            {
                System.Windows.Forms.MessageBox.Show("Chiều dày tối thiểu lớp cuối cùng phải nhỏ hơn " + 0.5.ToString(), "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Without a boundary key no boundary polylines could be matched, so the command stops
            // before reading the selection.
            if(LayerNameDuongBaoPL == null ||LayerNameDuongBaoPL == "") { System.Windows.Forms.MessageBox.Show("Vui lòng chọn layer đường bao phân lớp ", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning); return false; }

            #region "Tim BaoMC"

            List<EntInfo> ListEnt = Functions.Get_Ent_Selected(tr, ed);
            List<Bao1MatCat> ListBaoMC = Functions.Get_ListBaoMC_byTim(ListEnt);

            if (ListBaoMC == null || ListBaoMC.Count == 0) { System.Windows.Forms.MessageBox.Show("Không tìm thấy mặt cắt nào trong vùng chọn. \n Vui lòng đăng ký mặt cắt trước khi phân lớp.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning); return false; }
            // Overlapping boxes stop the command with a command-line message only; this method
            // shows no message box for that case.
            if (Functions.isCheckTrungBaoMC(ListBaoMC))
            {
                ed.WriteMessage("Có mặt cắt giao nhau");
                return false;
            }

            #endregion



            #region "Phân lớp"
            int DemBaoMC = 0;
            // Progress starts at 1 so the bar shows activity before the first section has
            // finished.
            Functions.UpdateProcess(1);
            foreach (Bao1MatCat item_1BaoMC in ListBaoMC)
            {
                // Returning false here leaves any erasures already made for earlier sections in
                // tr; whether they persist depends on the caller.
                if(item_1BaoMC == null) { ed.WriteMessage("Không tìm thấy mặt cắt"); return false; }

                DemBaoMC += 1;
            
                Functions.ZoomToBlock(ed, item_1BaoMC.ptTim, 40, 20);


#region "Xóa"
            if (TuDongXoa)
            {
                foreach (EntInfo item in ListEnt)
                {
                    if(!Functions.is_1ent_in_Bao1MC(item_1BaoMC, item)) continue; 
                    // This method keeps entities keyed LayerNamesDoc.DuongBaoThuCong, while the
                    // two commands above keep DuongBaoTongThuCong.
                    if (item.layer.StartsWith("hk_") && item.layer + "|" + item.colorIndex != LayerNamesDoc.DuongBaoThuCong)
                    {
                       if (Functions.XoaDoiTuong_ById(tr, item.id)) { } else {  }
                    }
                }
            }
#endregion

#region "PL"
                // The side and boundary lists are created fresh for each section, so polylines
                // never carry over from one box to the next.
                List <Polyline> listpltrai = new List<Polyline>(); List<Polyline> listplphai = new List<Polyline>();
                List<Polyline> ListPLDapCat = new List<Polyline>(); List<Polyline> ListPLDapCat_mattreo = new List<Polyline>();

                foreach (EntInfo item in ListEnt)
                {
                    if (item == null) { continue; }
                    if (item.type != "Polyline") continue;

                    // Only polylines inside this box whose key equals LayerNameDuongBaoPL become
                    // boundaries to be layered.
                    if (item.layer + "|" + item.colorIndex == LayerNameDuongBaoPL && Functions.is_1ent_in_Bao1MC(item_1BaoMC, item)) ListPLDapCat.Add(item.pl);
                }

                if (ListPLDapCat.Count == 0)
                {

                    ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + " không có đường bao cần phân lớp");
                    continue;
                }

                bool kt = true;
                // A vertex counts as left or right only when it lies more than 0.001 from the
                // centre X; a polyline with vertices on both sides clears kt. With the centre at X
                // = 100, vertices at 99.5 and 100.5 fail the check, while 100.0005 and 101 count
                // only as right.
                foreach (Polyline plPLDapCat in ListPLDapCat)
                {
                    bool isTrai = false;
                    bool isPhai = false;
                    for (int i = 0; i < plPLDapCat.NumberOfVertices; i++)
                    {
                        Point3d item = plPLDapCat.GetPoint3dAt(i);
                        if (item.X > item_1BaoMC.ptTim.X + 0.001) { isPhai = true; continue; }
                        if (item.X < item_1BaoMC.ptTim.X - 0.001) { isTrai = true; continue; }
                    }
                    if(isTrai && isPhai)  kt = false; 
                }
                if(!kt)
                {
                    ed.WriteMessage("\n" + item_1BaoMC.TextLyTrinh + " Vui lòng chọn đúng đường bao cần phân lớp ở 1 phía");
                    // A single polyline that crosses the centre line skips the whole section,
                    // including its valid polylines.
                    continue;
                }

                // The side is taken from the first vertex more than 1e-6 off the centre; since
                // crossing polylines were rejected above this matches the check, but a vertex at
                // 100.0005 with the centre at 100 now counts as right. A polyline whose every
                // vertex lies within 1e-6 of the centre joins neither list.
                foreach (Polyline plPLDapCat in ListPLDapCat)
                {                    
                    for (int i = 0; i < plPLDapCat.NumberOfVertices; i++)
                    {
                        Point3d item = plPLDapCat.GetPoint3dAt(i);
                        if (item.X > item_1BaoMC.ptTim.X + 0.000001) { listplphai.Add(plPLDapCat); break; }
                        if (item.X < item_1BaoMC.ptTim.X - 0.000001) { listpltrai.Add(plPLDapCat); break; }
                    }
                }
                List<Polyline> ListallPLDapCat = new List<Polyline>();
                ListallPLDapCat.AddRange(listplphai);
                ListallPLDapCat.AddRange(listpltrai);



#endregion

                #region "Tạo mặt đường"
                //Trục 01 tạo mặt đường
                Line Doc_Trai = null;
                // These drawn slope lines are the fallback reference when DocTrai or DocPhai is
                // negative; either may come back null.
                Doc_Trai = DuongTaoDoc(ed, item_1BaoMC, LayerDuongTaoDocTrai, ListEnt, "Trái");
                Line Doc_Phai = null;
                Doc_Phai = DuongTaoDoc(ed, item_1BaoMC, LayerDuongTaoDocPhai, ListEnt, "Phải");

                Line RedLine_Trai = null;
                Line RedLine_Phai = null;
                Point3d Tim01 = item_1BaoMC.ptTim;

                // The reference line runs 1 drawing unit out from the centre, so a slope given in
                // percent turns directly into a rise.
                double dodai = 1;
                // A non-negative DocTrai builds the left line from the slope: DocTrai = 2 gives a
                // rise of 2 × 1 / 100 = 0.02, and isDocXuongTrai turns it into a fall, ending at
                // (X − 1, Y − 0.02). A negative value uses the drawn line instead.
                if (DocTrai >= 0)
                {
                    double dochenhcotrai = Math.Abs(DocTrai) * dodai / 100;
                    if(isDocXuongTrai) { dochenhcotrai = - dochenhcotrai; }
                    Point3d Tim02Trai = new Point3d(Tim01.X - dodai, Tim01.Y + dochenhcotrai, Tim01.Z);
                    RedLine_Trai = new Line(Tim01, Tim02Trai);
                }
                else
                {
                    RedLine_Trai = Doc_Trai;
                }

                // The right side mirrors this, ending 1 unit to the right of the centre.
                if (DocPhai >= 0)
                {
                    double dochenhcotphai = Math.Abs(DocPhai) * dodai / 100;
                    if(isDocXuongPhai) { dochenhcotphai = - dochenhcotphai; }
                    Point3d Tim02Phai = new Point3d(Tim01.X + dodai, Tim01.Y + dochenhcotphai, Tim01.Z);
                    RedLine_Phai = new Line(Tim01, Tim02Phai);
                }
                else
                {
                    RedLine_Phai = Doc_Phai;
                }
                // The top point sits on the centre X at the box's top Y (ptMax.Y), and each
                // reference line is moved parallel until it passes through it.
                Point3d PtcaoNhat = new Point3d(item_1BaoMC.ptTim.X, item_1BaoMC.ptMax.Y, item_1BaoMC.ptTim.Z);

                
                double khoangcachsongsong_red_trai = 0;
                // This distance is measured perpendicular to the infinite line through the red
                // line's two ends; a missing red line leaves it at 0.
                if (RedLine_Trai != null) khoangcachsongsong_red_trai = Math.Abs(Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(RedLine_Trai.StartPoint, RedLine_Trai.EndPoint, PtcaoNhat));
                double khoangcachsongsong_red_phai = 0; 
                if (RedLine_Phai != null) khoangcachsongsong_red_phai = Math.Abs(Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(RedLine_Phai.StartPoint, RedLine_Phai.EndPoint, PtcaoNhat));

               
                Line offset_Red_Trai = null;
                Line offset_Red_Phai = null;
                // OffsetLine is tried with the positive distance, and when the helper's test of
                // the offset start point against the original line fails, it is redone with the
                // negative distance, so the two tries cover both sides of the red line.
                if (RedLine_Trai != null && khoangcachsongsong_red_trai > 0)
                {
                    offset_Red_Trai = Functions.OffsetLine(doc, RedLine_Trai, khoangcachsongsong_red_trai);
                    if (!Functions.is_PointP_nam_tren_XLineAB_bool(RedLine_Trai.StartPoint, RedLine_Trai.EndPoint, offset_Red_Trai.StartPoint)) offset_Red_Trai = Functions.OffsetLine(doc, RedLine_Trai, -khoangcachsongsong_red_trai);
                }
                if (RedLine_Phai != null && khoangcachsongsong_red_phai > 0)
                {
                    offset_Red_Phai = Functions.OffsetLine(doc, RedLine_Phai, khoangcachsongsong_red_phai);
                    if (!Functions.is_PointP_nam_tren_XLineAB_bool(RedLine_Phai.StartPoint, RedLine_Phai.EndPoint, offset_Red_Phai.StartPoint)) offset_Red_Phai = Functions.OffsetLine(doc, RedLine_Phai, -khoangcachsongsong_red_phai);
                }

                //Tạo mặt đường
                double max_trai = double.MinValue;//đang lấy lớn nhất theo đường đo
                double min_trai = double.MaxValue;//Đang lấy nhỏ nhất theo đường đo
                double max_phai = double.MinValue; //đang lấy lớn nhất theo đường đo
                double min_phai = double.MaxValue;//Đang lấy nhỏ nhất theo đường đo
                List<Point3d> tatcadinhtrai = new List<Point3d>();
                foreach (Polyline polylinetrai in listpltrai)
                {
                    for (int i = 0; i < polylinetrai.NumberOfVertices; i++)
                    {
                        Point3d pttrai = polylinetrai.GetPoint3dAt(i);
                        double datrai = 0;
                        if(offset_Red_Trai != null) datrai = Math.Abs(Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(offset_Red_Trai.StartPoint, offset_Red_Trai.EndPoint, pttrai));
                        if (datrai > max_trai) { max_trai = datrai; }
                        if (datrai < min_trai) { min_trai = datrai; }
                    }
                }
                foreach (Polyline polylinephai in listplphai)
                {
                    for (int i = 0; i < polylinephai.NumberOfVertices; i++)
                    {
                        Point3d ptphai = polylinephai.GetPoint3dAt(i);
                        double daphai = 0;
                        if (offset_Red_Phai != null) daphai = Math.Abs(Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(offset_Red_Phai.StartPoint, offset_Red_Phai.EndPoint, ptphai));
                        if (daphai > max_phai) { max_phai = daphai; }
                        if (daphai < min_phai) { min_phai = daphai; }

                    }
                }

                ////Trục 02 - Đường cắt mặt đường
                Line offset_max_trai = null;
                Line offset_min_trai = null;
                if(offset_Red_Trai != null)
                {
                    // The line built from the smallest distance is named "max" and the one from
                    // the largest distance "min"; each has its sign flipped when the helper places
                    // its start point on the reference line's XLine.
                    offset_max_trai = Functions.OffsetLine(doc, offset_Red_Trai, min_trai);
                    if (Functions.is_PointP_nam_tren_XLine(offset_Red_Trai, offset_max_trai.StartPoint)) offset_max_trai = Functions.OffsetLine(doc, offset_Red_Trai, -min_trai);
                    offset_min_trai = Functions.OffsetLine(doc, offset_Red_Trai, max_trai);
                    if (Functions.is_PointP_nam_tren_XLine(offset_Red_Trai, offset_min_trai.StartPoint)) offset_min_trai = Functions.OffsetLine(doc, offset_Red_Trai, -max_trai);

                }
                Line offset_max_phai = null;
                Line offset_min_phai = null;
                if(offset_Red_Phai != null)
                {
                    offset_max_phai = Functions.OffsetLine(doc, offset_Red_Phai, min_phai);
                    if (Functions.is_PointP_nam_tren_XLine(offset_Red_Phai, offset_max_phai.StartPoint)) offset_max_phai = Functions.OffsetLine(doc, offset_Red_Phai, -min_phai);
                    offset_min_phai = Functions.OffsetLine(doc, offset_Red_Phai, max_phai);
                    if (Functions.is_PointP_nam_tren_XLine(offset_Red_Phai, offset_min_phai.StartPoint)) offset_min_phai = Functions.OffsetLine(doc, offset_Red_Phai, -max_phai);
                }

                Line DuongVuongGoc = null;
                    // A vertical segment from the centre up to the top point serves as the probe
                    // that the bounding lines are intersected with.
                    DuongVuongGoc = new Line(item_1BaoMC.ptTim, PtcaoNhat);
                Point3d? Donglaimatsua_trai_doduongmin = null;
                List<Point3d> list_pt_intersect_trai_min = new List<Point3d>();
                // Both curves are treated as infinite; only an intersection whose X is within 1e-6
                // of the centre is kept, and the first such one wins.
                if (offset_max_trai != null) list_pt_intersect_trai_min = Functions.Tim_list_pt_CurveAvohan_x_CurveBvohan(offset_max_trai, DuongVuongGoc);
                if (list_pt_intersect_trai_min != null)
                {
                    foreach (Point3d item in list_pt_intersect_trai_min)
                    {
                        if (Math.Abs(item.X - item_1BaoMC.ptTim.X) < 0.000001)
                        {
                            Donglaimatsua_trai_doduongmin = item;
                            break;
                        }
                    }
                }
                Point3d? Donglaimatsua_trai_doduongmax = null;
                List<Point3d> list_intersect_trai_max = null;
                // The second candidate for the upper point comes from offset_max_phai, the right
                // side's line built from its smallest distance.
                list_intersect_trai_max = Functions.Tim_list_pt_CurveAvohan_x_CurveBvohan(offset_max_phai, DuongVuongGoc);
                if (list_intersect_trai_max != null)
                {
                   
                    foreach (Point3d item in list_intersect_trai_max)
                    {
                        if (Math.Abs(item.X - item_1BaoMC.ptTim.X) < 0.000001)
                        {
                            Donglaimatsua_trai_doduongmax = item;
                            break;
                        }
                    }
                }
                Point3d? Donglaimatsua_trai = null;
                // The higher of the two candidates becomes the upper point: with Y values 10.2 and
                // 9.8 it takes 10.2. With only one candidate that one is used, and with none the
                // point stays null.
                if (Donglaimatsua_trai_doduongmax != null && Donglaimatsua_trai_doduongmin != null)
                {
                    if (Donglaimatsua_trai_doduongmin.Value.Y > Donglaimatsua_trai_doduongmax.Value.Y) Donglaimatsua_trai = Donglaimatsua_trai_doduongmin; 
                    else Donglaimatsua_trai = Donglaimatsua_trai_doduongmax;
                }
                else if(Donglaimatsua_trai_doduongmax == null && Donglaimatsua_trai_doduongmin != null) Donglaimatsua_trai = Donglaimatsua_trai_doduongmin;
                else if (Donglaimatsua_trai_doduongmax != null && Donglaimatsua_trai_doduongmin == null) Donglaimatsua_trai = Donglaimatsua_trai_doduongmax;


                Point3d? Donglaimatsua_phai = null;
                Point3d? Donglaimatsua_phai_doduongmax = null;
                List<Point3d>  list_pt_intersect_phai_max = null;
                // Candidates for the lower point come from the two lines built from the largest
                // distances: offset_min_phai here and offset_min_trai below.
                if (offset_min_phai != null && DuongVuongGoc != null) list_pt_intersect_phai_max = Functions.Tim_list_pt_CurveAvohan_x_CurveBvohan(offset_min_phai, DuongVuongGoc);
                if (list_pt_intersect_phai_max != null)
                {
                    

                    foreach (Point3d item in list_pt_intersect_phai_max)
                    {
                        if (Math.Abs(item.X - item_1BaoMC.ptTim.X) < 0.000001)
                        {
                            Donglaimatsua_phai_doduongmax = item;
                            break;
                        }
                    }
                    
                }
                Point3d? Donglaimatsua_phai_doduongmin = null;
                List<Point3d>  list_pt_phai_min = null;
                if (offset_min_trai != null && DuongVuongGoc != null) list_pt_phai_min = Functions.Tim_list_pt_CurveAvohan_x_CurveBvohan(offset_min_trai, DuongVuongGoc);
                if (list_pt_phai_min != null)
                {
                    foreach (Point3d item in list_pt_phai_min)
                    {
                        if (Math.Abs(item.X - item_1BaoMC.ptTim.X) < 0.000001)
                        {
                            Donglaimatsua_phai_doduongmin = item;
                            break;
                        }
                    }
                }
                // Here the lower Y wins, so this point and the upper point above bracket the
                // layered zone at the centre line.
                if (Donglaimatsua_phai_doduongmin != null && Donglaimatsua_phai_doduongmax != null)
                {
                    if(Donglaimatsua_phai_doduongmin.Value.Y < Donglaimatsua_phai_doduongmax.Value.Y) Donglaimatsua_phai = Donglaimatsua_phai_doduongmin;
                    else Donglaimatsua_phai = Donglaimatsua_phai_doduongmax;
                }
                else if (Donglaimatsua_phai_doduongmin == null && Donglaimatsua_phai_doduongmax != null) Donglaimatsua_phai = Donglaimatsua_phai_doduongmax;
                else if(Donglaimatsua_phai_doduongmin != null && Donglaimatsua_phai_doduongmax == null) Donglaimatsua_phai = Donglaimatsua_phai_doduongmin;

                Line offset_tadat_trai = null;
                Line offset_tadat_phai = null;

                // The left reference line is moved parallel through the upper and the lower point;
                // a distance of exactly 0, including a missing point, leaves that line null.
                if (offset_Red_Trai != null)
                {
                    double khoangcachsongsong_CatTraiPhai_Trai = 0;
                    if (Donglaimatsua_trai != null) khoangcachsongsong_CatTraiPhai_Trai = Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc_v2(offset_Red_Trai, Donglaimatsua_trai.Value);
                    if(khoangcachsongsong_CatTraiPhai_Trai != 0)
                    {
                        offset_tadat_trai = Functions.OffsetLine(doc, offset_Red_Trai, khoangcachsongsong_CatTraiPhai_Trai);
                        if (Functions.is_PointP_nam_tren_XLine(offset_Red_Trai, offset_tadat_trai.StartPoint)) offset_tadat_trai = Functions.OffsetLine(doc, offset_Red_Trai, -khoangcachsongsong_CatTraiPhai_Trai);
                    }
                    double khoangcachsongsong_CatTraiPhai_Phai = 0;
                    if (Donglaimatsua_phai != null) khoangcachsongsong_CatTraiPhai_Phai = Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc_v2(offset_Red_Trai, Donglaimatsua_phai.Value);
                    if (khoangcachsongsong_CatTraiPhai_Phai != 0)
                    {
                        offset_tadat_phai = Functions.OffsetLine(doc, offset_Red_Trai, khoangcachsongsong_CatTraiPhai_Phai);
                        if (Functions.is_PointP_nam_tren_XLine(offset_Red_Trai, offset_tadat_phai.StartPoint)) offset_tadat_phai = Functions.OffsetLine(doc, offset_Red_Trai, -khoangcachsongsong_CatTraiPhai_Phai);
                    }
                }
                Line offset_tadat1_traioffsetmax = null;
                Line offset_tadat1_traioffsetmin = null;
                // The right side does the same with offset_Red_Phai, producing its own pair
                // through the same two centre points.
                if (offset_Red_Phai != null)
                {
                    double khoangcachsongsong_CatTraiPhai_Trai = 0;
                    if (Donglaimatsua_trai != null) khoangcachsongsong_CatTraiPhai_Trai = Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc_v2(offset_Red_Phai, Donglaimatsua_trai.Value);
                    if (khoangcachsongsong_CatTraiPhai_Trai != 0)
                    {
                        offset_tadat1_traioffsetmax = Functions.OffsetLine(doc, offset_Red_Phai, khoangcachsongsong_CatTraiPhai_Trai);
                        if (Functions.is_PointP_nam_tren_XLine(offset_Red_Phai, offset_tadat1_traioffsetmax.StartPoint)) offset_tadat1_traioffsetmax = Functions.OffsetLine(doc, offset_Red_Phai, -khoangcachsongsong_CatTraiPhai_Trai);
                    }
                    double khoangcachsongsong_CatTraiPhai_Phai = 0;
                    if (Donglaimatsua_phai != null) khoangcachsongsong_CatTraiPhai_Phai = Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc_v2(offset_Red_Phai, Donglaimatsua_phai.Value);
                    if (khoangcachsongsong_CatTraiPhai_Phai != 0)
                    {
                        offset_tadat1_traioffsetmin = Functions.OffsetLine(doc, offset_Red_Phai, khoangcachsongsong_CatTraiPhai_Phai);
                        if (Functions.is_PointP_nam_tren_XLine(offset_Red_Phai, offset_tadat1_traioffsetmin.StartPoint)) offset_tadat1_traioffsetmin = Functions.OffsetLine(doc, offset_Red_Phai, -khoangcachsongsong_CatTraiPhai_Phai);

                    }
                }

                #endregion

                // Left layering runs only when there are left boundaries and both of its bounding
                // lines exist; the line through the upper point goes in as LineTren and the one
                // through the lower point as LineDuoi.
                if (listpltrai.Count() > 0 && offset_tadat_trai != null && offset_tadat_phai != null)
                {
                    PLD_1ben_KhiDaCoDuongBao(ListEnt, tr, doc, db, ed, item_1BaoMC, listChieuDayPhanLopTrai, layerNameDiem, STT_start, "Trái", ChieuDayLopCuoiMin, listpltrai, offset_tadat_trai, DapTuDuoiLen, offset_tadat_phai);
                }
                else { ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + " Không có đường bao trái"); }

                if(listplphai.Count() > 0 && offset_tadat1_traioffsetmax != null && offset_tadat1_traioffsetmin != null)
                {
                    // The right side uses its own thickness list but the same STT_start, so each
                    // side's numbering starts from the same value.
                    PLD_1ben_KhiDaCoDuongBao(ListEnt, tr, doc, db, ed, item_1BaoMC, listChieuDayPhanLopPhai, layerNameDiem, STT_start, "Phải", ChieuDayLopCuoiMin, listplphai, offset_tadat1_traioffsetmax, DapTuDuoiLen, offset_tadat1_traioffsetmin);
                }
                else { ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + " Không có đường bao phải"); }

                double dientichtong = 0;
                // The label point and its alignment depend on the structure type; by default it
                // sits on the centre point aligned "Trái". For example, KC_DapLe moves it to (X −
                // 1, Y + 2) with "Phải" alignment.
                Point3d diemghi = item_1BaoMC.ptTim;
                string ben = "Trái";
                if (TenKetCau == Form1.KC_DapLe) { diemghi = new Point3d(diemghi.X - 1, diemghi.Y + 2, diemghi.Z); ben = "Phải"; }
                else if (TenKetCau == Form1.KC_DapNen) { diemghi = new Point3d(diemghi.X + 1, diemghi.Y + 2, diemghi.Z);}
                else if (TenKetCau == Form1.KC_DapNenVSLe) { diemghi = new Point3d(diemghi.X - 1, diemghi.Y + 3, diemghi.Z); ben = "Phải";}
                else if (TenKetCau == Form1.KC_DapKhuonK98) { diemghi = new Point3d(diemghi.X + 1, diemghi.Y + 3, diemghi.Z);}

                // With isFree set, an extra note is written 4 units above the label point in
                // colour 1, text height 0.5.
                if (isFree)
                {

                    Point3d diemghi2 = new Point3d(diemghi.X, diemghi.Y + 4, diemghi.Z);
                    CL_Ve.Text(tr, db, "Đang dùng bản Free nên 1 số điểm sẽ bị ẩn đi dạng dấu ?", diemghi2, "hk_tenketcau", 1, 0.5, "Giữa");
                }

                // Total area adds both sides' boundary areas; if it is not positive, including
                // when no polylines were found, the label gets the no-quantity suffix instead.
                foreach (Polyline item in listpltrai)
                {
                    dientichtong += item.Area;
                }
                foreach (Polyline item in listplphai)
                {
                    dientichtong += item.Area;
                }
                if (dientichtong > 0) { CL_Ve.Text(tr, db, TenKetCau, diemghi, "hk_tenketcau", Color_TenKetCau, 0.5, ben); }
                else {                     CL_Ve.Text(tr, db, TenKetCau + ": KHÔNG có khối lượng", diemghi, "hk_tenketcau", Color_TenKetCau, 0.5, ben);}
                

                int Process = (int)(((double)DemBaoMC / ListBaoMC.Count) * 100);
                Functions.UpdateProcess(Process);
                }
            #endregion
            // True only means the loop finished; skipped sections are reported in the command
            // line, not through the return value.
            return true;    

        }


        /// <summary>
        /// Writes the rounded fill area for one side, then hands the boundaries, the thicknesses
        /// and the two bounding lines to CL_Ve.PLD_Region. DapTuDuoiLen decides which bounding line
        /// is passed as the starting base: true passes LineDuoi as dapduoi and LineTren as daptren,
        /// false swaps them. An empty boundary list or thickness list returns before anything is
        /// drawn.
        /// </summary>
        public static void PLD_1ben_KhiDaCoDuongBao(    List<EntInfo> ListEnt,
            Transaction tr, Document doc, Database db, Editor ed, 
            Bao1MatCat item_1BaoMC,
            List<double> listChieuDayPhanLop1Ben, 
            string layerNameDiem,
            int STT_start, 
            string Ben,             
            double ChieuDayLopCuoiMin,            
            List<Polyline> List_plbaodap_1ben, 
            Line LineTren, 
            bool DapTuDuoiLen, 
            Line LineDuoi)
        {
            if(List_plbaodap_1ben.Count == 0) { ed.WriteMessage("\nKhông có pl bao " + Ben); return; }
            // A missing or empty thickness list shows a message box naming the side and draws
            // nothing for it, not even the area text.
            if(listChieuDayPhanLop1Ben == null || listChieuDayPhanLop1Ben.Count == 0) { System.Windows.Forms.MessageBox.Show("Vui lòng nhập chiều dày phân lớp bên " + Ben); return; }

            Line dapduoi = null;
            Line daptren = null;
            if (DapTuDuoiLen) { dapduoi = LineDuoi; daptren = LineTren; } else { dapduoi = LineTren; daptren = LineDuoi; }

            #region "S"
            double S = 0;
            Point3d diemghi = new Point3d();
            foreach (Polyline item in List_plbaodap_1ben)
            {
                S += item.Area;
            }
            // The area is rounded to two decimals before printing, so 12.3456 is shown as 12.35
            // m2.
            S = Math.Round(S, 2);
            // The left label sits at (X − 1, Y + 1) aligned "Phải" and the right one at (X + 1, Y
            // + 1) aligned "Trái", so both texts run away from the centre line.
            if (Ben == "Trái") { diemghi = new Point3d(item_1BaoMC.ptTim.X - 1, item_1BaoMC.ptTim.Y + 1, item_1BaoMC.ptTim.Z); CL_Ve.Text(tr, db, "S đắp " + Ben + ": " + S.ToString() + " m2", diemghi, "hk_text_dientichtungben", ColorIndexs.Text_DienTichTungBen, 0.5, "Phải"); }
            else { diemghi = new Point3d(item_1BaoMC.ptTim.X + 1, item_1BaoMC.ptTim.Y + 1, item_1BaoMC.ptTim.Z); CL_Ve.Text(tr, db, "S đắp " + Ben + ": " + S.ToString() + " m2", diemghi, "hk_text_dientichtungben", ColorIndexs.Text_DienTichTungBen, 0.5, "Trái"); }
            #endregion

            // The empty-list return at the top means this test is always true when it is reached.
            if (List_plbaodap_1ben.Count > 0)
            {
                CL_Ve.PLD_Region(tr, doc, ed, db, item_1BaoMC, layerNameDiem, dapduoi, listChieuDayPhanLop1Ben, Ben, ChieuDayLopCuoiMin, List_plbaodap_1ben, STT_start, DapTuDuoiLen, daptren);
            }
            else { ed.WriteMessage("\n Bên " + Ben + " không có đường bao"); }
        }

        




        /// <summary>
        /// Finds the bottom line of a mould on one side. The first Line entity on the key is
        /// returned at once, whatever side it lies on. For polylines inside the box, each segment
        /// whose midpoint is on the requested side (within 1e-4) and that runs more horizontal than
        /// vertical is extended to the centre X, and the segment with the lowest Y there wins. The
        /// winner comes back as a new Line ordered by increasing X, or null if nothing qualifies.
        /// </summary>
        public static Line TimDayKhuonK98_1ben(Editor ed, List<EntInfo> ListEnt, Bao1MatCat item_1BaoMC, string LayerName_DayKhuonK98, string ben)
        {
            #region Check layer
            double minY = double.MaxValue;
            Point3d line_1_dodai2diem_TimDayDapKhuon = Point3d.Origin;
            Point3d line_2_dodai2diem_TimDayDapKhuon = Point3d.Origin;
            bool isFound = false;

            foreach (EntInfo item in ListEnt)
            {
                              
                if (item.type == "Polyline" && item.layer + "|" + item.colorIndex == LayerName_DayKhuonK98)
                {
                    if (!Functions.is_1ent_in_Bao1MC(item_1BaoMC, item)) continue;
                    
                    List<Point3d> vertices = item.listVertex;
                    // Closed polylines add the closing segment, and the wrap to vertex 0 below is
                    // used only for that extra segment; open ones stop at Count − 1.
                    int segmentCount = (item.pl.Closed ? vertices.Count : vertices.Count - 1);

                    for (int i = 0; i < segmentCount; i++)
                    {
                        Point3d start = vertices[i];
                        Point3d end = (i == vertices.Count - 1) ? vertices[0] : vertices[i + 1];

                        double midX = (start.X + end.X) / 2;

                        if (ben == "Phải" && midX < item_1BaoMC.ptTim.X - 0.0001) continue;
                        if (ben == "Trái" && midX > item_1BaoMC.ptTim.X + 0.0001) continue;


                        double deltaX = end.X - start.X;
                        double deltaY = end.Y - start.Y;

                        // The test |deltaX| > |deltaY| keeps deltaX away from zero, so the slope
                        // division is defined for every segment that passes it.
                        if (Math.Abs(deltaX) > Math.Abs(deltaY)) // nằm ngang
                        {
                            double slope = deltaY / deltaX;

                            // The segment is extended as a line to the centre X: (95, 10)–(99,
                            // 10.4) has slope 0.1, so at a centre X of 100 it gives 10 + 5 × 0.1 =
                            // 10.5.
                            double yAtX0 = start.Y + (item_1BaoMC.ptTim.X - start.X) * slope;
                            if (yAtX0 < minY)
                            {
                                minY = yAtX0;
                                line_1_dodai2diem_TimDayDapKhuon = start;
                                line_2_dodai2diem_TimDayDapKhuon = end;
                                isFound = true;
                            }
                        }
                    }
                }
                else if (item.type == "Line" && item.layer + "|" + item.colorIndex == LayerName_DayKhuonK98)
                {
                    // The cast gives null when the stored curve is not a Line, and returning here
                    // ends the scan, so the order of ListEnt decides between a Line and a
                    // polyline.
                    return item.curve as Line;
                }
            }

            if (isFound)
            {
                if (line_1_dodai2diem_TimDayDapKhuon.X < line_2_dodai2diem_TimDayDapKhuon.X)
                    return new Line( line_1_dodai2diem_TimDayDapKhuon, line_2_dodai2diem_TimDayDapKhuon);
                else
                    return new Line(line_2_dodai2diem_TimDayDapKhuon, line_1_dodai2diem_TimDayDapKhuon);
            }
            else return null;

            #endregion

        }

        /// <summary>
        /// Interpolates linearly to find the Y at targetX on the line through p1 and p2, returning
        /// Z = 0: for (0,0)–(10,5) and X = 4, t = 0.4 and y = 2. A segment that is vertical within
        /// 1e-7 returns p1 as it is.
        /// </summary>
        private static Point3d GetPointAtX(Point3d p1, Point3d p2, double targetX)
        {
            if (Math.Abs(p1.X - p2.X) < 1e-7) return p1;

            double t = (targetX - p1.X) / (p2.X - p1.X);
            double y = p1.Y + t * (p2.Y - p1.Y);
            return new Point3d(targetX, y, 0);
        }


        /// <summary>
        /// Builds one closed outline for the mould fill on one side. Each bottom-mould polyline
        /// that reaches the side gives its lowest segment, by mean Y, while each top-mould polyline
        /// gives its first and last vertex. Both point sets have duplicates and collinear points
        /// removed and are sorted by X; the bottom set is then reversed, so the outline runs along
        /// the top from left to right and back along the bottom from right to left. At least 4
        /// points are needed, and the drawn polyline is returned in a one-element list, or the list
        /// is empty.
        /// </summary>
        public static List<Polyline> TaoVungBaoDapKhuon_1ben(Transaction tr, Database db, Editor ed, List<EntInfo> ListEnt, Bao1MatCat item_1BaoMC, string LayerName_DinhKhuon, string LayerName_DayKhuonK98, string ben, Int16 MauPL, string LayerNameVePLmoi)
        {

        
            
            List<Polyline> DsPl_Vungbao = new List<Polyline>();

            List<Point3d> listPointDayKhuonK98 = new List<Point3d>();/// Chỉ lấy điểm dựa vào x, không lấy theo vùng cắt tim 02
            List<Point3d> listPointDayDinhKhuon = new List<Point3d>();/// Chỉ lấy điểm dựa vào x, không lấy theo vùng cắt tim 02
            List<Point3d> Vertexinorder = new List<Point3d>();


            foreach (EntInfo item in ListEnt)
            {
                // A null entry ends the scan and returns the still empty list, even if earlier
                // entities had already given points.
                if(item == null)
                {
                    return DsPl_Vungbao;
                }
                if (item.type == "Polyline" && (item.layer + "|" + item.colorIndex == LayerName_DayKhuonK98 || item.layer + "|" + item.colorIndex == LayerName_DinhKhuon))
                {
                    if (!Functions.is_1ent_in_Bao1MC(item_1BaoMC, item)) continue;

                    if (item.layer + "|" + item.colorIndex == LayerName_DayKhuonK98)
                    {
                        // A polyline qualifies when at least one vertex lies strictly on the
                        // requested side; a ben value other than the two side names never
                        // qualifies.
                        bool kt = false;
                        List<Point3d> templist = new List<Point3d>();
                        foreach (Point3d pt in item.listVertex)
                        {
                            if(ben  == "Phải")
                            {
                                if(pt.X > item_1BaoMC.ptTim.X) kt = true;
                            }
                            else if(ben == "Trái")
                            {
                                if(pt.X < item_1BaoMC.ptTim.X) kt = true;
                            }
                        }
                       
                        if(kt)
                        {
                            templist.AddRange(item.listVertex);

                            double minYAvg = double.MaxValue;
                            Point3d bestStart = default;
                            Point3d bestEnd = default;

                            // Only consecutive vertices are compared, with no closing segment; on
                            // equal mean Y the first segment is kept. With means of 5.0 and 4.8
                            // the second segment is taken.
                            for (int i = 0; i < templist.Count - 1; i++)
                            {
                                Point3d start = templist[i];
                                Point3d end = templist[i + 1];

                                double avgY = (start.Y + end.Y) / 2;

                                if (avgY < minYAvg)
                                {
                                    minYAvg = avgY;
                                    bestStart = start;
                                    bestEnd = end;
                                }
                            }

                            listPointDayKhuonK98.Add(bestStart);
                            listPointDayKhuonK98.Add(bestEnd);
                        }
                    }
                    if (item.layer + "|" + item.colorIndex == LayerName_DinhKhuon)
                    {
                        bool kt = false;
                        List<Point3d> templist = new List<Point3d>();
                        foreach (Point3d pt in item.listVertex)
                        {
                            if (ben == "Phải")
                            {
                                if (pt.X > item_1BaoMC.ptTim.X) kt = true;
                            }
                            else if (ben == "Trái")
                            {
                                if (pt.X < item_1BaoMC.ptTim.X) kt = true;
                            }
                        }
                        if(kt)
                        {
                            templist.AddRange(item.listVertex);
                            // A top-mould polyline contributes only its two end vertices, so its
                            // inner vertices never reach the outline.
                            if(templist.Count > 1)
                            {
                                listPointDayDinhKhuon.Add(templist[0]);
                                listPointDayDinhKhuon.Add(templist[templist.Count - 1]);
                            }
                        }
                        
                    }
                }
            }

            //Sắp xếp point3d theo đúng tọa độ
            Functions.LoaiBoDiemTrung(listPointDayKhuonK98, 1e-6);
            // Sorting by increasing X and then reversing makes the bottom points run from right to
            // left, closing the loop after the top points.
            Functions.SapXep_ListPt_TangTheoX(ref listPointDayKhuonK98);
            Functions.LoaiBoDiemThangHang(listPointDayKhuonK98);
            listPointDayKhuonK98.Reverse();

            Functions.LoaiBoDiemTrung(listPointDayDinhKhuon, 1e-6);
            Functions.SapXep_ListPt_TangTheoX(ref listPointDayDinhKhuon);
            Functions.LoaiBoDiemThangHang(listPointDayDinhKhuon);

            // Top points come first and bottom points second, which sets the vertex order of the
            // drawn outline.
            Vertexinorder.AddRange(listPointDayDinhKhuon);
            Vertexinorder.AddRange(listPointDayKhuonK98);

            // Fewer than 4 points cannot describe both a top and a bottom edge, so the side is
            // reported as having no mould fill.
            if (Vertexinorder.Count < 4)
            {
                ed.WriteMessage("\n Bên " + ben + " không có đắp khuôn");
                return DsPl_Vungbao;
            }

            Polyline PlVungBao = null;
            PlVungBao = CL_Ve.PL_PL(tr, db, Vertexinorder, LayerNameVePLmoi, MauPL, true);
            DsPl_Vungbao.Add(PlVungBao);

            return DsPl_Vungbao;
        }




        /// <summary>
        /// Picks the slope reference line for one side. Among Line entities on the key inside the
        /// box, it keeps those that are nearly horizontal, with |dy|/|dx| ≤ 0.1, and whose midpoint
        /// is on the requested side within 0.001. Of these it takes the one whose nearer endpoint
        /// is closest to the centre point and returns a fresh Line between its endpoints. Any
        /// polyline on the key met during the scan hands the whole search over to
        /// TimDayKhuonK98_1ben at once.
        /// </summary>
        public static Line DuongTaoDoc(Editor ed, Bao1MatCat item_1BaoMC, string LayerDuongTaoDoc, List<EntInfo> ListEnt, string ben)
        {
            Line lineTraVe = new Line();
            double minDistanceToX = double.MaxValue;
            EntInfo lineX = null;
                             
            foreach (EntInfo item_1Line in ListEnt)
            {
                if(item_1Line.type == "Line" && item_1Line.layer + "|" + item_1Line.colorIndex == LayerDuongTaoDoc)
                {
                    if (!Functions.is_1ent_in_Bao1MC(item_1BaoMC, item_1Line)) { continue; }
                    Point3d startPoint = item_1Line.startPoint;
                    Point3d endPoint = item_1Line.endPoint;
                    Point3d pointX = item_1BaoMC.ptTim;
                    // Khoảng cách nhỏ nhất từ đầu mút đến X
                    double dist1 = pointX.DistanceTo(startPoint);
                    double dist2 = pointX.DistanceTo(endPoint);
                    double distToX = Math.Min(dist1, dist2);

                    // Kiểm tra độ dốc của đoạn so với trục X
                    double deltaY = Math.Abs(endPoint.Y - startPoint.Y);
                    double deltaX = Math.Abs(endPoint.X - startPoint.X);
                    // Segments with |dx| under 1e-4 are skipped before dividing, so near-vertical
                    // lines never reach the slope test.
                    if (deltaX < 1e-4) continue; // Tránh chia 0
                    double slope = deltaY / deltaX;
                    // With dx = 4, dy = 0.3 gives a slope of 0.075 and is kept, while dy = 0.5
                    // gives 0.125 and is skipped.
                    if (slope > 0.1) continue; // Loại nếu độ dốc lớn hơn 0.1

                    // Kiểm tra phía của trung điểm đoạn so với tim
                    if (!Functions.is_2DiemTrungNhau(startPoint, endPoint, 1e-6))
                    {
                        Point3d midPoint = Functions.TrungDiemGiuaHaiDiem(startPoint, endPoint);
                        if (midPoint.X < pointX.X - 0.001 &&  ben == "Phải") continue;
                        if (midPoint.X > pointX.X + 0.001 && ben == "Trái") continue;

                    }


                    // Cập nhật nếu gần hơn
                    if (distToX < minDistanceToX)
                    {
                        minDistanceToX = distToX;
                        lineX = item_1Line;
                    }
                }else if (item_1Line.type == "Polyline" && item_1Line.layer + "|" + item_1Line.colorIndex == LayerDuongTaoDoc)
                {
                    // This return ignores any Line candidates already found, so the order of
                    // ListEnt decides which kind of entity is used.
                    return TimDayKhuonK98_1ben(ed, ListEnt, item_1BaoMC, LayerDuongTaoDoc, ben);
                }

                
            }

            // Without a qualifying Line the result is null, and the caller then uses it as a
            // missing slope line.
            if (lineX != null)
            {
                lineTraVe = new Line(lineX.startPoint, lineX.endPoint);
                return lineTraVe;
            }
            else return null;
        }



}
}
