/*
 * Writes tabular data into Excel worksheets through Office interop and lays out the sheet around
 * it: bulk value writes, alternating grey shading, number formats, signature blocks and header
 * rows. Data rows arrive as List<object[]>, and the first array's length sets the column count.
 * Cells are addressed 1-based from column A. A row counter passed by ref serves as a shared
 * cursor: ChenThongTinChung, ChenAnhSoHoa and insert_rows advance it, so later writes land below
 * the rows they insert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace IxtaZa
{
    internal partial class TabExport
    {
        /// <summary>
        /// Copies the rows into an object[,] and assigns it to one range's Value2, so the whole
        /// block goes over in a single interop call instead of cell by cell. For example, 3 rows of
        /// 5 values at row_start 10 fill A10:E12.
        /// </summary>
        public static void GhiVaoExcel(List<object[]> ListTam_Sheet_X, Worksheet xlWorkSheet, int row_start)
        {
            int r = ListTam_Sheet_X.Count;
            if (r == 0) return;

            int c = 0;
            if (ListTam_Sheet_X.Count > 0) { c = ListTam_Sheet_X[0].Length; }
            // An empty first row gives zero columns, and then nothing is written.
            if (c == 0) return;

            object[,] matrix = new object[r, c];

            // Chuyển từ List<object[]> thành mảng 2 chiều
            for (int i = 0; i < r; i++)
                for (int j = 0; j < c; j++)
                    matrix[i, j] = ListTam_Sheet_X[i][j];

            Range rng = xlWorkSheet.Range[xlWorkSheet.Cells[row_start, 1], xlWorkSheet.Cells[row_start + r - 1, c]];
            rng.Value2 = matrix;
        }
        /// <summary>
        /// ListSoLopTungMC holds a row count for each group. The groups are laid out back to back
        /// from row_start, and the second, fourth and later even-numbered groups are shaded grey
        /// across columns 1 to col_End. For example, counts [3,2,4] at row 5 leave rows 5-7 plain,
        /// shade rows 8-9 and leave rows 10-13 plain.
        /// </summary>
        public static void ToMauMatCat(int row_start, int col_End, List<int> ListSoLopTungMC, Worksheet xlWorkSheet)
        {
            bool check_xen_ke = false;
            int row_start_group_mc = row_start;
            foreach (int item_so_lop_cat in ListSoLopTungMC)
            {
                Range rng_mc = xlWorkSheet.Range[xlWorkSheet.Cells[row_start_group_mc, 1], xlWorkSheet.Cells[row_start_group_mc + item_so_lop_cat - 1, col_End]];
                if (check_xen_ke)
                    // tô xám cho range này
                    rng_mc.Interior.Color = 15921906;
                // The flag flips after every group, so shading alternates by group and not by row,
                // whatever each group's size.
                check_xen_ke = !check_xen_ke;
                row_start_group_mc = row_start_group_mc + item_so_lop_cat;
            }
        }
        /// <summary>
        /// Shades the rows at odd offsets from row_start, across the first row's width. For
        /// example, with row_start 10, rows 11, 13 and so on turn grey. With an empty list, the
        /// loop does not run.
        /// </summary>
        public static void ToMauXam_1DongXenKe_TheoListTam(List<object[]> ListTam_Sheet_X, Worksheet xlWorkSheet, int row_start)
        {
            int r = ListTam_Sheet_X.Count;
            int c = 0;
            if (ListTam_Sheet_X.Count > 0) { c = ListTam_Sheet_X[0].Length; }
            for (int i = 0; i < r; i++)
            {
                Range rng = xlWorkSheet.Range[xlWorkSheet.Cells[row_start + i, 1], xlWorkSheet.Cells[row_start + i, c]];
                if (i % 2 != 0)
                    rng.Interior.Color = 15921906;
            }
        }
        /// <summary>
        /// Uses the same colour value as the other shading methods, so ranges shaded here match the
        /// alternating rows.
        /// </summary>
        public static void ToMauXamTheoRange(Range rng)
        {
            rng.Interior.Color = 15921906;
        }

        /// <summary>
        /// The range runs from col_Start_Format to the last data column over every data row. The
        /// format has four sections: positive, negative, zero and text. The zero section is empty,
        /// so zeros display blank. lamTronText follows "#,##"; for example, "0.00" gives #,##0.00.
        /// </summary>
        public static void FormatNumber_TheoListTam(List<object[]> ListTam_Sheet_X, Worksheet xlWorkSheet, int row_start, int col_Start_Format, string lamTronText)
        {
            int r = ListTam_Sheet_X.Count;
            int c = 0;
            if (ListTam_Sheet_X.Count > 0) { c = ListTam_Sheet_X[0].Length; }
            Range rng = xlWorkSheet.Range[xlWorkSheet.Cells[row_start, col_Start_Format], xlWorkSheet.Cells[row_start + r - 1, c]];
            rng.NumberFormat = $"#,##{lamTronText};-#,##{lamTronText};;@";
        }

        // --- Format Lý trình (Km) theo ListTam ---
        public static void FormatLyTrinh_TheoListTam(List<object[]> ListTam_Sheet_X, Worksheet xlWorkSheet, int row_start, int col_Format)
        {
            // Applies to one column over the data rows. The quoted Km is literal text and the + is
            // inserted between digit groups, so 1234.5 displays as Km1+234.50.
            int r = ListTam_Sheet_X.Count;
            Range rng = xlWorkSheet.Range[xlWorkSheet.Cells[row_start, col_Format], xlWorkSheet.Cells[row_start + r - 1, col_Format]];
            rng.NumberFormat = "\"Km\"0+000.00";
        }
        // --- Format Tùy chỉnh  ---
        public static void FormatTuyChinh_TheoListTam(List<object[]> ListTam_Sheet_X, Worksheet xlWorkSheet, int row_start, int col_Format, string style_format)
        {
            // Covers the same single-column range as the lý trình format, but style_format is
            // applied exactly as given.
            int r = ListTam_Sheet_X.Count;
            Range rng = xlWorkSheet.Range[xlWorkSheet.Cells[row_start, col_Format], xlWorkSheet.Cells[row_start + r - 1, col_Format]];
            rng.NumberFormat = style_format;
        }

        // --- KÝ 2 THÀNH PHẦN
        public static void Ky2ThanhPhan(List<KeyValuePair<string, string>> ListTenDonVi, List<KeyValuePair<string, string>> ListNguoiKy, Worksheet xlWorkSheet, int row_sheet, int col_Ky1, int width_Ky1, int width_Ky2)
        {
            // Unit names start one row below the given row. Each is written as a formula "=" +
            // Key, so Key must be something a formula can refer to, while Value only decides
            // whether the entry is included.
            row_sheet++;
            int col_input_ten_tu = col_Ky1;
            int width_input_ten = width_Ky1;
            foreach (KeyValuePair<string, string> item_Ten in ListTenDonVi)
            {
                if (item_Ten.Value != "")
                {
                    // Only the first non-empty entry starts at col_Ky1, width_Ky1 columns wide. Every
                    // later entry starts at width_Ky1+1, width_Ky2 wide, so a third overwrites the second.
                    NguoiChuKy(xlWorkSheet, row_sheet, col_input_ten_tu, width_input_ten, "=" + item_Ten.Key); col_input_ten_tu = width_Ky1 + 1; width_input_ten = width_Ky2;
                }
            }
            // Signer names go six rows below the unit names, which leaves the gap between the two
            // lines of the block.
            row_sheet = row_sheet + 6;
            int col_input_ky_tu = col_Ky1;
            int width_input_ky = width_Ky1;
            foreach (KeyValuePair<string, string> item_nguoiKy in ListNguoiKy)
            {
                if (item_nguoiKy.Value != "")
                {
                    NguoiChuKy(xlWorkSheet, row_sheet, col_input_ky_tu, width_input_ky, "=" + item_nguoiKy.Key); col_input_ky_tu = width_Ky1 + 1; width_input_ky = width_Ky2;
                }
            }
        }

        // --- KÝ 3 THÀNH PHẦN
        public static void Ky3ThanhPhan(List<KeyValuePair<string, string>> ListTenDonVi, List<KeyValuePair<string, string>> ListNguoiKy, object xlWorkSheet, int row_sheet, int col_Ky1, int width_Ky1, int width_Ky2, int width_Ky3)
        {
            // The sheet arrives as object and is cast here; anything other than a Worksheet throws
            // InvalidCastException.
            Worksheet dynXlsheet = (Worksheet)xlWorkSheet;
            row_sheet++;

            int col_input_ten_tu = col_Ky1;
            int width_input_ten = width_Ky1;
            int i = 1;
            foreach (KeyValuePair<string, string> item_Ten in ListTenDonVi)
            {
                if (item_Ten.Value != "")
                {
                    NguoiChuKy(dynXlsheet, row_sheet, col_input_ten_tu, width_input_ten, "=" + item_Ten.Key);
                    // The counter advances only for non-empty entries, so blank ones do not use up
                    // a column slot. The third slot starts at width_Ky1+width_Ky2+1, which assumes
                    // col_Ky1 is 1.
                    if (i == 1) { col_input_ten_tu = width_Ky1 + 1; width_input_ten = width_Ky2; }
                    else if (i == 2) { col_input_ten_tu = width_Ky1 + width_Ky2 + 1; width_input_ten = width_Ky3; }
                    i++;
                }
            }
            row_sheet = row_sheet + 6;
            int col_input_ky_tu = col_Ky1;
            int width_input_ky = width_Ky1;
            // Signers use the same slot rules as the unit names. After the third non-empty entry,
            // the column no longer changes, so a fourth entry lands on the third slot.
            int j = 1;
            foreach (KeyValuePair<string, string> item_nguoiKy in ListNguoiKy)
            {
                if (item_nguoiKy.Value != "")
                {
                    NguoiChuKy(dynXlsheet, row_sheet, col_input_ky_tu, width_input_ky, "=" + item_nguoiKy.Key);
                    if (j == 1) { col_input_ky_tu = width_Ky1 + 1; width_input_ky = width_Ky2; }
                    else if (j == 2) { col_input_ky_tu = width_Ky1 + width_Ky2 + 1; width_input_ky = width_Ky3; }
                    j++;
                }
            }
        }

        // --- Gán "Tên Dự án", "Đơn vị sủ dụng đất...dữ liệu đầu ra" và các thuộc tính xlsheet khác,...
        public static void ChenThongTinChung(List<KeyValuePair<string, string>> ListThongTinChung_XR, string title_table, Worksheet xlWorkSheet, ref int row_sheet, ref int row_HangMuc, int lamTron)
        {
            // Only rounding to 1 decimal puts the warning text in A4; font colour 255 renders it
            // red.
            if (lamTron == 1)
            {
                xlWorkSheet.Range["A4", Type.Missing].Value2 = "Cảnh báo: Kết quả làm tròn 1 chữ số sau dấu phẩy không đủ độ chính xác, chỉ để tham khảo, vui lòng không sử dụng vào hồ sơ";
                xlWorkSheet.Range["A4", System.Type.Missing].Font.Color = 255;
            }
            // The table title goes four rows below the incoming row in column A, with an
            // explanatory cell comment whose frame autosizes to fit the text.
            row_sheet = row_sheet + 4;
            xlWorkSheet.Range["A" + row_sheet.ToString(), System.Type.Missing].Value2 = title_table;
            xlWorkSheet.Range["A" + row_sheet.ToString(), Type.Missing].AddComment("Tùy chỉnh Tiêu đề bảng tại Phần mềm IxtaZa > tab Xuất Excel > Cài đặt > Phân lớp đắp");
            xlWorkSheet.Range["A" + row_sheet.ToString(), System.Type.Missing].Comment.Shape.TextFrame.AutoSize = true;

            row_sheet = row_sheet + 2;
            // Each non-empty entry inserts one row at the cursor, which moves the cursor down by
            // one, and then writes its formula into the new row just above. For example, starting
            // at row 20 with two entries, the formulas go to A20 and A21 and the cursor ends at
            // 22.
            foreach (KeyValuePair<string, string> item in ListThongTinChung_XR)
            {
                if (item.Value != "")
                {
                    insert_rows(xlWorkSheet, row_sheet, 1, ref row_sheet);
                    xlWorkSheet.Range["A" + (row_sheet - 1).ToString(), Type.Missing].Value2 = "=" + item.Key;
                }
            }
            // row_HangMuc marks the first row after the info block. Two blank rows are inserted
            // there and the cursor moves two more, so it ends four rows past row_HangMuc; from 22,
            // it ends at 26.
            row_HangMuc = row_sheet;
            insert_rows(xlWorkSheet, row_sheet, 2, ref row_sheet);
            row_sheet = row_sheet + 2;
        }
        public static void ChenAnhSoHoa(Worksheet xlWorkSheet, string img_path, ref int row_sheet)
        {
            if (!string.IsNullOrEmpty(img_path))
            {
                if (File.Exists(img_path))
                {
                    // The image height comes from the stored "ChieuCaoAnh" setting, and if the
                    // value does not parse it becomes 0. The image is placed two rows above the
                    // cursor, which then advances by height + 2; with height 10 and cursor 26, the
                    // image starts at row 24 and the cursor moves to 38.
                    int.TryParse(CL_Xrecord.LoadStringWithKey("ChieuCaoAnh"), out var number);
                    insertAnhSoHoa(img_path, xlWorkSheet, row_sheet - 2, number);
                    row_sheet = row_sheet + (number + 2);
                }
            }
        }
        public static void insert_rows(Worksheet xlWorkSheet, int row_start_insert, int row_insert, ref int row_sheet)
        {
            // Builds a whole-row address such as "20:21" for a start of 20 and a count of 2,
            // shifting existing rows down. The ref cursor grows by the count, wherever the
            // insertion sits relative to it.
            int row_insert_end = (row_start_insert + row_insert) - 1;
            ((Range)xlWorkSheet.Rows[row_start_insert + ":" + row_insert_end.ToString()]).Insert(XlInsertShiftDirection.xlShiftDown);
            row_sheet = row_sheet + row_insert;
        }

    }
}
