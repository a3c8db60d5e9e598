using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace IxtaZa { 

    internal partial class TabExport
    {
        //tô màu điểm gãy cho bảng tọa độ net đứt
        public static void KeBangExNetDut(Excel.Range rng)
        {
            // Kẻ ngang (Inner Horizontal Borders) giữa các dòng
            //viền trong dạng net đứt
            rng.Borders[Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Excel.XlLineStyle.xlDot;
            rng.Borders[Excel.XlBordersIndex.xlInsideHorizontal].Weight = Excel.XlBorderWeight.xlHairline; // Rất mảnh, giúp không bị rối
            rng.Borders[Excel.XlBordersIndex.xlInsideHorizontal].Color = ColorTranslator.ToOle(Color.Black);
        }

        //kẻ bảng net liền
        public static void KeBang_NetLien_TheoRange_bỏ(Excel.Range rng)
        {
            // để kẻ viền trong kẻ viền ngoài khác nhau, tìm các quy tắc rồi set lại
            rng.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;

            // Kẻ dọc (Inner Vertical Borders)
            rng.Borders[Excel.XlBordersIndex.xlInsideVertical].LineStyle = Excel.XlLineStyle.xlContinuous;
            // Kẻ ngang (Inner Horizontal Borders) giữa các dòng
            rng.Borders[Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlInsideHorizontal].Color = ColorTranslator.ToOle(Color.Black);
        }

        public static void KeBang_NetLien_TheoRange(Excel.Range rng)
        {
            // theo lý thuyết: line_style là hình thức viền như net đứt hay net liền
            // weight là độ đậm nhạt của viền
            if (rng == null) return;
            // Any COM error while drawing borders is swallowed, so a failed border never stops the
            // export.
            try
            {
                // lấy cả border bao quanh và này cho gọn
                Excel.Borders bds = rng.Borders;
                // Setting this on the whole Borders collection styles the outer edges and the
                // inner lines together.
                bds.LineStyle = Excel.XlLineStyle.xlContinuous;
                bds.Weight =  Excel.XlBorderWeight.xlThin; 
                bds.Color = 0;  // màu đen--

                // net dưới
                Excel.Border rb = rng.Borders[Excel.XlBordersIndex.xlEdgeBottom];
                rb.LineStyle = Excel.XlLineStyle.xlContinuous;
                rb.Weight = Excel.XlBorderWeight.xlThin;
                rb.Color = 0;  // màu đen-

                // COM wrappers are released by hand so Excel is not held open by references that
                // were never freed.
                Marshal.ReleaseComObject(rb);
                Marshal.ReleaseComObject(bds);
            }
            catch (Exception){ }
        }

        /// <summary>
        /// kẻ bảng net liền theo 1 danh sách tạm
        /// </summary>
        /// <param name="ListTam_Sheet_X"></param>
        /// <param name="xlWorkSheet"></param>
        /// <param name="row_start"></param>
        public static void KeBang_NetLien_TheoListTam(
            List<object[]> ListTam_Sheet_X,
            Excel.Worksheet xlWorkSheet,
            int row_start)
        {
            int count_row = ListTam_Sheet_X.Count;
            int cell_in_row = 0;
            if (ListTam_Sheet_X.Count>0)
            {
                cell_in_row = ListTam_Sheet_X[0].Length;       
            }           
            if (count_row == 0 || cell_in_row == 0)
                return;

            // The range is as many rows as the list has and as many columns as its first row has;
            // rows of other lengths do not change its width.
            Excel.Range rng = xlWorkSheet.Range[xlWorkSheet.Cells[row_start, 1], xlWorkSheet.Cells[row_start + count_row - 1, cell_in_row]];
            KeBang_NetLien_TheoRange(rng);
        }

        public static void KeBangNetDut_vs_ToMauXam_5DongXenKe_TheoListTam(
            List<object[]> ListTam_Sheet_X,
            Excel.Worksheet xlWorkSheet,
            int row_start)
        {
            // Kiểm tra an toàn để tránh lỗi
            int totalRows = ListTam_Sheet_X.Count;
            int colCount = totalRows > 0 ? ListTam_Sheet_X[0].Length : 0;
            // An empty list gives a column count of 0 and the method returns before it touches the
            // sheet.
            if (colCount == 0)
                return;

            // Tô màu cho 5 dòng ứng với dòng lẻ
            for (int i = 0; i < totalRows; i += 5)
            {
                // Xác định dòng thực tế trong Excel (dòng 1 là tiêu đề)
                int ExcelRow = row_start + i;
                // Blocks of five rows are numbered from 0, so only blocks 1, 3, 5 and so on get
                // shaded, and the first five rows stay unshaded.
                int Block = i / 5; // số block bắt đầu từ 0

                // số dòng thực trong block này (tránh out of range nếu không đủ 5 dòng)
                int rowsInBlock = Math.Min(5, totalRows - i);

                // Tạo vùng tô màu
                Excel.Range rng = xlWorkSheet.Range[
                    xlWorkSheet.Cells[ExcelRow, 1],
                    xlWorkSheet.Cells[ExcelRow + rowsInBlock - 1, colCount]
                ];

                // Nếu là block dòng lẻ → tô màu nhẹ (block chỉ số lẻ 1,3,5)
                if (Block % 2 != 0)
                {
                    // Light grey fill, given as an Excel BGR colour number.
                    rng.Interior.Color = 15921906;
                }
                // kẻ bảng
                KeBangExNetDut(rng);
            }
        }

        // làm tròn cm khi xử lý tọa độ net đứt
        public static double ChuyenKmChuoiThanhSo(string kmChuoi)
        {
            // đã bỏ những thứ hơi - trước đó
            if (string.IsNullOrEmpty(kmChuoi)) return 0;

            // Làm sạch chuỗi: loại bỏ "KM", khoảng trắng
            kmChuoi = kmChuoi.Trim().ToUpper().Replace("KM", "");

            // Tách phần nguyên và phần sau dấu +
            string[] parts = kmChuoi.Split('+');
            // Without exactly one '+' the text is not read as a chainage and 0 is returned, so "Km
            // 12" and "Km 1+2+3" both give 0.
            if (parts.Length != 2) return 0; // nếu format sai

            double intPart = 0;
            double fracPart = 0;

            // The invariant culture makes '.' the decimal mark whatever the machine's regional
            // settings are.
            double.TryParse(parts[0].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out intPart);
            double.TryParse(parts[1].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out fracPart);

            // Km part in metres plus the metre offset: "Km 12+345.6" gives 12 * 1000 + 345.6 =
            // 12345.6. A part that fails to parse stays 0.
            return intPart * 1000 + fracPart;
        }




        /// <summary>
        /// chèn ảnh sơ họa BẢNG TỌA ĐỘ NET ĐỨT
        /// </summary>
        /// <param name="imagePath"></param>
        /// <param name="xlWorkSheet"></param>
        /// <param name="row"></param>
        /// <param name="rows_insert"></param>
        public static void insertAnhSoHoa(string imagePath, Excel.Worksheet xlWorkSheet, int row, int rows_insert)
        {
            float w_point, h_point;
            using (Bitmap bmp = new Bitmap(imagePath))
            {
                int w_px = bmp.Width;
                int h_px = bmp.Height;
                // 96 dpi - độ phân giải // 72 dpi - độ phân giải màn hình trong máy tính
                // 1 inch = 72 dpi  
                float hRes = bmp.HorizontalResolution; // pixels per inch
                float vRes = bmp.VerticalResolution;
                // Pixels to points: points = pixels * 72 / dpi. A 960 px wide image at 96 dpi
                // gives 720 points.
                w_point = (w_px * 72) / hRes;
                h_point = (h_px * 72) / vRes;
            }

            // Last used column in row 1, found by jumping left from the sheet's final column; the
            // picture and caption span columns 1 to this column.
            int lastCell = ((Excel.Range)xlWorkSheet.Cells[1, xlWorkSheet.Columns.Count]).get_End(Excel.XlDirection.xlToLeft).Column; // một ảnh nếu trước đo là 71. có 71 cột

            // em thêm 4 dòng nên cần chèn tới đây
            xlWorkSheet.Rows[row + ":" + (row + rows_insert).ToString()].Insert(Excel.XlInsertShiftDirection.xlShiftDown);

            // The block that holds the picture is the rows_insert rows starting at row; the
            // caption goes on the row right after it.
            Excel.Range xlRange = xlWorkSheet.Range[xlWorkSheet.Cells[row, 1], xlWorkSheet.Cells[row + rows_insert - 1, lastCell]];
            
            // Scale factor that makes the picture exactly as tall as the inserted rows; the width
            // is then scaled by the same factor so the aspect ratio is kept.
            float scale = (float)(double)xlRange.Height / h_point;
            xlWorkSheet.Shapes.AddPicture(imagePath,
               Microsoft.Office.Core.MsoTriState.msoFalse,
                Microsoft.Office.Core.MsoTriState.msoTrue,
                (float)(double)xlRange.Width / 2 - (w_point * scale) / 2,
                (float)(double)xlRange.Top,
                w_point * scale,
                 (float)(double)xlRange.Height);
            // để trên d tránh bị ảnh che dòng trên
            xlWorkSheet.Range["A" + (row + rows_insert).ToString(), Type.Missing].Value2 = "Ảnh Sơ Họa";
            Excel.Range rng = xlWorkSheet.Range[xlWorkSheet.Cells[row + rows_insert, 1], xlWorkSheet.Cells[row + rows_insert, lastCell]];
            rng.Merge(true);
            rng.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            rng.Font.Italic = true;
            
            // A blank row after the caption, with no top border, keeps the picture block apart
            // from whatever follows.
            xlWorkSheet.Rows[(row + rows_insert + 1), Type.Missing].Insert(Excel.XlInsertShiftDirection.xlShiftDown);
            xlWorkSheet.Rows[(row + rows_insert + 1), Type.Missing].Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlLineStyleNone; 
        }

        public static void NguoiChuKy(Excel.Worksheet xlWorkSheet, int row, int col, int width, string value)
        {
            // Viết giá trị
            Excel.Range cell = xlWorkSheet.Cells[row, col];
            cell.Value2 = value;

            // The merged signer cell spans width columns starting at col; the value is written to
            // the first cell before merging.
            Excel.Range cell_1 = (Excel.Range)xlWorkSheet.Cells[row, col + width - 1];
            Excel.Range rng = xlWorkSheet.Range[cell, cell_1];
            rng.Merge(true);
            rng.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            rng.Font.Bold = true;
        }

    }
}
