using System;
using System.Collections.Generic;
using System.IO;
using static Functions;
using Microsoft.Office.Interop.Excel;
using Autodesk.AutoCAD.EditorInput;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Internal;

namespace IxtaZa
{
    internal partial class TabExport
    {
        static readonly Random SaiSoRandom = new Random();
        //Hàm tính Saison thiết kế
        public static List<double> SaiSoChoPhep(Editor ed, double CDTK_pt_min, double KCTK_pt_min, double CDTT_pt_min, double KCTT_pt_min, double CDTK_pt_max, double KCTK_pt_max, double SS_KC_T_max, double SS_CD_T_bottom_min, double SS_CD_T_top_max, double SS_DoDoc_max, int lamTron, string lyTrinh)
        {
            List<double> ketQua = new List<double>();
            // One Random serves every call, so calls made in quick succession draw different
            // offsets.
            Random rand = SaiSoRandom;

            bool tontai = false;
            int soLanThu = 0;
            bool HasConstraintSDOC = false;
            do
            {
                //Tính hệ số góc HGTK
                double HieuKCTK = KCTK_pt_max - KCTK_pt_min;
                // Slope of the design segment in percent; if KCTK_pt_max equals KCTK_pt_min the
                // division gives infinity or NaN and no trial can pass.
                double HGTK = ((CDTK_pt_min - CDTK_pt_max)/HieuKCTK)*100;

                //Khoảng cách thiết kế, trong đo phần SAIS chiếm: -SS_KC_T_max -> SS_KC_T_max
                //Chọn ngẫu nhiên trong khoảng từ - đến + và giữ nguyên 3 số thập phân
                double SS_KCTKmm = RoundDownTowardZero(rand.Next(-(int)(SS_KC_T_max * 1000), (int)(SS_KC_T_max * 1000) + 1) / 1000.0,lamTron);

                //Cao độ thiết kế, trong đo phần SAIS chiếm: SS_CD_T_bottom_min -> SS_CD_T_top_max
                double SS_CDTKmm = RoundDownTowardZero(rand.Next((int)(SS_CD_T_bottom_min * 1000), (int)(SS_CD_T_top_max * 1000) + 1) / 1000.0,lamTron);

                //Tính toán cao độ thiết kế
                double KCTK_pt_maxmod = KCTK_pt_max + SS_KCTKmm;
                double  CDTK_pt_maxmod = CDTK_pt_max + SS_CDTKmm;

                //Tính khoảng cách thiết kế theo tim tuyến
                double HieuKCTT = KCTK_pt_maxmod - KCTT_pt_min;

                //Tính hệ số góc nền đường thi công
                double HGTT = ((CDTT_pt_min - CDTK_pt_maxmod) / HieuKCTT) * 100;

                //Tính độ dốc ngang thiết kế
                double SDOCTK = Math.Abs(Math.Abs(HGTK) - Math.Abs(HGTT));

                //Bắt đầu xét điều kiện
                if (SDOCTK <= SS_DoDoc_max && HieuKCTT > HieuKCTK)
                {
                    // The result always holds two values, offset first and elevation second,
                    // whether a trial passed or not.
                    ketQua.Add(KCTK_pt_maxmod);
                    ketQua.Add(CDTK_pt_maxmod);
                    HasConstraintSDOC = true;
                    return ketQua;
                }
                
                // Each rejected trial counts toward the cap; tontai is never set, so the loop ends
                // only by returning or after 100 trials.
                soLanThu++;
    
            }
            while (!tontai && soLanThu < 100);
           
            

            // Reached only when all 100 trials failed; the unchanged offset and elevation are
            // returned instead.
            if (!HasConstraintSDOC)
            {
                ketQua.Add(KCTK_pt_max);
                ketQua.Add(CDTK_pt_max);
            }

            return ketQua;

           
        }

        private static object ToExcelSafe(object v)
        {
            if (v == null) return "";
            // Types Excel accepts as cell values pass through unchanged; anything else is written
            // as its string.
            if (v is string || v is double || v is int || v is float || v is decimal || v is DateTime || v is bool) return v;
            return v.ToString();
        }
        public static string LoaiBoKyTuDacBiet(string fileName, string replacement = "_")
        {
            // Danh sách ký tự không hợp lệ trong tên file Windows
            char[] invalidChars = Path.GetInvalidFileNameChars();
            // Escaping keeps characters such as backslash from acting as regex syntax inside the
            // character class.
            string pattern = $"[{Regex.Escape(new string(invalidChars))}]";

            // Thay thế ký tự không hợp lệ bằng ký tự thay thế
            return Regex.Replace(fileName, pattern, replacement);
        }
    }
}
