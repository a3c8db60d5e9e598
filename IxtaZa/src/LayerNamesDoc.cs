using System.Collections.Generic;

namespace IxtaZa
{
    /// <summary>
    /// Every member reads its value afresh from the drawing's stored records on each access, so
    /// nothing is cached and a value changed in the drawing shows on the next read. What the load
    /// returns for a missing key depends on CL_Xrecord.
    /// </summary>
    public static class LayerNamesDoc
    {
        /// <summary>
        /// Each getter maps one fixed key to one stored name, so renaming a key string makes names
        /// saved under the old key unreachable.
        /// </summary>
        public static string TenCoc => CL_Xrecord.LoadStringWithKey("layer_name_ten_coc");


        /// <summary>
        /// Two reads of the same member may differ if the drawing's record changes between them;
        /// callers needing a stable value should read once and keep it.
        /// </summary>
        public static string LyTrinh => CL_Xrecord.LoadStringWithKey("layer_name_ly_trinh");


        /// <summary>
        /// layer tạo dòng băng qua CA
        /// </summary>
        public static string DongTK => CL_Xrecord.LoadStringWithKey("layer_name_dong_tk");


        /// <summary>
        /// layer tạo text băng qua CA
        /// </summary>
        public static string TextTK => CL_Xrecord.LoadStringWithKey("layer_name_text_tk");


        /// <summary>
        /// layer tạo do nền
        /// </summary>
        public static string dtn => CL_Xrecord.LoadStringWithKey("layer_name_dtn");


        /// <summary>
        /// vet tho huu co o dtn
        /// </summary>
        public static string VetHC => CL_Xrecord.LoadStringWithKey("layer_name_vet_huu_co");


        /// <summary>
        /// vet bun huu co o dtn
        /// </summary>
        public static string VetBun => CL_Xrecord.LoadStringWithKey("layer_name_vet_bun");


        /// <summary>
        /// dao cap dao nen
        /// </summary>
        public static string DaoCap => CL_Xrecord.LoadStringWithKey("layer_name_dao_cap");


        /// <summary>
        /// key list
        /// </summary>
        public static List<string> ListHoanThien => CL_Xrecord.LoadStringArrayWithKey("ListLayersTaoDuongHoanThien");

        /// <summary>
        /// key layer
        /// </summary>
        public static string DuongHoanThien => CL_Xrecord.LoadStringWithKey("LayerDuongHoanThien");


        /// <summary>
        /// key list
        /// </summary>
        public static List<string> ListHienTrang => CL_Xrecord.LoadStringArrayWithKey("ListLayersTaoDuongHienTrang");

        /// <summary>
        /// key layer
        /// </summary>
        public static string DuongHienTrang => CL_Xrecord.LoadStringWithKey("LayerDuongHienTrang");



        /// <summary>
        /// Layer Dinh Khuôn K98
        /// </summary>
        public static string DinhKhuon_K98 => CL_Xrecord.LoadStringWithKey("layer_name_dinh_khuon");


        /// <summary>
        /// Layer Đáy Khuôn K98
        /// </summary>
        public static string DayKhuon_K98 => CL_Xrecord.LoadStringWithKey("layer_name_matduong_day_khuon_phai");


        /// <summary>
        /// <para>Đường tạo dốc ngang</para>
        /// </summary>
        public static string DuongTaoDocTrai => CL_Xrecord.LoadStringWithKey("layer_name_duong_tao_doc_trai");


        /// <summary>
        /// <para>Đường tạo dốc ngang</para>
        /// </summary>
        public static string DuongTaoDocPhai => CL_Xrecord.LoadStringWithKey("layer_name_duong_tao_doc_phai");


        /// <summary>
        /// <para>Mặt Đường Phải</para>
        /// </summary>
        public static string MatDuongPhai => CL_Xrecord.LoadStringWithKey("layer_name_matduong_phai");


        /// <summary>
        /// <para>Mặt Đường Trái</para>
        /// </summary>
        public static string MatDuongTrai => CL_Xrecord.LoadStringWithKey("layer_name_matduong_trai");


        /// <summary>
        /// <para>duong bao trai thu cong</para>
        /// </summary>
        public static string DuongBaoTraiThuCong => CL_Xrecord.LoadStringWithKey("layer_name_duong_bao_dap_dat_trai");


        /// <summary>
        /// <para>duong bao Phai thu cong</para>
        /// </summary>
        public static string DuongBaoPhaiThuCong => CL_Xrecord.LoadStringWithKey("layer_name_duong_bao_dap_dat_phai");


        /// <summary>
        /// <para>duong bao thu cong</para>
        /// </summary>
        public static string DuongBaoThuCong => CL_Xrecord.LoadStringWithKey("layer_name_duong_bao_dap_dat_thu_cong");


        /// <summary>
        /// <para>duong bao tong  thu cong</para>
        /// </summary>
        public static string DuongBaoTongThuCong => CL_Xrecord.LoadStringWithKey("key_duong_bao_dap_dat_tong_thu_cong");


        /// <summary>
        /// The key string is used exactly as written; a reader must match it character for
        /// character, including case, to find the stored name.
        /// </summary>
        public static string TaoDiemTheoPLCoSan => CL_Xrecord.LoadStringWithKey("layer_name_dPLcoSan");


        /// <summary>
        /// <para>Layer to mau hksn</para>
        /// </summary>
        public static string HKSN_pttn => CL_Xrecord.LoadStringWithKey("hksn_pttn");
    }
}
