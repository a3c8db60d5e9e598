/*
 * Collects string constants in two families: Key_ members, whose values mostly begin layer_name_,
 * and Hk_, Hkkx_ and HKSN_ members, whose values begin hk, hkkx or hksn. Each is a const, so the
 * compiler copies its value into every calling assembly, and an edit here reaches those assemblies
 * only after they are rebuilt. No two values in the class are equal.
 */
namespace IxtaZa
{
    /// <summary>
    /// on ver 3.0 : don't use TenCoc, Ly Trinh, Text TK - use name naly , type string. example Tim_TenCoc
    /// </summary>
    public static class LayerNames
    {
        /// <summary>
        /// Not every Key_ value starts with layer_name_: Key_ListHoanThien, Key_DuongHoanThien,
        /// Key_ListHienTrang, Key_DuongHienTrang, Key_ListLayersQuickSelect and Key_KhungTen use
        /// PascalCase values, so a test on that prefix would skip them.
        /// </summary>
        public const string Key_TenCoc = "layer_name_ten_coc";
        public const string Key_LyTrinh = "layer_name_ly_trinh";

        public const string Key_DongTK = "layer_name_dong_tk";
        public const string Key_TextTK = "layer_name_text_tk";

        public const string Key_dtn = "layer_name_dtn";

        public const string Key_VetHC = "layer_name_vet_huu_co";
        public const string Key_VetBun = "layer_name_vet_bun";

        public const string Key_DaoCap = "layer_name_dao_cap";

        public const string Key_ListHoanThien = "ListLayersTaoDuongHoanThien";
        public const string Key_DuongHoanThien = "LayerDuongHoanThien";

        public const string Key_ListHienTrang = "ListLayersTaoDuongHienTrang";
        public const string Key_DuongHienTrang = "LayerDuongHienTrang";

        /* K98 */
        public const string Key_DayKhuon_K98 = "layer_name_matduong_day_khuon_phai";
        public const string Key_DinhKhuon_K98 = "layer_name_dinh_khuon";

        /// <summary>
        /// Key_MatDuongPhai and Key_DayKhuon_K98 both have values starting layer_name_matduong_ and
        /// ending _phai, so a substring match on those parts hits both.
        /// </summary>
        public const string Key_MatDuongPhai = "layer_name_matduong_phai"; // hở 2 bên trái phải
        public const string Key_MatDuongTrai = "layer_name_matduong_trai";

        /* Bao đắp đất */
        public const string Key_DuongBaoTraiThuCong = "layer_name_duong_bao_dap_dat_trai";
        public const string Key_DuongBaoPhaiThuCong = "layer_name_duong_bao_dap_dat_phai";
        public const string Key_DuongBaoThuCong = "layer_name_duong_bao_dap_dat_thu_cong";
        /// <summary>
        /// This value begins key_ rather than layer_name_.
        /// </summary>
        public const string Key_DuongBaoDapTongThuCong = "key_duong_bao_dap_dat_tong_thu_cong"; // Full Kinh

        // thêm 20-08-2025 : vẽ điểm đã điểm có sẵn
        public const string Key_TaoDiemTheoPLCoSan = "layer_name_dPLcoSan";

        // thêm 22-08-2025
        public const string Key_ListLayersQuickSelect = "ListLayersQuickSelect"; // 10-09-2025: dùng để ẩn những đường không liên quan khi cắt mặt ngang

        // thêm 09-09-2025
        public const string Key_KhungTen = "KeyKhungTen";

        // thêm 13-09-2025
        public const string Key_DuongTaoDocTrai = "layer_name_duong_tao_doc_trai";
        public const string Key_DuongTaoDocPhai = "layer_name_duong_tao_doc_phai";

        /// KEY cho HKSN
        public const string HKSN_Key_pttn = "hksn_pttn";


        /******************* ON VER 1.0.3.X***********/
        public const string Hk_pL_tn = "hk_pltn";
        /// <summary>
        /// hk_pltn is the head of hk_pltn_2pt, so StartsWith(Hk_pL_tn) also accepts Hk_PL_tn2d;
        /// compare whole strings.
        /// </summary>
        public const string Hk_PL_tn2d = "hk_pltn_2pt"; // đường đen 2 điểm  => thực tế không có lớp nào cả. **don't dùng**

        public const string Hk_HoanThien = "hk_hoanthien";
        public const string Hk_HienTrang = "hk_hientrang";
        /// <summary>
        /// Hkkx_ values repeat the Hk_ words with hkkx for hk, as in hk_hoanthien versus
        /// hkkx_hoanthien; they are separate strings.
        /// </summary>
        public const string Hkkx_HoanThien = "hkkx_hoanthien";
        public const string Hkkx_HienTrang = "hkkx_hientrang";

        public const string Hk_DaoKhongThichHop = "hk_daokhongthichhop";
        /// <summary>
        /// Each Kin value appends kin to its plain one (hk_daodat to hk_daodatkin), so a prefix
        /// test on the plain value accepts both.
        /// </summary>
        public const string Hk_DaoKhongThichHopKin = "hk_daokhongthichhopkin";
        public const string Hk_DaoDat = "hk_daodat";
        public const string Hk_DaoDatKin = "hk_daodatkin";
        public const string Hk_DaoKhuon = "hk_daokhuonk98";

        // bao đắp đất
        public const string Hk_Bao_Dap_2ben = "hk_plbaodapdat";
        /// <summary>
        /// hk_plbaodapdat heads the three values below it, so a prefix test on the two-sided
        /// constant matches all four.
        /// </summary>
        public const string Hk_Bao_Dap_1ben = "hk_plbaodapdat_1ben";
        public const string Hk_Bao_Dap_Trai = "hk_plbaodapdatbentrai";
        public const string Hk_Bao_Dap_Phai = "hk_plbaodapdatbenphai";

        public const string Hk_Bao_Dap_LeDuong_Phai = "hk_baodapleduongphai";         // => right
        public const string Hk_Bao_Dap_LeDuong_Trai = "hk_baodapleduongtrai";         // => left
        public const string Hk_Bao_Dap_LeDuong_1ben = "hk_baodapleduong1ben";         // =>l hoặc r

        public const string Hk_Bao_Dap_NenDuong_Phai = "hk_baodapnenduongphai";         // => right
        public const string Hk_Bao_Dap_NenDuong_Trai = "hk_baodapnenduongtrai";         // => left
        public const string Hk_Bao_Dap_NenDuong_1ben = "hk_baodapnenduong1ben";         // =>l hoặc r

        public const string Hk_Bao_Dap_KhuonTrai = "hk_dapkhuonk98trai";
        public const string Hk_Bao_Dap_KhuonPhai = "hk_dapkhuonk98phai";
        /// <summary>
        /// The one-sided suffix is 1ben for LeDuong and NenDuong but _1ben here, so appending one
        /// fixed suffix to each stem would not produce this value.
        /// </summary>
        public const string Hk_Bao_Dap_Khuon1ben = "hk_dapkhuonk98_1ben"; // => l or r

        public const string Hk_PLD_PLtungLop = "hk_baophanloptunglopmot";
        public const string Hk_VeHinhTronTimMC = "hk_hinhtrontimmc";



        // on ver 1.0.1 _ custom
        public const string Hkkx_ConvertLineToPL = "Hkkx_ConvertLineToPL";


        /********************* Diem PCtn *******************/
        public const string Hk_Diem_pltn = "hk_diem_dtn";
        /// <summary>
        /// hk_diem_dtn heads both hk_diem_dtn_plus_2pt and hk_diem_dtn_full, so a prefix test on
        /// Hk_Diem_pltn accepts all three.
        /// </summary>
        public const string Hk_Diem_pltn_2diem = "hk_diem_dtn_plus_2pt";
        public const string Hk_Diem_pltn_full = "hk_diem_dtn_full";
        public const string Hk_Diem_pl_hienTrang = "hk_diem_duong_hien_trang";

        /*********************** Diem Dao + Dap ***************************/
        public const string Hk_Diem_DaoKhongThichHop = "hk_diem_dao_khong_thich_hop";
        public const string Hk_Diem_DaoNen = "hk_diem_duong_dao_dat";
        public const string Hk_Diem_DaoNen_Kin = "hk_diem_duong_dao_dat_kin";

        public const string Hk_Diem_DaoKhuon = "hk_diem_dao_k98";

        public const string Hk_Diem_DaoRanh = "hk_diem_dao_ranh";

        public const string Hk_Diem_DapKhuon = "hk_diem_dap_k98";
        /// <summary>
        /// These Dap values use pld for nen, le and combined, but Hk_Diem_DapKhuon's value,
        /// hk_diem_dap_k98, does not.
        /// </summary>
        public const string Hk_Diem_DapNen = "hk_diem_pld_nen_duong";
        public const string Hk_Diem_DapLe = "hk_diem_pld_le_duong";
        public const string Hk_Diem_DapNen_vs_Le = "hk_diem_pld_nen_vs_le_duong";

        /// <summary>
        /// BlockNames.Hk_TenKetCau adds block_ after hk_, so the two strings are not
        /// interchangeable.
        /// </summary>
        public const string Hk_Text_TenKetCau = "hk_tenketcau";


        //PL kiểu mới //

        public const string Hk_Text_DienTichTungBen = "hk_text_dientichtungben";


        // TABLE // 
        public const string Hk_Table = "hk_table_CD_KC";



        // thêm ổn định trục 

        public const string Hk_STT_Lop = "hk_STT_Lop";
    }
}
