/*
 * Declares static fields on Form1 that keep settings and UI choices. They belong to the type
 * rather than to a form instance, so they survive closing and reopening the form within the same
 * process. The aliases tie Timer to System.Timers.Timer, Application to AutoCAD's Application, and
 * Path to System.IO.Path, so each name points to one type among the imported namespaces.
 */
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using System.Net.Sockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;
using Microsoft.Win32;
using Autodesk.AutoCAD.Colors;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Management;
using Autodesk.AutoCAD.Windows;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Internal.Reactors;
using System.Drawing.Printing;
using Path = System.IO.Path;


namespace IxtaZa
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        static double ChieuDayMinLopEnd = 0.1;
        static bool is_ListHoanThienDangInDam = false;// danh sách để xác định có phải mục cần sửa hay không
        static bool indam = false;
        static int currentIndex = 0;
        static bool isDoDocAuto = false;
        static bool isDoDocCustom = true;
        static int KieuDocTrai = 0;
        static int KieuDocPhai = 0;
        /// <summary>
        /// Stored as text rather than numbers, so any code that calculates with it has to parse it
        /// first.
        /// </summary>
        static string DoDocTrai = "2";
        static string DoDocPhai = "2";
        static bool TuDongXoaDuLieuCu = true;
        static int lastTabIndex = 0;
        static int lastRadioTagTabTaoDiem = 0;
        static int lastRadioCheckedTagTabDangKy = 0;
        static int lastRadioCheckedTagTabPLD = 0;
        static bool Checkbox_GopChieuDayPL_bool = true;
        /// <summary>
        /// Starts at -1, unlike the other remembered radio tags, which start at 0.
        /// </summary>
        static int lastRadioCheckedTag_TaoDuongBao_PhanLop = -1;
        static string MayInDangChon = null;
        static string KhoGiayDangChon = null;
        static int ChieuGiayDangChon = 10;
        static bool FitToPage = true;
        static bool XuatPDF = false;
        static int MoNoChromeDangChon = 0;
        static int TyLeDangChon = 0;
        static string ChieuDayPLTrai = "0.2";
        static string ChieuDayPLPhai = "0.2";
        static string STT_Lop_Bat_Dau = "1";
        /// <summary>
        /// Starts at (0,0) because a new Point is all zeros.
        /// </summary>
        static System.Drawing.Point ViTriForm1 = new System.Drawing.Point();
        static bool MoForm1_lanDau = false;  // hiệu lệnh chạy hay không tại sự kiện hàm khởi tạo form 1
        /// <summary>
        /// Both public type fields start with the same placeholder text until something assigns a
        /// real choice.
        /// </summary>
        public static string LoaiKCTaoDiem = "---Vui lòng chọn---";
        public static string LoaiKCPLD = "---Vui lòng chọn---";
        /// <summary>
        /// These fields are public and not readonly, so any code can reassign them.
        /// </summary>
        public static string KC_DaoNenDuongKin = "Đào nền đường - kín";
        public static string KC_DapLe = "Đắp lề đường";
        public static string KC_DapNen = "Đắp nền đường";
        public static string KC_DapNenVSLe = "Đắp nền + lề đường";
        public static string KC_DapKhuonK98 = "Đắp khuôn đường";
        /// <summary>
        /// Stays null until a timer is created. A System.Timers.Timer raises Elapsed on a
        /// thread-pool thread unless SynchronizingObject is set.
        /// </summary>
        static Timer t_PLD = null; //Thời gian đếm ngược
        static Timer t_TaoDiem = null;
    }
}
