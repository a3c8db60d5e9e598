using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            // Same source as button34: the drawing in front when the window opens.
            doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            db = doc?.Database;
            ed = doc?.Editor;
            // ListMC is filled at start. With no drawing open, db is null, so this is skipped.
            if (doc != null) DanhSachMC();
        }

        Document doc;
        Database db;
        Editor ed;
        /// <summary>Registered sections in listView1's row order (sorted by chainage).</summary>
        public static List<BlockTim> ListMC = new List<BlockTim>();
        ToolTip toolTip = new ToolTip();
        bool hienMatKhau = false;
        bool allowCheckByCode = false;
        bool isFormLoaded = false;

        public static string CBB_ChuaChon = "---Vui lòng chọn---";
        public static string KC_DuongDen = "Đường đen";
        public static string KC_DuongDen2Diem = "Đường đen + 2 điểm";
        public static string KC_DuongDenFull = "Đường đen full";
        public static string KC_DaoKhongThichHop = "Đào không thích hợp";
        public static string KC_DaoNenDuong = "Đào nền đường - hở";
        public static string KC_DaoKhuonK98 = "Đào khuôn";
        public static string KC_DaoRanh = "Đào rãnh";

        /// <summary>Reads the registered sections of the drawing sorted by chainage and refills ListMC in that order.</summary>
        List<Bao1MatCat> DanhSachMC()
        {
            List<Bao1MatCat> ds;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                ds = Functions.Get_ListBaoMC_byTim(Functions.Get_Ent_All(tr, db), new Point3d(), new Point3d()) ?? new List<Bao1MatCat>();
            // Sorts by the numeric chainage, not by the text.
            ds.Sort((a, b) => Functions.ConvertTextLyTrinhToDouble(a.TextLyTrinh).CompareTo(Functions.ConvertTextLyTrinhToDouble(b.TextLyTrinh)));
            // Keeps currentIndex within the new list. An empty list sets it to 0.
            if (currentIndex >= ds.Count) currentIndex = 0;
            ListMC = ds.ConvertAll(b => new BlockTim { Position = b.ptTim, TenCoc = b.TextTenCoc, LyTrinhText = b.TextLyTrinh, CaoDoTK = b.CDTK, LyTrinh = Functions.ConvertTextLyTrinhToDouble(b.TextLyTrinh) });
            return ds;
        }

        void AutoFitColumnsListView(ListView lv)
        {
            // Each column gets the wider of its header and its longest cell.
            foreach (ColumnHeader c in lv.Columns)
            {
                // -2 sizes the column to its header, and -1 sizes it to its longest cell.
                c.Width = -2;
                int header = c.Width;
                c.Width = -1;
                if (c.Width < header) c.Width = header;
            }
        }

        /// <summary>Applies the stored "TyLeScaleBlockDiem" scale (default 1) to every point block.</summary>
        void ScaleBlockDiem(Transaction tr)
        {
            // Missing, non-numeric, zero or negative values all fall back to 1.
            if (!double.TryParse(CL_Xrecord.LoadStringWithKey("TyLeScaleBlockDiem"), NumberStyles.Float, CultureInfo.InvariantCulture, out double tyLe) || tyLe <= 0) tyLe = 1;
            foreach (EntInfo ent in Functions.Get_Ent_All(tr, db))
            {
                if (ent.type != "BlockReference" || ent.name == null || !ent.name.StartsWith("HK_BlockDiem")) continue;
                BlockReference br = (BlockReference)tr.GetObject(ent.id, OpenMode.ForWrite);
                // Applies the same factor to X, Y and Z.
                br.ScaleFactors = new Scale3d(tyLe);
            }
        }
    }
}
