/*
 * Exports the checked cross-sections of a list view to a new Excel workbook built from a template
 * beside the assembly. It fills three tables ("Bang doc", "Bang ngang", "Bang khoi luong") and a
 * "Thong tin" sheet of named cells. Settings read from drawing XRecords are stacked into named
 * cells first. Then ChenThongTinChung and ChenAnhSoHoa lay out each table's header and advance the
 * per-sheet row counters passed by ref. Each checked item's Tag points get random offsets and
 * become object[] rows held in three lists, while each section's block is shaded and recorded.
 * Signatures, date cells and borders follow, GhiVaoExcel writes the lists last, and the user picks
 * a save path. The finally block closes and releases whatever Excel objects were created and
 * restores the thread culture.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IxtaZa
{
	partial class TabExport
	{
		/// <summary>
		/// lamTronText is a rounding pattern whose digits after the dot become decimalDigits, so
		/// "0.01" gives 2, and text without a dot throws into the outer catch. db supplies the
		/// XRecord lists, doc only the default file name, and owner parents the save dialog.
		/// </summary>
		public static void excel_PCN(Document doc, Editor ed, Database db, Transaction tr, string layerName, ListView listViewName, string lamTronText, Form owner)
		{
			Microsoft.Office.Interop.Excel.Application excelApp = null;
			Workbook workbook = null;
			string excelFilePath = "";
			// Cleared only when the chosen target file is locked, so the finally block does not
			// offer to open a file that was not rewritten.
			bool CanShowFile = true;
			// Lưu CurrentCulture gốc để restore trong finally
			var originalCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

			try
			{
			// Set to en-US for COM interop stability
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			// The checked count both guards the empty case and serves as the denominator of the
			// progress bar in the main loop.
			int COUNT_CHECKBOX = 0;
			foreach (ListViewItem checkbox in listViewName.Items)
			{
				if (checkbox.Checked)
				{
					COUNT_CHECKBOX++;
				}
			}

			if (COUNT_CHECKBOX == 0)
			{
				MessageBox.Show("Vui lòng chọn mặt cắt cần xuất dữ liệu", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Returning here still runs the finally block, which finds no Excel objects to
				// release and only restores the culture.
				return;
			}


			string dllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
			string directory;
			// If the assembly location yields no directory, a fixed fallback folder is used for
			// the template.
			try { directory = Path.GetDirectoryName(dllPath); }
			catch { directory = @"C:\Users\user\Documents\PL\bin\Debug"; }
			string excelFilePathTemp = Path.Combine(directory, "Temp_PCN.xlsx");


			excelApp = new Microsoft.Office.Interop.Excel.Application();
			// Workbooks.Add with a file path creates a new unsaved workbook based on that file, so
			// the template itself is never modified; a missing template throws into the outer
			// catch.
			workbook = excelApp.Workbooks.Add(excelFilePathTemp);


			// All four sheets are looked up by name, so a template lacking any of them fails here
			// with a COM error reported by the outer catch.
			Worksheet worksheet_bang_khoi_luong = (Worksheet)workbook.Worksheets["Bang khoi luong"];
			Worksheet worksheet_bang_ngang = (Worksheet)workbook.Worksheets["Bang ngang"];
			Worksheet worksheet_bang_doc = (Worksheet)workbook.Worksheets["Bang doc"];
			Worksheet worksheet_thongtin = (Worksheet)workbook.Worksheets["Thong tin"];


			// Thong tin sheet
			List<KeyValuePair<string, string>> ListThongTinChung = CL_Xrecord.ReadListFromXRecord(db, "ListThongTinChung_XR");
			List<KeyValuePair<string, string>> ListDonVi = CL_Xrecord.ReadListFromXRecord(db, "ListTenDonVi_XR");
			List<KeyValuePair<string, string>> ListNguoiKy = CL_Xrecord.ReadListFromXRecord(db, "ListNGuoiKy_XR");
			List<KeyValuePair<string, string>> ListDiaDiem = CL_Xrecord.ReadListFromXRecord(db, "ListDiaDiem_XR");
			// Shared next-free-row counter for column A, so the four lists stack one after another
			// with no blank rows between them.
			int STT_Thong_Tin = 1;
			foreach (KeyValuePair<string, string> con in ListThongTinChung)
			{
				if (con.Value != "")
				{
					worksheet_thongtin.Range["A" + STT_Thong_Tin.ToString()].Value2 = con.Value;
					// Each written cell becomes a workbook-level name equal to its key, which is
					// how formulas such as =textBox28 on the table sheets read these values. A key
					// whose value is empty gets neither a row nor a name.
					worksheet_thongtin.Range["A" + STT_Thong_Tin.ToString()].Name = con.Key;
					STT_Thong_Tin += 1;
				}
			}
			foreach (KeyValuePair<string, string> con in ListDonVi)
			{
				if (con.Value != "")
				{
					worksheet_thongtin.Range["A" + STT_Thong_Tin.ToString()].Value2 = con.Value;
					worksheet_thongtin.Range["A" + STT_Thong_Tin.ToString()].Name = con.Key;
					STT_Thong_Tin += 1;
				}
			}
			foreach (KeyValuePair<string, string> con in ListNguoiKy)
			{
				if (con.Value != "")
				{
					worksheet_thongtin.Range["A" + STT_Thong_Tin.ToString()].Value2 = con.Value;
					worksheet_thongtin.Range["A" + STT_Thong_Tin.ToString()].Name = con.Key;
					STT_Thong_Tin += 1;
				}
			}
			foreach (KeyValuePair<string, string> con in ListDiaDiem)
			{
				if (con.Value != "")
				{
					worksheet_thongtin.Range["A" + STT_Thong_Tin.ToString()].Value2 = con.Value;
					worksheet_thongtin.Range["A" + STT_Thong_Tin.ToString()].Name = con.Key;
					STT_Thong_Tin += 1;
				}
			}

			// The instruction line goes on the first row after the stacked values; font colour 255
			// is pure red in Excel's BGR encoding.
			worksheet_thongtin.Range["A" + STT_Thong_Tin.ToString()].Value2 = "Điều chỉnh thông tin chung trong Phần mềm phân lớp IxtaZa > tab \"Xuất Excel\" > Cài đặt > Thông tin chung";
			worksheet_thongtin.Range["A" + STT_Thong_Tin.ToString()].Font.Color = 255;

			DateTime ngayThangHienTai = DateTime.Now;
			// This note is attached to the A3 date-line formula on each of the three table sheets.
			string textComment = "Nếu ô ngày tháng này lỗi không hiển thị vui lòng \n" +
			"vào Phần mềm IxtaZa > tab Xuất Excel > Cài đặt > nhấn nút Lưu \n" +
			"để cập nhật thông tin \"Địa điểm\" mới được bổ sung trong phiên bản mới \n Sau đó xuất lại dữ liệu ra Excel";

			// So chu so sau dau phay (text "0.XX" → XX.Length)
			int decimalDigits = lamTronText.Split('.')[1].Length;
			//
			int excelRowCount_Check_Loai_Bang_Excel = 0;
			// For each sheet, excelRowCount_* is the next sheet row and HangMuc_* is the heading
			// row set by ChenThongTinChung. svnet_* is the first data row, where that sheet's row
			// list is later written. Formulas built in the loop embed the current counter as the
			// row their array will land on, so the lists must be written starting exactly at
			// svnet.
			int excelRowCount_bang_doc = 1;
			int excelRowCount_HangMuc_bang_doc = 0;
			int excel_row_svnet_bang_doc = 1;
			int excelRowCount_bang_Ngang = 1;
			int excelRowCount_HangMuc_bang_Ngang = 0;
			int excel_row_svnet_bang_Ngang = 1;
			// Sequence number written to column A of the volume table, counting sections from 1
			// independently of the sheet row.
			int excelRowCount_bang_khoi_luong_Write = 1;
			int excelRowCount_bang_khoi_luong = 1;
			int excelRowCount_HangMuc_bang_khoi_luong = 0;
			int excel_row_svnet_bang_khoi_luong = 1;
			//Lay thong so Bang Doc
			ChenThongTinChung(ListThongTinChung, "=\"" + CL_Xrecord.LoadStringWithKey("PCN_Title_BangDoc") + " \" ", worksheet_bang_doc, ref excelRowCount_bang_doc, ref excelRowCount_HangMuc_bang_doc, decimalDigits);
			string urlAnhSH = CL_Xrecord.LoadStringWithKey("urlAnhPCN");
			ChenAnhSoHoa(worksheet_bang_doc, urlAnhSH, ref excelRowCount_bang_doc);
			// The longitudinal sheet steps back one row after the image, and the volume sheet one
			// row after its header (below). The transverse sheet keeps its counter as is. Each
			// resulting value becomes that sheet's first data row.
			excelRowCount_bang_doc -= 1;
			excel_row_svnet_bang_doc = excelRowCount_bang_doc;

			//Lay thong so Bang Ngang
			ChenThongTinChung(ListThongTinChung, "=\"" + CL_Xrecord.LoadStringWithKey("PCN_Title_BangNgang") + " \"", worksheet_bang_ngang, ref excelRowCount_bang_Ngang, ref excelRowCount_HangMuc_bang_Ngang, decimalDigits);
			ChenAnhSoHoa(worksheet_bang_ngang, urlAnhSH, ref excelRowCount_bang_Ngang);
			excel_row_svnet_bang_Ngang = excelRowCount_bang_Ngang;

			//Lay thong so Bang khoi luong
			ChenThongTinChung(ListThongTinChung, "=\"" + CL_Xrecord.LoadStringWithKey("PCN_Title_BangKL") + " \"", worksheet_bang_khoi_luong, ref excelRowCount_bang_khoi_luong, ref excelRowCount_HangMuc_bang_khoi_luong, decimalDigits);
			excelRowCount_bang_khoi_luong -= 1;
			excel_row_svnet_bang_khoi_luong = excelRowCount_bang_khoi_luong;
			// Toggled after every section, so the first section is left plain, the second shaded
			// grey, and so on.
			bool DongTraiXen = false;
			// The first checked section sets lyTrinhDau, and every later one overwrites
			// lyTrinhCuoi. It ends as the last section's chainage, or stays empty when only one
			// section is checked. Both feed the sheet headings and the default file name.
			string lyTrinhDau = "";
			string lyTrinhCuoi = "";
			List<object[]> rowDataList_Bang_Ngang = new List<object[]>();
			List<object[]> rowDataList_Bang_Doc = new List<object[]>();
			List<object[]> rowDataList_Bang_KhoiLuong = new List<object[]>();
			int listItem = 0;
			// Row blocks of sections spanning more than one row, later passed to KeBangExNetDut
			// after the borders are drawn.
			List<VungExcel> vungExcelBangDoc = new List<VungExcel>();
			List<VungExcel> vungExcelBangNgang = new List<VungExcel>();

			foreach (ListViewItem checkbox in listViewName.Items)
			{
				if (checkbox.Checked)
				{
					listItem += 1;
					// With 3 checked sections, the second gives 2/3*90 = 60; the loop reaches 90,
					// and the remaining steps report 95 and 100.
					int work_progress = (int)(listItem / (double)COUNT_CHECKBOX * 90.0d); // 90% First, 10% Last
					Functions.UpdateProcess(work_progress);
					int left_data_number_of_nodes = 0;
					int centre_data_number_of_nodes = 0;
					int right_data_number_of_nodes = 0;
					int PLmaxrow = 0;
					string tenCoc = "";
					string lyTrinhText = "";
					double lyTrinh_double = 0;


					double CAT_DienTich = 0;
					double CAT_ChieuDaiPL = 0;
					double CAT_ChiemDungTrai = 0;
					double CAT_ChiemDungPhai = 0;
					foreach (ListViewItem.ListViewSubItem con in checkbox.SubItems)
					{
						// Sub-item columns map as 1 stake name, 2 chainage text, 3 left node
						// count, 4 centre node count, 5 right node count.
						if (checkbox.SubItems.IndexOf(con) == 1)
						{
							tenCoc = con.Text;
						}
						if (checkbox.SubItems.IndexOf(con) == 2)
						{
							// Only the first processed section sets lyTrinhDau; every later one
							// overwrites lyTrinhCuoi.
							if (listItem == 1)
								lyTrinhDau = con.Text;
							else
								lyTrinhCuoi = con.Text;
							lyTrinhText = con.Text;
							lyTrinh_double = Functions.ConvertTextLyTrinhToDouble(lyTrinhText);
						}
						if (checkbox.SubItems.IndexOf(con) == 3) // Bên trái
						{

							// "-" means no nodes on that side; any other text must parse as an
							// integer, or a FormatException goes to the outer catch.
							if (con.Text == "-")
							{
								left_data_number_of_nodes = 0;
							}
							else
							{
								left_data_number_of_nodes = int.Parse(con.Text, System.Globalization.CultureInfo.InvariantCulture);
							}
						}
						if (checkbox.SubItems.IndexOf(con) == 4) // Tim
						{

							if (con.Text == "-")
							{
								centre_data_number_of_nodes = 0;
							}
							else
							{
								centre_data_number_of_nodes = int.Parse(con.Text, System.Globalization.CultureInfo.InvariantCulture);
							}
						}
						if (checkbox.SubItems.IndexOf(con) == 5) // Bên phải
						{

							if (con.Text == "-")
							{
								right_data_number_of_nodes = 0;
							}
							else
							{
								right_data_number_of_nodes = int.Parse(con.Text, System.Globalization.CultureInfo.InvariantCulture);
							}
						}
					}
					// The transverse table gets rows 0..PLmaxrow, so centre points are placed only
					// where their STT falls within that range.
					PLmaxrow = Math.Max(left_data_number_of_nodes, right_data_number_of_nodes);

					// The item's Tag must be a TagData; anything else throws InvalidCastException
					// into the outer catch.
					TagData tagData = (TagData)checkbox.Tag;
					List<data1diem> dataPoints = tagData.ListDiem;
					// One Random serves every section, so sections processed within the same clock
					// tick still draw different offsets.
					Random rd = SaiSoRandom;

					// Bổ sung hai sai số bằng cách random giá trị
					// --- Bắt đầu tạo số ngẫu nhiên cho Km Lẻ và Cắt đào ---
					double rd_KC = Functions.RoundDownTowardZero(double.Parse(CL_Xrecord.LoadStringWithKey("textBox27"), System.Globalization.CultureInfo.InvariantCulture) / 1000, decimalDigits);
					// Each setting is divided by 1000 and truncated toward zero to decimalDigits.
					// rd_KC is the half-width of the KC offset, and rd_CD1..rd_CD2 is the range of
					// the CD offset.
					double rd_CD1 = Functions.RoundDownTowardZero(double.Parse(CL_Xrecord.LoadStringWithKey("textBox24"), System.Globalization.CultureInfo.InvariantCulture) / 1000, decimalDigits);
					double rd_CD2 = Functions.RoundDownTowardZero(double.Parse(CL_Xrecord.LoadStringWithKey("textBox26"), System.Globalization.CultureInfo.InvariantCulture) / 1000, decimalDigits);
					double rd_DT = double.Parse(CL_Xrecord.LoadStringWithKey("textBox25"), System.Globalization.CultureInfo.InvariantCulture);
					#region Phần dữ liệu lẻ
					foreach (data1diem d in dataPoints)
					{
						// Tạo tham số mặc định cho random;
						double rd_KC_ = Functions.RoundDownTowardZero(rd.Next(-(int)(rd_KC * 1000), (int)(rd_KC * 1000) + 1) / 1000d, decimalDigits);
						// Offsets are drawn as whole thousandths and then truncated. With rd_KC
						// 0.02 and 2 digits, Next(-20, 21) may return 17, giving 0.017 and then
						// 0.01. Random.Next throws if rd_CD1 exceeds rd_CD2.
						double rd_CD_ = Functions.RoundDownTowardZero(rd.Next((int)(rd_CD1 * 1000), (int)(rd_CD2 * 1000) + 1) / 1000d, decimalDigits);

						// Offsets are stored on the point objects held by the item's Tag, so they
						// persist there and are redrawn on every export.
						d.randomKC = rd_KC_;
						d.randomCD = rd_CD_;
					}
					#endregion
					////Phần dữ liệu Bảng Doc và Bảng Ngang
					int excel_row_svnet_temp_for_Ngang = excelRowCount_bang_Ngang;
					// Start and end sheet rows of this section's block, used below for shading and
					// for the KeBangExNetDut regions.
					int excel_row_svnet_temp_for_Ngang_End = 0;
					int excel_row_svnet_temp_for_Doc = excelRowCount_bang_doc;
					int excel_row_svnet_temp_for_Doc_End = 0;
					// One array per index 0..PLmaxrow, covering columns A to Z. Row 0 also carries
					// the stake name, the chainage and the section totals.
					for (int i = 0; i <= PLmaxrow; i++)
					{
						// Tạo mảng để lưu trữ dữ liệu cho mỗi hàng
						object[] rowData = new object[26];

						if (i == 0)
						{
							rowData[1] = tenCoc; // "B"
							rowData[2] = lyTrinh_double; // "C"
						}

						foreach (data1diem pointData in dataPoints)
						{
							if (pointData.STT == i)
							{
								rowData[0] = pointData.STT; // "A"
								if (pointData.Phia == "Trái")
								{
									// A zero value becomes null so the cell stays blank. The E
									// formula adds the offset in F on the same sheet row, which is
									// the current counter value.
									rowData[3] = (pointData.KC != 0) ? (object)Math.Round(pointData.KC, decimalDigits, MidpointRounding.AwayFromZero) : null; // "D"
									rowData[4] = "=D" + excelRowCount_bang_Ngang.ToString() + "+F" + excelRowCount_bang_Ngang.ToString(); // "E"
									rowData[5] = pointData.randomKC; //F
									rowData[6] = (pointData.CD != 0) ? (object)Math.Round(pointData.CD, decimalDigits, MidpointRounding.AwayFromZero) : null; // "G"
									rowData[7] = "=G" + excelRowCount_bang_Ngang.ToString() + "+I" + excelRowCount_bang_Ngang.ToString(); // "H"
									rowData[8] = pointData.randomCD; // "I"
								}
								else if (pointData.Phia == "Tim")
								{
									rowData[12] = (pointData.CD != 0) ? (object)Math.Round(pointData.CD, decimalDigits, MidpointRounding.AwayFromZero) : null; // "M"
									rowData[14] = pointData.randomCD; // "O"
									rowData[13] = "=M" + excelRowCount_bang_Ngang.ToString() + "+O" + excelRowCount_bang_Ngang.ToString(); // "N"
								}
								else if (pointData.Phia == "Phải")
								{
									rowData[15] = (pointData.KC != 0) ? (object)Math.Round(pointData.KC, decimalDigits, MidpointRounding.AwayFromZero) : null; // "P"
									rowData[16] = "=P" + excelRowCount_bang_Ngang.ToString() + "+R" + excelRowCount_bang_Ngang.ToString(); // "Q"
									rowData[17] = pointData.randomKC; // "R"
									rowData[18] = (pointData.CD != 0) ? (object)Math.Round(pointData.CD, decimalDigits, MidpointRounding.AwayFromZero) : null; // "S"
									rowData[19] = "=S" + excelRowCount_bang_Ngang.ToString() + "+U" + excelRowCount_bang_Ngang.ToString(); // "T"
									rowData[20] = pointData.randomCD; // "U"
								}
							}
							if (i == 0)
							{
								// The condition holds for every point, so the totals in V to Y end
								// up taken from the last point in the list.
								rowData[21] = (pointData.DienTich != 0) ? (object)Math.Round(pointData.DienTich, decimalDigits, MidpointRounding.AwayFromZero) : null; // "V"
								rowData[22] = (pointData.ChieuDaiPL != 0) ? (object)Math.Round(pointData.ChieuDaiPL, decimalDigits, MidpointRounding.AwayFromZero) : null; // "W"
								rowData[23] = (pointData.ChiemDungTrai != 0) ? (object)Math.Round(pointData.ChiemDungTrai, decimalDigits, MidpointRounding.AwayFromZero) : null; // "X"
								rowData[24] = (pointData.ChiemDungPhai != 0) ? (object)Math.Round(pointData.ChiemDungPhai, decimalDigits, MidpointRounding.AwayFromZero) : null; // "Y"
							}
						}

						// Thêm hàng dữ liệu vào danh sách
						rowDataList_Bang_Ngang.Add(rowData);
						// Records the last row written for this section before the counter moves
						// on to the next free row.
						excel_row_svnet_temp_for_Ngang_End = excelRowCount_bang_Ngang;
						excelRowCount_bang_Ngang++;
					}

					////Bang doc
					bool daGhiLyTrinh = false;
					// Left points are listed from the highest STT down to 1, then centre and right
					// points follow, each as one row of columns A to O.
					for (int i1 = left_data_number_of_nodes; i1 > 0; i1--)
					{
						object[] rowData1 = new object[15];
						foreach (data1diem pointData in dataPoints)
						{
							if (pointData.STT == i1)
							{
								rowData1[0] = pointData.STT; // "A"
								// The first matched row of the section carries the name, the
								// chainage and the totals. The totals are also kept in CAT_* for
								// the volume row.
								if (daGhiLyTrinh == false)
								{
									CAT_DienTich = pointData.DienTich;
									CAT_ChieuDaiPL = pointData.ChieuDaiPL;
									CAT_ChiemDungTrai = pointData.ChiemDungTrai;
									CAT_ChiemDungPhai = pointData.ChiemDungPhai;
									rowData1[1] = tenCoc; // "B"
									rowData1[2] = lyTrinh_double;
									rowData1[10] = (pointData.DienTich != 0) ? (object)Math.Round(pointData.DienTich, decimalDigits, MidpointRounding.AwayFromZero) : null; // "K"
									rowData1[11] = (pointData.ChieuDaiPL != 0) ? (object)Math.Round(pointData.ChieuDaiPL, decimalDigits, MidpointRounding.AwayFromZero) : null; // L
									rowData1[12] = (pointData.ChiemDungTrai != 0) ? (object)Math.Round(pointData.ChiemDungTrai, decimalDigits, MidpointRounding.AwayFromZero) : null; // M
									rowData1[13] = (pointData.ChiemDungPhai != 0) ? (object)Math.Round(pointData.ChiemDungPhai, decimalDigits, MidpointRounding.AwayFromZero) : null; // N
									daGhiLyTrinh = true;
								}
								if (pointData.Phia == "Trái")
								{
									rowData1[3] = (pointData.Phia);
									rowData1[4] = (pointData.KC != 0) ? (object)Math.Round(pointData.KC, decimalDigits, MidpointRounding.AwayFromZero) : null; //E
									rowData1[7] = (pointData.CD != 0) ? (object)Math.Round(pointData.CD, decimalDigits, MidpointRounding.AwayFromZero) : null; //H
									rowData1[6] = pointData.randomKC; //G
									rowData1[9] = pointData.randomCD; //J
									rowData1[5] = "=E" + excelRowCount_bang_doc.ToString() + "+G" + excelRowCount_bang_doc.ToString();
									rowData1[8] = "=H" + excelRowCount_bang_doc.ToString() + "+J" + excelRowCount_bang_doc.ToString();
								}
							}

						}
						rowDataList_Bang_Doc.Add(rowData1);
						excelRowCount_bang_doc++;
					}
					// Row i1 takes the centre point whose STT is i1-1.
					for (int i1 = 1; i1 <= centre_data_number_of_nodes; i1++)
					{
						object[] rowData1 = new object[15];
						foreach (data1diem pointData in dataPoints)
						{
							if (pointData.STT + 1 == i1)
							{
								if (pointData.Phia == "Tim")
								{
									rowData1[0] = pointData.STT;
									if (daGhiLyTrinh == false)
									{
										rowData1[1] = tenCoc; // "B"
										rowData1[2] = lyTrinh_double;
										daGhiLyTrinh = true;
									}

									rowData1[3] = (pointData.Phia);
									rowData1[7] = (pointData.CD != 0) ? (object)Math.Round(pointData.CD, decimalDigits, MidpointRounding.AwayFromZero) : null; // "H"
									rowData1[9] = pointData.randomCD; // "J"
									rowData1[8] = "=H" + excelRowCount_bang_doc.ToString() + "+J" + excelRowCount_bang_doc.ToString();
								}
							}
						}
						rowDataList_Bang_Doc.Add(rowData1);
						excelRowCount_bang_doc++;
					}
					// Right points run upward from STT 1. If no earlier row took the heading, only
					// the area total is captured here.
					for (int i1 = 1; i1 <= right_data_number_of_nodes; i1++)
					{
						object[] rowData1 = new object[15];
						foreach (data1diem pointData in dataPoints)
						{
							if (pointData.STT == i1)
							{
								rowData1[0] = pointData.STT; // "A"
								if (daGhiLyTrinh == false)
								{
									CAT_DienTich = pointData.DienTich;
									rowData1[1] = tenCoc; // "B"
									rowData1[2] = lyTrinh_double;
									rowData1[10] = (pointData.DienTich != 0) ? (object)Math.Round(pointData.DienTich, decimalDigits, MidpointRounding.AwayFromZero) : null; // "K"
									daGhiLyTrinh = true;
								}
								if (pointData.Phia == "Phải")
								{
									rowData1[3] = (pointData.Phia);
									rowData1[4] = (pointData.KC != 0) ? (object)Math.Round(pointData.KC, decimalDigits, MidpointRounding.AwayFromZero) : null; //E
									rowData1[7] = (pointData.CD != 0) ? (object)Math.Round(pointData.CD, decimalDigits, MidpointRounding.AwayFromZero) : null; //H
									rowData1[6] = pointData.randomKC; //G
									rowData1[9] = pointData.randomCD; //J
									rowData1[5] = "=E" + excelRowCount_bang_doc.ToString() + "+G" + excelRowCount_bang_doc.ToString();
									rowData1[8] = "=H" + excelRowCount_bang_doc.ToString() + "+J" + excelRowCount_bang_doc.ToString();
								}

							}

						}
						rowDataList_Bang_Doc.Add(rowData1);
						excelRowCount_bang_doc++;
					}
					// A section with no side points still takes one more row on this sheet,
					// matching the single chainage-only row added below when PLmaxrow is 0.
					if (left_data_number_of_nodes == 0 && right_data_number_of_nodes == 0)
					{
						excelRowCount_bang_doc += 1;
					}
					// A section with no side points gets a single row holding just its name and
					// chainage.
					if (PLmaxrow == 0)
					{
						object[] rowData2 = new object[15];
						rowData2[1] = tenCoc; // "B"
						rowData2[2] = lyTrinh_double;
						rowDataList_Bang_Doc.Add(rowData2);
					}

					// Tạo mảng để lưu trữ dữ liệu cho mỗi hàng -BKL
					object[] rowData_KL = new object[13];
					rowData_KL[0] = excelRowCount_bang_khoi_luong_Write;
					rowData_KL[1] = tenCoc; // "B"
					rowData_KL[2] = lyTrinh_double; // "C"
					if (excelRowCount_bang_khoi_luong_Write != 1)
					{
						rowData_KL[3] = "= C" + excelRowCount_bang_khoi_luong.ToString() + " - C" + (excelRowCount_bang_khoi_luong - 1).ToString(); // "D"
						rowData_KL[8] = "=(E" + (excelRowCount_bang_khoi_luong - 1) + "+E" + excelRowCount_bang_khoi_luong + ")/2*D" + excelRowCount_bang_khoi_luong; // "I"
						rowData_KL[9] = "=(F" + (excelRowCount_bang_khoi_luong - 1) + "+F" + excelRowCount_bang_khoi_luong + ")/2*D" + excelRowCount_bang_khoi_luong; // "J"
						rowData_KL[10] = "=(G" + (excelRowCount_bang_khoi_luong - 1) + "+G" + excelRowCount_bang_khoi_luong + ")/2*D" + excelRowCount_bang_khoi_luong; // K
						rowData_KL[11] = "=(H" + (excelRowCount_bang_khoi_luong - 1) + "+H" + excelRowCount_bang_khoi_luong + ")/2*D" + excelRowCount_bang_khoi_luong; // L
					}
					// Unlike the other tables, a zero total is written as 0 rather than left
					// blank.
					rowData_KL[4] = Math.Round(CAT_DienTich, decimalDigits, MidpointRounding.AwayFromZero);// "E"
					rowData_KL[5] = Math.Round(CAT_ChieuDaiPL, decimalDigits, MidpointRounding.AwayFromZero); // "F"
					rowData_KL[6] = Math.Round(CAT_ChiemDungTrai, decimalDigits, MidpointRounding.AwayFromZero); // "G"
					rowData_KL[7] = Math.Round(CAT_ChiemDungPhai, decimalDigits, MidpointRounding.AwayFromZero); // "H"

					rowDataList_Bang_KhoiLuong.Add(rowData_KL);

					excelRowCount_bang_khoi_luong_Write += 1;
					excelRowCount_bang_khoi_luong += 1;
					// The block spans from the section's first row to the row before the counter.
					// Shading goes straight onto the sheet cells now, before any values are
					// written.
					excel_row_svnet_temp_for_Doc_End = excelRowCount_bang_doc - 1;
					var rng_Doc = worksheet_bang_doc.Range["A" + excel_row_svnet_temp_for_Doc.ToString(), "O" + excel_row_svnet_temp_for_Doc_End.ToString()];
					if (DongTraiXen) rng_Doc.Interior.Color = 0xF2F2F2;

					// Single-row sections are not recorded as regions.
					if (excel_row_svnet_temp_for_Doc_End - excel_row_svnet_temp_for_Doc > 0)
					{
						vungExcelBangDoc.Add(new VungExcel { RowStart = excel_row_svnet_temp_for_Doc, RowEnd = excel_row_svnet_temp_for_Doc_End, ColStart = 1, ColEnd = 15 });
					}

					var rng_Ngang = worksheet_bang_ngang.Range["A" + excel_row_svnet_temp_for_Ngang.ToString(), "Z" + excel_row_svnet_temp_for_Ngang_End.ToString()];
					if (DongTraiXen) rng_Ngang.Interior.Color = 0xF2F2F2;

					if (excel_row_svnet_temp_for_Ngang_End - excel_row_svnet_temp_for_Ngang > 0)
					{
						vungExcelBangNgang.Add(new VungExcel { RowStart = excel_row_svnet_temp_for_Ngang, RowEnd = excel_row_svnet_temp_for_Ngang_End, ColStart = 1, ColEnd = 26 });
					}
					DongTraiXen = !DongTraiXen;
					excelRowCount_Check_Loai_Bang_Excel++;
				}
			}
			object[] rowData3 = new object[13];
			rowData3[3] = "=SUM(D" + excel_row_svnet_bang_khoi_luong.ToString() + ":D" + (excelRowCount_bang_khoi_luong - 1).ToString() + ")";
			rowData3[8] = "=SUM(I" + excel_row_svnet_bang_khoi_luong.ToString() + ":I" + (excelRowCount_bang_khoi_luong - 1).ToString() + ")";
			rowData3[9] = "=SUM(J" + excel_row_svnet_bang_khoi_luong.ToString() + ":J" + (excelRowCount_bang_khoi_luong - 1).ToString() + ")";
			rowData3[10] = "=SUM(K" + excel_row_svnet_bang_khoi_luong.ToString() + ":K" + (excelRowCount_bang_khoi_luong - 1).ToString() + ")";
			rowData3[11] = "=SUM(L" + excel_row_svnet_bang_khoi_luong.ToString() + ":L" + (excelRowCount_bang_khoi_luong - 1).ToString() + ")";
			rowDataList_Bang_KhoiLuong.Add(rowData3);

			// Counts the sections actually processed in the loop above.
			if (excelRowCount_Check_Loai_Bang_Excel == 0)
			{
				MessageBox.Show("Vui lòng tích chọn mặt cắt cần xuất dữ liệu ra Excel");
				return;
			}
			Functions.UpdateProcess(95);
			List<KeyValuePair<string, string>> ListDonVi1 = CL_Xrecord.ReadListFromXRecord(db, "ListTenDonVi_XR");
			List<KeyValuePair<string, string>> ListNguoiKy1 = CL_Xrecord.ReadListFromXRecord(db, "ListNguoiKy_XR");
			int COUNT_CHECK_KY = 0;
			int donVi1_check = 0;
			int donVi2_check = 0;
			int donVi3_check = 0;
			// A signing unit counts when its key (textBox6, textBox7 or textBox8) has a non-empty
			// value.
			foreach (KeyValuePair<string, string> con in ListDonVi1)
			{
				if (con.Key == "textBox6" && con.Value != "")
				{
					donVi1_check = 1;
				}
				else if (con.Key == "textBox7" && con.Value != "")
				{
					donVi2_check = 1;
				}
				else if (con.Key == "textBox8" && con.Value != "")
				{
					donVi3_check = 1;
				}
			}
			// Exactly two units select the two-column signature layout; any other count (0, 1 or
			// 3) uses the three-column one.
			COUNT_CHECK_KY = donVi1_check + donVi2_check + donVi3_check;

			// Bang doc
			worksheet_bang_doc.Range["A" + excelRowCount_HangMuc_bang_doc.ToString()].Value2 = CL_Xrecord.LoadStringWithKey("Ex_HangMuc") + " " + lyTrinhDau + " - " + lyTrinhCuoi;
			// Joins the named cell textBox28 with the date in Q3 as "ngày dd tháng mm năm yyyy",
			// or with a dotted placeholder when Q3 is blank.
			worksheet_bang_doc.Range["A3"].Value2 = "=textBox28&IF(Q3<>\"\",\", ngày \"&TEXT(DAY(Q3), \"00\")&\" tháng \"&TEXT(MONTH(Q3), \"00\")&\" năm \"&YEAR(Q3),\", ngày  ...  tháng  ...  năm  ... \")";
			worksheet_bang_doc.Range["A3"].AddComment(textComment);
			worksheet_bang_doc.Range["A3"].Comment.Shape.TextFrame.AutoSize = true;
			// Q3 holds today's date; the user may edit it or clear it to fall back to the
			// placeholder.
			worksheet_bang_doc.Range["Q3"].Value = ngayThangHienTai;
			worksheet_bang_doc.Range["Q3"].NumberFormat = "dd/mm/yyyy";
			var cmt = worksheet_bang_doc.Range["Q3"];
			// Any comment the cell already carries is removed first, so the new note replaces it.
			if (cmt.Comment != null)
			{
				cmt.Comment.Delete();
			}

			cmt.AddComment("Tùy chỉnh ngày tại đây, nếu xóa ô này thì sẽ hiển thị dạng \nĐịa điểm, ngày...tháng...năm...");
			// Hien thi võ dau ky
			if (COUNT_CHECK_KY == 2)
			{
				// The signature block starts at the first row after the longitudinal table.
				Ky2ThanhPhan(ListDonVi1, ListNguoiKy1, worksheet_bang_doc, excelRowCount_bang_doc, 1, 7, 8);
			}
			else
			{
				// The full exception is shown here and then rethrown, so the outer catch reports
				// it again and the finally block still cleans up.
				try
				{
					Ky3ThanhPhan(ListDonVi1, ListNguoiKy1, worksheet_bang_doc, excelRowCount_bang_doc, 1, 5, 5, 5);
				}
				catch (Exception exx)
				{
					MessageBox.Show(exx.ToString());
					throw;
				}
			}
			// Borders cover the rows the list will occupy from the first data row on, drawn before
			// the values themselves are written.
			KeBang_NetLien_TheoListTam(rowDataList_Bang_Doc, worksheet_bang_doc, excel_row_svnet_bang_doc);
			if (vungExcelBangDoc.Count > 0)
			{
				foreach (var vungExcelBD in vungExcelBangDoc)
				{
					Microsoft.Office.Interop.Excel.Range rngdoc = worksheet_bang_doc.Range[worksheet_bang_doc.Cells[vungExcelBD.RowStart, vungExcelBD.ColStart], worksheet_bang_doc.Cells[vungExcelBD.RowEnd, vungExcelBD.ColEnd]];
					KeBangExNetDut(rngdoc);
				}
			}
			// Applied to the used range as it stands at this point.
			worksheet_bang_doc.UsedRange.Font.Name = "Times New Roman";
			// Hien thi Bang Ngang
			worksheet_bang_ngang.Range["A" + excelRowCount_HangMuc_bang_Ngang.ToString()].Value2 = CL_Xrecord.LoadStringWithKey("Ex_HangMuc") + " " + lyTrinhDau + " - " + lyTrinhCuoi;
			// Cho viet ngày thang năm rieng
			worksheet_bang_ngang.Range["A3"].Value2 = "=textBox28&IF(AB3<>\"\",\", ngày \"&TEXT(DAY(AB3), \"00\")&\" tháng \"&TEXT(MONTH(AB3), \"00\")&\" năm \"&YEAR(AB3),\", ngày  ...  tháng  ...  năm  ... \")";
			worksheet_bang_ngang.Range["A3"].AddComment(textComment);
			worksheet_bang_ngang.Range["A3"].Comment.Shape.TextFrame.AutoSize = true;
			worksheet_bang_ngang.Range["AB3"].Value = ngayThangHienTai;
			worksheet_bang_ngang.Range["AB3"].NumberFormat = "dd/mm/yyyy";
			// On the transverse sheet the editable date lives in AB3 rather than Q3.
			var cmt1 = worksheet_bang_ngang.Range["AB3"];
			if (cmt1.Comment != null)
			{
				cmt1.Comment.Delete();
			}

			cmt1.AddComment("Tùy chỉnh ngày tại đây, nếu xóa ô này thì sẽ hiển thị dạng \nĐịa điểm, ngày...tháng...năm...");
			// Hien thi Ky
			if (COUNT_CHECK_KY == 2)
			{
				// The signature block sits right after the transverse table's last row.
				Ky2ThanhPhan(ListDonVi1, ListNguoiKy1, worksheet_bang_ngang, excelRowCount_bang_Ngang, 1, 13, 13);
			}
			else
			{
				Ky3ThanhPhan(ListDonVi1, ListNguoiKy1, worksheet_bang_ngang, excelRowCount_bang_Ngang, 1, 8, 9, 9);
			}

			KeBang_NetLien_TheoListTam(rowDataList_Bang_Ngang, worksheet_bang_ngang, excel_row_svnet_bang_Ngang);
			if (vungExcelBangNgang.Count > 0)
			{
				foreach (var vungExcelBN in vungExcelBangNgang)
				{
					Microsoft.Office.Interop.Excel.Range rngdoc = worksheet_bang_ngang.Range[worksheet_bang_ngang.Cells[vungExcelBN.RowStart, vungExcelBN.ColStart], worksheet_bang_ngang.Cells[vungExcelBN.RowEnd, vungExcelBN.ColEnd]];
					KeBangExNetDut(rngdoc);
				}
			}
			worksheet_bang_ngang.UsedRange.Font.Name = "Times New Roman";

			// Bang khoi luong
			worksheet_bang_khoi_luong.Range["A" + excelRowCount_HangMuc_bang_khoi_luong.ToString()].Value2 = CL_Xrecord.LoadStringWithKey("Ex_HangMuc") + " " + lyTrinhDau + " - " + lyTrinhCuoi;
			// Cho viet ngày thang năm rieng
			worksheet_bang_khoi_luong.Range["A3"].Value2 = "=textBox28&IF(O3<>\"\",\", ngày \"&TEXT(DAY(O3), \"00\")&\" tháng \"&TEXT(MONTH(O3), \"00\")&\" năm \"&YEAR(O3),\", ngày  ...  tháng  ...  năm  ... \")";
			worksheet_bang_khoi_luong.Range["A3"].AddComment(textComment);
			worksheet_bang_khoi_luong.Range["A3"].Comment.Shape.TextFrame.AutoSize = true;
			// On the volume sheet the editable date lives in O3.
			worksheet_bang_khoi_luong.Range["O3"].Value = ngayThangHienTai;
			worksheet_bang_khoi_luong.Range["O3"].NumberFormat = "dd/mm/yyyy";
			var cmt2 = worksheet_bang_khoi_luong.Range["O3"];
			if (cmt2.Comment != null)
			{
				cmt2.Comment.Delete();
			}

			cmt2.AddComment("Tùy chỉnh ngày tại đây, nếu xóa ô này thì sẽ hiển thị dạng \nĐịa điểm, ngày...tháng...năm...");
			// The counter still points at the totals row, so it is moved one row down to place the
			// signatures below the totals.
			excelRowCount_bang_khoi_luong += 1;
			// Hien thi Ky
			if (COUNT_CHECK_KY == 2)
			{
				Ky2ThanhPhan(ListDonVi1, ListNguoiKy1, worksheet_bang_khoi_luong, excelRowCount_bang_khoi_luong, 1, 6, 7);
			}
			else
			{
				Ky3ThanhPhan(ListDonVi1, ListNguoiKy1, worksheet_bang_khoi_luong, excelRowCount_bang_khoi_luong, 1, 4, 4, 5);
			}
			//
			worksheet_bang_khoi_luong.UsedRange.Font.Name = "Times New Roman";

			// Hien thi UI

			// bang ngang
			GhiVaoExcel(rowDataList_Bang_Ngang, worksheet_bang_ngang, excel_row_svnet_bang_Ngang);
			// Chainage is formatted in column 3 (C), and number formatting uses lamTronText. It
			// starts at column 4 on the transverse sheet and at column 5 on the other two sheets.
			FormatLyTrinh_TheoListTam(rowDataList_Bang_Ngang, worksheet_bang_ngang, excel_row_svnet_bang_Ngang, 3);
			FormatNumber_TheoListTam(rowDataList_Bang_Ngang, worksheet_bang_ngang, excel_row_svnet_bang_Ngang, 4, lamTronText);
			// bang doc
			GhiVaoExcel(rowDataList_Bang_Doc, worksheet_bang_doc, excel_row_svnet_bang_doc);
			FormatLyTrinh_TheoListTam(rowDataList_Bang_Doc, worksheet_bang_doc, excel_row_svnet_bang_doc, 3);
			FormatNumber_TheoListTam(rowDataList_Bang_Doc, worksheet_bang_doc, excel_row_svnet_bang_doc, 5, lamTronText);

			// bang khoi luong
			GhiVaoExcel(rowDataList_Bang_KhoiLuong, worksheet_bang_khoi_luong, excel_row_svnet_bang_khoi_luong);
			// On the volume sheet, shading and borders are applied after the data is written, by
			// row position in the list.
			ToMauXam_1DongXenKe_TheoListTam(rowDataList_Bang_KhoiLuong, worksheet_bang_khoi_luong, excel_row_svnet_bang_khoi_luong);
			KeBang_NetLien_TheoListTam(rowDataList_Bang_KhoiLuong, worksheet_bang_khoi_luong, excel_row_svnet_bang_khoi_luong);
			FormatLyTrinh_TheoListTam(rowDataList_Bang_KhoiLuong, worksheet_bang_khoi_luong, excel_row_svnet_bang_khoi_luong, 3);
			FormatNumber_TheoListTam(rowDataList_Bang_KhoiLuong, worksheet_bang_khoi_luong, excel_row_svnet_bang_khoi_luong, 5, lamTronText);

			Functions.UpdateProcess(100);

			//Dialog save path
			SaveFileDialog save = new SaveFileDialog();
			save.Title = "Chọn nơi lưu file Excel";
			// FilterIndex 2 selects the .xls entry, which is checked again when saving.
			save.Filter = "Excel Files (*.xlsx)|*.xlsx|Excel 97-2003 (*.xls)|*.xls";

			// Demo tên file Excel
			string nameDoc = Path.GetFileNameWithoutExtension(doc.Name); // "BTXM 250x400"

			string tenFile = nameDoc + " " + lyTrinhDau + " - " + lyTrinhCuoi;
			// Characters LoaiBoKyTuDacBiet treats as special are replaced with "_" so the default
			// name is usable as a file name.
			string result = LoaiBoKyTuDacBiet(tenFile, "_");

			save.FileName = result + ".xlsx"; // Tên mặc định
			save.OverwritePrompt = true; // Hiện hỏi ghi đè nếu đã tồn tại

			// Cancelling leaves excelFilePath empty, so the finally block neither offers to open a
			// file nor saves anything.
			if (save.ShowDialog(owner) == DialogResult.OK)
			{
				excelFilePath = save.FileName;

				// check file bị mở khóa hay chưa
				if (File.Exists(excelFilePath))
				{
					try
					{
						// Opening an existing target with FileShare.None throws IOException when
						// another process, such as Excel, holds the file.
						using (FileStream stream = new FileStream(excelFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
					}
					catch (IOException)
					{
						CanShowFile = false;
						MessageBox.Show($"File \"{excelFilePath}\" đang mở. Vui lòng đóng file Excel trước khi ghi đè.",
										"Lỗi ghi đè", MessageBoxButtons.OK, MessageBoxIcon.Error);
						// The finally block then closes the workbook without saving.
						return; // không ghi đè khi file đang bị mở

					}
				}
				// Nếu file không bị mở hoặc chưa tồn tại
				worksheet_bang_doc.Activate();
				// Excel's own alerts, including its replace-file prompt, are suppressed during
				// SaveAs because the dialog already asked about overwriting. They are switched
				// back on afterwards.
				excelApp.DisplayAlerts = false;
				// FilterIndex 2 saves in the Excel 97-2003 format; any other choice saves as
				// .xlsx.
				workbook.SaveAs(excelFilePath, save.FilterIndex == 2 ? XlFileFormat.xlExcel8 : XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, false, false, XlSaveAsAccessMode.xlExclusive, XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing);
				excelApp.DisplayAlerts = true;
			}


			}
			catch (Exception ex)
			{
				// Any failure shown here skips the remaining steps, and the finally block discards
				// the workbook.
				MessageBox.Show("Gặp lỗi khi xuất Excel: " + ex.Message + "\nStack: " + ex.StackTrace);
			}
			finally
			{
				// Giải phóng các đối tượng COM của Excel
				if (workbook != null)
				{
					// Each worksheet wrapper is released individually; an error on one sheet is
					// ignored so the others are still released.
					int sheetCountTotal = workbook.Worksheets.Count;
					for (int i = 1; i <= sheetCountTotal; i++)
					{
						Microsoft.Office.Interop.Excel.Worksheet ws = null;
						try
						{
							dynamic dynamicWorksheets = workbook.Worksheets[i];
							ws = (Microsoft.Office.Interop.Excel.Worksheet)dynamicWorksheets;
							Marshal.ReleaseComObject(ws);
						}
						catch { /* ignore per-sheet cleanup error */ }
						ws = null;
					}
					// Closing without saving only discards the in-memory workbook; a file already
					// written by SaveAs is unaffected.
					workbook.Close(false);
					Marshal.ReleaseComObject(workbook);
					workbook = null;
				}
				if (excelApp != null)
				{
					excelApp.Quit();
					Marshal.ReleaseComObject(excelApp);
					excelApp = null;
				}

				// Two collect-and-finalize passes let any remaining COM wrappers be finalized,
				// which helps the Excel process actually exit.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
				GC.WaitForPendingFinalizers();

				// Offered only when a path was chosen, the file exists, and it was not found
				// locked.
				if (!string.IsNullOrEmpty(excelFilePath) && File.Exists(excelFilePath))
				{
					if (CanShowFile == true)
					{
						DialogResult result = MessageBox.Show($"Đã xuất xong file {excelFilePath}. \nBạn có muốn mở file excel không?", "Hoàn thành", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (result == DialogResult.Yes)
						{
							// The path is quoted so names containing spaces reach Excel as a
							// single argument.
							Process.Start("excel.exe", $"\"{excelFilePath}\"");
						}
					}
				}

				// Restore CurrentCulture gốc
				System.Threading.Thread.CurrentThread.CurrentCulture = originalCulture;
			}
		}

	}




}
