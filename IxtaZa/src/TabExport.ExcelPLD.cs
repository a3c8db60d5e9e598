using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IxtaZa
{
    partial class TabExport
    {
        /// <summary>
        /// The fill-layering counterpart of excel_PCN: for the ticked sections, one row per fill layer from soLopTu to
        /// soLopDen on "Bang ngang" (design edges from the drawing, as-built edges within the tolerances) and one row
        /// per section with the area of those layers and the volume between sections on "Bang khoi luong".
        /// </summary>
        public static void excel_PLD(Document doc, Editor ed, Database db, Transaction tr, string layerName, ListView listViewName, string lamTronText, int soLopTu, int soLopDen, int soLopMin, int soLopMax, Form owner)
        {
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            Workbook workbook = null;
            string excelFilePath = "";
            var originalCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // The en-US culture holds for the whole export and is put back in finally on every
                // exit, the early returns included.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                List<ListViewItem> items = listViewName.Items.Cast<ListViewItem>().Where(i => i.Checked).ToList();
                if (items.Count == 0)
                {
                    MessageBox.Show("Vui lòng chọn mặt cắt cần xuất dữ liệu", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The range must run low to high and lie within soLopMin..soLopMax. With 1..10
                // allowed, 3..5 passes, while 5..3 and 0..4 are refused.
                if (soLopTu > soLopDen || soLopTu < soLopMin || soLopDen > soLopMax)
                {
                    MessageBox.Show($"Vui lòng chọn lớp đắp trong khoảng {soLopMin} - {soLopMax}, từ lớp nhỏ đến lớp lớn", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                string directory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                excelApp = new Microsoft.Office.Interop.Excel.Application();
                // The new workbook is based on Temp_PLD.xlsx beside the add-in. The three sheets
                // below must exist in it by these names, or the lookup throws and the catch
                // reports it.
                workbook = excelApp.Workbooks.Add(Path.Combine(directory, "Temp_PLD.xlsx"));
                Worksheet wsNgang = (Worksheet)workbook.Worksheets["Bang ngang"];
                Worksheet wsKL = (Worksheet)workbook.Worksheets["Bang khoi luong"];
                Worksheet wsTT = (Worksheet)workbook.Worksheets["Thong tin"];

                // Thong tin sheet: each filled value, its cell named after its key for the formulas of the other sheets
                int n = 1;
                foreach (string key in new[] { "ListThongTinChung_XR", "ListTenDonVi_XR", "ListNguoiKy_XR", "ListDiaDiem_XR" })
                    foreach (KeyValuePair<string, string> con in CL_Xrecord.ReadListFromXRecord(db, key))
                        if (con.Value != "")
                        {
                            wsTT.Range["A" + n].Value2 = con.Value;
                            // The name lets formulas on the other sheets, such as textBox28 in A3,
                            // read the value by its key. An empty value gets neither a cell nor a
                            // name.
                            wsTT.Range["A" + n].Name = con.Key;
                            n++;
                        }
                // The note goes in the first row after the values. Colour 255 is red in Excel's
                // RGB value.
                wsTT.Range["A" + n].Value2 = "Điều chỉnh thông tin chung trong Phần mềm phân lớp IxtaZa > tab \"Xuất Excel\" > Cài đặt > Thông tin chung";
                wsTT.Range["A" + n].Font.Color = 255;

                // lamTronText must hold a '.', and its decimals give the rounding: "0.001" gives
                // 3. Text without a '.' makes [1] throw, which ends the export through the catch.
                int decimalDigits = lamTronText.Split('.')[1].Length;
                List<KeyValuePair<string, string>> ListThongTinChung = CL_Xrecord.ReadListFromXRecord(db, "ListThongTinChung_XR");
                int rowNgang = 1, rowHangMucNgang = 0, rowKL = 1, rowHangMucKL = 0;
                ChenThongTinChung(ListThongTinChung, "=\"" + CL_Xrecord.LoadStringWithKey("PLD_Title_BangNgang") + " \"", wsNgang, ref rowNgang, ref rowHangMucNgang, decimalDigits);
                ChenAnhSoHoa(wsNgang, CL_Xrecord.LoadStringWithKey("urlAnhPCN"), ref rowNgang);
                ChenThongTinChung(ListThongTinChung, "=\"" + CL_Xrecord.LoadStringWithKey("PLD_Title_BangKL") + " \"", wsKL, ref rowKL, ref rowHangMucKL, decimalDigits);
                rowKL -= 1;

                // Tolerances in mm (slope in %); a missing key stops the export with its error message
                double SaiSo(string key) => double.Parse(CL_Xrecord.LoadStringWithKey(key), System.Globalization.CultureInfo.InvariantCulture);
                // Distances and elevations go from mm to m (50 gives 0.05); the slope tolerance
                // stays in %.
                double ssKC = SaiSo("textBox27") / 1000, ssCDDuoi = SaiSo("textBox24") / 1000, ssCDTren = SaiSo("textBox26") / 1000, ssDoc = SaiSo("textBox25");
                // Zero is written as an empty cell, so a true zero shows blank too. Other values
                // round half away from zero: 0.125 with 2 digits gives 0.13.
                object So(double v) => ToExcelSafe(v != 0 ? (object)Math.Round(v, decimalDigits, MidpointRounding.AwayFromZero) : null);

                List<object[]> rowsNgang = new List<object[]>(), rowsKL = new List<object[]>();
                List<int> soDongTungMC = new List<int>();
                string lyTrinhDau = "", lyTrinhCuoi = "";
                foreach (ListViewItem item in items)
                {
                    int stt = rowsKL.Count + 1;
                    // Progress runs from 0 to 90 over the sections (section 5 of 10 gives 45); the
                    // last 10 cover the formatting.
                    Functions.UpdateProcess((int)(stt / (double)items.Count * 90.0));
                    string tenCoc = item.SubItems[1].Text, lyTrinhText = item.SubItems[2].Text;
                    if (stt == 1) lyTrinhDau = lyTrinhText;
                    lyTrinhCuoi = lyTrinhText;
                    double lyTrinh = ChuyenKmChuoiThanhSo(lyTrinhText);

                    // Edge of one side: design point, then the as-built point moved within the tolerances, its slope to
                    // the inner point of the layer kept within ssDoc (SaiSoChoPhep)
                    void Canh(object[] row, int col, data1diem ngoai, data1diem trong)
                    {
                        row[col] = So(ngoai.KC); row[col + 1] = So(ngoai.CD);
                        // With no side on the outer point, only the design columns are filled and
                        // the as-built pair stays empty.
                        if (ngoai.Phia == null) return;
                        // Without an inner point, the outer point serves as both ends of the
                        // slope.
                        if (trong.Phia == null) trong = ngoai;
                        List<double> tc = SaiSoChoPhep(ed, trong.CD, trong.KC, trong.CD, trong.KC, ngoai.CD, ngoai.KC, ssKC, ssCDDuoi, ssCDTren, ssDoc, decimalDigits, lyTrinhText);
                        row[col + 2] = So(tc[0]); row[col + 3] = So(tc[1]);
                    }
                    int soDong = 0; double dienTich = 0;
                    foreach (data1lop lop in ((TagData)item.Tag).ListLop)
                    {
                        // Layers outside the chosen range are skipped, and so is a layer where
                        // none of the left, centre and right points has a side.
                        if (lop.STT < soLopTu || lop.STT > soLopDen || (lop.DiemTraiMax.Phia ?? lop.DiemTim.Phia ?? lop.DiemPhaiMax.Phia) == null) continue;
                        object[] row = new object[15];
                        row[0] = lop.STT; // A
                        // Name and station go only on a section's first row, so the section's
                        // layers read as one group.
                        if (soDong == 0) { row[1] = tenCoc; row[2] = lyTrinh; } // B, C
                        row[3] = So(Math.Max(lop.DiemTraiMax.ChieuDay, lop.DiemPhaiMax.ChieuDay)); // D
                        // The inner end of the slope is that side's minimum point, or the centre
                        // point when the minimum has no side.
                        Canh(row, 4, lop.DiemTraiMax, lop.DiemTraiMin.Phia != null ? lop.DiemTraiMin : lop.DiemTim); // E..H
                        row[8] = So(lop.DiemTim.CD); // I
                        Canh(row, 9, lop.DiemPhaiMax, lop.DiemPhaiMin.Phia != null ? lop.DiemPhaiMin : lop.DiemTim); // J..M
                        double dt = lop.DiemTraiMax.DienTich + lop.DiemPhaiMax.DienTich;
                        row[13] = So(dt); // N
                        row[14] = So(lop.DiemTraiMax.ChieuRong + lop.DiemPhaiMax.ChieuRong); // O
                        rowsNgang.Add(row);
                        soDong++; dienTich += dt;
                    }
                    // A section with no layer in range still gets one row with its name and
                    // station. This way every section shows and each count in soDongTungMC is at
                    // least 1, and the colouring and dashed borders walk the rows by these counts.
                    if (soDong == 0) { object[] e = new object[15]; e[1] = tenCoc; e[2] = lyTrinh; rowsNgang.Add(e); soDong = 1; }
                    soDongTungMC.Add(soDong);

                    // This is the sheet row of the section's volume row, since the rows are
                    // written from rowKL; the formulas below rely on it.
                    int r = rowKL + rowsKL.Count;
                    // The area is rounded here, so the volume formulas work on the values shown.
                    object[] kl = new object[6] { stt, tenCoc, lyTrinh, null, Math.Round(dienTich, decimalDigits, MidpointRounding.AwayFromZero), null };
                    // Volume is the distance to the previous section times the mean of the two
                    // areas: areas 10 and 14 over 20 m give 240. The first section gets neither
                    // the distance nor the volume.
                    if (stt > 1) { kl[3] = $"=C{r}-C{r - 1}"; kl[5] = $"=(E{r - 1}+E{r})/2*D{r}"; }
                    rowsKL.Add(kl);
                }
                int rowCuoiKL = rowKL + rowsKL.Count - 1;
                rowsKL.Add(new object[6] { null, null, null, $"=SUM(D{rowKL}:D{rowCuoiKL})", null, $"=SUM(F{rowKL}:F{rowCuoiKL})" });
                Functions.UpdateProcess(95);

                // Heading, place and date line, signatures (two or three parties, as excel_PCN)
                List<KeyValuePair<string, string>> ListDonVi = CL_Xrecord.ReadListFromXRecord(db, "ListTenDonVi_XR");
                List<KeyValuePair<string, string>> ListNguoiKy = CL_Xrecord.ReadListFromXRecord(db, "ListNguoiKy_XR");
                // The two-party layout is used only when exactly two of textBox6..textBox8 are
                // filled; none, one or three give the three-party layout.
                int soDonVi = ListDonVi.Count(d => d.Value != "" && (d.Key == "textBox6" || d.Key == "textBox7" || d.Key == "textBox8"));
                string hangMuc = CL_Xrecord.LoadStringWithKey("Ex_HangMuc") + " " + lyTrinhDau + " - " + lyTrinhCuoi;
                // Per sheet: its heading row, its date cell, the signature row just below its
                // data, and the signature columns for two parties (first pair) or three (last
                // three).
                foreach (var (ws, rowHangMuc, oNgay, rowKy, ky) in new[] { (wsNgang, rowHangMucNgang, "Q3", rowNgang + rowsNgang.Count, new[] { 7, 8, 5, 5, 5 }), (wsKL, rowHangMucKL, "H3", rowKL + rowsKL.Count, new[] { 3, 3, 2, 2, 2 }) })
                {
                    ws.Range["A" + rowHangMuc].Value2 = hangMuc;
                    // The place line is the named value textBox28 followed by the day, month and
                    // year of the date cell. An empty date cell gives dotted blanks instead.
                    ws.Range["A3"].Value2 = $"=textBox28&IF({oNgay}<>\"\",\", ngày \"&TEXT(DAY({oNgay}), \"00\")&\" tháng \"&TEXT(MONTH({oNgay}), \"00\")&\" năm \"&YEAR({oNgay}),\", ngày  ...  tháng  ...  năm  ... \")";
                    ws.Range[oNgay].Value = DateTime.Now;
                    ws.Range[oNgay].NumberFormat = "dd/mm/yyyy";
                    ws.Range[oNgay].AddComment("Tùy chỉnh ngày tại đây, nếu xóa ô này thì sẽ hiển thị dạng \nĐịa điểm, ngày...tháng...năm...");
                    if (soDonVi == 2) Ky2ThanhPhan(ListDonVi, ListNguoiKy, ws, rowKy, 1, ky[0], ky[1]);
                    else Ky3ThanhPhan(ListDonVi, ListNguoiKy, ws, rowKy, 1, ky[2], ky[3], ky[4]);
                }

                GhiVaoExcel(rowsNgang, wsNgang, rowNgang);
                ToMauMatCat(rowNgang, 15, soDongTungMC, wsNgang);
                KeBang_NetLien_TheoListTam(rowsNgang, wsNgang, rowNgang);
                int rowMC = rowNgang;
                // rowMC steps through each section's rows; a one-row section gets no inner dashed
                // lines.
                foreach (int soDong in soDongTungMC)
                {
                    if (soDong > 1) KeBangExNetDut(wsNgang.Range[wsNgang.Cells[rowMC, 1], wsNgang.Cells[rowMC + soDong - 1, 15]]);
                    rowMC += soDong;
                }
                // Column 1 shows "Lớp n" through its number format while its value stays a number.
                FormatTuyChinh_TheoListTam(rowsNgang, wsNgang, rowNgang, 1, "\"Lớp \"0");
                FormatLyTrinh_TheoListTam(rowsNgang, wsNgang, rowNgang, 3);
                FormatNumber_TheoListTam(rowsNgang, wsNgang, rowNgang, 4, lamTronText);
                wsNgang.UsedRange.Font.Name = "Times New Roman";

                GhiVaoExcel(rowsKL, wsKL, rowKL);
                KeBang_NetLien_TheoListTam(rowsKL, wsKL, rowKL);
                KeBangNetDut_vs_ToMauXam_5DongXenKe_TheoListTam(rowsKL, wsKL, rowKL);
                FormatLyTrinh_TheoListTam(rowsKL, wsKL, rowKL, 3);
                FormatNumber_TheoListTam(rowsKL, wsKL, rowKL, 4, lamTronText);
                wsKL.UsedRange.Font.Name = "Times New Roman";
                Functions.UpdateProcess(100);

                SaveFileDialog save = new SaveFileDialog();
                save.Title = "Chọn nơi lưu file Excel";
                save.Filter = "Excel Files (*.xlsx)|*.xlsx";
                save.FileName = LoaiBoKyTuDacBiet(Path.GetFileNameWithoutExtension(doc.Name) + " " + lyTrinhDau + " - " + lyTrinhCuoi, "_") + ".xlsx";
                save.OverwritePrompt = true;
                if (save.ShowDialog(owner) != DialogResult.OK) return;
                excelFilePath = save.FileName;
                if (File.Exists(excelFilePath))
                {
                    // Opening the file with no sharing fails while another program holds it, so
                    // the export stops here rather than in SaveAs.
                    try { using (new FileStream(excelFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { } }
                    catch (IOException)
                    {
                        MessageBox.Show($"File \"{excelFilePath}\" đang mở. Vui lòng đóng file Excel trước khi ghi đè.", "Lỗi ghi đè", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Cleared so that finally does not offer to open the file.
                        excelFilePath = "";
                        return;
                    }
                }
                wsNgang.Activate();
                // Alerts are off so that SaveAs does not ask again about replacing the file, since
                // the dialog already asked.
                excelApp.DisplayAlerts = false;
                workbook.SaveAs(excelFilePath, XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, false, false, XlSaveAsAccessMode.xlExclusive, XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing);
                excelApp.DisplayAlerts = true;
            }
            catch (Exception ex)
            {
                excelFilePath = "";
                MessageBox.Show("Gặp lỗi khi xuất Excel: " + ex.Message + "\nStack: " + ex.StackTrace);
            }
            finally
            {
                // Only COM objects (Excel itself) are released by hand; the GC collects the rest
                if (workbook != null)
                {
                    // Close(false) drops unsaved changes; a chosen file has already been written
                    // by SaveAs.
                    workbook.Close(false);
                    if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);
                }
                if (excelApp != null)
                {
                    excelApp.Quit();
                    if (Marshal.IsComObject(excelApp)) Marshal.ReleaseComObject(excelApp);
                }
                // Collecting here also frees the worksheets and ranges still held through COM, so
                // the Excel process can end.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // The offer to open comes only after this Excel instance has quit, and only for a
                // saved file.
                if (excelFilePath != "" && File.Exists(excelFilePath)
                    && MessageBox.Show($"Đã xuất xong file {excelFilePath}. \nBạn có muốn mở file excel không?", "Hoàn thành", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Process.Start("excel.exe", $"\"{excelFilePath}\"");
                System.Threading.Thread.CurrentThread.CurrentCulture = originalCulture;
            }
        }
    }
}
