using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using IxtaZa;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
        private void label49_MouseDoubleClick_1(object sender, MouseEventArgs e)
        {
            // This removes the stored layer key and shows the LayerNamesDoc value in the label.
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_duong_tao_doc_trai");
            label49.Text = LayerNamesDoc.DuongTaoDocTrai;
        }

        // v4.3.12: Sửa logic ở tab Tạo mặt cắt xong
        private void checkBox11_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox11.Checked)
            {
                TuDongXoaDuLieuCu = true;
            }
            else
            {
                TuDongXoaDuLieuCu = false;
            }
        }

        private void button76_Click(object sender, EventArgs e)
        {
        }

        private void button88_Click(object sender, EventArgs e)
        {
        }

        private void button89_Click(object sender, EventArgs e)
        {
        }

        // v4.3.4: duyệt qua item list và lựa chọn để xóa. Trước tiên phải lấy entity nằm trong vùng bao
        // v4.4.8: Tách 2 tính năng từ nút "Xóa đối tượng ở các mặt cắt chọn"
        private void chỉXóaPhânLớpĐắpToolStripMenuItem_Click(object sender, EventArgs e)         
        {
            // A single transaction spans every selected section, and the entity list is read once
            // before the loop. Nothing is written until the commit after the last section, so an
            // exception part-way leaves the drawing unchanged.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // lấy tất cả entity
                List<EntInfo> ListEnt = Functions.Get_Ent_All(tr, db);

                // vòng ngoài là lọc theo checkbox hoặc vị trí của item
                // vòng trong là lọc theo layer
                int itemprocessed = 0;
                foreach (ListViewItem itemSelected in listView1.SelectedItems)
                {
                    // lấy thông tin mặt cắt đã chọn
                    int MaSoMC = int.Parse(itemSelected.SubItems[0].Text, System.Globalization.CultureInfo.InvariantCulture);

                    if (listView1.SelectedItems.Count > 0)
                    {
                        // ListMC is 0-based, so section number 1 maps to ListMC[0].
                        HCN vungbao = CL_TimVungBaoMC.VungBao1MC(ListMC[MaSoMC - 1].Position);

                        // tạo bao1mc tương ứng
                        Bao1MatCat bao1mc = new Bao1MatCat(vungbao.pt_min, vungbao.pt_max);

                        if (bao1mc == null)
                        {
                            ed.WriteMessage("Không tìm thấy mặt cắt");
                            return;
                        }

                        itemprocessed++;
                        // The zoom centre is the midpoint of the section's bounding box. For
                        // example, X from 100 to 140 gives 120.
                        Autodesk.AutoCAD.Geometry.Point3d pnt = new Autodesk.AutoCAD.Geometry.Point3d((vungbao.pt_max.X + vungbao.pt_min.X) / 2, (vungbao.pt_max.Y + vungbao.pt_min.Y) / 2, 0);
                        Functions.ZoomToBlock(ed, pnt, 40, 20);
                        // The progress value is truncated to a whole percent. For example, 3 of 8
                        // sections gives 37.
                        int percent = (int)(((double)itemprocessed / listView1.SelectedItems.Count) * 100);
                        Functions.UpdateProcess(percent);

                        // vòng lặp lần lượt kiểm tra các entity mà có nằm trong bao1mc
                        foreach (EntInfo item in ListEnt)
                        {
                            // kiểm tra ent và cắt vùng
                            if (Functions.is_1ent_in_Bao1MC(bao1mc, item))
                            {
                                // nếu entity thuộc layer cắt thì xóa
                                {
                                    // Only the fill-layer outline layer and layers beginning
                                    // "hk_diem" or "hk_STT_Lop" are deleted here. Other "hk_"
                                    // objects stay, unlike the delete-all handler.
                                    if (item.layer == "hk_baophanloptunglopmot" || item.layer.StartsWith("hk_diem") || item.layer.StartsWith("hk_STT_Lop"))
                                    {
                                        Functions.XoaDoiTuong_ById(tr, item.id);
                                    }
                                }
                            }
                        }
                    }
                }
                tr.Commit();
            }
            // With no selected rows nothing is deleted, but this message still shows and the form
            // closes.
            MessageBox.Show("Đã xóa các lớp đắp mặt cắt đã chọn", "Hoàn tất", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            Close();
        }

        // v4.3.4: duyệt qua item list và lựa chọn để xóa. Trước tiên phải lấy entity nằm trong vùng bao
        // v4.4.8: Tách 2 tính năng từ nút "Xóa đối tượng ở các mặt cắt chọn"
        private void xóaTấtCảToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int itemprocessed = 0;
            foreach (ListViewItem itemSelected in listView1.SelectedItems)
            {
                // lấy thông tin mặt cắt đã chọn
                int MaSoMC = int.Parse(itemSelected.SubItems[0].Text, System.Globalization.CultureInfo.InvariantCulture);

                if (listView1.SelectedItems.Count > 0)
                {
                    HCN vungbao = CL_TimVungBaoMC.VungBao1MC(ListMC[MaSoMC - 1].Position);

                    // tạo bao1mc tương ứng
                    Bao1MatCat bao1mc = new Bao1MatCat(vungbao.pt_min, vungbao.pt_max);

                    if (bao1mc == null)
                    {
                        ed.WriteMessage("Không tìm thấy mặt cắt");
                        return;
                    }

                    itemprocessed++;
                    Autodesk.AutoCAD.Geometry.Point3d pnt = new Autodesk.AutoCAD.Geometry.Point3d((vungbao.pt_max.X + vungbao.pt_min.X) / 2, (vungbao.pt_max.Y + vungbao.pt_min.Y) / 2, 0);
                    Functions.ZoomToBlock(ed, pnt, 40, 20);
                    int percent = (int)(((double)itemprocessed / listView1.SelectedItems.Count) * 100);
                    Functions.UpdateProcess(percent);

                    // Each section gets its own transaction and a fresh entity list. Earlier
                    // sections are already committed if a later one throws.
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        // lấy tất cả entity
                        List<EntInfo> ListEnt = Functions.Get_Ent_All(tr, db);

                        // vòng lặp lần lượt kiểm tra các entity mà có nằm trong bao1mc
                        foreach (EntInfo item in ListEnt)
                        {
                            // kiểm tra ent và cắt vùng
                            if (Functions.is_1ent_in_Bao1MC(bao1mc, item))
                            {
                                // nếu entity thuộc layer cắt thì xóa
                                if (item.layer.StartsWith("hk_"))
                                {
                                    Functions.XoaDoiTuong_ById(tr, item.id);
                                }
                            }
                        }
                        tr.Commit();
                    }
                }
            }
            MessageBox.Show("Đã xóa đường bao và các lớp đắp mặt cắt đã chọn", "Hoàn tất", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            Close();
        }

        // v4.3.4: Nút chọn layer hoàn thiện
        private void button93_Click(object sender, EventArgs e)
        {
            // SNAPMODE 0 turns grid snap off, so cursor movement in the drawing is not held to
            // snap intervals.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("SNAPMODE", 0);
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "LayerDuongHoanThien");
            label119.Text = LayerNamesDoc.DuongHoanThien;
        }

        private void label119_Click(object sender, EventArgs e)
        {

        }

        private void label119_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click removes the stored layer key. The label then shows the LayerNamesDoc
            // value, just as after saving.
            CL_Xrecord.RemoveWithKey(db, ed, "LayerDuongHoanThien");
            label119.Text = LayerNamesDoc.DuongHoanThien;
        }

        // v4.3.4: Nút chọn layer hiện trạng
        private void button92_Click(object sender, EventArgs e)
        {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("SNAPMODE", 0);
            CL_Xrecord.Save_LayerName_ColorIndex(db, ed, "LayerDuongHienTrang");
            label120.Text = LayerNamesDoc.DuongHienTrang;
        }

        private void label120_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "LayerDuongHienTrang");
            label120.Text = LayerNamesDoc.DuongHienTrang;
        }

        private void linkLabel26_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://vendor.example/docs/app/#tao-duong-dao-dat");
        }

        private void linkLabel27_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://vendor.example/docs/app/#tao-duong-bao-dap");
        }

        private void linkLabel24_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tabControl1.SelectedTab = tabPage8;
        }

        private void label59_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, "layer_name_dPLcoSan");
            label59.Text = LayerNamesDoc.TaoDiemTheoPLCoSan;
        }

        // v4.3.43.9: xử lý tính số lớp đắp lấy dữ liệu trợ giúp từ Mặt Cắt
        private void comboBox19_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both lists must have a selection before comparing. This handler keeps comboBox19's
            // value greater than or equal to comboBox18's value, and resets comboBox19 to
            // comboBox18's value when it is lower.
            if (comboBox18.SelectedIndex == -1 || comboBox19.SelectedIndex == -1) { return; }
            int soC18 = int.Parse(comboBox18.Text);
            int soC19 = int.Parse(comboBox19.Text);
            if (soC19 < soC18)
            {
                MessageBox.Show(string.Format("Số thứ tự lớp bắt đầu không hợp lệ, \nvui lòng chọn giá trị lớn hơn hoặc bằng {0}", soC18), "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBox19.Text = soC18.ToString();
            }
        }

        // v4.3.43.9: xử lý tính số lớp đắp lấy dữ liệu trợ giúp từ Mặt Cắt
        private void comboBox18_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This is the mirror rule: comboBox18's value may not exceed comboBox19's. The value
            // is reset to comboBox19's when it does.
            if (comboBox18.SelectedIndex == -1 || comboBox19.SelectedIndex == -1) { return; }
            int soC18 = int.Parse(comboBox18.Text);
            int soC19 = int.Parse(comboBox19.Text);
            if (soC18 > soC19)
            {
                MessageBox.Show(string.Format("Số thứ tự lớp kết thúc không hợp lệ, \nvui lòng chọn giá trị nhỏ hơn hoặc bằng {0}", soC19), "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBox18.Text = soC19.ToString();
            }
        }

        // v4.3.43.9: xử lý tính số lớp đắp lấy dữ liệu trợ giúp từ Mặt Cắt
        private void comboBox20_SelectedIndexChanged(object sender, EventArgs e)
        {
            int tu = comboBox20.SelectedIndex;
            int den = comboBox21.SelectedIndex;
            // The indexes are read before this check, so -1 can appear in tu or den, but it is
            // never used past the return.
            if (comboBox20.SelectedIndex == -1 || comboBox21.SelectedIndex == -1) return;

            if (tu > den)
            {
                // Indexes are 0-based, and the message shows 1-based order, hence den + 1.
                MessageBox.Show(string.Format("Thứ tự mặt cắt không hợp lệ, \nvui lòng chọn mặt cắt có số thứ tự nhỏ hơn hoặc bằng {0}", den + 1), "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBox20.SelectedIndex = den;
                tu = den;
            }

            // check lại danh sách
            {
                // listView2_ItemCheck reverts every check change unless this flag is true. The
                // flag must wrap exactly the loop, or user clicks would also be accepted.
                allowCheckByCode = true;
                foreach (ListViewItem item in listView2.Items)
                {
                    // Items with from <= Index <= to end up checked, and all others are cleared.
                    // For example, tu 2 and den 4 checks items 2, 3 and 4.
                    item.Checked = false;
                    if (item.Index < tu) continue;
                    if (item.Index > den) continue;
                    item.Checked = true;
                }
                allowCheckByCode = false;

                // sửa lại số lớp đắp mặt cắt
                TinhLaiSoLopMax_CacMC_DuocChon();
            }
        }

        // v4.3.43.9: xử lý tính số lớp đắp lấy dữ liệu trợ giúp từ Mặt Cắt
        private void comboBox21_SelectedIndexChanged(object sender, EventArgs e)
        {
            int tu = comboBox20.SelectedIndex;
            int den = comboBox21.SelectedIndex;
            if (comboBox20.SelectedIndex == -1 || comboBox21.SelectedIndex == -1) return;
            // This is the same range rule seen from the "to" side. Resetting SelectedIndex
            // re-enters this handler, as in the "from" handler.
            if (tu > den)
            {
                MessageBox.Show(string.Format("Thứ tự mặt cắt không hợp lệ, \nvui lòng chọn mặt cắt có số thứ tự lớn hơn hoặc bằng {0}", tu + 1), "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBox21.SelectedIndex = tu;
                den = tu;
            }

            // check lại danh sách
            {
                allowCheckByCode = true;
                foreach (ListViewItem item in listView2.Items)
                {
                    item.Checked = false;
                    if (item.Index < tu) continue;
                    if (item.Index > den) continue;
                    item.Checked = true;
                }
                allowCheckByCode = false;

                // sửa lại số lớp đắp mặt cắt
                TinhLaiSoLopMax_CacMC_DuocChon();
            }
        }

        // v4.3.43.9: xử lý tính số lớp đắp lấy dữ liệu trợ giúp từ Mặt Cắt
        private void TinhLaiSoLopMax_CacMC_DuocChon()
        {
            // This starts below any real count so the first checked item always sets the maximum.
            int soLopMaxTuNMC = int.MinValue;
            foreach (ListViewItem item in listView2.Items)
            {
                if (item.Checked)
                {
                    int soLopMax = 0;
                    int soLopTrai = 0;
                    // Columns 3 and 5 hold the layer counts of the two sides. Text that does not
                    // parse counts as 0.
                    int.TryParse(item.SubItems[3].Text, out soLopTrai);
                    int soLopPhai = 0;
                    int.TryParse(item.SubItems[5].Text, out soLopPhai);
                    soLopMax = Math.Max(soLopTrai, soLopPhai);
                    if (soLopMax > soLopMaxTuNMC) soLopMaxTuNMC = soLopMax;
                }
            }

            int tuThuMaC1 = 0;
            // The first existing item is read before Clear, so the rebuilt range keeps the same
            // starting number. For example, a start of 1 with a maximum of 3 layers gives items 1,
            // 2 and 3.
            int.TryParse(comboBox18.Items[0].ToString(), out tuThuMaC1);
            int denThuMaC1 = 0;
            denThuMaC1 = tuThuMaC1 + soLopMaxTuNMC - 1;
            comboBox18.Items.Clear();
            comboBox19.Items.Clear();
            for (int i = tuThuMaC1; i <= denThuMaC1; i++)
            {
                comboBox18.Items.Add(i);
                comboBox19.Items.Add(i);
            }

            if (comboBox18.Items.Count > 0)
            {
                // comboBox18 is set while comboBox19 still has no selection, so its handler
                // returns early. The range check only runs once comboBox19 selects the last item,
                // which always satisfies it.
                comboBox18.SelectedIndex = 0;
            }
            if (comboBox19.Items.Count > 0)
            {
                comboBox19.SelectedIndex = comboBox19.Items.Count - 1;
            }
        }

        // v4.3.43.9: nâng cấp giao diện listView2
        private void listView2_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Only code that sets allowCheckByCode may change a check state. A user's click is
            // undone by restoring the current value.
            if (!allowCheckByCode)
            {
                e.NewValue = e.CurrentValue;
            }
        }

        // v4.3.43.9: nâng cấp giao diện listView2
        private void listView2_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo hit = listView2.HitTest(e.Location);
            // Only a click on the checkbox itself shows the hint, for 3000 ms, pointing the user
            // to the range lists above.
            if (hit.Location == ListViewHitTestLocations.StateImage)
            {
                toolTip.ToolTipTitle = "Thông báo";
                toolTip.ToolTipIcon = ToolTipIcon.Info;
                toolTip.Show("Không được phép tích chọn \nVui lòng chọn Từ lý trình A đến B ở phía trên .", listView2, e.Location, 3000);
            }
        }

        private void checkBox12_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void linkLabel28_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://vendor.example/affiliate/") { UseShellExecute = true });
        }

        // chọn hết
        private void chọnTấtCảToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem itemSelected in listView1.Items)
            {
                itemSelected.Selected = true;
            }
        }

        private void comboBox21_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void comboBox21_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void comboBox21_SelectionChangeCommitted(object sender, EventArgs e)
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
