using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Region = Autodesk.AutoCAD.DatabaseServices.Region;

namespace IxtaZa
{
    /// <summary>The quick tools of tab "Tiện ích" (comboBox3 + "Xử lý"), each on the active drawing.</summary>
    public static class TienIch
    {
        public const string DanhSachTrong = "Danh sách Layers đang trống. Vui lòng thêm layer vào danh sách (nút \"Thêm\" hoặc \"Chọn từ bản vẽ\").";

        /// <summary>Runs lam on the layers of the quick-tool list in one transaction; an empty list gives the message instead.</summary>
        static void TheoLayers(Database db, Action<Transaction, HashSet<string>> lam)
        {
            // The match ignores case, as AutoCAD layer names do.
            var layers = new HashSet<string>(CL_Xrecord.LoadStringArrayWithKey(LayerNames.Key_ListLayersQuickSelect), StringComparer.OrdinalIgnoreCase);
            if (layers.Count == 0)
            {
                Application.ShowAlertDialog(DanhSachTrong);
                return;
            }
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Commit comes only after lam returns. If lam throws, the transaction is disposed
                // uncommitted and its changes are dropped.
                lam(tr, layers);
                tr.Commit();
            }
        }

        static IEnumerable<ObjectId> DoiTuongTrenLayers(Transaction tr, Database db, HashSet<string> layers)
        {
            return Functions.Get_Ent_All(tr, db).Where(e => layers.Contains(e.layer)).Select(e => e.id);
        }

        static void DatLayers(Transaction tr, Database db, Action<LayerTableRecord> dat)
        {
            foreach (ObjectId id in (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead))
                dat((LayerTableRecord)tr.GetObject(id, OpenMode.ForWrite));
        }

        public static void XoaTrongLayers(Database db, Editor ed)
        {
            // The ids are collected before erasing, so no object is erased while Get_Ent_All's
            // result is still being read.
            TheoLayers(db, (tr, layers) => { foreach (ObjectId id in DoiTuongTrenLayers(tr, db, layers).ToList()) Functions.XoaDoiTuong_ById(tr, id); });
        }

        public static void ChonTheoLayers(Database db, Editor ed)
        {
            // This becomes the pickfirst selection, which the next command can act on.
            TheoLayers(db, (tr, layers) => ed.SetImpliedSelection(DoiTuongTrenLayers(tr, db, layers).ToArray()));
        }

        public static void TatLayers(Database db, Editor ed)
        {
            TheoLayers(db, (tr, layers) => DatLayers(tr, db, l => { if (layers.Contains(l.Name)) l.IsOff = true; }));
        }

        public static void CoLapLayers(Database db, Editor ed)
        {
            // This isolates the list: every layer not in it is turned off and every listed one
            // turned on.
            TheoLayers(db, (tr, layers) => DatLayers(tr, db, l => l.IsOff = !layers.Contains(l.Name)));
        }

        public static void BatTatCaLayers(Database db, Editor ed)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DatLayers(tr, db, l => l.IsOff = false);
                tr.Commit();
            }
        }

        public static void InDamTheoLayers(Database db, Editor ed)
        {
            TheoLayers(db, (tr, layers) =>
            {
                // Lineweight display is turned on too, or the 0.50 mm weight would not show.
                Functions.Set_LineWeight_ListEnt_2(tr, db, ed, layers.ToList(), LineWeight.LineWeight050);
                Functions.Set_LineWeightDisplay_On(true);
            });
        }

        public static void InThuongTatCa(Database db, Editor ed)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Functions.off_lineweight_all(tr, db, ed);
                tr.Commit();
            }
        }

        /// <summary>Picks a polyline (ClassTest.PickCurve) and a point, then lets lam change it; committed only when lam returns true.</summary>
        static void SuaPL(Database db, Editor ed, string loiNhacDiem, Func<Polyline, Point3d, bool> lam)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Curve c = ClassTest.PickCurve(ed, tr);
                if (c == null) return;
                Polyline pl = c as Polyline;
                if (pl == null)
                {
                    ed.WriteMessage("\nPhải chọn Polyline!");
                    return;
                }
                // A null prompt asks for no point and hands lam the polyline's end point. A
                // cancelled point leaves without commit, so nothing changes.
                PromptPointResult pr = loiNhacDiem == null ? null : ed.GetPoint(loiNhacDiem);
                if (pr != null && pr.Status != PromptStatus.OK) return;
                pl.UpgradeOpen();
                // When lam returns false, the transaction stays uncommitted and its change is
                // undone.
                if (lam(pl, pr == null ? pl.EndPoint : pr.Value)) tr.Commit();
            }
        }

        public static void ChenDinhPL(Database db, Editor ed)
        {
            SuaPL(db, ed, "\nChọn điểm cần chèn đỉnh: ", (pl, p) =>
            {
                // The picked point is first moved onto the polyline, without extending it.
                Functions.ChenDiemVaoPolyline(pl, pl.GetClosestPointTo(p, false), ed);
                return true;
            });
        }

        public static void XoaDinhPL(Database db, Editor ed)
        {
            SuaPL(db, ed, "\nChọn đỉnh cần xóa: ", (pl, p) =>
            {
                if (pl.NumberOfVertices <= 2)
                {
                    ed.WriteMessage("\nPolyline chỉ còn 2 đỉnh, không thể xóa thêm.");
                    return false;
                }
                // The vertex nearest the picked point is removed; on a tie, the lowest index goes.
                pl.RemoveVertexAt(Enumerable.Range(0, pl.NumberOfVertices).OrderBy(i => pl.GetPoint3dAt(i).DistanceTo(p)).First());
                return true;
            });
        }

        /// <summary>Adds picked points after the polyline's last vertex until Enter.</summary>
        public static void VeTiepPL(Database db, Editor ed)
        {
            SuaPL(db, ed, null, (pl, cuoi) =>
            {
                while (true)
                {
                    // AllowNone makes Enter a result other than OK. Enter and Esc both end the
                    // loop and keep the points already added, with the rubber band drawn from the
                    // current last vertex.
                    var ppo = new PromptPointOptions("\nChọn điểm tiếp theo (Enter để kết thúc): ") { UseBasePoint = true, BasePoint = pl.EndPoint, AllowNone = true };
                    PromptPointResult pr = ed.GetPoint(ppo);
                    if (pr.Status != PromptStatus.OK) return true;
                    pl.AddVertexAt(pl.NumberOfVertices, new Point2d(pr.Value.X, pr.Value.Y), 0, 0, 0);
                }
            });
        }

        /// <summary>The section point copies are aligned on: -1 ptMin (start, left), 0 ptTim (centre), 1 ptMax (end, right).</summary>
        static Point3d DiemGoc(Bao1MatCat mc, int canh) { return canh < 0 ? mc.ptMin : canh > 0 ? mc.ptMax : mc.ptTim; }

        /// <summary>Copies the picked objects from the section they lie in into every selected section, aligned on DiemGoc.</summary>
        public static void CopyHangLoat(Database db, Editor ed, int canh)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ed.WriteMessage("\nChọn các đối tượng cần copy:");
                // The registration marks stay where they are: copies would register the targets twice.
                List<EntInfo> doiTuong = Functions.Get_Ent_Selected(tr, ed).Where(e => !CL_DangKyMC.LaDauDangKy(e)).ToList();
                if (doiTuong.Count == 0) return;
                // Only the first picked object decides the source section; the others are taken to
                // lie in the same one.
                Bao1MatCat nguon = Functions.Get_ListBaoMC_byTim(Functions.Get_Ent_All(tr, db))
                    .FirstOrDefault(mc => Functions.is_1ent_in_Bao1MC(mc, doiTuong[0]));
                if (nguon == null)
                {
                    Application.ShowAlertDialog("Đối tượng cần copy phải nằm trong một mặt cắt đã đăng ký.");
                    return;
                }
                ed.WriteMessage("\nQuét chọn các mặt cắt cần copy đến:");
                List<Bao1MatCat> dich = Functions.Get_ListBaoMC_byTim(Functions.Get_Ent_Selected(tr, ed));
                if (dich.Count == 0)
                {
                    Application.ShowAlertDialog("Không tìm thấy mặt cắt nào trong vùng chọn. \n Vui lòng đăng ký mặt cắt trước.");
                    return;
                }
                // A target whose centre matches the source's within 1e-6 is skipped, so no copies
                // land on the originals.
                foreach (Bao1MatCat mc in dich.Where(mc => mc.ptTim.DistanceTo(nguon.ptTim) > 1e-6))
                {
                    // With canh -1, a source ptMin at (0,0) and a target ptMin at (100,5), each
                    // copy moves by (100,5).
                    Matrix3d dich_chuyen = Matrix3d.Displacement(DiemGoc(mc, canh) - DiemGoc(nguon, canh));
                    foreach (EntInfo e in doiTuong)
                    {
                        Entity ban = (Entity)((Entity)tr.GetObject(e.id, OpenMode.ForRead)).Clone();
                        ban.TransformBy(dich_chuyen);
                        Functions.DrawEntity(ban, tr, db);
                    }
                }
                tr.Commit();
            }
        }

        static ObjectId[] ChonNhieu(Editor ed, string loiNhac, string loai)
        {
            PromptSelectionResult r = ed.GetSelection(new PromptSelectionOptions { MessageForAdding = loiNhac },
                new SelectionFilter(new[] { new TypedValue((int)DxfCode.Start, loai) }));
            // A cancelled or empty selection gives an empty array.
            return r.Status == PromptStatus.OK ? r.Value.GetObjectIds() : new ObjectId[0];
        }

        /// <summary>Joins the picked lines end to end into one polyline on layer Hkkx_ConvertLineToPL; the joined lines are erased.</summary>
        public static void ChuyenLineThanhPL(Database db, Editor ed)
        {
            ObjectId[] ids = ChonNhieu(ed, "\nChọn các Line cần nối thành Polyline: ", "LINE");
            if (ids.Length == 0) return;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The lines are opened for write because every joined line is erased.
                List<Line> lines = ids.Select(id => (Line)tr.GetObject(id, OpenMode.ForWrite)).ToList();
                var pts = new List<Point3d> { lines[0].StartPoint, lines[0].EndPoint };
                lines[0].Erase();
                lines.RemoveAt(0);
                Func<Line, Point3d, bool> cham = (l, p) => Functions.is_2DiemTrungNhau(l.StartPoint, p) || Functions.is_2DiemTrungNhau(l.EndPoint, p);
                // Grow the chain at whichever end a remaining line touches, taking the line the way round it touches.
                for (Line l; (l = lines.FirstOrDefault(k => cham(k, pts[0]) || cham(k, pts[pts.Count - 1]))) != null; )
                {
                    // Lines are taken in selection order. A line that meets the chain only at an
                    // inner point, as at a branch, never qualifies and is left.
                    lines.Remove(l);
                    l.Erase();
                    // A line touching both ends, the one that closes a loop, is added at the back,
                    // so the start point appears again at the end.
                    bool sau = cham(l, pts[pts.Count - 1]);
                    Point3d noi = sau ? pts[pts.Count - 1] : pts[0], kia = Functions.is_2DiemTrungNhau(l.StartPoint, noi) ? l.EndPoint : l.StartPoint;
                    pts.Insert(sau ? pts.Count : 0, kia);
                }
                // The chain counts as closed only with more than 3 points and matching ends. Three
                // lines forming a triangle give 4 points, and dropping the repeat leaves 3
                // vertices. Two lines going out and back give 3 points and stay open.
                bool kin = pts.Count > 3 && Functions.is_2DiemTrungNhau(pts[0], pts[pts.Count - 1]);
                if (kin) pts.RemoveAt(pts.Count - 1);
                CL_Ve.PL_PL(tr, db, pts, LayerNames.Hkkx_ConvertLineToPL, 7, kin);
                if (lines.Count > 0) ed.WriteMessage("\n" + lines.Count + " Line không nối liền với Polyline nên được giữ nguyên.");
                tr.Commit();
            }
        }

        /// <summary>An open U from the picked top-left corner down to the picked opposite bottom corner, on the current layer.</summary>
        public static void TaoChuU(Database db, Editor ed)
        {
            PromptPointResult p1 = ed.GetPoint("\nChọn góc trên bên trái chữ U: ");
            if (p1.Status != PromptStatus.OK) return;
            PromptPointResult p2 = ed.GetPoint(new PromptPointOptions("\nChọn góc dưới bên phải chữ U: ") { UseBasePoint = true, BasePoint = p1.Value });
            if (p2.Status != PromptStatus.OK) return;
            Point3d a = p1.Value, b = p2.Value;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The corners run a, below a, b, then beside b at a's height, so the open side is
                // the top. The three derived corners get Z 0.
                CL_Ve.PL_PL(tr, db, new List<Point3d> { a, new Point3d(a.X, b.Y, 0), new Point3d(b.X, b.Y, 0), new Point3d(b.X, a.Y, 0) },
                    (string)Application.GetSystemVariable("CLAYER"), 256, false);
                tr.Commit();
            }
        }

        public static void TaoBaoQuanhBlock(Database db, Editor ed)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ClassTest.TaoRegionTuBlock(ed, db, tr);
                tr.Commit();
            }
        }

        /// <summary>As command cc does for a block: each curve widened into an outline, the outlines united, the largest loop widened again and drawn as a region (colour 5).</summary>
        static void VeBaoQuanh(List<Curve> curves, Transaction tr, Database db, Editor ed)
        {
            // Each curve is widened by h, and the largest loop is widened again by h at the end.
            const double h = 0.02;
            Region vung = null;
            foreach (Curve c in curves)
                using (Polyline pl = Functions.TaoPL_BaoQuanh_Curve_OpenOrClose(c, h))
                {
                    if (pl == null) continue;
                    Region r = Functions.ConvertPolylineToRegion(pl);
                    // The first region starts the union; later ones are united into it.
                    if (vung == null) vung = r;
                    else vung.BooleanOperation(BooleanOperationType.BoolUnite, r);
                }
            if (vung == null)
            {
                ed.WriteMessage("\nKhông có đường nào để tạo đường bao.");
                return;
            }
            // Only the loop of largest area is kept, so holes and separate islands are dropped.
            Polyline ngoai = Functions.ConvertRegionToPolylines(vung, tr, db, ed).OrderByDescending(p => p.Area).First();
            Region bao = Functions.ConvertPolylineToRegion(Functions.OffsetInPL(ngoai, h));
            bao.ColorIndex = 5;
            Functions.DrawEntity(bao, tr, db);
        }

        public static void TaoBaoQuanhHatch(Database db, Editor ed)
        {
            var peo = new PromptEntityOptions("\nChọn Hatch: ");
            peo.SetRejectMessage("\nPhải chọn Hatch!");
            peo.AddAllowedClass(typeof(Hatch), false);
            PromptEntityResult per = ed.GetEntity(peo);
            if (per.Status != PromptStatus.OK) return;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Hatch hatch = (Hatch)tr.GetObject(per.ObjectId, OpenMode.ForRead);
                var curves = new List<Curve>();
                for (int i = 0; i < hatch.NumberOfLoops; i++)
                {
                    HatchLoop loop = hatch.GetLoopAt(i);
                    // Only polyline loops are used and loops built from edges are skipped; a hatch
                    // with none gives the message in VeBaoQuanh.
                    if (!loop.IsPolyline) continue;
                    var pl = new Polyline();
                    // Bulges are copied, so arc segments stay arcs.
                    foreach (BulgeVertex v in loop.Polyline) pl.AddVertexAt(pl.NumberOfVertices, v.Vertex, v.Bulge, 0, 0);
                    pl.Closed = true;
                    curves.Add(pl);
                }
                VeBaoQuanh(curves, tr, db, ed);
                tr.Commit();
            }
        }

        /// <summary>The outline around the picked objects: their curves, with blocks exploded into theirs.</summary>
        public static void TaoBaoQuanhDoiTuong(Database db, Editor ed)
        {
            PromptSelectionResult r = ed.GetSelection(new PromptSelectionOptions { MessageForAdding = "\nChọn các đối tượng cần tạo đường bao: " });
            if (r.Status != PromptStatus.OK) return;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var curves = new List<Curve>();
                foreach (ObjectId id in r.Value.GetObjectIds())
                {
                    Entity e = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    if (e is Curve c) curves.Add(c);
                    else if (e is BlockReference br)
                    {
                        var tach = new DBObjectCollection();
                        // Explode goes one level down: curves inside nested blocks stay inside
                        // BlockReferences and are dropped by OfType<Curve>.
                        br.Explode(tach);
                        curves.AddRange(tach.OfType<Curve>());
                    }
                }
                VeBaoQuanh(curves, tr, db, ed);
                tr.Commit();
            }
        }

        /// <summary>Unites the picked closed polylines, or subtracts the others from the first picked; the result replaces them on the first one's layer.</summary>
        public static void CongTruDuongBao(Database db, Editor ed, bool tru)
        {
            ObjectId[] ids = ChonNhieu(ed, tru ? "\nChọn đường bao chính trước, sau đó các đường bao cần trừ: " : "\nChọn các đường bao cần cộng: ", "LWPOLYLINE");
            if (ids.Length == 0) return;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Open polylines are dropped without notice. The first remaining one is the main
                // outline when subtracting.
                List<Polyline> pls = ids.Select(id => (Polyline)tr.GetObject(id, OpenMode.ForWrite)).Where(p => p.Closed).ToList();
                if (pls.Count < 2)
                {
                    Application.ShowAlertDialog("Vui lòng chọn ít nhất 2 đường bao kín (Polyline Closed).");
                    return;
                }
                Region vung = Functions.ConvertPolylineToRegion(pls[0]);
                foreach (Polyline p in pls.Skip(1))
                    vung.BooleanOperation(tru ? BooleanOperationType.BoolSubtract : BooleanOperationType.BoolUnite, Functions.ConvertPolylineToRegion(p));
                foreach (Polyline p in Functions.ConvertRegionToPolylines(vung, tr, db, ed))
                {
                    p.Layer = pls[0].Layer;
                    Functions.DrawEntity(p, tr, db);
                }
                // The originals are erased only after the results are drawn, all within the one
                // commit.
                foreach (Polyline p in pls) p.Erase();
                tr.Commit();
            }
        }
    }
}
