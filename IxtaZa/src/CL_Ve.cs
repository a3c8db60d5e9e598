/*
 * Slices a set of closed outlines into successive layers for one side, "Trái" or "Phải", and
 * inserts labelled point blocks for each layer. PLD_V2 first drops duplicate outlines and measures
 * their height from LineTaoDoc_Dinh, warning when the requested thicknesses add up to more than
 * that height. Each pass of its loop picks a thickness and builds two cut lines one thickness
 * apart. It keeps the stretches of each cut that lie inside each outline, pairs them into parts
 * and closes each part into a ring for PL_Area, summing area and width per outline, then inserts a
 * block at each first-face edge point. LineTaoDoc_Dinh is the state carried between passes: it is
 * replaced by the offset cut each time, and the loop stops once LineDay.StartPoint lies within
 * 0.001 of it or a line turns null. The transaction passed in is handed to the vertex sort,
 * PL_Area and ChenBlockDiem.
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
using System.Windows.Forms;

namespace IxtaZa
{
    internal partial class CL_Ve
    {
        /// <summary>
        /// Returns without drawing when no distinct outline remains, when LineTaoDoc_Dinh is null,
        /// or when no outline vertex lies off that line. LineTaoDoc_Dinh is reassigned inside, so
        /// only this method's copy walks toward LineDay and the caller's line is left where it was.
        /// STT_Lop_BatDau is the label of the first layer's blocks. listChieuDayPL needs at least
        /// one value, because a pass past its end reads its last entry.
        /// </summary>
        public static void PLD_V2(Transaction tr, Document doc, Editor ed, Database db, Bao1MatCat bao1MatCat, string layerNameDiem, Line LineTaoDoc_Dinh, List<double> listChieuDayPL, string Ben, double ChieuDayLopCuoiMin, List<Polyline> List_PL_bao_dap, int STT_Lop_BatDau, bool DapTuDuoiLen, Line LineDay)
        {
            // Keeps the first of any outlines that match an earlier kept one in area, full length
            // and lower-left extents corner, each within 0.001. For example, two copies of the
            // same polyline at the same place yield one entry, so that region is not cut and
            // labelled twice.
            List<Polyline> uniqueOutlines = new List<Polyline>();
            foreach (Polyline pl in List_PL_bao_dap)
            {
                bool isDuplicate = false;
                foreach (Polyline pl2 in uniqueOutlines)
                {
                    // Distance at EndParam is the whole length of the polyline, including the
                    // closing segment when it is closed.
                    double length1 = pl.GetDistanceAtParameter(pl.EndParam);
                    double length2 = pl2.GetDistanceAtParameter(pl2.EndParam);
                    if (Math.Abs(pl.Area - pl2.Area) < 0.001 && Math.Abs(length1 - length2) < 0.001 && pl.GeometricExtents.MinPoint.DistanceTo(pl2.GeometricExtents.MinPoint) < 0.001)
                    {
                        isDuplicate = true;
                        break;
                    }
                }
                if (!isDuplicate)
                {
                    uniqueOutlines.Add(pl);
                }
            }
            // The sum of the requested thicknesses is used only for the height warning below.
            int layerCount = 0;
            double totalThickness = 0.0;
            foreach (double thickness in listChieuDayPL)
            {
                totalThickness += thickness;
                layerCount++;
            }
            Point3d farthestPoint = default(Point3d);
            double boundaryHeight = double.MinValue;
            double maxDistance = double.MinValue;
            if (uniqueOutlines.Count == 0)
            {
                ed.WriteMessage("\nKhông có đường bao bên: " + Ben);
                return;
            }
            if (LineTaoDoc_Dinh == null)
            {
                ed.WriteMessage("\nKhông tìm thấy đường tạo dốc bên: " + Ben);
                return;
            }
            // The outline height is the largest perpendicular distance from any vertex to the
            // infinite line through LineTaoDoc_Dinh. It is taken by absolute value, so vertices on
            // either side count, and null entries are skipped.
            foreach (Polyline boundary in uniqueOutlines)
            {
                if (!(boundary == null))
                {
                    for (int i = 0; i < boundary.NumberOfVertices; i++)
                    {
                        Point3d vertex = boundary.GetPoint3dAt(i);
                        double distance = Math.Abs(Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(LineTaoDoc_Dinh.StartPoint, LineTaoDoc_Dinh.EndPoint, vertex));
                        if (distance > maxDistance)
                        {
                            maxDistance = distance;
                            farthestPoint = vertex;
                        }
                    }
                }
            }
            boundaryHeight = maxDistance;
            // A height of zero means every vertex lies on the top line, so there is nothing to
            // slice.
            if (boundaryHeight <= 0.0)
            {
                ed.WriteMessage("\nKhông có chiều cao đường bao bên: " + Ben);
                return;
            }
            // This is only a warning: the loop still runs, and the later layers are trimmed by the
            // remaining-height rules below. Heights under 0.1 skip the warning.
            if (totalThickness > boundaryHeight && boundaryHeight >= 0.1)
            {
                MessageBox.Show("Tổng chiều cao đường bao bên " + Ben + " không đủ, vui lòng điều chỉnh lại chiều dày phân lớp.", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ed.WriteMessage("Tổng chiều cao đường bao " + bao1MatCat.TextLyTrinh + " bên " + Ben + " không đủ, vui lòng điều chỉnh lại chiều dày phân lớp.");
            }
            // layerNumber labels the blocks and layerIndex picks the thickness; both advance
            // together at the end of each pass.
            int layerNumber = STT_Lop_BatDau;
            int layerIndex = 0;
            double filledThickness = 0.0;
            // One pass per layer. The normal exit is the remaining-height test below. Because
            // LineTaoDoc_Dinh is moved to the new cut at the end of each pass, the distance to
            // LineDay shrinks only when the chosen offset side faces LineDay.
            while (true)
            {
                // This is checked every pass because LineTaoDoc_Dinh is replaced at the end of a
                // pass. If every outline was skipped in that pass, the cut lines were never built,
                // so the line arrives here as null and the side is abandoned with this warning.
                if (LineTaoDoc_Dinh == null || LineDay == null)
                {
                    ed.WriteMessage("\n[IxtaZa] Cảnh báo: Không tìm thấy LineTaoDoc hoặc LineDay, bỏ qua bên " + Ben + " - Lý trình: " + bao1MatCat.TextLyTrinh + ".");
                    return;
                }
                // Remaining height is the perpendicular distance from LineDay's start point to the
                // infinite line through the current top line, so only LineDay.StartPoint matters,
                // not LineDay's direction.
                double remainingHeight = Math.Abs(Functions.TinhKhoangCach_ABvoHan_ToiDiemP_TheoPhuongVuongGoc(LineTaoDoc_Dinh.StartPoint, LineTaoDoc_Dinh.EndPoint, LineDay.StartPoint));
                double layerThickness = 0.0;
                // Past the end of the list the last thickness repeats, so a single entry gives
                // equal layers until LineDay is reached.
                if (layerIndex < listChieuDayPL.Count)
                {
                    layerThickness = listChieuDayPL[layerIndex];
                }
                else
                {
                    layerThickness = listChieuDayPL[listChieuDayPL.Count - 1];
                }
                // Once the top line is within 0.001 of LineDay the side is done; this is how the
                // loop ends after the last trimmed layer.
                if (remainingHeight <= 0.001)
                {
                    return;
                }
                // Avoids a thin final layer: if cutting a full layer would leave less than
                // ChieuDayLopCuoiMin, the remaining height is split into two equal layers. For
                // example, remaining 0.5, thickness 0.3 and minimum 0.25 would leave 0.2, so this
                // layer becomes 0.25, and a next thickness of 0.3 then takes the last 0.25 whole.
                // Otherwise a layer at least as thick as the remaining height is cut down to end
                // exactly at LineDay.
                if (remainingHeight > layerThickness && remainingHeight - layerThickness < ChieuDayLopCuoiMin)
                {
                    layerThickness = remainingHeight / 2.0;
                }
                else
                {
                    if (remainingHeight <= layerThickness)
                    {
                        layerThickness = remainingHeight;
                    }
                }
                // The cut lines are built inside the outline loop, but they depend only on
                // LineTaoDoc_Dinh and layerThickness, so each outline computes the same pair. The
                // values left after the loop decide the next top line.
                Line firstCutLine = null;
                Line secondCutLine = null;
                foreach (Polyline outline in uniqueOutlines)
                {
                    // Outlines under 0.02 in area are not sliced and get no blocks in this pass.
                    if (outline == null || outline.Area < 0.02)
                    {
                        continue;
                    }
                    // Called through the transaction with the outline's id before its vertices are
                    // read, so the vertex lists below follow whatever order this call leaves on
                    // the outline.
                    Functions.SapXep_VertexPL_TheoChieuKimDongHo(tr, outline.Id);
                    List<Point3d> vertices = Functions.Get_ListVertex_PL(outline);
                    // Five copies of the same vertex ring are made, each rotated by
                    // Xoay_vertex_listpoint to begin at a different vertex picked by a Get_Point_
                    // helper, and turned into polylines by PL_AO. Later steps take vertices
                    // between two cut points from a specific copy: plMinY beside first-face
                    // segments, plMaxY as the second-face fallback, plMinX and plMaxX for the
                    // stretches joining the two faces, and plTopRight between second-face
                    // segments.
                    List<Point3d> fromMinY = Functions.Xoay_vertex_listpoint(vertices, Functions.Get_Point_MinY(vertices));
                    List<Point3d> fromMaxY = Functions.Xoay_vertex_listpoint(vertices, Functions.Get_Point_MaxY(vertices));
                    List<Point3d> fromTopRight = Functions.Xoay_vertex_listpoint(vertices, Functions.Get_Point_TopRight(vertices));
                    List<Point3d> fromMinX = Functions.Xoay_vertex_listpoint(vertices, Functions.Get_Point_MinX(vertices));
                    List<Point3d> fromMaxX = Functions.Xoay_vertex_listpoint(vertices, Functions.Get_Point_MaxX(vertices));
                    Polyline plMinY = CL_Ve.PL_AO(fromMinY, true);
                    Polyline plMaxY = CL_Ve.PL_AO(fromMaxY, true);
                    Polyline plTopRight = CL_Ve.PL_AO(fromTopRight, true);
                    Polyline plMinX = CL_Ve.PL_AO(fromMinX, true);
                    Polyline plMaxX = CL_Ve.PL_AO(fromMaxX, true);
                    // DapTuDuoiLen decides which cut is the offset one. When it is true, the first
                    // cut is LineTaoDoc_Dinh moved by layerThickness and the second is
                    // LineTaoDoc_Dinh itself; otherwise it is the reverse. The offset is tried at
                    // -layerThickness and flipped to +layerThickness on one result of
                    // is_PointP_nam_tren_XLineAB_bool, and the other branch flips on the opposite
                    // result, so the two modes keep offsets that give opposite answers to that
                    // test.
                    if (DapTuDuoiLen)
                    {
                        firstCutLine = Functions.OffsetLine(doc, LineTaoDoc_Dinh, -layerThickness);
                        if (!Functions.is_PointP_nam_tren_XLineAB_bool(LineTaoDoc_Dinh.StartPoint, LineTaoDoc_Dinh.EndPoint, firstCutLine.StartPoint))
                        {
                            firstCutLine = Functions.OffsetLine(doc, LineTaoDoc_Dinh, layerThickness);
                        }
                    }
                    else
                    {
                        firstCutLine = LineTaoDoc_Dinh;
                    }
                    List<Point3d> firstPoints = new List<Point3d>();
                    // Intersections of the unbounded first cut with the bounded outline. A null
                    // result counts as no points, and points within 1E-06 are merged, so a
                    // crossing at a vertex does not yield a zero-length segment.
                    List<Point3d> firstIntersections = Functions.Tim_list_pt_CurveAvohan_x_CurveBhuuhan(firstCutLine, outline);
                    if (firstIntersections != null)
                    {
                        firstPoints.AddRange(firstIntersections);
                    }
                    Functions.LoaiBoDiemTrung(firstPoints, 1E-06);
                    Point3d firstStart = default(Point3d);
                    Point3d firstEnd = default(Point3d);
                    string blockName = "";
                    // The exact side string chooses the block inserted at every point of this
                    // outline: HK_BlockDiemTrai for "Trái" and HK_BlockDiemPhai for "Phải". Any
                    // other string leaves the block name empty.
                    if (Ben == "Trái")
                    {
                        if (firstPoints.Count > 1)
                        {
                            firstStart = firstPoints[firstPoints.Count - 1];
                        }
                        if (firstPoints.Count > 1)
                        {
                            firstEnd = firstPoints[0];
                        }
                        blockName = "HK_BlockDiemTrai";
                    }
                    else
                    {
                        if (Ben == "Phải")
                        {
                            if (firstPoints.Count > 1)
                            {
                                firstStart = firstPoints[0];
                            }
                            if (firstPoints.Count > 1)
                            {
                                firstEnd = firstPoints[firstPoints.Count - 1];
                            }
                            blockName = "HK_BlockDiemPhai";
                        }
                    }
                    // Consecutive intersection pairs become first-face segments only when their
                    // midpoint lies inside the outline, which drops the gaps where the cut runs
                    // outside. For example, four crossings of a U-shaped outline, returned in
                    // order along the line, give pairs 0-1, 1-2 and 2-3. The middle midpoint falls
                    // in the notch, leaving two segments.
                    List<Line> firstSegments = new List<Line>();
                    for (int i = 0; i < firstPoints.Count - 1; i++)
                    {
                        Point3d midPoint = Functions.TrungDiemGiuaHaiDiem(firstPoints[i], firstPoints[i + 1]);
                        if (Functions.is_PT_in_DuongBao(midPoint, outline))
                        {
                            Line segment = new Line(firstPoints[i], firstPoints[i + 1]);
                            if (segment.StartPoint.DistanceTo(segment.EndPoint) > 1E-06)
                            {
                                firstSegments.Add(segment);
                            }
                        }
                    }
                    if (DapTuDuoiLen)
                    {
                        secondCutLine = LineTaoDoc_Dinh;
                    }
                    else
                    {
                        secondCutLine = Functions.OffsetLine(doc, LineTaoDoc_Dinh, -layerThickness);
                        if (Functions.is_PointP_nam_tren_XLineAB_bool(LineTaoDoc_Dinh.StartPoint, LineTaoDoc_Dinh.EndPoint, secondCutLine.StartPoint))
                        {
                            secondCutLine = Functions.OffsetLine(doc, LineTaoDoc_Dinh, layerThickness);
                        }
                    }
                    // The second face uses its intersections as returned, in reversed order. Its
                    // endpoints for each side are picked as for the first face.
                    List<Point3d> secondPoints = new List<Point3d>();
                    Functions.SapXep_ListPt_TangTheoX(ref secondPoints);
                    List<Point3d> secondIntersections = Functions.Tim_list_pt_CurveAvohan_x_CurveBhuuhan(secondCutLine, outline);
                    if (secondIntersections != null)
                    {
                        secondPoints.AddRange(secondIntersections);
                    }
                    secondPoints.Reverse();
                    Point3d secondStart = default(Point3d);
                    Point3d secondEnd = default(Point3d);
                    if (Ben == "Trái")
                    {
                        if (secondPoints.Count > 1)
                        {
                            secondStart = secondPoints[0];
                        }
                        if (secondPoints.Count > 0)
                        {
                            secondEnd = secondPoints[secondPoints.Count - 1];
                        }
                    }
                    else
                    {
                        if (Ben == "Phải")
                        {
                            if (secondPoints.Count > 0)
                            {
                                secondStart = secondPoints[secondPoints.Count - 1];
                            }
                            if (secondPoints.Count > 1)
                            {
                                secondEnd = secondPoints[0];
                            }
                        }
                    }
                    // Inside segments of the second cut are kept by the same midpoint test, with
                    // no length filter.
                    List<Line> secondSegments = new List<Line>();
                    for (int i = 0; i < secondPoints.Count - 1; i++)
                    {
                        Point3d midPoint = Functions.TrungDiemGiuaHaiDiem(secondPoints[i], secondPoints[i + 1]);
                        if (Functions.is_PT_in_DuongBao(midPoint, outline))
                        {
                            Line segment = new Line(secondPoints[i], secondPoints[i + 1]);
                            secondSegments.Add(segment);
                        }
                    }
                    // Counts parts. A first-face segment is a part unless every second-face
                    // segment it crosses was already claimed by an earlier first segment. For
                    // example, two first segments crossing one shared second segment give one
                    // part, since the second first segment finds it already in matchedSegments. A
                    // first segment that crosses nothing still counts, and with no second-face
                    // segments every first segment counts.
                    int visitedCount = 0;
                    List<Line> matchedSegments = new List<Line>();
                    bool hasDuplicate = false;
                    int partCount = 0;
                    foreach (Line first in firstSegments)
                    {
                        bool crosses = false;
                        bool added = false;
                        int checkedCount = 0;
                        foreach (Line second in secondSegments)
                        {
                            // Each crossing second-face segment is checked afresh against the ones
                            // already matched, so only a repeat of a matched segment is skipped.
                            if (Functions.is_2LineDiNgangQuaNhau(first, second))
                            {
                                crosses = true;
                                hasDuplicate = false;
                                foreach (Line matched in matchedSegments)
                                {
                                    if (Functions.is_2LineTrungNhau(second, matched, 1E-06))
                                    {
                                        hasDuplicate = true;
                                        break;
                                    }
                                }
                                if (!hasDuplicate)
                                {
                                    added = true;
                                    matchedSegments.Add(second);
                                }
                            }
                            else
                            {
                                if (second == null)
                                {
                                    added = true;
                                }
                            }
                            checkedCount++;
                        }
                        if (!(!added && secondSegments.Count != 0) || !crosses)
                        {
                            partCount++;
                        }
                        visitedCount++;
                    }
                    // With no first-face segments the inner loop has nothing to test, so every
                    // inside second-face segment becomes its own part.
                    if (firstSegments.Count == 0)
                    {
                        foreach (Line second in secondSegments)
                        {
                            bool crosses = false;
                            bool added = false;
                            foreach (Line first in firstSegments)
                            {
                                if (Functions.is_2LineDiNgangQuaNhau(first, second))
                                {
                                    crosses = true;
                                }
                            }
                            if (!(!added && firstSegments.Count != 0) || !crosses)
                            {
                                partCount++;
                            }
                        }
                    }
                    // Each part is closed into a ring in this order: first-face edge, first
                    // joining stretch, second-face edge, second joining stretch. totalArea and
                    // totalWidth sum over this outline's parts. allPoints collects only the
                    // first-face edge points, which are the only points that receive blocks.
                    List<Point3d> allPoints = new List<Point3d>();
                    double totalArea = 0.0;
                    double totalWidth = 0.0;
                    int partIndex = 0;
                    while (partIndex < partCount)
                    {
                        List<Point3d> partPoints = new List<Point3d>();
                        double partArea = 0.0;
                        List<Point3d> edgePoints1 = new List<Point3d>();
                        // When the part count equals the first-face segment count, part k is first
                        // segment k. Otherwise parts are indexed by second-face segment, and each
                        // part gathers every first segment that crosses its second segment.
                        if (firstSegments.Count == partCount)
                        {
                            edgePoints1.Add(firstSegments[partIndex].StartPoint);
                            edgePoints1.Add(firstSegments[partIndex].EndPoint);
                        }
                        else
                        {
                            bool found = false;
                            if (firstSegments.Count > 0)
                            {
                                for (int j = 0; j < firstSegments.Count; j++)
                                {
                                    bool outOfRange = partIndex < 0 || partIndex >= secondSegments.Count;
                                    if (!outOfRange)
                                    {
                                        if (Functions.is_2LineDiNgangQuaNhau(secondSegments[partIndex], firstSegments[j]))
                                        {
                                            found = true;
                                            edgePoints1.Add(firstSegments[j].StartPoint);
                                            edgePoints1.Add(firstSegments[j].EndPoint);
                                            // For a matching first segment that is not the last,
                                            // plMinY vertices lying between the end of each first
                                            // segment and the start of the next are added. This
                                            // bridges the stretches where the cut left the
                                            // outline.
                                            if (j < firstSegments.Count - 1)
                                            {
                                                for (int vi = 0; vi < plMinY.NumberOfVertices; vi++)
                                                {
                                                    Point3d vertex = plMinY.GetPoint3dAt(vi);
                                                    for (int s = 0; s < firstSegments.Count - 1; s++)
                                                    {
                                                        if (Functions.is_P_namGiuaDoanPL_AB(plMinY, vertex, firstSegments[s].EndPoint, firstSegments[s + 1].StartPoint, 1E-06, 1E-06))
                                                        {
                                                            edgePoints1.Add(vertex);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // When no first segment crosses this part, the edge is taken from
                            // plMinY vertices between the ends of second segment partIndex and
                            // then ordered by rising X. An out-of-range index is reported once per
                            // vertex.
                            if (!found)
                            {
                                for (int vi = 0; vi < plMinY.NumberOfVertices; vi++)
                                {
                                    if (partIndex < 0 || partIndex >= secondSegments.Count)
                                    {
                                        ed.WriteMessage(string.Format("\n[v] vượt giới hạn: v={0}, Count={1}, lớp {2}", partIndex, secondSegments.Count, layerNumber));
                                    }
                                    else
                                    {
                                        Point3d vertex = plMinY.GetPoint3dAt(vi);
                                        if (Functions.is_P_namGiuaDoanPL_AB(plMinY, vertex, secondSegments[partIndex].EndPoint, secondSegments[partIndex].StartPoint, 1E-06, 1E-06))
                                        {
                                            edgePoints1.Add(vertex);
                                        }
                                    }
                                }
                                if (edgePoints1.Count > 1 && edgePoints1[0].X > edgePoints1[edgePoints1.Count - 1].X)
                                {
                                    edgePoints1.Reverse();
                                }
                            }
                        }
                        // Merged at 1E-06, so shared corners are neither doubled in the ring nor
                        // given two blocks.
                        Functions.LoaiBoDiemTrung(edgePoints1, 1E-06);
                        allPoints.AddRange(edgePoints1);
                        partPoints.AddRange(edgePoints1);
                        List<Point3d> sidePoints1 = new List<Point3d>();
                        // The first joining stretch runs on plMinX from the end of the first-face
                        // edge to its paired second-face segment. In the per-first-segment case,
                        // the first crossing second segment is paired and a zero-length one adds
                        // nothing. In the other case, the last crossing first segment wins because
                        // that loop does not break.
                        if (firstSegments.Count == partCount)
                        {
                            Line pairedLine = null;
                            foreach (Line candidate in secondSegments)
                            {
                                if (Functions.is_2LineDiNgangQuaNhau(firstSegments[partIndex], candidate))
                                {
                                    pairedLine = candidate;
                                    break;
                                }
                            }
                            if (pairedLine != null)
                            {
                                if (!Functions.is_2DiemTrungNhau(pairedLine.StartPoint, pairedLine.EndPoint, 1E-06))
                                {
                                    for (int vi = 0; vi < plMinX.NumberOfVertices; vi++)
                                    {
                                        Point3d vertex = plMinX.GetPoint3dAt(vi);
                                        if (Functions.is_P_namGiuaDoanPL_AB(plMinX, vertex, firstSegments[partIndex].EndPoint, pairedLine.StartPoint, 1E-06, 1E-06))
                                        {
                                            sidePoints1.Add(vertex);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            Line pairedLine = null;
                            foreach (Line candidate in firstSegments)
                            {
                                if (partIndex >= 0 && partIndex < secondSegments.Count)
                                {
                                    if (Functions.is_2LineDiNgangQuaNhau(secondSegments[partIndex], candidate))
                                    {
                                        pairedLine = candidate;
                                    }
                                }
                                else
                                {
                                    ed.WriteMessage(string.Format("\n[v] vượt giới hạn: v={0}, Count={1}, lớp {2}", partIndex, secondSegments.Count, layerNumber));
                                }
                            }
                            if (pairedLine != null)
                            {
                                for (int vi = 0; vi < plMinX.NumberOfVertices; vi++)
                                {
                                    Point3d vertex = plMinX.GetPoint3dAt(vi);
                                    if (Functions.is_P_namGiuaDoanPL_AB(plMinX, vertex, secondSegments[partIndex].StartPoint, pairedLine.EndPoint, 1E-06, 1E-06))
                                    {
                                        sidePoints1.Add(vertex);
                                    }
                                }
                            }
                        }
                        partPoints.AddRange(sidePoints1);
                        List<Point3d> edgePoints2 = new List<Point3d>();
                        // In the per-first-segment case, each crossing second segment of length at
                        // least 1E-06 adds its endpoints. Between it and the next second segment,
                        // plTopRight vertices are added when they pass the chord-side test and the
                        // next segment also crosses this part. If no second segment qualifies,
                        // plMaxY vertices between the part's own first-segment ends are used
                        // instead.
                        if (firstSegments.Count == partCount)
                        {
                            bool found = false;
                            for (int j = 0; j < secondSegments.Count; j++)
                            {
                                if (Functions.is_2LineDiNgangQuaNhau(firstSegments[partIndex], secondSegments[j]))
                                {
                                    double segLength = secondSegments[j].GetDistanceAtParameter(secondSegments[j].EndParam);
                                    if (segLength >= 1E-06)
                                    {
                                        found = true;
                                        edgePoints2.Add(secondSegments[j].StartPoint);
                                        edgePoints2.Add(secondSegments[j].EndPoint);
                                        if (j < secondSegments.Count - 1)
                                        {
                                            for (int vi = 0; vi < plTopRight.NumberOfVertices; vi++)
                                            {
                                                Point3d vertex = plTopRight.GetPoint3dAt(vi);
                                                if (Functions.is_P_namGiuaDoanPL_AB(plTopRight, vertex, secondSegments[j + 1].StartPoint, secondSegments[j].EndPoint, 1E-06, 1E-06) && Functions.is_PointP_nam_tren_XLineAB_bool(secondSegments[j + 1].StartPoint, secondSegments[j].EndPoint, vertex) && Functions.is_2LineDiNgangQuaNhau(firstSegments[partIndex], secondSegments[j + 1]))
                                                {
                                                    edgePoints2.Add(vertex);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (!found)
                            {
                                for (int vi = 0; vi < plMaxY.NumberOfVertices; vi++)
                                {
                                    Point3d vertex = plMaxY.GetPoint3dAt(vi);
                                    if (Functions.is_P_namGiuaDoanPL_AB(plMaxY, vertex, firstSegments[partIndex].StartPoint, firstSegments[partIndex].EndPoint, 1E-06, 1E-06))
                                    {
                                        edgePoints2.Add(vertex);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A part index beyond the second-face list cannot be closed. It is
                            // reported and skipped, so it adds no area or width, though its
                            // first-face edge points are already in allPoints and still get
                            // blocks.
                            if (partIndex < 0 || partIndex >= secondSegments.Count)
                            {
                                ed.WriteMessage(string.Format("\n[v] vượt giới hạn: v={0}, Count={1}, lớp {2}", partIndex, secondSegments.Count, layerNumber));
                                partIndex++;
                                continue;
                            }
                            edgePoints2.Add(secondSegments[partIndex].StartPoint);
                            edgePoints2.Add(secondSegments[partIndex].EndPoint);
                        }
                        Functions.LoaiBoDiemTrung(edgePoints2, 1E-06);
                        partPoints.AddRange(edgePoints2);
                        // The closing stretch runs on plMaxX, and its pairing is the reverse of
                        // the first stretch. The per-first-segment case takes the last crossing
                        // second segment, with no break, and the other case takes the first
                        // crossing first segment.
                        List<Point3d> sidePoints2 = new List<Point3d>();
                        if (firstSegments.Count == partCount)
                        {
                            Line pairedLine = null;
                            foreach (Line candidate in secondSegments)
                            {
                                if (Functions.is_2LineDiNgangQuaNhau(firstSegments[partIndex], candidate))
                                {
                                    pairedLine = candidate;
                                }
                            }
                            if (pairedLine != null)
                            {
                                for (int vi = 0; vi < plMaxX.NumberOfVertices; vi++)
                                {
                                    Point3d vertex = plMaxX.GetPoint3dAt(vi);
                                    if (Functions.is_P_namGiuaDoanPL_AB(plMaxX, vertex, firstSegments[partIndex].StartPoint, pairedLine.EndPoint, 1E-06, 1E-06))
                                    {
                                        sidePoints2.Add(vertex);
                                    }
                                }
                            }
                        }
                        else
                        {
                            Line pairedLine = null;
                            foreach (Line candidate in firstSegments)
                            {
                                if (Functions.is_2LineDiNgangQuaNhau(secondSegments[partIndex], candidate))
                                {
                                    pairedLine = candidate;
                                    break;
                                }
                            }
                            if (pairedLine != null)
                            {
                                for (int vi = 0; vi < plMaxX.NumberOfVertices; vi++)
                                {
                                    Point3d vertex = plMaxX.GetPoint3dAt(vi);
                                    if (Functions.is_P_namGiuaDoanPL_AB(plMaxX, vertex, secondSegments[partIndex].EndPoint, pairedLine.StartPoint, 1E-06, 1E-06))
                                    {
                                        sidePoints2.Add(vertex);
                                    }
                                }
                            }
                        }
                        partPoints.AddRange(sidePoints2);
                        // PL_Area receives the ring together with "hk_baophanloptunglopmot", 6 and
                        // true, and its returned area is added to this outline's total.
                        partArea = CL_Ve.PL_Area(tr, db, partPoints, "hk_baophanloptunglopmot", 6, true);
                        totalArea += partArea;
                        double topX = double.MinValue;
                        double secondX = double.MaxValue;
                        double width = 0.0;
                        // The width is the X span of the part's first-face segment. The other case
                        // uses the two highest first-face edge points of this part.
                        if (firstSegments.Count == partCount)
                        {
                            double startX = firstSegments[partIndex].StartPoint.X;
                            width = Math.Abs(startX - firstSegments[partIndex].EndPoint.X);
                        }
                        else
                        {
                            // The two highest edge points are found in one pass: a new highest
                            // demotes the old highest to second. For example, points (2,5), (6,7)
                            // and (9,6) give highest (6,7) and second (9,6), for a width of 3.
                            // With fewer than two points the width stays 0.
                            Point3d? highest = null;
                            Point3d? secondHighest = null;
                            foreach (Point3d pt in edgePoints1)
                            {
                                if (highest == null || pt.Y > highest.Value.Y)
                                {
                                    secondHighest = highest;
                                    highest = new Point3d?(pt);
                                }
                                else
                                {
                                    if (secondHighest == null || pt.Y > secondHighest.Value.Y)
                                    {
                                        secondHighest = new Point3d?(pt);
                                    }
                                }
                            }
                            if (highest != null && secondHighest != null)
                            {
                                topX = highest.Value.X;
                                secondX = secondHighest.Value.X;
                                width = Math.Abs(highest.Value.X - secondHighest.Value.X);
                            }
                        }
                        totalWidth += width;
                        partIndex++;
                    }
                    // Blocks are inserted after all parts, so every point of this outline carries
                    // the same area and width totals, plus this pass's layer number and thickness.
                    // Elevation is CDTK minus the drop below ptTim: CDTK "12.5", ptTim.Y 100 and
                    // pt.Y 98 give 10.5. Offset is the horizontal distance, so ptTim.X 50 and pt.X
                    // 43 give 7. CDTK must parse as an invariant-culture number, or double.Parse
                    // throws.
                    foreach (Point3d pt in allPoints)
                    {
                        double elevation = double.Parse(bao1MatCat.CDTK, CultureInfo.InvariantCulture) - (bao1MatCat.ptTim.Y - pt.Y);
                        double offset = Math.Abs(pt.X - bao1MatCat.ptTim.X);
                        Functions.ChenBlockDiem(db, tr, pt, blockName, offset.ToString(CultureInfo.InvariantCulture), elevation.ToString(CultureInfo.InvariantCulture), layerNumber.ToString(CultureInfo.InvariantCulture), layerNameDiem, totalArea, layerThickness, totalWidth, 0.0, 0.0, 0.0);
                    }
                }
                // The next top line is the offset cut rather than the old LineTaoDoc_Dinh, so the
                // next pass starts one layerThickness further on and remainingHeight is measured
                // from there.
                if (DapTuDuoiLen)
                {
                    LineTaoDoc_Dinh = firstCutLine;
                }
                else
                {
                    LineTaoDoc_Dinh = secondCutLine;
                }
                if (DapTuDuoiLen)
                {
                    filledThickness += layerThickness;
                }
                else
                {
                    filledThickness += layerThickness;
                }
                // Advanced together so the block labels and the thickness list stay in step.
                layerNumber++;
                layerIndex++;
            }
        }
    }
}
