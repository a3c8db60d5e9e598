/*
 * Builds boundary polylines for one cross-section from two profile polylines, pl_hientrang and
 * pl_hoanthien, or from curves picked by layer and colour, and draws them through tr into db. Most
 * methods start from the crossing points that Functions.Tim_list_pt_PLxPL returns and work stretch
 * by stretch between consecutive crossings. DuongBaoDapTong_Region instead splits both polylines
 * at the crossings, builds regions with Region.CreateFromCurves and keeps those whose centroid
 * passes is_P_nam_tren_PL. DuongBaoDapTongV2 and V3 collect curves whose "layer|colorIndex" key is
 * listed, explode them to segments, join their open ends and build regions. DuongBao1Ben cuts an
 * existing boundary at the vertical through item_1BaoMC.ptTim and keeps one side; messages go to
 * ed, and failures return null or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
namespace IxtaZa
{
    partial class CL_Ve
    {
        #region HK_DuongBao
        /// <summary>
        /// Returns one polyline on layer hk_plbaodapdat for each stretch between consecutive
        /// crossings that qualifies, or null when an input is null, there are fewer than two
        /// crossings, or no stretch yields a polyline. Stretches pair the crossings in the order
        /// Tim_list_pt_PLxPL returns them.
        /// </summary>
        public static List<Polyline> DuongBaoDapTong(Database db, Transaction tr, Editor ed,
            Polyline pl_hientrang, Polyline pl_hoanthien, Bao1MatCat item_1BaoMC, string TenKetCau)
        {
            // bắt lỗi
            if (pl_hoanthien == null)
            {
                ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + "Không tìm thấy pl hoàn thiện");
                // This method returns null on every failure, so callers must check for null;
                // DuongBaoDapTong_Region returns an empty list instead.
                return null;
            }
            else if (pl_hientrang == null)
            {
                ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + " Không tìm thấy pl hiện trạng");
                return null;
            }
            else
            {
                // Tìm giao điểm nằm giữa pl_hoanthien và pl_hientrang
                List<Point3d> list_of_pt_giao = Functions.Tim_list_pt_PLxPL(pl_hientrang, pl_hoanthien);
                // The count is checked before filtering. If the filter below then leaves fewer
                // than two crossings, the stretch loop does not run and the method ends by
                // returning null.
                if (list_of_pt_giao.Count < 2)
                {
                    // ghi lỗi
                    Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1BaoMC), TenKetCau + ": Lỗi", 1, 0.5);
                    ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + " lỗi vẽ đường hoàn thiện");
                    return null;
                }
                else
                {
                    //Bỏ các điểm giao nằm ngoài pl hoàn thiện và hiện trạng
                    List<Point3d> listGiao2 = new List<Point3d>();
                    // A crossing is kept only when is_P_trung_CurveA accepts it on both polylines
                    // with tolerance 0.003; any point rejected for either polyline is dropped.
                    foreach (Point3d p in list_of_pt_giao)
                    {
                        if (Functions.is_P_trung_CurveA(p, pl_hientrang, 0.003) &&
                            Functions.is_P_trung_CurveA(p, pl_hoanthien, 0.003))
                        {
                            listGiao2.Add(p);
                        }
                    }
                    list_of_pt_giao = listGiao2;
                    List<Polyline> list_PL = new List<Polyline>();
                    // With n crossings there are n-1 stretches. For example, 4 crossings give the
                    // pairs (0,1), (1,2) and (2,3).
                    for (int kc = 0; kc < list_of_pt_giao.Count - 1; kc++)
                    {
                        List<Point3d> list_g = new List<Point3d>();
                        List<Point3d> list_outside = new List<Point3d>();
                        bool add_list_g = false;
                        Point3d p1 = list_of_pt_giao[kc];
                        Point3d p2 = list_of_pt_giao[kc + 1];

                        // is_can_nguyen stays true only if every interior pl_hoanthien vertex of
                        // the stretch passes is_P_nam_tren_PL; co_dinh_giua records that at least
                        // one interior vertex was found.
                        bool is_can_nguyen = false;
                        bool co_dinh_giua = false;
                        // Passing vertices are gathered into list_outside in pl_hoanthien vertex
                        // order. They become the upper side of the stretch's boundary.
                        for (int k = 0; k < pl_hoanthien.NumberOfVertices; k++)
                        {
                            Point3d vertex = pl_hoanthien.GetPoint3dAt(k);

                            // Vertices within 1e-6 of p1 or p2 are skipped here because the
                            // crossings themselves are added as the two ends below.
                            if (Functions.is_2DiemTrungNhau(p1, vertex, 1e-6) ||
                                Functions.is_2DiemTrungNhau(p2, vertex, 1e-6))
                            {

                            }
                            else
                            {
                                // Only vertices that is_P_namGiuaDoanPL_AB places on pl_hoanthien
                                // between p1 and p2 count as interior to this stretch.
                                if (Functions.is_P_namGiuaDoanPL_AB(pl_hoanthien, vertex, p1, p2, 0.003, 1e-6))
                                {
                                    co_dinh_giua = true;
                                    if (Functions.is_P_nam_tren_PL(vertex, pl_hientrang, 0.003))
                                    {
                                        list_outside.Add(vertex);
                                        is_can_nguyen = true;
                                    }
                                    else
                                    {
                                        // One failing interior vertex rejects the whole stretch.
                                        // The vertices already collected in list_outside are not
                                        // used afterwards.
                                        is_can_nguyen = false;
                                        break;
                                    }
                                }
                            }
                        }
                        // When the stretch has no interior vertices at all, the finished segment is
                        // straight between the two crossings; it is a fill stretch when its midpoint
                        // lies above the ground.
                        if (!co_dinh_giua && Functions.is_P_nam_tren_PL(Functions.TrungDiemGiuaHaiDiem(p1, p2), pl_hientrang, 0.003))
                        {
                            is_can_nguyen = true;
                        }
                        if (is_can_nguyen)
                        {
                            // list_g becomes p1, the interior vertices, then p2. For example,
                            // interior vertices A and B give [p1, A, B, p2], and a straight
                            // stretch gives just [p1, p2].
                            list_outside.Insert(0, p1);
                            list_outside.Add(p2);
                            add_list_g = true;
                            list_g.AddRange(list_outside);
                        }
                        // list_g is left empty when the stretch does not qualify, so no polyline
                        // is made for it.
                        if (list_g.Count < 2)
                        {
                            // tức là đoạn giữa p1, p2 này không có cạnh vượt
                        }
                        else
                        {

                            if (list_g.Count == 0)
                            {
                                ed.WriteMessage("\n Lỗi vẽ cạnh trên đường bao tổng");
                                return null;
                            }
                            // The first and last vertices of pl_tren bound the span used to pick
                            // pl_hientrang vertices for the lower side.
                            Polyline pl_tren = PL_AO(list_g, false);
                            List<Point3d> list_bt = new List<Point3d>();
                            // A pl_hientrang vertex goes into list_bt when is_P_namGiuaDoanPL_AB
                            // places it between the ends of pl_tren. The end points are read again
                            // on each pass.
                            for (int v = 0; v < pl_hientrang.NumberOfVertices; v++)
                            {
                                Point3d pts = pl_hientrang.GetPoint3dAt(v);
                                Point3d pt1_tren = pl_tren.GetPoint3dAt(0);
                                Point3d pt2_tren = pl_tren.GetPoint3dAt(pl_tren.NumberOfVertices - 1);
                                // chỉ tính các điểm nằm giữa điểm nằm giữa đoạn pl_tren
                                if (Functions.is_P_namGiuaDoanPL_AB(pl_hientrang, pts, pt1_tren, pt2_tren, 0.003, 1e-6))
                                {
                                    list_bt.Add(pts);
                                }
                            }
                            // An empty lower side only writes a message; pl_duoi is still built
                            // from the empty list and the method carries on.
                            if (list_bt.Count == 0)
                            {
                                ed.WriteMessage("\n Cạnh dưới bao tổng không có điểm nào");
                            }
                            Polyline pl_duoi = PL_AO(list_bt, false);


                            // tạo đường bao tổng
                            List<Point3d> list_temp = new List<Point3d>();
                            // pl_tren and pl_duoi are sorted in opposite X directions before their
                            // vertices are joined. The combined list then runs along one side and
                            // back along the other.
                            Functions.SapXep_VertexPL_Ao_Ho_TheoChieuXTang(pl_tren);
                            Functions.SapXep_VertexPL_Ao_Ho_TheoChieuXGiam(pl_duoi);
                            list_temp.AddRange(Functions.Get_ListVertex_PL(pl_tren));
                            list_temp.AddRange(Functions.Get_ListVertex_PL(pl_duoi));
                            // Points repeated within 1e-6 are removed, for example a crossing that
                            // is also a pl_hientrang vertex and so appears in both halves.
                            Functions.LoaiBoDiemTrung(list_temp, 1e-6);
                            Polyline pl_bao_tong = PL_PL(tr, db, list_temp, "hk_plbaodapdat", 36, true);
                            // A null result is reported, and the loop goes on to the next stretch
                            // without stopping the method.
                            if (pl_bao_tong != null)
                            {
                                list_PL.Add(pl_bao_tong);
                            }
                            else
                            {
                                ed.WriteMessage("\n Lỗi vẽ đường bao tổng");
                            }
                        }

                    }
                    // An empty list_PL falls through to the final return, so the caller receives
                    // null, not an empty list.
                    if (list_PL.Count > 0)
                    {
                        return list_PL;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Same input checks as DuongBaoDapTong, but every failure returns an empty list. The
        /// result holds one polyline for each region whose centroid passes is_P_nam_tren_PL; each
        /// is put on layer hk_plbaodapdat and drawn.
        /// </summary>
        public static List<Polyline> DuongBaoDapTong_Region(Database db, Transaction tr, Editor ed,
            Polyline pl_hientrang, Polyline pl_hoanthien, Bao1MatCat item_1BaoMC, string TenKetCau)
        {
            // bắt lỗi
            if (pl_hoanthien == null)
            {
                ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + "Không tìm thấy pl hoàn thiện");
                return new List<Polyline>();
            }
            else if (pl_hientrang == null)
            {
                ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + " Không tìm thấy pl hiện trạng");
                return new List<Polyline>();
            }
            else
            {
                List<Polyline> retPl = new List<Polyline>();
                // Tìm giao điểm nằm giữa pl_hoanthien và pl_hientrang
                List<Point3d> list_of_pt_giao = Functions.Tim_list_pt_PLxPL(pl_hientrang, pl_hoanthien);
                if (list_of_pt_giao.Count < 2)
                {
                    // ghi lỗi
                    Functions.ChenBlockText_ATT(Functions.DiemChenTenKetCau(item_1BaoMC), TenKetCau + ": Lỗi", 1, 0.5);
                    ed.WriteMessage("\nLý trình " + item_1BaoMC.TextLyTrinh + " lỗi vẽ đường hoàn thiện");
                    return new List<Polyline>();
                }
                else
                {
                    //Bỏ các điểm giao nằm ngoài pl hoàn thiện và hiện trạng
                    List<Point3d> listGiao2 = new List<Point3d>();
                    foreach (Point3d p in list_of_pt_giao)
                    {
                        if (Functions.is_P_trung_CurveA(p, pl_hientrang, 0.003) &&
                            Functions.is_P_trung_CurveA(p, pl_hoanthien, 0.003))
                        {
                            listGiao2.Add(p);
                        }
                    }
                    list_of_pt_giao = listGiao2;
                    // Unlike DuongBaoDapTong, a single remaining crossing is enough to continue.
                    // Only an empty list returns early.
                    if (list_of_pt_giao.Count == 0) return retPl;
                    List<Curve> listCurve = new List<Curve>();
                    listCurve.Add(pl_hoanthien);
                    listCurve.Add(pl_hientrang);

                    // Both polylines are split at the crossings, so the pieces meet end to end and
                    // can bound closed regions.
                    List<Curve> listEx = Functions.ExplodeCurvesTaiDiemGiao(listCurve, list_of_pt_giao, tr, db);

                    DBObjectCollection dbCol = new DBObjectCollection();
                    foreach (Curve subC in listEx) dbCol.Add(subC);

                    // An exception from region creation, or from reading a missing centroid, is
                    // caught and reported. The method then returns whatever retPl already holds.
                    try
                    {
                        // Region.CreateFromCurves builds a region for each closed loop formed by
                        // the pieces, and it can throw when they form none.
                        DBObjectCollection regions = Region.CreateFromCurves(dbCol);
                        if (regions != null && regions.Count > 0)
                        { 
                            foreach (DBObject ob in regions)
                            {
                                if(ob is Region subR)
                                {
                                    // Get_TrongTamRegion returns a nullable point; .Value throws
                                    // when it is empty, and that exception ends in the catch
                                    // below.
                                    Point3d pt = Functions.Get_TrongTamRegion(subR).Value;
                                    // Regions whose centroid fails the check with tolerance 1e-6
                                    // are skipped and not drawn.
                                    if (!Functions.is_P_nam_tren_PL(pt,pl_hientrang,1e-6)) continue;

                                    Polyline plTemp = Functions.Convert1RegionToPolyline(subR);
                                    retPl.Add(plTemp);
                                    // The layer is made sure to exist before it is assigned,
                                    // because an entity's Layer cannot name a layer that is
                                    // missing from the layer table.
                                    Functions.KiemTraLayerCoChua(tr, db, "hk_plbaodapdat", 36);
                                    plTemp.Layer = "hk_plbaodapdat";
                                    Functions.DrawEntity(plTemp, tr, db);
                                }
                            }
                            // The regions and the split pieces are not in the drawing; the two
                            // input polylines, passed through when not split, stay alive.
                            foreach (DBObject ob in regions) ob.Dispose();
                            foreach (Curve subC in listEx) if (subC != pl_hoanthien && subC != pl_hientrang) subC.Dispose();

                            return retPl;

                        }

                    }
                    catch
                    {
                        ed.WriteMessage("\n Lỗi " + item_1BaoMC.TextLyTrinh + " không thể tạo đường bao tổng");
                    }
                    // Reached when region creation returns no regions or an exception was caught.
                    return retPl;
                }
                
            }
        }



        /// <summary>
        /// Collects the curves of ListEnt that belong to item_1BaoMC and have a listed layer and
        /// colour key. Polylines are rebuilt without near-duplicate vertices and exploded into
        /// segments, open ends are joined, and every joined curve is drawn and passed to
        /// Region.CreateFromCurves.
        /// </summary>
        public static void DuongBaoDapTongV2(Database db, Transaction tr, Editor ed,
            List<string> LayerCurveBaoTong, List<EntInfo> ListEnt, Bao1MatCat item_1BaoMC)
        {
            // kiểm tra xem có layer nào dc tạo bao tổng ko
            if (LayerCurveBaoTong.Count == 0)
            {
                // With no keys selected, only a message box is shown and nothing is drawn.
                MessageBox.Show("Vui lòng chọn thêm các layer tạo đường bao tổng");
            }
            else
            {
                List<Curve> list_Curve_khong_AO = new List<Curve>();
                foreach (EntInfo x in ListEnt)
                {
                    if (x == null) continue;
                    // is_1ent_in_Bao1MC limits the entries to this cross-section;
                    // DuongBaoDapTongV3 has no such filter.
                    if (!Functions.is_1ent_in_Bao1MC(item_1BaoMC, x)) continue;

                    // The key is the layer name, "|", and the colour index, so layer "A" with
                    // colour 3 matches only "A|3". List.Contains compares the strings exactly,
                    // case included.
                    if (LayerCurveBaoTong.Contains(x.layer + "|" + x.colorIndex.ToString()))
                    {
                        Polyline temppl = null;
                        if (x.curve is Polyline)
                        {
                            // The vertices are read from x.pl, not x.curve. Any vertex within 0.06
                            // of an earlier one is removed before PL_AO rebuilds the polyline.
                            List<Point3d> list_vertex = Functions.Get_ListVertex_PL(x.pl);
                            Functions.LoaiBoDiemTrung(list_vertex, 0.06);
                            temppl = PL_AO(list_vertex, false);
                            if (x.curve != null) list_Curve_khong_AO.Add(temppl);
                        }
                        else
                        {
                            // Curves of other types are collected here too, but the type tests in
                            // the next loop keep only polylines and Lines, so an Arc, for example,
                            // is dropped.
                            if (x.curve != null) list_Curve_khong_AO.Add(x.curve);
                        }
                    }
                }
                //tách pl với list hk_subGt
                List<Curve> list_sub_allEnt = new List<Curve>();
                foreach (Curve x in list_Curve_khong_AO)
                {
                    // Polyline, Polyline2d and Polyline3d are broken into their segments. The
                    // pieces that Explode returns are new objects and not yet in the database.
                    if ((x is Polyline) || (x is Polyline3d) || (x is Polyline2d))
                    {
                        DBObjectCollection subOb = new DBObjectCollection();

                        // Tách polyline thành các phân đoạn con
                        x.Explode(subOb);

                        // Thêm từng phân đoạn vào danh sách
                        if (subOb.Count > 0)
                        {
                            foreach (Curve y in subOb)
                            {
                                list_sub_allEnt.Add(y);
                            }
                        }
                    }
                    else if (x is Line)
                    {
                        // Nếu là Line thì coi như bản thân nó là một đoạn con
                        list_sub_allEnt.Add(x);
                    }
                }
                // Han Kin CacDauMut
                // Open ends are joined within 0.001 so the exploded segments form closed loops for
                // region creation. Every joined curve is added to the drawing before the regions
                // are built.
                List<Curve> listCurve = Functions.HanKinCacDauMut(list_sub_allEnt, 0.001);
                DBObjectCollection dbCol = new DBObjectCollection();
                foreach (Curve x in listCurve)
                {
                    Functions.DrawEntity(x, tr, db);
                    dbCol.Add(x);
                }
                // This call is not inside a try block, so an exception from region creation
                // reaches the caller, unlike in DuongBaoDapTong_Region.
                DBObjectCollection regions = Region.CreateFromCurves(dbCol);
                if (regions != null && regions.Count > 0)
                {
                    foreach (DBObject ob in regions)
                    {
                        if (ob is Region r)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as DuongBaoDapTongV2, but every ListEnt entry with a listed key is used, with
        /// no filter for a single cross-section.
        /// </summary>
        public static void DuongBaoDapTongV3(Database db, Transaction tr, Editor ed,
           List<string> LayerCurveBaoTong, List<EntInfo> ListEnt)
        {
            // kiểm tra xem có layer nào dc tạo bao tổng ko
            if (LayerCurveBaoTong.Count == 0)
            {
                MessageBox.Show("Vui lòng chọn thêm các layer tạo đường bao tổng");
            }
            else
            {
                List<Curve> list_Curve_khong_AO = new List<Curve>();
                foreach (EntInfo x in ListEnt)
                {
                    if (x == null) continue;
                    // Key format "layer|colorIndex", matched exactly as in DuongBaoDapTongV2.
                    if (LayerCurveBaoTong.Contains(x.layer + "|" + x.colorIndex.ToString()))
                    {
                        Polyline temppl = null;
                        if (x.curve is Polyline)
                        {
                            // Vertices within 0.06 of an earlier one are removed before PL_AO
                            // rebuilds the polyline.
                            List<Point3d> list_vertex = Functions.Get_ListVertex_PL(x.pl);
                            Functions.LoaiBoDiemTrung(list_vertex, 0.06);
                            temppl = PL_AO(list_vertex, false);
                            if (x.curve != null) list_Curve_khong_AO.Add(temppl);
                        }
                        else
                        {
                            if (x.curve != null) list_Curve_khong_AO.Add(x.curve);
                        }
                    }
                }
                //tách pl với list hk_subGt
                List<Curve> list_sub_allEnt = new List<Curve>();
                foreach (Curve x in list_Curve_khong_AO)
                {
                    // Only polylines and Lines reach the segment list; other curve types collected
                    // above are dropped here.
                    if ((x is Polyline) || (x is Polyline3d) || (x is Polyline2d))
                    {
                        DBObjectCollection subOb = new DBObjectCollection();

                        // Tách polyline thành các phân đoạn con
                        x.Explode(subOb);

                        // Thêm từng phân đoạn vào danh sách
                        if (subOb.Count > 0)
                        {
                            foreach (Curve y in subOb)
                            {
                                list_sub_allEnt.Add(y);
                            }
                        }
                    }
                    else if (x is Line)
                    {
                        // Nếu là Line thì coi như bản thân nó là một đoạn con
                        list_sub_allEnt.Add(x);
                    }
                }
                // Han Kin CacDauMut
                List<Curve> listCurve = Functions.HanKinCacDauMut(list_sub_allEnt, 0.001);
                // Each curve joined with tolerance 0.001 is drawn before the regions are built, as
                // in DuongBaoDapTongV2.
                DBObjectCollection dbCol = new DBObjectCollection();
                foreach (Curve x in listCurve)
                {
                    Functions.DrawEntity(x, tr, db);
                    dbCol.Add(x);
                }
                // Not inside a try block; a failure here reaches the caller.
                DBObjectCollection regions = Region.CreateFromCurves(dbCol);
                if (regions != null && regions.Count > 0)
                {
                    foreach (DBObject ob in regions)
                    {
                        if (ob is Region r)
                        {
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds two point lists over the stretches between consecutive crossings. The upper list
        /// takes pl_hoanthien vertices above pl_hientrang, and the lower list takes mainly
        /// pl_hientrang vertices below pl_hoanthien. It always returns a two-element list, upper
        /// then lower, holding whatever PL_PL returns for each.
        /// </summary>
        public static List<Polyline> DuongBaoTren_Duoi_ListPL_Bo(Transaction tr, Database db, Editor ed,
            Bao1MatCat item_1BaoMC, Polyline pl_hoanthien, Polyline pl_hientrang)
        {
            //đã đắp
            List<Point3d> listPtGiao = Functions.Tim_list_pt_PLxPL(pl_hientrang, pl_hoanthien);
            // Removing crossings closer than 1e-6 stops two nearly equal crossings from forming an
            // empty stretch.
            Functions.LoaiBoDiemTrung(listPtGiao, 1e-6);

            List<Point3d> list_da_dap_tren = new List<Point3d>();
            List<Point3d> list_da_dap_duoi = new List<Point3d>();

            // The X-range tests assume p1.X is less than p2.X, so the crossings must come in
            // increasing X order; otherwise no vertex falls inside a stretch.
            for (int i = 0; i < listPtGiao.Count - 1; i++)
            {
                Point3d p1 = listPtGiao[i];
                Point3d p2 = listPtGiao[i + 1];
                bool is_da_dap_tren = false;
                bool is_da_dap_duoi = false;
                int count_dap_tren = 0;
                int count_dap_duoi = 0;
                // dau_tren and dau_duoi record the list sizes before this stretch. Its points can
                // then be removed, or framed by the crossings, without touching earlier stretches.
                int dau_tren = list_da_dap_tren.Count;
                int dau_duoi = list_da_dap_duoi.Count;

                for (int ih = 0; ih < pl_hoanthien.NumberOfVertices; ih++)
                {
                    if (pl_hoanthien.GetPoint3dAt(ih).DistanceTo(p1) < 1e-6 ||
                        pl_hoanthien.GetPoint3dAt(ih).DistanceTo(p2) < 1e-6)
                    {

                    }
                    else
                    {
                        // Chỉ so sánh điểm nằm giữa đoạn thẳng trên ngang
                        if (pl_hoanthien.GetPoint3dAt(ih).X > p1.X - 1e-6 &&
                                pl_hoanthien.GetPoint3dAt(ih).X < p2.X + 1e-6)
                        {
                            // Tìm Y của điểm đó trên đường hiện trạng
                            double Yht = Functions.NoiSuyY_pl_conlai(pl_hientrang,
                                               pl_hoanthien.GetPoint3dAt(ih).X);

                            // Bắt đầu kiểm tra
                            if (pl_hoanthien.GetPoint3dAt(ih).Y > Yht)
                            {
                                // One pl_hoanthien vertex above pl_hientrang is enough to mark the
                                // upper side of this stretch. Unlike the lower side, no count is
                                // taken.
                                is_da_dap_tren = true;
                                list_da_dap_tren.Add(pl_hoanthien.GetPoint3dAt(ih));
                            }
                            else
                            {
                                // A vertex that is not above pl_hientrang is still kept when it
                                // shares X with p1 or p2 but differs in Y, which marks a vertical
                                // edge at a crossing end. For example, p1 = (5,2) and vertex (5,0)
                                // is added, but this does not raise count_dap_duoi.
                                if ((Math.Abs(pl_hoanthien.GetPoint3dAt(ih).X - p1.X) < 1e-6 &&
                                     Math.Abs(pl_hoanthien.GetPoint3dAt(ih).Y - p1.Y) > 1e-6) ||
                                     (Math.Abs(pl_hoanthien.GetPoint3dAt(ih).X - p2.X) < 1e-6 &&
                                     Math.Abs(pl_hoanthien.GetPoint3dAt(ih).Y - p2.Y) > 1e-6))
                                {
                                    list_da_dap_duoi.Add(pl_hoanthien.GetPoint3dAt(ih));
                                }
                            }
                        }
                    }
                }
                for (int i_pl = 0; i_pl < pl_hientrang.NumberOfVertices; i_pl++)
                {
                    if (pl_hientrang.GetPoint3dAt(i_pl).DistanceTo(p1) < 1e-6 ||
                        pl_hientrang.GetPoint3dAt(i_pl).DistanceTo(p2) < 1e-6)
                    {

                    }
                    else
                    {
                        // Chỉ so sánh điểm nằm giữa đoạn thẳng trên ngang
                        if (pl_hientrang.GetPoint3dAt(i_pl).X >= p1.X - 1e-6 &&
                                pl_hientrang.GetPoint3dAt(i_pl).X <= p2.X + 1e-6)
                        {
                            // Tìm Y của điểm đó trên đường hoàn thiện
                            double Yht = Functions.NoiSuyY_pl_conlai(pl_hoanthien,
                                               pl_hientrang.GetPoint3dAt(i_pl).X);
                            // Yht is the value NoiSuyY_pl_conlai returns for pl_hoanthien at this
                            // vertex's X; a ground vertex below it counts toward the lower side.
                            if (pl_hientrang.GetPoint3dAt(i_pl).Y < Yht)
                            {

                                list_da_dap_duoi.Add(pl_hientrang.GetPoint3dAt(i_pl));
                                count_dap_duoi += 1;
                            }
                            else
                            {
                                // A vertical edge at a crossing end also counts toward the lower
                                // side. Every other vertex that is not below counts toward the
                                // upper tally.
                                if ((Math.Abs(pl_hientrang.GetPoint3dAt(i_pl).X - p1.X) < 1e-6 &&
                                     Math.Abs(pl_hientrang.GetPoint3dAt(i_pl).Y - p1.Y) > 1e-6) ||
                                     (Math.Abs(pl_hientrang.GetPoint3dAt(i_pl).X - p2.X) < 1e-6 &&
                                     Math.Abs(pl_hientrang.GetPoint3dAt(i_pl).Y - p2.Y) > 1e-6))
                                {
                                    list_da_dap_duoi.Add(pl_hientrang.GetPoint3dAt(i_pl));
                                    count_dap_duoi += 1;

                                }
                                else
                                {
                                    count_dap_tren += 1;
                                }
                            }

                        }
                    }
                }
                // The lower side counts as fill only when more ground vertices lie below the
                // finished profile than above it. A tie leaves it off, and the points this
                // stretch put in the lower list are taken out again.
                if (count_dap_duoi > count_dap_tren)
                {
                    is_da_dap_duoi = true;
                }
                else
                {
                    // All points this stretch added to the lower list are removed, including any
                    // pl_hoanthien vertical-edge points, so a rejected stretch leaves no trace.
                    list_da_dap_duoi.RemoveRange(dau_duoi, list_da_dap_duoi.Count - dau_duoi);
                }
                if (is_da_dap_tren)
                {
                    // Points from all stretches go into the same two lists, so several stretches
                    // form one polyline per list, each with its own crossing ends placed around
                    // its own points.
                    list_da_dap_tren.Insert(dau_tren, listPtGiao[i]);
                    list_da_dap_tren.Add(listPtGiao[i + 1]);
                }
                if (is_da_dap_duoi)
                {
                    list_da_dap_duoi.Insert(dau_duoi, listPtGiao[i]);
                    list_da_dap_duoi.Add(listPtGiao[i + 1]);
                }
            }
            // These checks only write a message, and both use the same text. The polylines are
            // still requested from PL_PL even with fewer than two points.
            if (list_da_dap_tren.Count < 2)
            {
                ed.WriteMessage("Lý trình " + item_1BaoMC.TextLyTrinh + " không có KL đắp đất.");
            }
            if (list_da_dap_duoi.Count < 2)
            {
                ed.WriteMessage("Lý trình " + item_1BaoMC.TextLyTrinh + " không có KL đắp đất.");
            }

            Polyline baodaptren = PL_PL(tr, db, list_da_dap_tren, "hk_baodaptren", 56, false);
            Polyline baodapduoi = PL_PL(tr, db, list_da_dap_duoi, "hk_baodapduoi", 117, false);

            List<Polyline> ketQua = new List<Polyline>();
            ketQua.Add(baodaptren);
            ketQua.Add(baodapduoi);
            return ketQua;
        }

        /// <summary>
        /// Cuts plBaoTong along the vertical at item_1BaoMC.ptTim.X and returns a new polyline for
        /// the side named by ben. Only the exact strings "Trái" and "Phải" select a side; any other
        /// value returns null. plBaoTong itself is changed, because the cut points are inserted
        /// into it.
        /// </summary>
        public static Polyline DuongBao1Ben(Transaction tr, Database db, Editor ed,
            Polyline plBaoTong, Bao1MatCat item_1BaoMC, string ben)
        {
            // kiêm tra null
            if (plBaoTong == null)
            {
                ed.WriteMessage("\nKhông tìm thấy pl hk_bao tổng");
                return null;
            }
            // Đoạn thẳng đứng là LoxM , LoxN;
            Point3d ptLoxMYlonnhat = new Point3d(item_1BaoMC.ptTim.X, item_1BaoMC.ptMax.Y, 0);
            Point3d ptLoxMYnhonhat = new Point3d(item_1BaoMC.ptTim.X, item_1BaoMC.ptMin.Y, 0);

            Line ld = new Line(ptLoxMYlonnhat, ptLoxMYnhonhat);

            // list_pt_Giao
            List<Point3d> listPt = Functions.Tim_list_pt_CurveAvohan_x_CurveBhuuhan(ld, plBaoTong);

            if (listPt.Count >= 2)
            {
                // tìm 2 điểm giao có độ cao lớn nhất, nhỏ nhất
                Point3d pt_yLn = listPt[0];
                Point3d pt_yNn = listPt[listPt.Count - 1];
                Point3d pt_yLonNhat = new Point3d();
                Point3d pt_yNhoNhat = new Point3d();
                if (pt_yLn.Y > pt_yNn.Y)
                {
                    pt_yLonNhat = pt_yLn;
                    pt_yNhoNhat = pt_yNn;
                }
                else
                {
                    pt_yLonNhat = pt_yNn;
                    pt_yNhoNhat = pt_yLn;
                }
                // Convert to write enable plbaotong
                if (!plBaoTong.IsWriteEnabled)
                {
                    plBaoTong.UpgradeOpen();
                }
                //chèn 2 điểm này vào polyline Bao tổng
                Functions.ChenDiemVaoPolyline(plBaoTong, pt_yLonNhat, ed);
                Functions.ChenDiemVaoPolyline(plBaoTong, pt_yNhoNhat, ed);
                // tìm đường bao 
                // tìm các vertex Bên phải so với LoxM
                List<Point3d> list_Pt_Phai = new List<Point3d>();
                // tìm các vertex Bên Trái so với LoxM
                List<Point3d> list_Pt_Trai = new List<Point3d>();
                for (int i = 0; i < plBaoTong.NumberOfVertices; i++)
                {
                    Point3d vertex = plBaoTong.GetPoint3dAt(i);
                    // Both tests include a 1e-6 margin, so vertices on the line, such as the two
                    // inserted points, go into both lists. For example, with ptTim.X = 10, a
                    // vertex at X = 10.0000005 is in both.
                    if (vertex.X >= ptLoxMYlonnhat.X - 1e-6)
                    {
                        list_Pt_Phai.Add(vertex);
                    }
                    if (vertex.X <= ptLoxMYlonnhat.X + 1e-6)
                    {
                        list_Pt_Trai.Add(vertex);
                    }
                }
                Polyline pl;
                if (ben == "Trái")
                {
                    pl = PL_PL(tr, db, list_Pt_Trai, "hk_plbaodapdat_1ben", 84, true);
                    return pl;

                }
                else if (ben == "Phải")
                {
                    pl = PL_PL(tr, db, list_Pt_Phai, "hk_plbaodapdat_1ben", 130, true);
                    return pl;
                }
            }
            else
            {
                // tức là Loxm nằm trong hoặc ngoài vùng bao tổng

                Polyline pl_b = null;
                for (int i = 0; i < plBaoTong.NumberOfVertices; i++)
                {
                    Point3d vertex = plBaoTong.GetPoint3dAt(i);
                    // Example: if the first such vertex lies at ptTim.X + 2 and ben is "Trái", the
                    // loop breaks and null is returned. If every vertex lies within 1e-6 of the
                    // line, null is returned too.
                    if (vertex.X > item_1BaoMC.ptTim.X + 1e-6)
                    {
                        // Bên Phải

                        if (ben == "Phải")
                        {
                            pl_b = PL_PL(tr, db, Functions.Get_ListVertex_PL(plBaoTong),
                                "hk_plbaodapdat_1ben", 130, true);
                        }
                        break;
                    }
                    if (vertex.X < item_1BaoMC.ptTim.X - 1e-6)
                    {
                        // Bên trái

                        if (ben == "Trái")
                        {
                            pl_b = PL_PL(tr, db, Functions.Get_ListVertex_PL(plBaoTong),
                                "hk_plbaodapdat_1ben", 84, true);
                        }
                        break;
                    }
                }
                return pl_b;
            }
            // Reached when two or more intersections were found but ben matched neither side name.
            return null;
        }
        #endregion
    }
}
