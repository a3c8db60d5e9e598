/*
 * Fills a WinForms ListView with one row per cross-section found among the drawing's entities,
 * ordered by chainage, and returns the lowest and highest layer number seen across all rows.
 * listView reads every entity once through Functions.Get_Ent_All using the caller's open
 * transaction, and groups the entities into sections with Functions.Get_ListBaoMC_byTim. For each
 * section it collects the block references on the requested layer as point records, taking the
 * side from the block name and the numbers from the block attributes. From these it works out
 * per-side layer counts and per-layer point summaries, which Functions.Them1DongVaoListView2
 * writes as the row. The ListView must have at least six columns, because headers 3 to 5 are
 * relabelled.
 */
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using Autodesk.AutoCAD.Geometry;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Runtime;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using Autodesk.AutoCAD.Internal;


namespace IxtaZa
{
    partial class TabExport
    {
        /// <summary>
        /// Returns a two-element list [lowest layer, highest layer] over all sections that contain
        /// at least one matching block. The ListView is cleared and then refilled on every call.
        /// </summary>
        public static List<int> listView(Database db, Transaction tr, string layerName, ListView listViewName, string lamTron, string listViewType)
        {
            List<int> rangeLop1bao = new List<int>();
            // "PCN" gives point-style headers. Any other value, including null, gives layer-count
            // headers. Only the header text changes; the rows are built the same way.
            if (listViewType == "PCN")
            {
                listViewName.Columns[3].Text = "Điểm Trái";
                listViewName.Columns[4].Text = "Điểm Tim";
                listViewName.Columns[5].Text = "Điểm Phải";
            }
            else
            {
                listViewName.Columns[3].Text = "Số lớp trái";
                listViewName.Columns[4].Text = "-";
                listViewName.Columns[5].Text = "Số lớp phải";
            }
            listViewName.Refresh();
            int soThapPhanKieu1 = lamTron.Length - (lamTron.IndexOf('.') + 1);
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            // The list is cleared before filling, so repeated calls replace the rows instead of
            // appending to them.
            listViewName.Items.Clear();
            // Ents is read once and reused for every section, so each section scans the full
            // entity list.
            List<EntInfo> Ents = Functions.Get_Ent_All(tr, db);
            List<Bao1MatCat> Bao1MCs = Functions.Get_ListBaoMC_byTim(Ents, default(Point3d), default(Point3d));
            // Sections are sorted ascending by chainage after converting the chainage text to a
            // number. List.Sort is not stable, so two sections with equal chainage may appear in
            // either order.
            Bao1MCs.Sort((a, b) =>
            {
                double lyTrinhA = Functions.ConvertTextLyTrinhToDouble(a.TextLyTrinh);
                double lyTrinhB = Functions.ConvertTextLyTrinhToDouble(b.TextLyTrinh);
                return lyTrinhA.CompareTo(lyTrinhB);
            });
            // _coOn starts true and is flipped before each row is added, so the rows get false,
            // true, false, and so on. _stt numbers the rows 1, 2, 3 in sorted order.
            bool _coOn = true; int _stt = 0;
            // Both start at the opposite extremes so the first section's range replaces them. If
            // no section has points, they are returned unchanged as int.MaxValue and int.MinValue.
            int minLop = int.MaxValue;
            int maxLop = int.MinValue;
            foreach (Bao1MatCat bao1MC in Bao1MCs)
            {
                string _lyTrinhFull = bao1MC.TextLyTrinh;
                string _cocFull = bao1MC.TextTenCoc;
                // These values are declared outside the entity loop. A block that lacks one of the
                // attributes keeps the value read from the previous block in the same section;
                // only a new section resets them to 0.
                double khoangcachGoc = 0;
                double caodogoc = 0;
                int soLop = 0;
                string somm = "0";
                double dienTichCoc = 0;
                double chieuDayCoc = 0, chieuRongCoc = 0, chieuMDTrai = 0, chieuMDPhai = 0, chieuDaiPL = 0;
                if (bao1MC != null)
                {
                    // A block whose name matches none of the three names keeps the side of the
                    // previous block, or "" if it is the section's first block. Its layer still
                    // counts towards the overall range.
                    string phia = "";
                    List<data1diem> diems = new List<data1diem>();
                    List<int> ListSoLop = new List<int>();
                    List<int> ListSoLopTrai = new List<int>();
                    List<int> ListSoLopTim = new List<int>();
                    List<int> ListSoLopPhai = new List<int>();
                    foreach (EntInfo ent in Ents) // duyệt hết các ent để lấy điểm dữ liệu
                    {
                        if (ent != null)
                        {
                            // Entities outside the current section are skipped before the type and
                            // layer test.
                            if (!Functions.is_1ent_in_Bao1MC(bao1MC, ent)) { continue; }

                            // The type, layer and block name are compared with ==, which is exact
                            // and case-sensitive.
                            if (ent.type == "BlockReference" && ent.layer == layerName)
                            {

                                if (ent.name == "HK_BlockDiemTrai")
                                {
                                    phia = "Trái";
                                }
                                else if (ent.name == "HK_BlockDiemTim")
                                {
                                    phia = "Tim";
                                }
                                else if (ent.name == "HK_BlockDiemPhai")
                                {
                                    phia = "Phải";
                                }
                                foreach (var attribute in ent.attributes)
                                {
                                    // Only the visible tag is matched case-insensitively.
                                    // int.Parse throws FormatException on text such as "2.0" or an
                                    // empty string, and that stops the whole fill.
                                    if (attribute.Key.ToUpper() == "LOP")
                                    {
                                        soLop = int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                }
                                foreach (var hiddenAttribute in ent.hiddenAttributes)
                                {
                                    // Hidden tags must match exactly, including case.
                                    if (hiddenAttribute.Key == "CDG")
                                    {
                                        caodogoc = Convert.ToDouble(hiddenAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (hiddenAttribute.Key == "KCG")
                                    {
                                        khoangcachGoc = Convert.ToDouble(hiddenAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (hiddenAttribute.Key == "LOP")
                                    {
                                        somm = hiddenAttribute.Value;
                                    }
                                    else if (hiddenAttribute.Key == "DIENTICH")
                                    {
                                        dienTichCoc = double.Parse(hiddenAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (hiddenAttribute.Key == "CHIEUDAY")
                                    {
                                        chieuDayCoc = double.Parse(hiddenAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (hiddenAttribute.Key == "CHIEURONG")
                                    {
                                        chieuRongCoc = double.Parse(hiddenAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                                        // Under the invariant culture the text "Infinity" parses
                                        // to positive infinity. This check turns that case into a
                                        // width of 0.
                                        if (hiddenAttribute.Value == "Infinity")
                                        {
                                            chieuRongCoc = 0;
                                        }
                                    }
                                    else if (hiddenAttribute.Key == "CHIEMDUNGTRAI")
                                    {
                                        chieuMDTrai = double.Parse(hiddenAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (hiddenAttribute.Key == "CHIEMDUNGPHAI")
                                    {
                                        chieuMDPhai = double.Parse(hiddenAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (hiddenAttribute.Key == "CHIEUDAIPL")
                                    {
                                        chieuDaiPL = double.Parse(hiddenAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                }
                                // Every matching block adds its layer to ListSoLop. Only blocks
                                // with a recognised side go into the per-side lists.
                                ListSoLop.Add(soLop);
                                if (phia == "Trái")
                                {
                                    ListSoLopTrai.Add(soLop);
                                }
                                else if (phia == "Tim")
                                {
                                    ListSoLopTim.Add(soLop);
                                }
                                else if (phia == "Phải")
                                {
                                    ListSoLopPhai.Add(soLop);
                                }
                                // One record per block is kept in entity order, with the side, the
                                // parsed numbers and the insertion position.
                                data1diem data1 = new data1diem(soLop, khoangcachGoc, caodogoc, phia,
                                                                dienTichCoc, chieuDayCoc, chieuRongCoc, chieuMDTrai, chieuMDPhai, chieuDaiPL,
                                                                0, 0,
                                                                ent.position); diems.Add(data1);
                            }
                        }
                    }


                    // With no points, minSoLop stays int.MaxValue and maxSoLop stays int.MinValue.
                    // The layer loop below then runs zero times, and the range checks near the end
                    // ignore this section.
                    int maxSoLop = int.MinValue;
                    int minSoLop = int.MaxValue;
                    foreach (int soLopMaxMin in ListSoLop)
                    {
                        if (soLopMaxMin > maxSoLop)
                        {
                            maxSoLop = soLopMaxMin;
                        }
                        if (soLopMaxMin < minSoLop)
                        {
                            minSoLop = soLopMaxMin;
                        }
                    }
                    int minSoLopTrai = int.MaxValue;
                    int maxSoLopTrai = int.MinValue;
                    int soLopTrai = 0;
                    foreach (int soLopMaxMin in ListSoLopTrai)
                    {
                        if (soLopMaxMin > maxSoLopTrai)
                        {
                            maxSoLopTrai = soLopMaxMin;
                        }
                        if (soLopMaxMin < minSoLopTrai)
                        {
                            minSoLopTrai = soLopMaxMin;
                        }
                    }
                    // Inclusive span count: left layers 2, 3 and 5 give 5 − 2 + 1 = 4, gaps
                    // included. With no left points, minSoLopTrai stays int.MaxValue and the count
                    // stays 0.
                    if (minSoLopTrai != int.MaxValue && maxSoLopTrai != int.MaxValue)
                        soLopTrai = maxSoLopTrai - minSoLopTrai + 1;
                    int minSoLopTim = int.MaxValue;
                    int maxSoLopTim = int.MinValue;
                    int soLopTim = 0;
                    foreach (int soLopMaxMin in ListSoLopTim)
                    {
                        // The maximum is stored as value + 1, so the plain subtraction below gives
                        // the same inclusive count as on the left and right. Layers 1 and 4 give 5
                        // − 1 = 4.
                        if (soLopMaxMin + 1 > maxSoLopTim)
                        {
                            maxSoLopTim = soLopMaxMin + 1;
                        }
                        if (soLopMaxMin < minSoLopTim)
                        {
                            minSoLopTim = soLopMaxMin;
                        }
                    }
                    if (minSoLopTim != int.MaxValue && maxSoLopTim != int.MaxValue)
                        soLopTim = maxSoLopTim - minSoLopTim;

                    int minSoLopPhai = int.MaxValue;
                    int maxSoLopPhai = int.MinValue;
                    int soLopPhai = 0;
                    foreach (int soLopMaxMin in ListSoLopPhai)
                    {
                        if (soLopMaxMin > maxSoLopPhai)
                        {
                            maxSoLopPhai = soLopMaxMin;
                        }
                        if (soLopMaxMin < minSoLopPhai)
                        {
                            minSoLopPhai = soLopMaxMin;
                        }
                    }
                    if (minSoLopPhai != int.MaxValue && maxSoLopPhai != int.MaxValue)
                        soLopPhai = maxSoLopPhai - minSoLopPhai + 1;

                    // Numbering and the alternating flag advance only for sections that are
                    // processed, one step per row.
                    _stt += 1;
                    _coOn = !_coOn;

                    List<data1lop> data1Lops = new List<data1lop>();
                    List<data1lopFullDiem> data1lopFullDiems = new List<data1lopFullDiem>();
                    // Every layer number from min to max is visited, even those with no points.
                    // Layers 1 and 3 produce three entries, and the entry for 2 holds default
                    // points and empty lists.
                    for (int soLopIndex = minSoLop; soLopIndex <= maxSoLop; soLopIndex++)
                    {
                        List<data1diem> ListDiemTraiCoCdg = new List<data1diem>();
                        List<data1diem> ListDiemKhongCoCdg = new List<data1diem>();
                        List<data1diem> ListDiemPhaiCoCdg = new List<data1diem>();
                        List<data1diem> ListDiemTrongLopTrai = new List<data1diem>();
                        List<data1diem> ListDiemTrongLopPhai = new List<data1diem>();
                        foreach (data1diem dataitem in diems)
                        {
                            if (dataitem.STT == soLopIndex)
                            {
                                // KC below 0.000001, including any negative KC, counts as a centre
                                // point whatever its side. Only points above the threshold are
                                // split into the left and right lists.
                                if (dataitem.KC < 0.000001)
                                {
                                    ListDiemKhongCoCdg.Add(dataitem);
                                }
                                else
                                {
                                    if (dataitem.Phia == "Trái")
                                    {
                                        ListDiemTraiCoCdg.Add(dataitem);
                                    }
                                    else if (dataitem.Phia == "Phải")
                                    {
                                        ListDiemPhaiCoCdg.Add(dataitem);
                                    }
                                }
                                // The full per-side lists take every point of that side regardless
                                // of KC. A left point with KC 0 is therefore both the centre
                                // candidate and part of the full left list.
                                if (dataitem.Phia == "Trái")
                                {
                                    ListDiemTrongLopTrai.Add(dataitem);
                                }
                                else if (dataitem.Phia == "Phải")
                                {
                                    ListDiemTrongLopPhai.Add(dataitem);
                                }
                            }
                        }
                        // Ascending KC puts the nearest point at index 0 and the farthest last.
                        // The order of points with equal KC is not guaranteed.
                        ListDiemTraiCoCdg.Sort((a, b) => a.KC.CompareTo(b.KC));
                        ListDiemPhaiCoCdg.Sort((a, b) => a.KC.CompareTo(b.KC));
                        ListDiemTrongLopTrai.Sort((a, b) => a.KC.CompareTo(b.KC));
                        ListDiemTrongLopPhai.Sort((a, b) => a.KC.CompareTo(b.KC));
                        // Default-constructed records stand in for any position that has no point
                        // in this layer.
                        data1diem _diemPhaiMin = new data1diem();
                        data1diem _diemTraiMax = new data1diem();
                        data1diem _diemTim = new data1diem();
                        data1diem _diemTraiMin = new data1diem();
                        data1diem _diemPhaiMax = new data1diem();
                        // With a single left point, it is the left point. With several, the
                        // nearest one (smallest KC after sorting) goes to _diemTraiMin and the
                        // farthest becomes _diemTraiMax.
                        if (ListDiemTraiCoCdg.Count == 1)
                        {
                            _diemTraiMax = ListDiemTraiCoCdg[0];
                        }
                        else if (ListDiemTraiCoCdg.Count > 1)
                        {
                            _diemTraiMin = ListDiemTraiCoCdg[0];
                            _diemTraiMax = ListDiemTraiCoCdg[ListDiemTraiCoCdg.Count - 1];
                        }
                        if (ListDiemKhongCoCdg.Count > 0)
                        {
                            // Only the first centre point in entity order is kept; this list is
                            // not sorted and the other centre points are dropped.
                            _diemTim = ListDiemKhongCoCdg[0];
                        }
                        // The right side mirrors the left: the nearest of several goes to
                        // _diemPhaiMin and the farthest to _diemPhaiMax. A single point goes to
                        // _diemPhaiMax only.
                        if (ListDiemPhaiCoCdg.Count == 1)
                        {
                            _diemPhaiMax = ListDiemPhaiCoCdg[0];
                        }
                        else if (ListDiemPhaiCoCdg.Count > 1)
                        {
                            _diemPhaiMin = ListDiemPhaiCoCdg[0];
                            _diemPhaiMax = ListDiemPhaiCoCdg[ListDiemPhaiCoCdg.Count - 1];
                        }
                        // The arguments run left-far, left-near, centre, right-near, right-far by
                        // KC.
                        data1lop data1lop = new data1lop(soLopIndex, _diemTraiMax, _diemTraiMin, _diemTim, _diemPhaiMin, _diemPhaiMax);
                        // The full lists keep every left and right point in the layer, for cases
                        // that need more than the five summary points.
                        data1lopFullDiem data1lopFull = new data1lopFullDiem(soLopIndex, ListDiemTrongLopTrai, ListDiemTrongLopPhai);
                        data1lopFullDiems.Add(data1lopFull);
                        data1Lops.Add(data1lop);
                    }
                    // The row gets the per-side layer counts, the raw points, both per-layer
                    // lists, the alternating flag and the section's three reference points; the
                    // eighth argument is passed as an empty string.
                    Functions.Them1DongVaoListView2(listViewName, _stt, _cocFull, _lyTrinhFull, 
                        soLopTrai, soLopTim, soLopPhai, "",
                        diems, data1Lops, data1lopFullDiems, _coOn,
                        bao1MC.ptMin, bao1MC.ptTim, bao1MC.ptMax);
                    // The sentinel checks repeat the empty-section guard, so only sections that
                    // have points widen the overall range.
                    if (minSoLop < minLop && minSoLop != int.MaxValue)
                    {
                        minLop = minSoLop;
                    }
                    if (maxSoLop > maxLop && maxSoLop != int.MinValue)
                    {
                        maxLop = maxSoLop;
                    }
                }
            }
            // Index 0 is the lowest layer and index 1 the highest. With no points anywhere the
            // result is [int.MaxValue, int.MinValue], so callers must check that before using the
            // range.
            rangeLop1bao.Add(minLop);
            rangeLop1bao.Add(maxLop);
            return rangeLop1bao;
        }
    }
}
