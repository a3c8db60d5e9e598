/*
 * Plain data holders shared across the program: small classes and one struct that pair AutoCAD
 * geometry (Point3d, ObjectId, Extents3d, entity references) with layer names, text and numbers,
 * plus records that gather processed per-point, per-layer and per-section values for a
 * spreadsheet. Most types are filled once through a positional constructor and then read through
 * public fields or properties, and no constructor here validates or derives anything, so
 * correctness rests on callers passing arguments in the right order. A group of static classes
 * holds process-wide mutable values that start from fixed initial values and are read and written
 * directly by any caller.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace IxtaZa
{
    #region cac struct hoac class dược sử dung nhiều
    /// <summary>
    /// The constructor takes the id first, then the point, then the layer name, an order that
    /// differs from the property declarations, so callers must follow the parameter list rather
    /// than the member order.
    /// </summary>
    public class Diem
    {
        public Point3d ToaDo { get; set; }
        public ObjectId PolylineObjId { get; set; }
        public string LayerName { get; set; }
        public Diem(ObjectId Id, Point3d toaDo, string TenLayer)
        {
            ToaDo = toaDo;
            PolylineObjId = Id;
            LayerName = TenLayer;
        }
    }
    public class DiemCDKC
    {
        public double CD { get; set; }
        public double KC { get; set; }
        public Point3d Position { get; set; }
        public bool DaVe { get; set; }
        /// <summary>
        /// This overload leaves DaVe at its default false, so a point built here reads as not yet
        /// flagged until DaVe is set or the four-argument overload is used.
        /// </summary>
        public DiemCDKC(double cd, double kc, Point3d position)
        {
            CD = cd;
            KC = kc;
            Position = position;
        }

        public DiemCDKC(double cd, double kc, Point3d position, bool da_ve)
        {
            CD = cd;
            KC = kc;
            Position = position;
            DaVe = da_ve;
        }
    }
    public class Point3d_STT
    {
        public int STT { get; set; }
        public Point3d Position { get; set; }
        public Point3d_STT(int stt, Point3d point)
        {
            STT = stt;
            Position = point;
        }
    }
    /// <summary>
    /// Despite sharing a name with the DiemGiao class below, this type carries its label as a
    /// string and holds no ObjectId or layer, so the two are not interchangeable.
    /// </summary>
    public class Point3d_DiemGiao
    {
        public string DiemGiao { get; set; }
        public Point3d Position { get; set; }
        public Point3d_DiemGiao(string diem_giao, Point3d point)
        {
            this.DiemGiao = diem_giao;
            this.Position = point;
        }
    }
    /// <summary>
    /// Length is stored exactly as given and is never computed from Start and End, so it can
    /// disagree with them if either point changes.
    /// </summary>
    public class DoanThang
    {
        public Point3d Start { get; set; }
        public Point3d End { get; set; }
        public double Length { get; set; }
        public string LayerName { get; set; }
        public DoanThang()
        {
        }
        /// <summary>
        /// Length sits between the two points, so new DoanThang(a, 5.0, b, "L") gives Start a, End
        /// b and Length 5.0; the parameterless constructor leaves both points at the origin, Length
        /// 0 and LayerName null.
        /// </summary>
        public DoanThang(Point3d start, double length, Point3d end, string layerName)
        {
            this.Start = start;
            this.Length = length;
            this.End = end;
            this.LayerName = layerName;
        }
    }
    public class DiemGiao
    {
        public ObjectId Id { get; set; }
        public int Diem { get; set; }
        public string TenLayer { get; set; }
        public Point3d ToaDo { get; set; }
        public DiemGiao(ObjectId id, int diem, string tenLayer, Point3d toaDo)
        {
            Id = id;
            this.Diem = diem;
            TenLayer = tenLayer;
            ToaDo = toaDo;
        }
    }
    /// <summary>
    /// The constructor never sets Id, so it keeps the default ObjectId value until assigned;
    /// ListVertex holds the very list passed in, so later changes to that list show through this
    /// object.
    /// </summary>
    public class KhoangDauCuoiPL
    {
        public ObjectId Id { get; set; }
        public string Layer { get; set; }
        public Point3d DiemDau { get; set; }
        public List<Point3d> ListVertex { get; set; }
        public Point3d DiemCuoi { get; set; }
        public KhoangDauCuoiPL(string layer, Point3d diemDau, List<Point3d> list_vertex, Point3d diemCuoi)
        {
            this.Layer = layer;
            this.DiemDau = diemDau;
            this.ListVertex = list_vertex;
            this.DiemCuoi = diemCuoi;
        }
    }
    /// <summary>
    /// As a struct, PlWithX is copied on assignment and when read from a List, so changing StartX
    /// on such a copy leaves the stored element unchanged.
    /// </summary>
    public struct PlWithX
    {
        public ObjectId PlId;
        public double StartX;
        public PlWithX(ObjectId id, double x)
        {
            PlId = id;
            StartX = x;
        }
    }
    public class Bao1MatCat
    {
        public Point3d ptMin; // lưu phần hcn của bên trái 
        public string TextTenCoc;
        public string TextLyTrinh;
        public Point3d PointLyTrinh; // điểm insertPoint của chữ lý trình
        public Point3d ptTim;
        public Point3d ptMax;
        public string CDTK;
        /// <summary>
        /// This overload fills the name, the text and PointLyTrinh but leaves ptTim at the origin
        /// and CDTK null.
        /// </summary>
        public Bao1MatCat(Point3d pt_hcn_min, string ten_coc, string text_ly_trinh, Point3d pt_lytrinh, Point3d pt_hcn_max)
        {
            ptMin = pt_hcn_min;
            TextTenCoc = ten_coc;
            TextLyTrinh = text_ly_trinh;
            PointLyTrinh = pt_lytrinh;
            ptMax = pt_hcn_max;
        }
        /// <summary>
        /// The two strings come in the opposite order from the first overload, text_ly_trinh before
        /// text_ten_coc, and PointLyTrinh is never set; swapping them still compiles because both
        /// are strings.
        /// </summary>
        public Bao1MatCat(Point3d pt_min, Point3d pt_tim, Point3d pt_max, string cDTK, string text_ly_trinh, string text_ten_coc)
        {
            ptMin = pt_min;
            ptTim = pt_tim;
            ptMax = pt_max;
            CDTK = cDTK;
            TextLyTrinh = text_ly_trinh;
            TextTenCoc = text_ten_coc;
        }
        /// <summary>
        /// Only the corners are set, so TextTenCoc, TextLyTrinh and CDTK stay null and ptTim and
        /// PointLyTrinh stay at the origin.
        /// </summary>
        public Bao1MatCat(Point3d pt_min, Point3d pt_max)
        {
            ptMin = pt_min;
            ptMax = pt_max;
        }
    }

    public class HCN
    {
        public Point3d pt_min;
        public Point3d pt_max;
        public HCN(Point3d pt_hcn_min, Point3d pt_hcn_max)
        {
            pt_min = pt_hcn_min;
            pt_max = pt_hcn_max;
        }
    }

    /// <summary>
    /// BaoMC_KCmin and BaoMC_KCmax have identical fields; as separate types, the compiler rejects
    /// passing one where the other is expected.
    /// </summary>
    public class BaoMC_KCmin
    {
        public double X;
        public double Y;
        public BaoMC_KCmin(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
    public class BaoMC_KCmax
    {
        public double X;
        public double Y;
        public BaoMC_KCmax(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
    /// <summary>
    /// Nothing orders the two corners, so PTMin is only below PTMax if the caller passes them that
    /// way.
    /// </summary>
    public class HopDoiTuong
    {
        public ObjectId Id;
        public Point3d PTMin;
        public Point3d PTMax;
        public HopDoiTuong(ObjectId id_DTTH, Point3d pt_min, Point3d pt_max)
        {
            Id = id_DTTH;
            PTMin = pt_min;
            PTMax = pt_max;
        }
    }
    /// <summary>
    /// This class keeps the station text with its insert point, whereas data1MC has a double field
    /// of the same name.
    /// </summary>
    public class LyTrinh
    {
        public string LyTrinhText;
        public Point3d Position;
        public LyTrinh(string dText, Point3d pt_position)
        {
            LyTrinhText = dText;
            Position = pt_position;
        }
    }
    // Class thông tin đối tượng
    public class EntInfo
    {
        /// <summary>
        /// EntInfo has no constructor, so every field starts at its default: pl, line, curve,
        /// listVertex, attributes and the text references are null, colorIndex and height are 0 and
        /// visible is false; pl and line share the Polyline type.
        /// </summary>
        public ObjectId id;
        public string type;
        public string name;
        public string layer;
        public Extents3d hop;
        public string textString;
        public Point3d position;
        public Point3d startPoint, endPoint;
        public List<Point3d> listVertex;
        public Dictionary<string, string> attributes;
        public Dictionary<string, string> hiddenAttributes;
        public Polyline pl;
        public Polyline line;
        public Curve curve;
        public DBText dbtext;
        public MText mtext;
        public int colorIndex;
        public double height;
        public bool visible;
    }
    public class TenCocInfo
    {
        public ObjectId id;
        public string text;
        public Point3d position;
        public Extents3d hop;
    }
    /// <summary>
    /// The static fields here and in the following classes live for as long as the assembly stays
    /// loaded, not per drawing or per command, and every write is seen by each later reader.
    /// </summary>
    public static class TaiKhoan
    {
        public static bool is_login = false;
        public static string NgayHetHan = "";
    }
    
    public static class AccessToken
    {
        public static string token = "";
    }
    
    public static class AccessTokenInfo
    {
        public static string userId = "";
        public static string Ten = "";
        public static string Email = "";
        public static string appId = "";
        /// <summary>
        /// LoaiThueBao alone starts with non-empty text, while the other fields in this class start
        /// empty.
        /// </summary>
        public static string LoaiThueBao = "Chưa đăng nhập";
        public static string hardwareInfo = "";
        public static string HanAccessToken = "";

    }
    public static class RefreshTokenInfo
    {
        public static string HanToken = "";
        public static string HanBanQuyen = "";
    }
    public static class Version
    {
        public static string phienBan = "4.05";
    }
    #endregion
    #region cac struct hoac class để lưu lại data đã xử lý ra bảng tính
    public class DataPoint
    {
        public int STT;
        public double CD;
        public double KC;
        public DataPoint(int stt, double cd, double kc)
        {
            STT = stt;
            CD = cd;
            KC = kc;
        }
    }
    public class data1diem
    {
        /// <summary>
        /// new int() and new double() give 0, the same as the field default, so the parameterless
        /// constructor yields all numbers 0, Phia null and position at the origin.
        /// </summary>
        public int STT = new int();
        public double KC = new double(), CD = new double(), DienTich = new double(), ChieuDay = new double(), ChieuRong = new double();
        public double ChiemDungTrai = new double(), ChiemDungPhai = new double(), ChieuDaiPL = new double();
        public double randomCD, randomKC;
        public Point3d position;
        public string Phia;
        public data1diem()
        {
        }
        /// <summary>
        /// The order differs from the declarations twice: kc precedes cd, and random_KC precedes
        /// random_CD although the fields are declared randomCD, randomKC; as all are doubles, a
        /// swapped argument compiles silently.
        /// </summary>
        public data1diem(int stt, double kc, double cd, string phia, double dien_tich, double chieuDay, double chieuRong, double chiemDungTrai, double chiemDungPhai, double chieuDaiPL, double random_KC, double random_CD, Point3d position_pt)
        {
            this.STT = stt;
            this.KC = kc;
            this.CD = cd;
            this.Phia = phia;
            this.DienTich = dien_tich;
            this.ChieuDay = chieuDay;
            this.ChieuRong = chieuRong;
            this.ChiemDungTrai = chiemDungTrai;
            this.ChiemDungPhai = chiemDungPhai;
            this.ChieuDaiPL = chieuDaiPL;
            this.randomKC = random_KC;
            this.randomCD = random_CD;
            position = position_pt;
        }
    }
    public class data1lop
    {
        public int STT = new int();
        public data1diem DiemTraiMax, DiemTraiMin;
        public data1diem DiemTim;
        public data1diem DiemPhaiMin, DiemPhaiMax;
        public data1lop()
        {
        }
        /// <summary>
        /// The five points arrive in field order, trai_max, trai_min, tim, phai_min, phai_max, and
        /// any may be null since nothing is checked.
        /// </summary>
        public data1lop(int stt, data1diem pt_trai_max, data1diem pt_trai_min, data1diem pt_tim, data1diem pt_phai_min, data1diem pt_phai_max)
        {
            STT = stt;
            DiemTraiMax = pt_trai_max;
            DiemTraiMin = pt_trai_min;
            DiemTim = pt_tim;
            DiemPhaiMin = pt_phai_min;
            DiemPhaiMax = pt_phai_max;
        }
    }
    public class data1lopFullDiem
    {
        public int STT;
        public List<data1diem> ListDiemTrai;
        public List<data1diem> ListDiemPhai;
        /// <summary>
        /// Both lists are kept by reference, so a caller that later clears or reuses a list changes
        /// this record too.
        /// </summary>
        public data1lopFullDiem(int stt, List<data1diem> list_pt_trai, List<data1diem> list_pt_phai)
        {
            STT = stt;
            ListDiemTrai = list_pt_trai;
            ListDiemPhai = list_pt_phai;
        }
    }


    /// <summary>
    /// With no access modifier this class is internal to the assembly, and its four ints start at
    /// 0.
    /// </summary>
    class VungExcel
    {
        public int RowStart = new int();
        public int RowEnd = new int(), ColStart = new int(), ColEnd = new int();
    }
    /// <summary>
    /// Each section keeps two views of its layers: data1lop five-point summaries and
    /// data1lopFullDiem full lists, both stored as the references passed in.
    /// </summary>
    public class data1MC
    {
        public string TenCoc;
        public double LyTrinh;
        public List<data1lop> ListDataTunglop;
        public List<data1lopFullDiem> ListDataTunglopFullDiem;
        public data1MC(string tencoc, double lytrinh, List<data1lop> listdatatunglop, List<data1lopFullDiem> listdatatunglopfulldiem)
        {
            TenCoc = tencoc;
            LyTrinh = lytrinh;
            ListDataTunglop = listdatatunglop;
            ListDataTunglopFullDiem = listdatatunglopfulldiem;
        }
    }
    /// <summary>
    /// With no constructor, the lists and CaoDoTK start null and the three points at the origin
    /// until set.
    /// </summary>
    public class TagData
    {
        public List<data1diem> ListDiem { get; set; }
        public List<data1lop> ListLop { get; set; }
        public List<data1lopFullDiem> ListData1LopFullDiem { get; set; }
        public Point3d pt_min { get; set; }
        public Point3d pt_tim { get; set; }

        public Point3d pt_max { get; set; }
        public string CaoDoTK { get; set; }
    }
    public class listPoint_1lop
    {
        public int STT = new int();
        public List<Point3d> listPoint;
        public listPoint_1lop()
        {
        }
        public listPoint_1lop(int stt, List<Point3d> list_point)
        {
            STT = stt;
            listPoint = list_point;
        }
    }
    /// <summary>
    /// Smaller variant of Key4Value: one string followed by three doubles, identified only by
    /// position.
    /// </summary>
    public class Key4ValueV1
    {
        public int Key = new int();
        public string Value1; public double Value2, Value3, Value4;
        public Key4ValueV1(int key, string value1, double value2, double value3, double value4)
        {
            Key = key;
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
        }
    }
    /// <summary>
    /// Field types alternate: Value1 string, Value2 double, Value3 and Value4 strings, Value5 to
    /// Value8 doubles, Value9 and Value10 lists; meaning rests wholly on position, and swapping
    /// Value3 with Value4 or any two of Value5 to Value8 compiles without error.
    /// </summary>
    public class Key4Value
    {
        public int Key = new int();
        public string Value1; public double Value2; public string Value3, Value4; public double Value5, Value6, Value7,Value8;
        public List<data1diem> Value9, Value10;
        public Key4Value(int key, string value1, double value2, string value3, string value4, double value5, double value6, double value7,double value8, List<data1diem> value9, List<data1diem> value10)
        {
            Key = key;
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
            Value5 = value5;
            Value6 = value6;
            Value7 = value7;
            Value8 = value8;
            Value9 = value9;
            Value10 = value10;
        }
    }
    #endregion
}
