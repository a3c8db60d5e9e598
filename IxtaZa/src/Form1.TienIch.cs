using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace IxtaZa
{
    public partial class Form1
    {
        /// <summary>
        /// CongCuNhanh reads these strings as keys while the class initialises, and initialisers
        /// run in the order they appear in this file. These fields must stay above it, because a
        /// string declared below would still be null when read, and a null key throws.
        /// </summary>
        public static string Ti_DeleteAllinLayer = "Xóa tất cả đối tượng trong Layers";
        public static string Ti_QuickSelectByLayer = "Chọn nhanh đối tượng theo Layers";
        public static string Ti_LayOff = "Tắt Layers";
        public static string Ti_LayIso = "Cô lập Layers";
        public static string Ti_LayOn = "Bật tất cả Layers";
        public static string Ti_inDam_ByLayers = "In đậm đối tượng theo Layers";
        public static string Ti_inThuong_All = "In thường tất cả đối tượng";
        public static string Ti_insert_vertex_pl = "Chèn đỉnh vào Polyline";
        public static string Ti_Remove_vertex_pl = "Xóa đỉnh Polyline";
        public static string Ti_VeTiepPL = "Vẽ tiếp Polyline";
        public static string Ti_CopyHangLoat = "Copy hàng loạt theo tim mặt cắt";
        public static string Ti_CopyHangLoat_Start = "Copy hàng loạt theo mép trái mặt cắt";
        public static string Ti_CopyHangLoat_End = "Copy hàng loạt theo mép phải mặt cắt";
        public static string Ti_ConvertLineToPL = "Chuyển Line thành Polyline";
        public static string Ti_TaoChuU = "Tạo chữ U";
        public static string Ti_TaoBaoQuanhBlock = "Tạo đường bao quanh Block";
        public static string Ti_TaoBaoQuanhHatch = "Tạo đường bao quanh Hatch";
        public static string Ti_TaoBaoQuanhEntSelected = "Tạo đường bao quanh đối tượng chọn";
        public static string Ti_CongDuongBao = "Cộng đường bao";
        public static string Ti_TruDuongBao = "Trừ đường bao";

        /// <summary>What "Xử lý" runs for each item of comboBox3.</summary>
        static readonly Dictionary<string, Action<Database, Editor>> CongCuNhanh = new Dictionary<string, Action<Database, Editor>>
        {
            [Ti_DeleteAllinLayer] = TienIch.XoaTrongLayers,
            [Ti_QuickSelectByLayer] = TienIch.ChonTheoLayers,
            [Ti_LayOff] = TienIch.TatLayers,
            [Ti_LayIso] = TienIch.CoLapLayers,
            [Ti_LayOn] = TienIch.BatTatCaLayers,
            [Ti_inDam_ByLayers] = TienIch.InDamTheoLayers,
            [Ti_inThuong_All] = TienIch.InThuongTatCa,
            [Ti_insert_vertex_pl] = TienIch.ChenDinhPL,
            [Ti_Remove_vertex_pl] = TienIch.XoaDinhPL,
            [Ti_VeTiepPL] = TienIch.VeTiepPL,
            [Ti_CopyHangLoat] = (db, ed) => TienIch.CopyHangLoat(db, ed, 0),
            [Ti_CopyHangLoat_Start] = (db, ed) => TienIch.CopyHangLoat(db, ed, -1),
            [Ti_CopyHangLoat_End] = (db, ed) => TienIch.CopyHangLoat(db, ed, 1),
            [Ti_ConvertLineToPL] = TienIch.ChuyenLineThanhPL,
            [Ti_TaoChuU] = TienIch.TaoChuU,
            [Ti_TaoBaoQuanhBlock] = TienIch.TaoBaoQuanhBlock,
            [Ti_TaoBaoQuanhHatch] = TienIch.TaoBaoQuanhHatch,
            [Ti_TaoBaoQuanhEntSelected] = TienIch.TaoBaoQuanhDoiTuong,
            [Ti_CongDuongBao] = (db, ed) => TienIch.CongTruDuongBao(db, ed, false),
            [Ti_TruDuongBao] = (db, ed) => TienIch.CongTruDuongBao(db, ed, true),
        };

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "Xử lý" is usable only while a tool is chosen; the placeholder shows in red.
            bool daChon = comboBox3.SelectedItem != null && comboBox3.SelectedItem != (object)CBB_ChuaChon;
            button14.Enabled = daChon;
            comboBox3.ForeColor = daChon ? SystemColors.WindowText : Color.Red;
        }

        private void button14_Click_1(object sender, EventArgs e)
        {
            Action<Database, Editor> congCu;
            // The dictionary matches string values. The placeholder or a null selection finds no
            // entry, so nothing runs.
            if (!CongCuNhanh.TryGetValue(comboBox3.SelectedItem as string ?? "", out congCu)) return;
            AnFormChay(() =>
            {
                // The error is caught inside the hidden-form job, so the form still returns and
                // the message names the tool that failed.
                try { congCu(db, ed); }
                catch (Exception ex) { MessageBox.Show("Có lỗi xảy ra khi xử lý \"" + comboBox3.SelectedItem + "\": " + ex.Message); }
            });
        }

        /// <summary>Reloads listBox1 from the stored quick-tool layer list, as Form1_Load does.</summary>
        void NapDanhSachLayersNhanh()
        {
            listBox1.Items.Clear();
            foreach (string layer in CL_Xrecord.LoadStringArrayWithKey(LayerNames.Key_ListLayersQuickSelect)) listBox1.Items.Add(layer);
            // Clearing (button43) is enabled only while a stored list exists.
            button43.Enabled = listBox1.Items.Count > 0;
        }

        private void button42_Click(object sender, EventArgs e)
        {
            AnFormChay(() => CL_Xrecord.SaveList_LayersName_ChonTuBanVe(db, ed, LayerNames.Key_ListLayersQuickSelect));
            // Runs after the form is shown again, so listBox1 reflects what was just picked.
            NapDanhSachLayersNhanh();
        }

        private void button43_Click(object sender, EventArgs e)
        {
            CL_Xrecord.RemoveWithKey(db, ed, LayerNames.Key_ListLayersQuickSelect);
            NapDanhSachLayersNhanh();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            lastTabIndex = tabControl1.SelectedIndex;
            // The printer and plot-style lists are filled the first time "Tiện ích" shows.
            if (tabControl1.SelectedTab != tabPage7 || comboBox6.Items.Count > 1) return;
            PlotSettingsValidator psv = PlotSettingsValidator.Current;
            foreach (string mayIn in psv.GetPlotDeviceList()) comboBox6.Items.Add(mayIn);
            foreach (string netIn in psv.GetPlotStyleSheetList()) comboBox10.Items.Add(netIn);
            comboBox6.SelectedItem = MayInDangChon ?? (object)"---Vui lòng chọn---";
            // A stored index past the end of the list leaves the selection unchanged.
            if (MoNoChromeDangChon < comboBox10.Items.Count) comboBox10.SelectedIndex = MoNoChromeDangChon;
        }
    }
}
