/*
 * Turns cross-section points into labelled point blocks measured from a centre point. Each point
 * gets a distance, which is its horizontal gap to the centre's X. It also gets a level, which is
 * the design level plus the point's height above or below the centre. Points are split into a left
 * list, a centre list and a right list, sorted, and drawn through Functions.ChenBlockDiem as
 * HK_BlockDiemTrai, HK_BlockDiemTim and HK_BlockDiemPhai, with left and right numbered from 1 and
 * the centre from 0. The three methods differ in where the points come from: a point list merged
 * with existing blocks, a vertex list refused when it meets existing blocks, or polylines split at
 * the centre. All writes go through the caller's transaction.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace IxtaZa
{
    internal partial class CL_Ve
    {
        /// <summary>
        /// Places blocks for the given points and re-draws, in the same pass, the left and right
        /// point blocks already inside the section's box, so one numbering runs over old and new
        /// points. It returns how many blocks were inserted, re-drawn ones included; for example, 3
        /// new left points plus 2 old left blocks in the box count 5.
        /// </summary>
        public static int TaoDiemCDKC_thu_cong(Database db, Transaction tr, Editor ed, List<Point3d> listPointCanVe, Point3d TimMC, double CDTK, List<EntInfo> ListEnt, Bao1MatCat bao1MatCat, string layerName)
        {
            List<DiemCDKC> list_DiemLon = new List<DiemCDKC>();
            List<DiemCDKC> list_bang = new List<DiemCDKC>();
            List<DiemCDKC> list_DiemNho = new List<DiemCDKC>();

            // Counts every block inserted by the three drawing loops at the end.
            int dem = 0;
            foreach (Point3d p in listPointCanVe)
            {// listVertex là list tọa độ điểm đã bị sort asc theo toạ độ X 
                foreach (EntInfo itEntDaTao in ListEnt)
                {
                    if (itEntDaTao != null && itEntDaTao.type == "BlockReference" && (itEntDaTao.name == "HK_BlockDiemTrai" || itEntDaTao.name == "HK_BlockDiemTim" || itEntDaTao.name == "HK_BlockDiemPhai"))
                    {
                        if (Functions.is_2DiemTrungNhau(p, itEntDaTao.position))
                        {

                        }
                    }
                }
                // bắt đầuu tính Cao Độ 
                double CaoDo = 0;
                double KhoangCach = 0;

                // The left test comes first, so a point even slightly left of the centre goes to
                // the left list. Only points from the centre's X up to 1e-6 to its right reach the
                // centre branch; all other points go right.
                if (TimMC.X > p.X)
                {
                    KhoangCach = TimMC.X - p.X;
                    // Both inner branches give CDTK + (p.Y - TimMC.Y). For example, with the
                    // centre at (100, 50), CDTK 12.5 and p at (92, 47), KhoangCach is 8 and CaoDo
                    // is 12.5 - 3 = 9.5.
                    if (TimMC.Y > p.Y)
                    {
                        CaoDo = CDTK - (TimMC.Y - p.Y);
                    }
                    else if (TimMC.Y <= p.Y)
                    {
                        CaoDo = CDTK + (p.Y - TimMC.Y);
                    }
                    // The false flag marks a newly computed point; entries rebuilt from existing
                    // blocks below pass true.
                    list_DiemLon.Add(new DiemCDKC(CaoDo, KhoangCach, p, false));
                }
                else if (Math.Abs(TimMC.X - p.X) < 0.000001)
                {
                    // This is the raw difference, so it is a value smaller than 1e-6 in size,
                    // possibly negative, which rounds to zero at two places.
                    KhoangCach = TimMC.X - p.X;
                    if (TimMC.Y > p.Y)
                    {
                        CaoDo = CDTK - (TimMC.Y - p.Y);
                    }
                    else if (TimMC.Y <= p.Y)
                    {
                        CaoDo = CDTK + (p.Y - TimMC.Y);
                    }
                    list_bang.Add(new DiemCDKC(CaoDo, KhoangCach, p));
                }
                else if (TimMC.X < p.X) // else của 3 If 
                {
                    // Right-side distance is measured the other way round so it stays positive.
                    KhoangCach = p.X - TimMC.X;
                    if (TimMC.Y > p.Y)
                    {
                        CaoDo = CDTK - (TimMC.Y - p.Y);
                    }
                    else if (TimMC.Y <= p.Y)
                    {
                        CaoDo = CDTK + (p.Y - TimMC.Y);
                    }
                    list_DiemNho.Add(new DiemCDKC(CaoDo, KhoangCach, p, false));
                }
            }
            list_DiemLon.Sort((a, b) => a.KC.CompareTo(b.KC));
            list_bang.Sort((a, b) => a.KC.CompareTo(b.KC));
            list_DiemNho.Sort((a, b) => a.KC.CompareTo(b.KC));
            // The entity list is read again from the database so the scan sees the blocks as they
            // are now. Reassigning the parameter leaves the caller's list reference unchanged.
            ListEnt = Functions.Get_Ent_All(tr, db);// update ListEnt với data mới Nhấ ngay sau khi vẽ xong Part 1
            foreach (EntInfo itEntDaTao in ListEnt)
            {
                // A null entry ends the whole scan, so entries after it are not looked at.
                if (itEntDaTao == null) break;
                // Only left and right point blocks are gathered here; existing centre blocks stay
                // as they are.
                if (itEntDaTao.type == "BlockReference" && (itEntDaTao.name == "HK_BlockDiemTrai" || itEntDaTao.name == "HK_BlockDiemPhai"))
                {

                    // A block is taken only if its bounding box overlaps or lies inside the
                    // section's box from ptMin to ptMax, so blocks of other sections are left
                    // alone.
                    HCN hcn1 = new HCN(bao1MatCat.ptMin, bao1MatCat.ptMax);
                    HCN hcn2 = new HCN(itEntDaTao.hop.MinPoint, itEntDaTao.hop.MaxPoint);
                    if (!Functions.is_2HCN_GiaoNhau_hoac_LongNhau(hcn1, hcn2)) continue;

                    if (itEntDaTao.name == "HK_BlockDiemTrai")
                    {
                        double item_KhoangCach = 0d;
                        double item_CaoDo = 0d;
                        // Distance and level are read back from the block's KC and CD attributes,
                        // matched without regard to case and parsed with the invariant culture. A
                        // missing attribute leaves 0, and text that is not a number makes
                        // double.Parse throw.
                        foreach (KeyValuePair<string, string> kvp in itEntDaTao.attributes)
                        {
                            if (kvp.Key.Equals("KC", StringComparison.InvariantCultureIgnoreCase))
                            {
                                item_KhoangCach = double.Parse(kvp.Value, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else if (kvp.Key.Equals("CD", StringComparison.InvariantCultureIgnoreCase))
                            {
                                item_CaoDo = double.Parse(kvp.Value, System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }

                        // The old block's position and values are kept and marked true, then the
                        // block itself is erased so only the re-drawn copy remains.
                        list_DiemLon.Add(new DiemCDKC(item_CaoDo, item_KhoangCach, itEntDaTao.position, true));
                        //_______________ Bắt đầu xoá Block cho trùng khớp code
                        Entity ent = tr.GetObject(itEntDaTao.id, OpenMode.ForWrite) as Entity;
                        if (ent != null)
                        {
                            ent.Erase();
                        }
                    }
                    else if (itEntDaTao.name == "HK_BlockDiemPhai")
                    {
                        double item_KhoangCach = 0d;
                        double item_CaoDo = 0d;
                        foreach (KeyValuePair<string, string> kvp in itEntDaTao.attributes)
                        {
                            if (kvp.Key.Equals("KC", StringComparison.InvariantCultureIgnoreCase))
                            {
                                item_KhoangCach = double.Parse(kvp.Value, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else if (kvp.Key.Equals("CD", StringComparison.InvariantCultureIgnoreCase))
                            {
                                item_CaoDo = double.Parse(kvp.Value, System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }

                        // Same as the left case: keep the values for re-drawing, then erase the
                        // old right block.
                        list_DiemNho.Add(new DiemCDKC(item_CaoDo, item_KhoangCach, itEntDaTao.position, true));
                        // Bắt đầu xoá Block cho trùng khớp code
                        Entity ent = tr.GetObject(itEntDaTao.id, OpenMode.ForWrite) as Entity;
                        if (ent != null)
                        {
                            ent.Erase();
                        }
                    }
                }
            }
            // Sorting again after the merge puts old and new points in one order by distance,
            // nearest the centre first, and the numbering below follows that order. For example,
            // new left points at distances 2 and 9 with an old one at 5 are numbered 1, 2 and 3 in
            // the order 2, 5, 9.
            list_DiemLon.Sort((a, b) => a.KC.CompareTo(b.KC));
            list_bang.Sort((a, b) => a.KC.CompareTo(b.KC));
            list_DiemNho.Sort((a, b) => a.KC.CompareTo(b.KC));
            // Ve điểm nhỏ list_DiemLon
            int thutu = 1;
            foreach (DiemCDKC item_Diem in list_DiemLon)
            {
                // Distance and level are rounded to 2 places, with halves going away from zero,
                // and written with the invariant culture so the decimal mark is a point. The area
                // passed is 0.
                Functions.ChenBlockDiem(db, tr, item_Diem.Position, "HK_BlockDiemTrai",
                    Math.Round(item_Diem.KC, 2, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    Math.Round(item_Diem.CD, 2, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    thutu.ToString(CultureInfo.InvariantCulture), layerName, 0d);
                thutu++;
                dem++;
            }
            // Ve điểm bằng list_bang
            int thutu_bang = 0;
            foreach (DiemCDKC item_Diem in list_bang)
            {
                // Centre points are numbered from 0, while the two sides start at 1.
                Functions.ChenBlockDiem(db, tr, item_Diem.Position, "HK_BlockDiemTim",
                    Math.Round(item_Diem.KC, 2, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    Math.Round(item_Diem.CD, 2, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    thutu_bang.ToString(CultureInfo.InvariantCulture), layerName, 0d);
                thutu_bang++;
                dem++;
            }
            // Ve điểm lớn list_DiemNho
            int thutu_lon = 1;
            foreach (DiemCDKC item_Diem in list_DiemNho)
            {
                Functions.ChenBlockDiem(db, tr, item_Diem.Position, "HK_BlockDiemPhai",
                    Math.Round(item_Diem.KC, 2, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    Math.Round(item_Diem.CD, 2, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    thutu_lon.ToString(CultureInfo.InvariantCulture), layerName, 0d);
                thutu_lon++;
                dem++;
            }
            // This total includes the re-drawn old blocks as well as the new points.
            return dem;
        }
        /// <summary>
        /// Places point blocks for a vertex list, but draws nothing at all if any vertex coincides
        /// with an existing point block of any of the three kinds. Values are rounded to 3 places,
        /// and Area_dao is passed to every block.
        /// </summary>
        public static void TaoDiemCDKC(Database db, Transaction tr, Editor ed, List<Point3d> listVertex, List<EntInfo> ListEnt, Bao1MatCat item_Bao1MC, string layerName, double Area_dao)
        {
            List<DiemCDKC> list_DiemLon = new List<DiemCDKC>();
            List<DiemCDKC> list_bang = new List<DiemCDKC>();
            List<DiemCDKC> list_DiemNho = new List<DiemCDKC>();
            double maxCD = 0;
            double maxKC = double.MinValue;// max KhoangCach
            double maxKCDiemNho = double.MinValue;
            foreach (Point3d p in listVertex)
            {// listVertex là list tọa độ điểm đã bị sort asc theo toạ độ X 
                foreach (EntInfo itEntDaTao in ListEnt)
                {
                    if (itEntDaTao != null && itEntDaTao.type == "BlockReference" && (itEntDaTao.name == "HK_BlockDiemTrai" || itEntDaTao.name == "HK_BlockDiemTim" || itEntDaTao.name == "HK_BlockDiemPhai"))
                    {
                        // Blocks are only inserted after this loop, so returning here leaves the
                        // drawing unchanged even when earlier vertices passed the check. The
                        // method ends once the message box is closed.
                        if (Functions.is_2DiemTrungNhau(p, itEntDaTao.position))
                        {
                            ed.WriteMessage("\nđã trùng");
                            System.Windows.Forms.MessageBox.Show("Trùng các điểm đã tạo trước đây. Bạn có muốn tạo lại điểm không?");
                            return;
                        }
                    }
                }
                // bắt đầuu tính Cao Độ 
                double CDTaiKhoanDao = double.Parse(item_Bao1MC.CDTK, System.Globalization.CultureInfo.InvariantCulture);
                double CaoDo = 0;
                double KhoangCach = 0;

                // Same split as above: left is tested first, and the centre branch only catches
                // points from the centre's X up to 1e-6 to its right.
                if (item_Bao1MC.ptTim.X > p.X)
                {
                    KhoangCach = item_Bao1MC.ptTim.X - p.X;
                    if (item_Bao1MC.ptTim.Y > p.Y)
                    {
                        // The level is the design level shifted by the point's height relative to
                        // the centre: CDTK + (p.Y - ptTim.Y).
                        CaoDo = CDTaiKhoanDao - (item_Bao1MC.ptTim.Y - p.Y);
                    }
                    else if (item_Bao1MC.ptTim.Y <= p.Y)
                    {
                        CaoDo = CDTaiKhoanDao + (p.Y - item_Bao1MC.ptTim.Y);
                    }
                    list_DiemLon.Add(new DiemCDKC(CaoDo, KhoangCach, p));
                    if (KhoangCach > maxKC) maxKC = KhoangCach;
                }
                else if (Math.Abs(item_Bao1MC.ptTim.X - p.X) < 0.000001)
                {
                    KhoangCach = item_Bao1MC.ptTim.X - p.X;
                    if (item_Bao1MC.ptTim.Y > p.Y)
                    {
                        CaoDo = CDTaiKhoanDao - (item_Bao1MC.ptTim.Y - p.Y);
                    }
                    else if (item_Bao1MC.ptTim.Y <= p.Y)
                    {
                        CaoDo = CDTaiKhoanDao + (p.Y - item_Bao1MC.ptTim.Y);
                    }
                    list_bang.Add(new DiemCDKC(CaoDo, KhoangCach, p));
                }
                else if (item_Bao1MC.ptTim.X < p.X) // else của 3 If 
                {
                    KhoangCach = p.X - item_Bao1MC.ptTim.X;
                    if (item_Bao1MC.ptTim.Y > p.Y)
                    {
                        CaoDo = CDTaiKhoanDao - (item_Bao1MC.ptTim.Y - p.Y);
                    }
                    else if (item_Bao1MC.ptTim.Y <= p.Y)
                    {
                        CaoDo = CDTaiKhoanDao + (p.Y - item_Bao1MC.ptTim.Y);
                    }
                    list_DiemNho.Add(new DiemCDKC(CaoDo, KhoangCach, p));
                    if (KhoangCach > maxKCDiemNho) maxKCDiemNho = KhoangCach;
                }
            }
            // Sorting by distance makes each side's numbering run outward from the centre.
            list_DiemLon.Sort((a, b) => a.KC.CompareTo(b.KC));
            list_bang.Sort((a, b) => a.KC.CompareTo(b.KC));
            list_DiemNho.Sort((a, b) => a.KC.CompareTo(b.KC));
            // Ve điểm nhỏ list_DiemLon
            int thutu = 1;
            foreach (DiemCDKC item_Diem in list_DiemLon)
            {
                // Rounded to 3 places with halves away from zero, in the invariant culture.
                Functions.ChenBlockDiem(db, tr, item_Diem.Position, "HK_BlockDiemTrai",
                    Math.Round(item_Diem.KC, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    Math.Round(item_Diem.CD, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    thutu.ToString(CultureInfo.InvariantCulture), layerName, Area_dao);
                thutu++;
            }
            // Ve điểm Bang list_bang
            int thutu_bang = 0;
            // Centre blocks start at 0, and each side starts at 1.
            foreach (DiemCDKC item_Diem in list_bang)
            {
                Functions.ChenBlockDiem(db, tr, item_Diem.Position, "HK_BlockDiemTim",
                    Math.Round(item_Diem.KC, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    Math.Round(item_Diem.CD, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    thutu_bang.ToString(CultureInfo.InvariantCulture), layerName, Area_dao);
                thutu_bang++;
            }
            // Ve điểm lớn list_DiemNho
            int thutu_lon = 1;
            foreach (DiemCDKC item_Diem in list_DiemNho)
            {
                Functions.ChenBlockDiem(db, tr, item_Diem.Position, "HK_BlockDiemPhai",
                    Math.Round(item_Diem.KC, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    Math.Round(item_Diem.CD, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    thutu_lon.ToString(CultureInfo.InvariantCulture), layerName, Area_dao);
                thutu_lon++;
            }
        }// end function
        /// <summary>
        /// Builds points from the polylines of a cross-section. A polyline reaching both sides of
        /// the centre's X is split at its centre point, and one-sided polylines are added whole to
        /// their side. The left, centre and right points are then inserted. Every block also gets
        /// the same totals: summed area when isDaoKin is set, summed polyline length, and the reach
        /// of each side from the centre.
        /// </summary>
        public static void TaoDiemCDKC_input_PL(Database db, Transaction tr, Editor ed, List<Polyline> ListPL, Bao1MatCat item_Bao1MC, string layerName, bool isDaoKin = false)
        {
            Point3d ptTim = item_Bao1MC.ptTim;
            double tongChieuDaiPL = 0;
            double Area_dao = 0;
            // maxKC tracks the smallest X found on the left and starts at double.MaxValue so any
            // point replaces it; maxKCkt tracks the largest X on the right.
            double maxKC = double.MaxValue;
            double maxKCkt = double.MinValue;
            Point3d maxKC_pt = new Point3d();
            Point3d maxKC_ktra_pt = new Point3d();
            List<Point3d> DiemLon_List = new List<Point3d>();//DiemLon
            List<Point3d> DiemNho_List = new List<Point3d>();
            // The centre point carries over between polylines, so a later crossing polyline can
            // overwrite it; the last one set is the one drawn.
            Nullable<Point3d> DiemBang_pt = null;
            foreach (Polyline pl in ListPL)
            {// tách List PL thành 2 UList add Điểm lớn đầu tiên và Điểm Nhỏ đầu tiên 
                // Area is only summed for isDaoKin; otherwise every block receives 0.
                if (isDaoKin) Area_dao += pl.Area;
                // These flags record whether any vertex lies strictly left or strictly right of
                // the centre. Vertices exactly on the centre's X set neither, so a polyline lying
                // only on that X adds no points.
                bool isVertexhonduoc = false;
                bool isVertexBehonduoc = false;
                // Xác định 2 Vertex lớn nhất và nhỏ nhất đại diện cho 2 đầu mép đào 
                List<Point3d> temp_list = new List<Point3d>();
                for (int i = 0; i < pl.NumberOfVertices; ++i)
                {
                    Point3d p = pl.GetPoint3dAt(i);
                    if (p.X < ptTim.X) isVertexhonduoc = true;
                    if (p.X > ptTim.X) isVertexBehonduoc = true;
                    temp_list.Add(p);
                }
                if (isVertexhonduoc && isVertexBehonduoc)
                {// Xử lí điểm và line handle 2 điểm đó 
                    // A vertical line through the centre, spanning the section box's height, is
                    // used to find where the polyline crosses the centre.
                    Point3d ptap = new Point3d(ptTim.X, item_Bao1MC.ptMin.Y, 0);
                    Point3d ptbp = new Point3d(ptTim.X, item_Bao1MC.ptMax.Y, 0);
                    Line line_pt = new Line(ptap, ptbp);// dâ là một đường thẳng
                    #region Điểm bằng
                    // A vertex within 1e-6 of the centre's X is taken first, but the first
                    // intersection with the vertical line, when there is one, replaces it.
                    for (int i = 0; i < pl.NumberOfVertices; i++)
                    {
                        Point3d p = pl.GetPoint3dAt(i);
                        if (Math.Abs(p.X - ptTim.X) < 0.000001)
                        {
                            DiemBang_pt = new Point3d(p.X, p.Y, p.Z);
                            break;// gặp trường hợp này break luôn
                        }
                    }
                    List<Point3d> List_kqua = Functions.Tim_list_pt_CurveAhuuhan_x_CurveBhuuhan(pl, line_pt);
                    // The line is only a temporary object for the intersection and is never added
                    // to the database.
                    line_pt.Dispose();
                    if (List_kqua.Count > 0)
                    {
                        DiemBang_pt = new Point3d(List_kqua[0].X, List_kqua[0].Y, List_kqua[0].Z);
                    }
                    #endregion
                    #region restyle code Tạo điểm list DiemLon và list DiemNho
                    // This call is made before the first and last vertices are read, so diemdauPL
                    // and diemcuoiPL are the ends as they stand after it. The left part runs from
                    // diemdauPL to the centre point, and the right part from the centre point to
                    // diemcuoiPL.
                    Functions.SapXep_VertexPL_Ho_TheoChieuXTang(tr, pl.Id);
                    Point3d diemdauPL = pl.GetPoint3dAt(0);
                    Point3d diemcuoiPL = pl.GetPoint3dAt(pl.NumberOfVertices - 1);
                    // Points of left-only polylines met earlier are turned round here and back by
                    // the reversal below, so they keep their order and follow this polyline's.
                    DiemLon_List.Reverse();
                    // This counts the right points already inserted from this polyline and is used
                    // as the insert position, so they stay in vertex order ahead of earlier right
                    // points.
                    int soDiemNho = 0;
                    // DiemBang_pt must hold a value here, since reading Value on an empty Nullable
                    // throws. An end that coincides with the centre point is skipped so the centre
                    // is not drawn again as a side point.
                    if (!Functions.is_2DiemTrungNhau(diemdauPL, DiemBang_pt.Value))// Trong trường hợp bình thường 
                        DiemLon_List.Add(diemdauPL);
                    for (int i = 0; i < pl.NumberOfVertices; ++i)
                    {
                        Point3d p = pl.GetPoint3dAt(i);
                        // Each vertex is tested against both parts, so a vertex on the stretch
                        // from start to centre joins the left list and one on the stretch from
                        // centre to end joins the right list.
                        if (Functions.is_P_namGiuaDoanPL_AB(pl, p, diemdauPL, DiemBang_pt.Value))
                        {
                            DiemLon_List.Add(p);
                        }
                        if (Functions.is_P_namGiuaDoanPL_AB(pl, p, DiemBang_pt.Value, diemcuoiPL))
                        {
                            // Right points of this polyline go before those of right-only
                            // polylines met earlier, which lie further out.
                            DiemNho_List.Insert(soDiemNho++, p);
                        }
                    }
                    // Trace: earlier left points [a, b] become [b, a]; adding start d0 and left
                    // vertices v1, v2 gives [b, a, d0, v1, v2]; this reversal gives [v2, v1, d0,
                    // a, b].
                    DiemLon_List.Reverse();
                    // The end point goes right after this polyline's right vertices, for example
                    // [r1, r2, e, c] where c is an earlier right point.
                    if (!Functions.is_2DiemTrungNhau(diemcuoiPL, DiemBang_pt.Value))// Trong trường hợp bình thường 
                        DiemNho_List.Insert(soDiemNho, diemcuoiPL);
                    #endregion
                }
                else if (isVertexhonduoc && !isVertexBehonduoc)
                {
                    // 06.01.24 Kiểm tra nếu điểm đầu nhỏ hơn điểm cuối 1 cái nó thì đào
                    if (temp_list[0].X < temp_list[temp_list.Count - 1].X) temp_list.Reverse();
                    // Here temp_list starts at its larger X. If this polyline starts further left
                    // than the list's first point, it goes after the existing points; otherwise it
                    // goes in front. For example, with the list starting at X 40, a polyline
                    // starting at 30 is appended, while one starting at 45 is put first.
                    if (DiemLon_List.Count > 0)
                    {
                        if (temp_list[0].X < DiemLon_List[0].X)
                        {
                            DiemLon_List.AddRange(temp_list);
                        }
                        else
                        {
                            DiemLon_List.InsertRange(0, temp_list);
                        }
                    }
                    else
                    {
                        DiemLon_List.InsertRange(0, temp_list);
                    }
                }
                else if (!isVertexhonduoc && isVertexBehonduoc)
                {
                    // Mirror of the left case: temp_list is turned to start at its smaller X. It
                    // is appended when it starts further right than the list's first point and put
                    // in front otherwise.
                    if (temp_list[0].X > temp_list[temp_list.Count - 1].X) temp_list.Reverse();
                    if (DiemNho_List.Count > 0)
                    {
                        if (temp_list[0].X > DiemNho_List[0].X)
                        {
                            DiemNho_List.AddRange(temp_list);
                        }
                        else
                        {
                            DiemNho_List.InsertRange(0, temp_list);
                        }
                    }
                    else
                    {
                        DiemNho_List.InsertRange(0, temp_list);
                    }
                }
                // Length is summed for every polyline, whichever side it lies on.
                tongChieuDaiPL += Functions.GetCurveLength(pl);
                // những vertex minX maxX làm 2 điểm đại diện cho 2 mép đào
                foreach (Point3d p in DiemLon_List)
                {
                    // These scans run over the whole, growing lists after each polyline. The final
                    // values are therefore the leftmost left point and the rightmost right point
                    // across all polylines.
                    if (p.X < maxKC)
                    {// tích luỹ để tìm giá trị min này 
                        maxKC = p.X;
                        maxKC_pt = p;
                    }
                }

                foreach (Point3d p in DiemNho_List)
                {
                    if (p.X > maxKCkt)
                    {// tích luỹ để tìm giá trị max này 
                        maxKCkt = p.X;
                        maxKC_ktra_pt = p;
                    }
                }
            }

            double chiemDungTrai = 0d;
            double chiemDungPhai = 0d;

            // This gives the distances from the centre to the two outer edges. For example, with
            // the centre at X 50.0 and the leftmost point at 38.2, chiemDungTrai is 11.8. If a side
            // has no points, its distance stays 0.
            if (DiemLon_List.Count > 0) chiemDungTrai = Math.Abs(maxKC_pt.X - ptTim.X);
            if (DiemNho_List.Count > 0) chiemDungPhai = Math.Abs(maxKC_ktra_pt.X - ptTim.X);
            // Left points are numbered from 1 in list order.
            int thutu = 1;
            if (DiemLon_List.Count > 0)
            {
                foreach (Point3d p in DiemLon_List)
                {
                    // The distance is the horizontal gap, and the level is CDTK shifted by the
                    // height difference. For example, with the centre at Y 20, CDTK 15.0 and a
                    // point at Y 18.6, chenhCao is 1.4 and the level is 13.6.
                    double KhoangCach = Math.Abs(p.X - ptTim.X);
                    double chenhCao = Math.Abs(p.Y - ptTim.Y);
                    double CDpt = 0d;
                    if (p.Y < ptTim.Y)
                    {
                        CDpt = double.Parse(item_Bao1MC.CDTK, CultureInfo.InvariantCulture) - chenhCao;
                    }
                    else
                    {
                        CDpt = double.Parse(item_Bao1MC.CDTK, CultureInfo.InvariantCulture) + chenhCao;
                    }
                    // Every block from this run gets the same area, side reaches and total length;
                    // only position, distance, level and number differ.
                    Functions.ChenBlockDiem(db, tr, p, "HK_BlockDiemTrai",
                    Math.Round(KhoangCach, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    Math.Round(CDpt, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    thutu.ToString(CultureInfo.InvariantCulture), layerName, Area_dao, 0d, 0d, chiemDungTrai, chiemDungPhai, tongChieuDaiPL);
                    thutu++;
                }
            }
            // A centre block is drawn only if some crossing polyline gave a centre point. It is
            // numbered 0.
            if (DiemBang_pt.HasValue)
            {
                double KhoangCach = Math.Abs(DiemBang_pt.Value.X - ptTim.X);
                double chenhCao = Math.Abs(DiemBang_pt.Value.Y - ptTim.Y);
                double CDpt = 0d;
                if (DiemBang_pt.Value.Y < ptTim.Y)
                {
                    CDpt = double.Parse(item_Bao1MC.CDTK, CultureInfo.InvariantCulture) - chenhCao;
                }
                else
                {
                    CDpt = double.Parse(item_Bao1MC.CDTK, CultureInfo.InvariantCulture) + chenhCao;
                }
                Functions.ChenBlockDiem(db, tr, DiemBang_pt.Value, "HK_BlockDiemTim",
                    Math.Round(KhoangCach, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    Math.Round(CDpt, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    0.ToString(CultureInfo.InvariantCulture), layerName, Area_dao, 0d, 0d, chiemDungTrai, chiemDungPhai, tongChieuDaiPL);
            }


            // Right points are numbered from 1 in list order, separately from the left points.
            int thutu_kt = 1;
            if (DiemNho_List.Count > 0)
            {
                foreach (Point3d p in DiemNho_List)
                {
                    double KhoangCach = Math.Abs(p.X - ptTim.X);
                    double chenhCao = Math.Abs(p.Y - ptTim.Y);
                    double CDpt = 0d;
                    if (p.Y < ptTim.Y)
                    {
                        CDpt = double.Parse(item_Bao1MC.CDTK, CultureInfo.InvariantCulture) - chenhCao;
                    }
                    else
                    {
                        CDpt = double.Parse(item_Bao1MC.CDTK, CultureInfo.InvariantCulture) + chenhCao;
                    }
                    Functions.ChenBlockDiem(db, tr, p, "HK_BlockDiemPhai",
                    Math.Round(KhoangCach, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    Math.Round(CDpt, 3, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture),
                    thutu_kt.ToString(CultureInfo.InvariantCulture), layerName, Area_dao, 0d, 0d, chiemDungTrai, chiemDungPhai, tongChieuDaiPL);
                    thutu_kt++;
                }
            }

        }
    }
}
