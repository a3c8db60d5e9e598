using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace IxtaZa
{
    /// <summary>
    /// Export settings (tab "Xuất Excel" > "Cài đặt"): the drawing keys TabExport reads, each in a text box named after
    /// its key. Lists are stored with SaveListToXRecord (item keys = box names, read back as names in the workbook),
    /// single values with Save_Text_WithKey; "Lưu" stores them and closes.
    /// </summary>
    public class FormCaiDatExcel : Form
    {
        // Xrecord list (null: each box is its own key) and its boxes: name, label
        static readonly (string tab, string list, string[,] boxes)[] Nhom =
        {
            ("Thông tin chung", "ListThongTinChung_XR", new[,] { { "textBox1", "Dự án" }, { "textBox2", "Gói thầu" }, { "textBox3", "Công trình" } }),
            ("Thông tin chung", "ListTenDonVi_XR", new[,] { { "textBox6", "Đơn vị 1" }, { "textBox7", "Đơn vị 2" }, { "textBox8", "Đơn vị 3" } }),
            ("Thông tin chung", "ListNguoiKy_XR", new[,] { { "textBox9", "Người ký 1" }, { "textBox10", "Người ký 2" }, { "textBox11", "Người ký 3" } }),
            ("Thông tin chung", "ListDiaDiem_XR", new[,] { { "textBox28", "Địa điểm" } }),
            ("Phân lớp đắp", null, new[,] { { "Ex_HangMuc", "Hạng mục" }, { "PCN_Title_BangDoc", "Tiêu đề bảng dọc" }, { "PCN_Title_BangNgang", "Tiêu đề bảng ngang" },
                { "PCN_Title_BangKL", "Tiêu đề bảng khối lượng" }, { "PLD_Title_BangNgang", "Tiêu đề bảng phân lớp" }, { "PLD_Title_BangKL", "Tiêu đề bảng KL phân lớp" },
                { "urlAnhPCN", "Ảnh sơ họa (đường dẫn)" }, { "ChieuCaoAnh", "Chiều cao ảnh (số dòng)" }, { "textBox27", "Sai số khoảng cách ± (mm)" },
                { "textBox24", "Sai số cao độ từ (mm)" }, { "textBox26", "Sai số cao độ đến (mm)" }, { "textBox25", "Sai số độ dốc (%)" } }),
        };

        public FormCaiDatExcel()
        {
            Text = "Cài đặt xuất Excel";
            ClientSize = new System.Drawing.Size(440, 430);
            var tabs = new TabControl { Dock = DockStyle.Fill };
            var luu = new Button { Name = "buttonLuu", Text = "Lưu", Dock = DockStyle.Bottom };
            luu.Click += (s, e) => Luu();
            Controls.Add(tabs);
            Controls.Add(luu);
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            foreach (var (tab, list, boxes) in Nhom)
            {
                // Groups with the same tab name share one page, made on first use with a
                // two-column table of label and box.
                TabPage page = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Text == tab);
                if (page == null)
                {
                    tabs.TabPages.Add(page = new TabPage(tab));
                    page.Controls.Add(new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true });
                }
                // The list is read once per group. A key missing from it gives FirstOrDefault's
                // default pair, so its box starts with null text, which shows as empty.
                var saved = list == null ? null : CL_Xrecord.ReadListFromXRecord(db, list);
                for (int i = 0; i < boxes.GetLength(0); i++)
                {
                    string key = boxes[i, 0];
                    // A box of a null list loads its own key. A box of a list takes the value
                    // stored under the box's name.
                    var box = new TextBox { Name = key, Width = 260, Text = list == null ? CL_Xrecord.LoadStringWithKey(key) : saved.FirstOrDefault(k => k.Key == key).Value };
                    // Label first, then box, so the two-column table puts each label to the left
                    // of its box.
                    page.Controls[0].Controls.Add(new Label { Text = boxes[i, 1], AutoSize = true });
                    page.Controls[0].Controls.Add(box);
                }
            }
        }

        /// <summary>
        /// Searches nested controls too, since the boxes sit inside tab pages. A name that is not
        /// found throws instead of returning null.
        /// </summary>
        TextBox Box(string key) => (TextBox)Controls.Find(key, true)[0];

        void Luu()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            foreach (var (tab, list, boxes) in Nhom)
            {
                var keys = Enumerable.Range(0, boxes.GetLength(0)).Select(i => boxes[i, 0]);
                if (list == null)
                    foreach (string key in keys) CL_Xrecord.Save_Text_WithKey(doc.Database, doc.Editor, Box(key).Text, key);
                else
                {
                    // Each item keeps the box name as its key. The constructor looks values up by
                    // that same name when it reads the list back.
                    var values = keys.Select(k => new KeyValuePair<string, string>(k, Box(k).Text)).ToList();
                    CL_Xrecord.SaveListToXRecord(doc.Database, list, values);
                    // excel_PCN reads the signers under both spellings
                    if (list == "ListNguoiKy_XR") CL_Xrecord.SaveListToXRecord(doc.Database, "ListNGuoiKy_XR", values);
                }
            }
            // The form closes only after every group has been stored.
            Close();
        }
    }
}
