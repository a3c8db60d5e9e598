/*
 * Derives, for one side of a cross-section, boundary polylines clipped against a bottom line or
 * against part of the section's bounding box, draws them on layers and returns them.
 * DuongBao1Ben_Region clips one total boundary to the part of the box on one side of ptTim.X.
 * DuongBaoLe1Ben and DuongBaoNen1Ben sort each input polyline by whether its vertices lie above or
 * below the line from TabPLD.TimDayKhuonK98_1ben, then keep it whole, skip it or rebuild it from
 * its intersections with that line. The _Region variants instead intersect each polyline with a
 * quadrilateral spanning from the box top (Le) or box bottom (Nen) to that line. Text places a
 * single-line label in the current space inside the caller's transaction.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace IxtaZa
{
    internal partial class CL_Ve
    {
        /// <summary>
        /// Returns one polyline on layer hk_plbaodapdat_1ben, or null when either region cannot be
        /// built or the intersection does not come out as exactly one polyline. Every region made
        /// here is disposed on each path after it exists; only the returned polyline outlives the
        /// call.
        /// </summary>
        public static Polyline DuongBao1Ben_Region(Transaction tr, Database db, Editor ed, Polyline plBaoTong, Bao1MatCat item_1BaoMC, string ben)
        {
            Polyline plKhepKin = null;
            // Region conversion is given a closed loop; an open input is closed on a clone so the
            // caller's polyline is not changed.
            if(plBaoTong.Closed==false)
            {
                plKhepKin = (Polyline)plBaoTong.Clone();
                plKhepKin.Closed = true;
            }
            else
            {
                plKhepKin = plBaoTong;
            }    
            Region rg = Functions.ConvertPolylineToRegion(plKhepKin);
            // Only the clone is disposed: the condition tests the input, so a closed input, which
            // plKhepKin then points to, is left alone.
            if (plBaoTong.Closed == false && plKhepKin != null)
            {
                plKhepKin.Dispose();
                plKhepKin = null;
            }    
            if (rg == null)
            {
                return null;
            }
            Polyline plRect = null;
            // The rectangle keeps Y from ptMin to ptMax and splits on ptTim.X, with Z from ptTim.
            // For example, ptMin=(0,0), ptMax=(10,4), ptTim.X=6: "Trái" gives (0,0)-(6,4), and any
            // other value of ben gives (6,0)-(10,4).
            if (ben == "Trái")
            {
                Point3d pt1 =   item_1BaoMC.ptMin;
                Point3d pt2 = new Point3d(item_1BaoMC.ptTim.X, item_1BaoMC.ptMax.Y, item_1BaoMC.ptTim.Z);
                plRect = PL_HCN_AO(pt1, pt2);

            }
            else
            {
                Point3d pt1 = new Point3d(item_1BaoMC.ptTim.X, item_1BaoMC.ptMin.Y, item_1BaoMC.ptTim.Z); 
                Point3d pt2 =   item_1BaoMC.ptMax;
                plRect = PL_HCN_AO (pt1, pt2);
            }
            Region rgRect = Functions.ConvertPolylineToRegion(plRect);
            // The helper rectangle is needed only as a region, so it is released at once.
            plRect.Dispose();
            if (rgRect == null)
            {
                rg.Dispose();
                return null;
            }    
            Region rgInt = Functions.LayVungGiaoRegion(rg, rgRect);
            List<Polyline> plKetQua = Functions.ConvertRegionToPolylines(rgInt, tr, db, ed);
            rgInt?.Dispose();
            // Zero or several pieces count as failure and return null; only a single piece is put
            // on the layer, given ByLayer colour (256) and drawn.
            if(plKetQua.Count ==1)
            {
                Polyline plOut = plKetQua[0];
                Functions.TaoLayerNeuChuaCo("hk_plbaodapdat_1ben", 130);
                plOut.Layer = "hk_plbaodapdat_1ben";
                plOut.ColorIndex = 256;
                Functions.DrawEntity(plOut,tr,db);
                rg.Dispose();
                rgRect.Dispose();
                return plOut;
            } else { 
                    rg.Dispose(); 
                    rgRect.Dispose();
                    return null;
            }    
        }
        /// <summary>
        /// For each input polyline, counts how its vertices sit against the bottom line: all above
        /// means it is kept whole, all below means it is skipped, mixed means it is cut. Any early
        /// exit returns a new empty list, so polylines gathered for earlier inputs are dropped from
        /// the result. An empty input list returns an empty list with no message.
        /// </summary>
        public static List<Polyline> DuongBaoLe1Ben(Transaction tr, Database db, Editor ed, List<EntInfo>ListEnt, Bao1MatCat item_1BaoMC, List <Polyline>List_plBao_1ben , string Layer_DayKhuon_K98, string LayerNameBaoDap1Ben_Le, string Ben)
        {
            List<Polyline> plKetQua = new List<Polyline>();
            foreach (Polyline plBao in List_plBao_1ben)
            {
                if (plBao == null)
                {
                    ed.WriteMessage("Không có pl bao "+ Ben);
                    return new List<Polyline>();
                }
                // This layer check sits inside the loop, so with an empty input list it is never
                // reached.
                if (Layer_DayKhuon_K98 == null || Layer_DayKhuon_K98 == "")
                {
                    MessageBox.Show("Vui lòng Chọn Layer Đáy Khuôn bên "+ Ben);
                    return new List<Polyline>();
                }

                // The line is looked up again for every input polyline with the same arguments.
                Line lineDayKhuonK98 = TabPLD.TimDayKhuonK98_1ben(ed, ListEnt, item_1BaoMC, Layer_DayKhuon_K98, Ben);
                if (lineDayKhuonK98 == null)
                {
                    return new List<Polyline>();
                }
                bool coPtNamTrenDayKhuonK98 = false;
                bool coPtNamDuoiDayKhuonK98 = false;
                // Each vertex sets exactly one of the two flags, so after the loop at least one is
                // true for any polyline with vertices.
                for (int i = 0; i < plBao.NumberOfVertices; i++)
                {
                 
                    Point3d pt = plBao.GetPoint3dAt(i);
             
                    if (Functions.is_PointP_nam_tren_XLine(lineDayKhuonK98, pt))
                    {
                        coPtNamTrenDayKhuonK98 = true;
                    }
                    if (Functions.is_PointP_nam_tren_XLine(lineDayKhuonK98, pt) == false)
                    {
                        coPtNamDuoiDayKhuonK98 = true;
                    }
                }
                if (coPtNamTrenDayKhuonK98 && coPtNamDuoiDayKhuonK98 == false)
                {
                    /// hàm copy pl qua layer
                    Clone_PL(tr, plBao, LayerNameBaoDap1Ben_Le);
                    // The input polyline itself, not whatever Clone_PL makes, is added to the
                    // result.
                    plKetQua.Add(plBao);
                }
                else
                {
                    if (coPtNamTrenDayKhuonK98 == false && coPtNamDuoiDayKhuonK98)
                    {
                        // bỏ qua vì nó là pl đáy máy
                        continue;
                    }
                    else
                    if (coPtNamTrenDayKhuonK98 && coPtNamDuoiDayKhuonK98)
                    {
                        // trường hợp này vừa có đáy máy vừa có đáy khuôn. nên bỏ phần đáy máy
                        List<Point3d> pthay = Functions.Xoay_vertex_listpoint(Functions.Get_ListVertex_PL(plBao), Functions.Get_Point_MinY(Functions.Get_ListVertex_PL(plBao)));
                        Polyline plFact = PL_AO(pthay, true);
                        if (plFact == null)
                        {
                            return new List<Polyline>();
                        }
                        Functions.SapXep_VertexPL_TheoChieuKimDongHo(tr, plFact.Id);
                        List<Point3d> lstPtIntersect = Functions.Tim_list_pt_CurveAvohan_x_CurveBhuuhan(lineDayKhuonK98, plFact);
                        if(lstPtIntersect.Count == 0)
                        {
                            return new List<Polyline>();
                        }
                        // duyệt số đoạn cần lấy
                        for (int j = 0; j < lstPtIntersect.Count - 1; j++)
                        {
                            List<Point3d> lstPoint3dAdd = new List<Point3d>();
                            Point3d Pt0 = lstPtIntersect[j];
                            Point3d Pt1 = lstPtIntersect[j + 1];
                            Point3d ptGiuaDoan = Functions.TrungDiemGiuaHaiDiem(Pt0, Pt1);
                            if (Functions.is_P_nam_duoi_PL(ptGiuaDoan, plFact))
                            {
                                for (int i = 0; i < plFact.NumberOfVertices; i++)
                                {
                                    Point3d pt = plFact.GetPoint3dAt(i);
                                    // Vertices of plFact between Pt0 and Pt1 along the outline are
                                    // collected with tolerances of 1e-6.
                                    if (Functions.is_P_namGiuaDoanPL_AB(plFact, pt, Pt0, Pt1, 0.000001, 0.000001))
                                    {
                                        lstPoint3dAdd.Add(pt);
                                    }
                                }
                                // Pt1 then Pt0 are appended after the collected vertices, so the
                                // new closed polyline returns along the bottom line from the
                                // second crossing to the first.
                                lstPoint3dAdd.Add(Pt1);
                                lstPoint3dAdd.Add(Pt0);

                                // kiểm trước khi gọi hàm tạo PL
                                if (lstPoint3dAdd.Count < 2)
                                {
                                    return new List<Polyline>();
                                }    
                                // Each piece is made by PL_PL on the given layer with colour
                                // ColorIndexs.KC_DapLe.
                                Polyline plMoi = PL_PL(tr, db, lstPoint3dAdd, LayerNameBaoDap1Ben_Le,ColorIndexs.KC_DapLe,true);
                                plKetQua.Add(plMoi);
                            }
                        }
                    }
                }
            }
            return plKetQua;
        }
        /// <summary>
        /// Builds one quadrilateral between the bounding box top and the bottom line, then
        /// intersects each input polyline with it. A polyline that does not meet it adds nothing;
        /// one that does may add several polylines, each drawn on LayerNameBaoDap1Ben_Le with
        /// ByLayer colour.
        /// </summary>
        public static List<Polyline> DuongBaoLe1Ben_Region(Transaction tr, Database db, Editor ed, List<EntInfo> ListEnt, Bao1MatCat item_1BaoMC, List<Polyline> List_plBao_1ben, string Layer_DayKhuon_K98, string LayerNameBaoDap1Ben_Le, string Ben)
        {
            List<Polyline> plKetQua = new List<Polyline>();
            // lấy đoạn đáy vải cần bao theo Min X đến Max X
            Line lineDayKhuonK98 = TabPLD.TimDayKhuonK98_1ben(ed, ListEnt, item_1BaoMC, Layer_DayKhuon_K98, Ben);
            if (lineDayKhuonK98 == null)
            {
                return new List<Polyline>();
            }
            // The found line is replaced by one running over the box's X range, from ptMin.X to
            // ptMax.X; its ends become the quadrilateral's lower corners.
            Line lineX = Functions.ExtendLineToX(lineDayKhuonK98, item_1BaoMC.ptMin.X, item_1BaoMC.ptMax.X);
            if (lineX == null) return new List<Polyline>();
            // Tạo Pl bao

            Point3d ptV1 = new Point3d(item_1BaoMC.ptMin.X, item_1BaoMC.ptMax.Y, item_1BaoMC.ptMax.Z);
            Point3d ptV2 = item_1BaoMC.ptMax;
            Point3d ptV3; 
            Point3d ptV4;
            // The line's ends are ordered by X so the corners can be listed without crossing.
            if (lineX.StartPoint.X < lineX.EndPoint.X)
            {
                ptV3 = lineX.StartPoint;
                ptV4 = lineX.EndPoint;
            }    
            else
            {
                ptV3 = lineX.EndPoint;
                ptV4 = lineX.StartPoint;
            }
            // Order is top-left, top-right, lower-right on the line, lower-left on the line;
            // keeping this order gives a simple loop rather than a bow-tie. With ptMin=(0,0),
            // ptMax=(10,8) and a line from (0,3) to (10,2), the loop is (0,8),(10,8),(10,2),(0,3).
            List<Point3d> lineVertex = new List<Point3d>();
            lineVertex.Add(ptV1);
            lineVertex.Add(ptV2);
            lineVertex.Add(ptV4);
            lineVertex.Add(ptV3);
            Polyline plBaodapdatLe = PL_AO(lineVertex, true);
            Region rgBaodapdatLe = Functions.ConvertPolylineToRegion(plBaodapdatLe);
            plBaodapdatLe.Dispose();
            // A null entry or empty layer name ends the call with an empty list, after
            // rgBaodapdatLe has been made; that early path skips its disposal at the end.
            foreach (Polyline plBao in List_plBao_1ben)
            {
                if (plBao == null)
                {
                    ed.WriteMessage("Không có pl bao " + Ben);
                    return new List<Polyline>();
                }
                if (Layer_DayKhuon_K98 == null || Layer_DayKhuon_K98 == "")
                {
                    MessageBox.Show("Vui lòng Chọn Layer Đáy Khuôn bên " + Ben);
                    return new List<Polyline>();
                }
                // tạo hình bao đáy bao
                Polyline plKhepKin = null;
                if (plBao.Closed == false)
                {
                    plKhepKin = (Polyline)plBao.Clone();
                    plKhepKin.Closed = true;
                }
                else
                {
                    plKhepKin = plBao;
                }
                // convert to regionv
                Region rgPLBao = Functions.ConvertPolylineToRegion(plKhepKin);
                if (plBao.Closed == false && plKhepKin != null)
                {
                    plKhepKin.Dispose();
                    plKhepKin = null;
                }
                // A polyline that cannot become a region ends the whole call, not just this entry.
                if (rgPLBao == null) return new List<Polyline>();
                Region rgIntersect = Functions.LayVungGiaoRegion(rgPLBao, rgBaodapdatLe);
                rgPLBao.Dispose();
                if (rgIntersect == null)
                {
                    // tức là không giao nhau
                }   
                else
                {
                    // đổi vùng giao thành đa tuyến
                    List<Polyline> plIntersect = Functions.ConvertRegionToPolylines(rgIntersect, tr, db,ed);
                    rgIntersect.Dispose();
                    plKetQua.AddRange(plIntersect);
                    // vẽ
                    foreach (Polyline pl in plIntersect)
                    {
                        // The layer is created when missing before each piece is assigned to it.
                        Functions.TaoLayerNeuChuaCo(LayerNameBaoDap1Ben_Le, ColorIndexs.KC_DapLe);
                        pl.Layer = LayerNameBaoDap1Ben_Le;
                        pl.ColorIndex = 256;
                        Functions.DrawEntity(pl, tr,db);
                    }
                }
            }
            rgBaodapdatLe?.Dispose();
            // Both branches return a list with the same contents; an empty plKetQua gives a new
            // empty list.
            if (plKetQua.Count > 0) return plKetQua;
            else return new List<Polyline>();
        }
        /// <summary>
        /// Mirror of DuongBaoLe1Ben for the lower side: polylines entirely above the line are
        /// skipped, those entirely below are kept whole, and mixed ones are cut into one piece
        /// spanning from the lowest-X to the highest-X intersection. An empty input list reports on
        /// the editor and returns an empty list; the layer name is checked once before the loop.
        /// </summary>
        public static List<Polyline> DuongBaoNen1Ben(Transaction tr, Database db, Editor ed, List<EntInfo> ListEnt, Bao1MatCat item_1BaoMC, List<Polyline> List_plBao_1ben, string Layer_DayKhuon_K98, string LayerNameBaoDap1Ben_Nen,string Ben)
        {
            List<Polyline> plKetQua = new List<Polyline> ();
            if (List_plBao_1ben.Count == 0)
            {
                ed.WriteMessage("\nKhông có pl bao " + Ben);
                return new List<Polyline>();
            }
            if (Layer_DayKhuon_K98 == null || Layer_DayKhuon_K98 == "")
            {
                MessageBox.Show("Vui lòng Chọn Layer Đáy Khuôn K98 bên "+ Ben);
                return new List<Polyline>();
            }
            foreach (Polyline plBao in List_plBao_1ben)
            {
                Line lineDayKhuonK98 = TabPLD.TimDayKhuonK98_1ben(ed, ListEnt, item_1BaoMC, Layer_DayKhuon_K98, Ben);
                if (lineDayKhuonK98 == null)
                {
                    return new List<Polyline>();
                }
                bool coPtNamTrenDayKhuonK98 = false;
                bool coPtNamDuoiDayKhuonK98 = false;
                for (int i = 0; i < plBao.NumberOfVertices; i++)
                {

                    Point3d pt = plBao.GetPoint3dAt(i);

                    if (Functions.is_PointP_nam_tren_XLine(lineDayKhuonK98, pt))
                    {
                        coPtNamTrenDayKhuonK98 = true;
                    }
                    if (Functions.is_PointP_nam_tren_XLine(lineDayKhuonK98, pt) == false)
                    {
                        coPtNamDuoiDayKhuonK98 = true;
                    }
                }
                // This branch is empty by design, as its comment says, so such polylines add
                // nothing.
                if (coPtNamTrenDayKhuonK98 && coPtNamDuoiDayKhuonK98 == false)
                {
                   // không làm gì vì vải quấn khuôn phủ 1k3tren,quấn 2k8 phủ dưới chỉ màng dán đáy khuôn, mà màng dán đáy khuôn ko làmtrong tool này
                }
                else
                {
                    if (coPtNamTrenDayKhuonK98 == false && coPtNamDuoiDayKhuonK98)
                    {
                        /// hàm copy pl qua layer
                        Clone_PL(tr, plBao, LayerNameBaoDap1Ben_Nen);
                        plKetQua.Add(plBao);     
                    }
                    else
                    if (coPtNamTrenDayKhuonK98 && coPtNamDuoiDayKhuonK98)
                    {
                        // trường hợp này vừa có đáy máy vừa có đáy khuôn. nên bỏ phần đáy máy
                        List<Point3d> pthay = Functions.Xoay_vertex_listpoint(Functions.Get_ListVertex_PL(plBao), Functions.Get_Point_MaxY(Functions.Get_ListVertex_PL(plBao)));
                        Polyline plFact = PL_AO(pthay, true);
                        Functions.SapXep_VertexPL_TheoChieuKimDongHo(tr, plFact.Id);
                        // có 2 trường hợp là 1 có lẻ phần Min X, hoặc không lẻ phần Min X
                        bool trangthailatlecotMinX = true;
                        for (int i = 0; i < plBao.NumberOfVertices; i++)
                        {
                            Point3d pt = plBao.GetPoint3dAt(i);
                            if (Functions.is_PointP_nam_tren_XLineAB_bool(lineDayKhuonK98.StartPoint, lineDayKhuonK98.EndPoint, pt))
                            {
                                trangthailatlecotMinX = false;
                                break;
                            }
                        }
                        List<Point3d> lstPtIntersect = Functions.Tim_list_pt_CurveAvohan_x_CurveBhuuhan(lineDayKhuonK98, plFact);
                        if (lstPtIntersect == null || lstPtIntersect.Count == 0) return new List<Polyline>();

                        // After sorting by X, only the first and last intersections are used; for
                        // crossings at X=2, 5 and 9, Pt0 has X=2 and Pt1 has X=9, and the one at 5
                        // is ignored.
                        Functions.SapXep_ListPt_TangTheoX(ref lstPtIntersect);
                        List<Point3d> lstPoint3dAdd = new List<Point3d>();
                        Point3d Pt0 = lstPtIntersect[0];
                        Point3d Pt1 = lstPtIntersect[(lstPtIntersect.Count - 1)];
                        // âm là kết quả pl  lấy từ Min X đến Max X
                        for (int i = 0; i < plFact.NumberOfVertices; i++)
                        {
                            Point3d pt = plFact.GetPoint3dAt(i);
                            // The looser first tolerance here, 0.001, differs from the 1e-6 used
                            // in DuongBaoLe1Ben.
                            if (Functions.is_P_namGiuaDoanPL_AB(plFact, pt, Pt0, Pt1, 0.001, 0.000001) && trangthailatlecotMinX == false)
                            {
                                lstPoint3dAdd.Add(pt);
                            }
                            if(trangthailatlecotMinX == true)
                            {
                                lstPoint3dAdd.Add(pt);
                            }
                        }
                        // Pt0 then Pt1 close the shape along the line from the lowest-X crossing
                        // to the highest-X one.
                        lstPoint3dAdd.Add(Pt0);
                        lstPoint3dAdd.Add(Pt1);
                        // kiểm trước khi gọi hàm tạo PL
                        if (lstPoint3dAdd.Count < 2)
                        {
                             new List<Polyline>();
                        }
                        // One polyline per mixed input, made by PL_PL on the given layer with
                        // colour ColorIndexs.KC_DapNen.
                        Polyline plMoi = PL_PL(tr,db,lstPoint3dAdd, LayerNameBaoDap1Ben_Nen, ColorIndexs.KC_DapNen,true);
                        plKetQua.Add(plMoi);
                     }    
                }
            }
            return plKetQua;
        }
   
        /// <summary>
        /// Lower-side counterpart of DuongBaoLe1Ben_Region: the quadrilateral runs from the bottom
        /// line down to the box bottom, and each intersection is turned into a single polyline with
        /// Convert1RegionToPolyline rather than a list.
        /// </summary>
        public static List<Polyline> DuongBaoNen1Ben_Region(Transaction tr, Database db, Editor ed, List<EntInfo> ListEnt, Bao1MatCat item_1BaoMC, List<Polyline> List_plBao_1ben, string Layer_DayKhuon_K98, string LayerNameBaoDap1Ben, string Ben)
        {
            List<Polyline> plKetQua = new List<Polyline>();
            // lấy đoạn đáy vải cần bao theo Min X đến Max X
            Line lineDayKhuonK98 = TabPLD.TimDayKhuonK98_1ben(ed, ListEnt, item_1BaoMC, Layer_DayKhuon_K98, Ben);
            if (lineDayKhuonK98 == null)
            {
                return new List<Polyline>();
            }
            Line lineX = Functions.ExtendLineToX(lineDayKhuonK98, item_1BaoMC.ptMin.X, item_1BaoMC.ptMax.X);
            if (lineX == null) return new List<Polyline>();
            // Tạo Pl bao
            Point3d ptV1 = new Point3d(item_1BaoMC.ptMax.X, item_1BaoMC.ptMin.Y, item_1BaoMC.ptMax.Z);
            Point3d ptV2 = item_1BaoMC.ptMin;
            Point3d ptV3;
            Point3d ptV4;
            if (lineX.StartPoint.X < lineX.EndPoint.X)
            {
                ptV3 = lineX.StartPoint;
                ptV4 = lineX.EndPoint;
            }
            else
            {
                ptV3 = lineX.EndPoint;
                ptV4 = lineX.StartPoint;
            }
            // Order is line left end, line right end, box bottom-right (ptMax.X, ptMin.Y), box
            // bottom-left (ptMin), which again traces a simple loop once the line ends are sorted
            // by X.
            List<Point3d> lineVertex = new List<Point3d>();
            lineVertex.Add(ptV3);
            lineVertex.Add(ptV4);
            lineVertex.Add(ptV1);
            lineVertex.Add(ptV2);
            Polyline plBaodapdat = PL_AO(lineVertex, true);
            Region rgBaodapdat = Functions.ConvertPolylineToRegion(plBaodapdat);
            plBaodapdat.Dispose();
            foreach (Polyline plBao in List_plBao_1ben)
            {
                if (plBao == null)
                {
                    ed.WriteMessage("Không có pl bao " + Ben);
                    return new List<Polyline>();
                }
                if (Layer_DayKhuon_K98 == null || Layer_DayKhuon_K98 == "")
                {
                    MessageBox.Show("Vui lòng Chọn Layer Đáy Khuôn bên " + Ben);
                    return new List<Polyline>();
                }
                // tạo hình bao đáy bao
                Polyline plKhepKin = null;
                if (plBao.Closed == false)
                {
                    plKhepKin = (Polyline)plBao.Clone();
                    plKhepKin.Closed = true;
                }
                else
                {
                    plKhepKin = plBao;
                }
                // convert to regionv
                Region rgPLBao = Functions.ConvertPolylineToRegion(plKhepKin);
                if (plBao.Closed == false && plKhepKin != null)
                {
                    plKhepKin.Dispose();
                    plKhepKin = null;
                }
                // As in the upper-side version, a failed conversion ends the call with an empty
                // list.
                if (rgPLBao == null) return new List<Polyline>();
                Region rgIntersect = Functions.LayVungGiaoRegion(rgPLBao, rgBaodapdat);
                rgPLBao.Dispose();
                if (rgIntersect == null)
                {
                    // tức là không giao nhau
                }
                else
                {
                    /// đáy nền ko cần quan tâm có đáy máy nên chỉ trả 1 polyline
                    Polyline plIntersect = Functions.Convert1RegionToPolyline(rgIntersect);
                    rgIntersect.Dispose();
                    plKetQua.Add(plIntersect);
                    //// vẽ
                    Functions.TaoLayerNeuChuaCo(LayerNameBaoDap1Ben, ColorIndexs.KC_DapNen);
                    plIntersect.Layer = LayerNameBaoDap1Ben;
                    plIntersect.ColorIndex = 256;
                    Functions.DrawEntity(plIntersect, tr, db);
                }
            }
            rgBaodapdat?.Dispose();
            if (plKetQua.Count > 0) return plKetQua;
            else return new List<Polyline>();
        }

        /// <summary>
        /// Adds the text to the current space through tr, so it persists only if the caller commits
        /// the transaction. The text's own colour is set to colorIndex, unlike the polylines above,
        /// which use ByLayer.
        /// </summary>
        public static void Text(Transaction tr, Database db, string noiDung,Point3d viTriChen, string layerName,short colorIndex, double height=0.5, string canhLe = "Trái")
        {
            Functions. TaoLayerNeuChuaCo(layerName, colorIndex);
            // The style Hk_ARIAL_STYLE is created from the Arial font when it is missing, and its
            // id is applied to the text.
            ObjectId txtStyleId = Functions.TaoTextStyle_NeuChuaCo("Hk_ARIAL_STYLE", "Arial");
            BlockTableRecord currSpace =tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
            DBText txt = new DBText();
            txt.SetDatabaseDefaults();
            txt.TextString = noiDung;
            txt.Height = height;
            txt.Layer = layerName;
            txt.ColorIndex = colorIndex;
            Functions.SetTextStyleCompat(txt, txtStyleId);
            // For centre and right justification AutoCAD places DBText by AlignmentPoint; for left
            // and baseline it uses Position. Each branch therefore sets the point that matters for
            // its mode. Any value of canhLe other than "Giữa" or "Phải" falls to the left and
            // baseline case.
            if (canhLe == "Giữa")
            {
                txt.HorizontalMode =TextHorizontalMode.TextCenter;
                txt.VerticalMode = TextVerticalMode.TextVerticalMid;
                txt.AlignmentPoint = viTriChen;
            }
            else if (canhLe == "Phải")
            {
                txt.HorizontalMode = TextHorizontalMode.TextRight;
                txt.VerticalMode = TextVerticalMode.TextBase;
                txt.AlignmentPoint = viTriChen;
            }
            else
            {
                txt.HorizontalMode = TextHorizontalMode.TextLeft;
                txt.VerticalMode = TextVerticalMode.TextBase;
                txt.Position = viTriChen;
            }
            // The entity must be appended to the space and then registered with the transaction;
            // registering makes the transaction responsible for it.
            currSpace.AppendEntity(txt);
            tr.AddNewlyCreatedDBObject(txt, true);
        }


    }
}
