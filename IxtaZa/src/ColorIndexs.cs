namespace IxtaZa
{
    /// <summary>
    /// AutoCAD colour index numbers (1-255) for each kind of line and label; several kinds share a
    /// value.
    /// </summary>
    public static class ColorIndexs
    {
        // Đường đen - dùng color index 4
        public const short KC_DuongDen = 4;
        // Đường đen 2 điểm - dùng color index 5
        public const short KC_DuongDen2Diem = 5;
        // Đường đen nằm trên đường hoàn thiện - dùng color index 3
        public const short KC_DuongDenFull = 3;

        /// <summary>
        /// Same index as KC_DaoKhuon and KC_KhongKL, so these three cannot be told apart by colour
        /// alone.
        /// </summary>
        public const short KC_DaoDatHo = 6;
        /// <summary>
        /// Uses a wider-palette index, unlike the other cut colours, which are all below 10.
        /// </summary>
        public const short KC_DaoDatKin = 34;

        // Màu đào khuôn - dùng color index 6
        public const short KC_DaoKhuon = 6;
        // Đào không thích hợp - dùng color index 2
        public const short KC_DaoKhongThichHop = 2;
        // Đào không thích hợp kín => không thấy mép
        public const short KC_DaoKhongThichHopKin = 6;
        // Đào rãnh - màu index 8
        public const short KC_DaoRanh = 8;

        // Đắp lề - mau index 2
        public const short KC_DapLe = 2;
        // Đắp nền - màu index 3
        public const short KC_DapNen = 3;
        // Đắp nền và lề - dùng màu index 4
        public const short KC_DapNenVSLe = 4;
        // Đắp khuôn K98 - dùng color index 3
        public const short KC_DapKhuon = 3;

        // Vết lồi => dùng color index 1
        public const short KC_Loi = 1;

        // Không khối lượng => dùng color index 6
        public const short KC_KhongKL = 6;

        // Đường hoàn thiện - màu index 8
        public const short DuongHoanThien = 8;

        // Đường hiện trạng => dùng color index 5
        public const short DuongHienTrang = 5;

        // Đường hoàn thiện không được xóa => dùng color index 30
        public const short DuongHoanThienKhongXoa = 30;

        // Đường hiện trạng không được xóa => dùng color index 4
        public const short DuongHienTrangKhongXoa = 4;

        // Bảng - colorIndex = 4
        public const short Table = 4;

        // Text diện tích từng bên - dùng color index 3
        public const short Text_DienTichTungBen = 3;

        // Text số thứ tự lớp - colorIndex = 4
        public const short STT_Lop = 4;
    }
}
