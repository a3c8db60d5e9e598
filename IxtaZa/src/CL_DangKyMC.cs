using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace IxtaZa
{
    /// <summary>
    /// Section (mặt cắt) registration. A section is registered by the block Functions.BlockTimMC at its centre (the upper
    /// end of the design reference line, the point whose level is CĐTK); Functions.Get_ListBaoMC_byTim reads it back.
    /// The frame and the red centre circle on hk_hinhtrontimmc only show it and can be removed and redrawn.
    /// </summary>
    public static class CL_DangKyMC
    {
        /// <summary>
        /// The user window-selects sections. Each design reference line (layer <paramref name="layerDongTK"/>) is one
        /// section; every selected object goes to the nearest line (objects as near to two lines, such as a sheet frame,
        /// to none), and the texts on the other three layers nearest the centre give its data. Sections missing a piece,
        /// and pile names left without a line, are reported.
        /// </summary>
        public static bool HangLoat(Transaction tr, Document doc, Database db, Editor ed, string layerTenCoc, string layerLyTrinh, string layerDongTK, string layerTextTK)
        {
            if (new[] { layerTenCoc, layerLyTrinh, layerDongTK, layerTextTK }.Any(string.IsNullOrEmpty))
            {
                ed.WriteMessage("\nVui lòng chọn đủ các layer: Tên cọc, Lý trình, Dóng TK, Text TK.");
                return false;
            }
            List<EntInfo> chon = Functions.Get_Ent_Selected(tr, ed);
            List<EntInfo> cu = chon.Where(LaDauDangKy).ToList(), ents = chon.Except(cu).ToList();
            List<EntInfo> doms = ents.Where(e => e.curve != null && Functions.KhopLayer(e, layerDongTK)).ToList();
            var nhom = doms.Select(d => new List<EntInfo>()).ToList();
            foreach (EntInfo e in ents)
            {
                List<double> kc = doms.Select(d => KhoangCach(e.hop, d.hop)).ToList();
                double min = kc.DefaultIfEmpty().Min();
                if (kc.Count(k => k <= min + 1e-9) == 1) nhom[kc.IndexOf(min)].Add(e);
            }
            var daDung = new List<EntInfo>();
            int n = 0;
            for (int i = 0; i < doms.Count; i++)
            {
                Point3d tim = doms[i].startPoint.Y >= doms[i].endPoint.Y ? doms[i].startPoint : doms[i].endPoint;
                EntInfo tenCoc = Chu(nhom[i], layerTenCoc, tim), lyTrinh = Chu(nhom[i], layerLyTrinh, tim), cdtk = Chu(nhom[i], layerTextTK, tim);
                string so = So(cdtk?.textString);
                string thieu = tenCoc == null ? "tên cọc" : lyTrinh == null ? "lý trình" : so == null ? "cao độ thiết kế" : null;
                if (thieu != null)
                {
                    ed.WriteMessage($"\nMặt cắt có tim tại ({tim.X.ToString("0.###", CultureInfo.InvariantCulture)}, {tim.Y.ToString("0.###", CultureInfo.InvariantCulture)}): không tìm thấy {thieu}, chưa đăng ký.");
                    continue;
                }
                Extents3d hop = nhom[i][0].hop;
                foreach (EntInfo e in nhom[i]) hop.AddExtents(e.hop);
                var khung = new Vector3d(1, 1, 0);
                DangKy(tr, db, cu, tim, hop.MinPoint - khung, hop.MaxPoint + khung, tenCoc.textString.Trim(), lyTrinh.textString.Trim(), so);
                daDung.Add(tenCoc);
                n++;
            }
            foreach (EntInfo e in ents.Where(e => e.textString != null && Functions.KhopLayer(e, layerTenCoc)).Except(daDung))
                ed.WriteMessage($"\nTên cọc \"{e.textString.Trim()}\": không tìm thấy đường dóng TK, chưa đăng ký.");
            ed.WriteMessage($"\nĐã đăng ký {n} mặt cắt.");
            return n > 0;
        }

        /// <summary>Registers one section: the user selects it, then picks its centre, its pile name, chainage and design-level texts.</summary>
        public static void ChenBlockThuCongVaoTimMC()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                List<EntInfo> chon = Functions.Get_Ent_Selected(tr, ed);
                List<EntInfo> ents = chon.Where(e => !LaDauDangKy(e)).ToList();
                if (ents.Count == 0) return;
                PromptPointResult tim = ed.GetPoint("\nChọn điểm tim mặt cắt (đầu trên đường dóng thiết kế): ");
                if (tim.Status != PromptStatus.OK) return;
                string tenCoc = ChonChu(tr, ed, "\nChọn chữ tên cọc: "), lyTrinh = tenCoc == null ? null : ChonChu(tr, ed, "\nChọn chữ lý trình: ");
                string cdtk = lyTrinh == null ? null : So(ChonChu(tr, ed, "\nChọn chữ cao độ thiết kế: "));
                if (cdtk == null)
                {
                    ed.WriteMessage("\nChưa đăng ký: thiếu tên cọc, lý trình hoặc cao độ thiết kế.");
                    return;
                }
                Extents3d hop = ents[0].hop;
                foreach (EntInfo e in ents) hop.AddExtents(e.hop);
                hop.AddPoint(tim.Value);
                var khung = new Vector3d(1, 1, 0);
                DangKy(tr, db, chon.Where(LaDauDangKy).ToList(), tim.Value, hop.MinPoint - khung, hop.MaxPoint + khung, tenCoc, lyTrinh, cdtk);
                tr.Commit();
                ed.WriteMessage($"\nĐã đăng ký mặt cắt {tenCoc} ({lyTrinh}).");
            }
        }

        /// <summary>Draws the frame and the red circle of every registered section (again); false when there is none.</summary>
        public static bool HienThi()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                List<EntInfo> ents = Functions.Get_Ent_All(tr, doc.Database);
                List<Bao1MatCat> list = Functions.Get_ListBaoMC_byTim(ents);
                if (list.Count == 0)
                {
                    doc.Editor.WriteMessage("\nChưa có mặt cắt nào được đăng ký.");
                    return false;
                }
                XoaKhung(tr, ents);
                foreach (Bao1MatCat b in list) VeKhung(tr, doc.Database, b);
                tr.Commit();
                doc.Editor.WriteMessage($"\nĐã hiển thị {list.Count} mặt cắt đã đăng ký.");
                return true;
            }
        }

        /// <summary>Erases the frames and circles; the registrations stay.</summary>
        public static bool An()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                int n = XoaKhung(tr, Functions.Get_Ent_All(tr, doc.Database));
                tr.Commit();
                doc.Editor.WriteMessage($"\nĐã xóa {n} hình bao, hình tròn tim mặt cắt.");
                return true;
            }
        }

        internal static bool LaDauDangKy(EntInfo e) => e.name == Functions.BlockTimMC || e.layer == LayerNames.Hk_VeHinhTronTimMC;

        static int XoaKhung(Transaction tr, List<EntInfo> ents) => ents.Count(e => e.layer == LayerNames.Hk_VeHinhTronTimMC && Functions.XoaDoiTuong_ById(tr, e.id));

        /// <summary>Records the section (replacing the marks of <paramref name="cu"/> inside its frame) and draws it.</summary>
        static void DangKy(Transaction tr, Database db, List<EntInfo> cu, Point3d tim, Point3d min, Point3d max, string tenCoc, string lyTrinh, string cdtk)
        {
            var bao = new Bao1MatCat(min, tim, max, cdtk, lyTrinh, tenCoc);
            foreach (EntInfo e in cu.Where(e => Functions.is_1ent_in_Bao1MC(bao, e))) Functions.XoaDoiTuong_ById(tr, e.id);
            Functions.KiemTraLayerCoChua(tr, db, Functions.LayerTimMC, 7);
            Functions.DinhNghiaBlock(tr, db, Functions.BlockTimMC, new Circle(Point3d.Origin, Vector3d.ZAxis, 0.1), 0, 0.5, new string[0], "TENCOC", "LYTRINH", "CDTK", "GOCMIN", "GOCMAX");
            Functions.ChenBlock(tr, db, tim, Functions.BlockTimMC, Functions.LayerTimMC, new Dictionary<string, string> {
                { "TENCOC", tenCoc }, { "LYTRINH", lyTrinh }, { "CDTK", cdtk }, { "GOCMIN", Functions.VectorText(min - tim) }, { "GOCMAX", Functions.VectorText(max - tim) } });
            VeKhung(tr, db, bao);
        }

        static void VeKhung(Transaction tr, Database db, Bao1MatCat b)
        {
            Functions.KiemTraLayerCoChua(tr, db, LayerNames.Hk_VeHinhTronTimMC, 1);
            var pl = new Polyline { Layer = LayerNames.Hk_VeHinhTronTimMC };
            foreach (var p in new[] { b.ptMin, new Point3d(b.ptMax.X, b.ptMin.Y, 0), b.ptMax, new Point3d(b.ptMin.X, b.ptMax.Y, 0) })
                pl.AddVertexAt(pl.NumberOfVertices, new Point2d(p.X, p.Y), 0, 0, 0);
            pl.Closed = true;
            Functions.DrawEntity(pl, tr, db);
            Functions.DrawEntity(new Circle(b.ptTim, Vector3d.ZAxis, 0.5) { Layer = LayerNames.Hk_VeHinhTronTimMC, ColorIndex = 1 }, tr, db);
        }

        /// <summary>Distance between two boxes (0 when they touch or overlap).</summary>
        static double KhoangCach(Extents3d a, Extents3d b)
        {
            double dx = Math.Max(0, Math.Max(a.MinPoint.X - b.MaxPoint.X, b.MinPoint.X - a.MaxPoint.X));
            double dy = Math.Max(0, Math.Max(a.MinPoint.Y - b.MaxPoint.Y, b.MinPoint.Y - a.MaxPoint.Y));
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>The text on the layer nearest the centre, or null.</summary>
        static EntInfo Chu(List<EntInfo> ents, string layer, Point3d tim)
            => ents.Where(e => !string.IsNullOrWhiteSpace(e.textString) && Functions.KhopLayer(e, layer)).OrderBy(e => e.position.DistanceTo(tim)).FirstOrDefault();

        /// <summary>The number in a design-level text ("CĐTK: 12,50" → "12.50"), or null.</summary>
        static string So(string text)
        {
            Match m = Regex.Match(text ?? "", @"-?\d+(?:[.,]\d+)?");
            return m.Success ? m.Value.Replace(',', '.') : null;
        }

        static string ChonChu(Transaction tr, Editor ed, string message)
        {
            var o = new PromptEntityOptions(message);
            o.SetRejectMessage("\nHãy chọn chữ (Text hoặc MText).");
            o.AddAllowedClass(typeof(DBText), false);
            o.AddAllowedClass(typeof(MText), false);
            PromptEntityResult r = ed.GetEntity(o);
            if (r.Status != PromptStatus.OK) return null;
            DBObject obj = tr.GetObject(r.ObjectId, OpenMode.ForRead);
            return ((obj as DBText)?.TextString ?? (obj as MText)?.Text)?.Trim();
        }
    }
}
