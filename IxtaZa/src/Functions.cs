using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using IxtaZa;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

/// <summary>Reading the drawing, registered sections, blocks and labels, layers, lineweights, view, text parsing, list views.</summary>
public static partial class Functions
{
    /// <summary>The mark registration leaves at a section's centre: hidden attributes TENCOC, LYTRINH, CDTK and the frame
    /// corners GOCMIN/GOCMAX as "dx,dy" from the centre. It sits on a layer the hk_* clean-ups never erase.</summary>
    public const string BlockTimMC = "HK_BlockTimMC";
    /// <summary>
    /// Defpoints is never plotted, so the marks stay off printed sheets.
    /// </summary>
    public const string LayerTimMC = "Defpoints";

    #region Đọc bản vẽ
    internal static Database DbHienHanh => AcApp.DocumentManager.MdiActiveDocument.Database;

    /// <summary>
    /// This is the current space: model space or the active layout, whichever is current.
    /// </summary>
    internal static BlockTableRecord KhongGianHienHanh(Transaction tr, Database db, OpenMode mode = OpenMode.ForRead)
        => (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, mode);

    public static List<EntInfo> Get_Ent_All(Transaction tr, Database db)
    {
        return DocEnts(tr, KhongGianHienHanh(tr, db).Cast<ObjectId>());
    }

    public static List<EntInfo> Get_Ent_Selected(Transaction tr, Editor ed)
    {
        PromptSelectionResult res = ed.GetSelection(new PromptSelectionOptions { MessageForAdding = "\nQuét chọn các mặt cắt: " });
        // A cancelled or empty selection yields an empty list, not null.
        return DocEnts(tr, res.Status == PromptStatus.OK ? res.Value.GetObjectIds() : new ObjectId[0]);
    }

    static List<EntInfo> DocEnts(Transaction tr, IEnumerable<ObjectId> ids)
    {
        var list = new List<EntInfo>();
        foreach (ObjectId id in ids)
        {
            var ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
            if (ent == null || ent.IsErased) continue;
            var e = new EntInfo { id = id, type = ent.GetType().Name, layer = ent.Layer, colorIndex = ent.ColorIndex, visible = ent.Visible,
                curve = ent as Curve, pl = ent as Polyline, dbtext = ent as DBText, mtext = ent as MText };
            if (e.curve != null) { e.startPoint = e.curve.StartPoint; e.endPoint = e.curve.EndPoint; }
            if (e.pl != null) e.listVertex = Enumerable.Range(0, e.pl.NumberOfVertices).Select(i => e.pl.GetPoint3dAt(i)).ToList();
            if (e.dbtext != null) { e.textString = e.dbtext.TextString; e.position = e.dbtext.Position; e.height = e.dbtext.Height; }
            // MText.Text is the plain text with the format codes stripped.
            if (e.mtext != null) { e.textString = e.mtext.Text; e.position = e.mtext.Location; e.height = e.mtext.TextHeight; }
            var br = ent as BlockReference;
            if (br != null)
            {
                e.name = br.Name;
                e.position = br.Position;
                e.attributes = new Dictionary<string, string>();
                e.hiddenAttributes = new Dictionary<string, string>();
                // When two attributes share a tag, the later one overwrites the earlier.
                foreach (ObjectId aid in br.AttributeCollection)
                {
                    var a = (AttributeReference)tr.GetObject(aid, OpenMode.ForRead);
                    (a.Invisible ? e.hiddenAttributes : e.attributes)[a.Tag] = a.TextString;
                }
            }
            // GeometricExtents throws for entities without extents. They get a zero-size box at
            // position, which is the origin unless a text or block set it.
            try { e.hop = ent.GeometricExtents; }
            catch (Autodesk.AutoCAD.Runtime.Exception) { e.hop = new Extents3d(e.position, e.position); }
            list.Add(e);
        }
        return list;
    }

    /// <summary>A layer key is a bare layer name or "layer|colorIndex" (CL_Xrecord.Save_LayerName_ColorIndex).</summary>
    internal static bool KhopLayer(string key, string layer, int colorIndex)
        => key != null && (key == layer || key == layer + "|" + colorIndex.ToString(CultureInfo.InvariantCulture));

    /// <summary>
    /// A null EntInfo never matches.
    /// </summary>
    internal static bool KhopLayer(EntInfo e, string key) => e != null && KhopLayer(key, e.layer, e.colorIndex);

    public static bool is_TonTaiEnt_bool(List<EntInfo> ents, Editor ed, Bao1MatCat bao, string layerName)
        => ents.Any(e => KhopLayer(e, layerName) && is_1ent_in_Bao1MC(bao, e));

    public static Polyline GetPL(List<EntInfo> ents, Bao1MatCat bao, string layer) => GetListPL(ents, bao, layer).FirstOrDefault();

    public static List<Polyline> GetListPL(List<EntInfo> ents, Bao1MatCat bao, string layer)
        => ents.Where(e => e?.pl != null && KhopLayer(e, layer) && is_1ent_in_Bao1MC(bao, e)).Select(e => e.pl).ToList();

    /// <summary>Inside, edges included: texts and blocks by their insertion point (attribute text may overhang), other
    /// entities by their whole extents.</summary>
    public static bool is_1ent_in_Bao1MC(Bao1MatCat bao, EntInfo ent)
    {
        if (bao == null || ent == null) return false;
        // Blocks and texts are tested by their insertion point only, so text overhanging the frame
        // still counts.
        bool diem = ent.type == "BlockReference" || ent.dbtext != null || ent.mtext != null;
        return TrongKhung(diem ? ent.position : ent.hop.MinPoint, bao.ptMin, bao.ptMax)
            && TrongKhung(diem ? ent.position : ent.hop.MaxPoint, bao.ptMin, bao.ptMax);
    }

    /// <summary>
    /// The 1e-6 tolerance keeps entities lying exactly on a frame edge inside despite rounding.
    /// </summary>
    internal static bool TrongKhung(Point3d p, Point3d min, Point3d max)
        => p.X >= min.X - 1e-6 && p.X <= max.X + 1e-6 && p.Y >= min.Y - 1e-6 && p.Y <= max.Y + 1e-6;

    /// <summary>Two boxes overlap; with <paramref name="chamCanh"/> touching edges count too.</summary>
    static bool GiaoNhau(Point3d aMin, Point3d aMax, Point3d bMin, Point3d bMax, bool chamCanh)
        => chamCanh ? aMin.X <= bMax.X && bMin.X <= aMax.X && aMin.Y <= bMax.Y && bMin.Y <= aMax.Y
                    : aMin.X < bMax.X && bMin.X < aMax.X && aMin.Y < bMax.Y && bMin.Y < aMax.Y;
    #endregion

    #region Mặt cắt đã đăng ký
    /// <summary>The registered sections among <paramref name="ents"/>; when p1 and p2 differ, only those whose frame
    /// meets the box p1–p2. Never null.</summary>
    public static List<Bao1MatCat> Get_ListBaoMC_byTim(List<EntInfo> ents, Point3d p1 = default(Point3d), Point3d p2 = default(Point3d))
    {
        var list = new List<Bao1MatCat>();
        // With the default arguments p1 == p2, so no box filter applies.
        Point3d min = new Point3d(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), 0), max = new Point3d(Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y), 0);
        foreach (EntInfo e in ents)
        {
            if (e == null || e.name != BlockTimMC || e.hiddenAttributes == null) continue;
            var a = e.hiddenAttributes;
            Vector3d? gMin = DocVector(a, "GOCMIN"), gMax = DocVector(a, "GOCMAX");
            // Marks whose corners are missing or unreadable are skipped silently.
            if (gMin == null || gMax == null) continue;
            string s;
            // The frame is the centre plus the stored offsets, so moving the mark moves its frame.
            // CDTK, LYTRINH and TENCOC are null when the attribute is absent.
            var bao = new Bao1MatCat(e.position + gMin.Value, e.position, e.position + gMax.Value,
                a.TryGetValue("CDTK", out s) ? s : null, a.TryGetValue("LYTRINH", out s) ? s : null, a.TryGetValue("TENCOC", out s) ? s : null);
            // Here touching counts as meeting, unlike the overlap test in isCheckTrungBaoMC.
            if (p1 == p2 || GiaoNhau(bao.ptMin, bao.ptMax, min, max, true)) list.Add(bao);
        }
        return list;
    }

    static Vector3d? DocVector(Dictionary<string, string> a, string tag)
    {
        string s;
        if (!a.TryGetValue(tag, out s)) return null;
        // Offsets are written in invariant culture. A comma decimal separator would split into
        // more than two parts and the corner would be rejected.
        string[] xy = s.Split(',');
        double x, y;
        return xy.Length == 2 && double.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && double.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y) ? new Vector3d(x, y, 0) : (Vector3d?)null;
    }

    /// <summary>
    /// "R" round-trips, so DocVector reads back exactly the offset that was written.
    /// </summary>
    internal static string VectorText(Vector3d v) => v.X.ToString("R", CultureInfo.InvariantCulture) + "," + v.Y.ToString("R", CultureInfo.InvariantCulture);

    /// <summary>True when two frames overlap (frames that only touch along an edge do not).</summary>
    public static bool isCheckTrungBaoMC(List<Bao1MatCat> list)
    {
        // Each pair is compared once. Any single overlap ends the search.
        for (int i = 0; i < list.Count; i++)
            for (int j = i + 1; j < list.Count; j++)
                if (GiaoNhau(list[i].ptMin, list[i].ptMax, list[j].ptMin, list[j].ptMax, false)) return true;
        return false;
    }

    /// <summary>Kept inside the frame, so the clean-ups that erase a section's hk_tenketcau labels find it.</summary>
    public static Point3d DiemChenTenKetCau(Bao1MatCat bao) => new Point3d(Math.Min(bao.ptTim.X + 2, bao.ptMax.X), Math.Min(bao.ptTim.Y + 2, bao.ptMax.Y), 0);
    #endregion

    #region Ghi bản vẽ
    public static bool XoaDoiTuong_ById(Transaction tr, ObjectId id)
    {
        // A null or already erased id returns false without opening anything.
        if (id.IsNull || id.IsErased) return false;
        // An object that cannot be opened for write or erased gives false instead of throwing.
        try { tr.GetObject(id, OpenMode.ForWrite).Erase(); return true; }
        catch (Autodesk.AutoCAD.Runtime.Exception) { return false; }
    }

    public static void DrawEntity(Entity ent, Transaction tr, Database db)
    {
        // The entity stays only if the caller commits tr.
        KhongGianHienHanh(tr, db, OpenMode.ForWrite).AppendEntity(ent);
        tr.AddNewlyCreatedDBObject(ent, true);
    }

    /// <summary>Defines block <paramref name="name"/> when missing: the shape, the visible attributes stacked at x = dx,
    /// the hidden ones at the origin.</summary>
    internal static void DinhNghiaBlock(Transaction tr, Database db, string name, Entity hinh, double dx, double h, string[] hien, params string[] an)
    {
        var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
        // An existing definition is left as is, so changed shape or tag lists here never reach
        // blocks already in the drawing.
        if (bt.Has(name)) return;
        var btr = new BlockTableRecord { Name = name };
        bt.UpgradeOpen();
        bt.Add(btr);
        tr.AddNewlyCreatedDBObject(btr, true);
        // Visible rows go downward at y = h·(0.5 − 1.5i): with h = 0.15 that is 0.075, −0.15 and
        // −0.375.
        var ents = hien.Select((t, i) => new AttributeDefinition { Tag = t, Prompt = t, TextString = "", Height = h, Position = new Point3d(dx, h * (0.5 - 1.5 * i), 0) })
            .Concat(an.Select(t => new AttributeDefinition { Tag = t, Prompt = t, TextString = "", Height = h, Invisible = true })).Cast<Entity>().ToList();
        if (hinh != null) ents.Insert(0, hinh);
        foreach (Entity e in ents)
        {
            btr.AppendEntity(e);
            tr.AddNewlyCreatedDBObject(e, true);
        }
    }

    /// <summary>Inserts block <paramref name="name"/> with its attributes filled from <paramref name="values"/>; colour and,
    /// when h &gt; 0, attribute height as given.</summary>
    internal static BlockReference ChenBlock(Transaction tr, Database db, Point3d p, string name, string layer, Dictionary<string, string> values, int mau = 256, double h = 0)
    {
        var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
        // The indexer throws when the block is undefined, so callers define it first with
        // DinhNghiaBlock.
        var btr = (BlockTableRecord)tr.GetObject(bt[name], OpenMode.ForRead);
        // The default colour 256 is ByLayer.
        var br = new BlockReference(p, btr.ObjectId) { Layer = layer, ColorIndex = mau };
        // The reference goes into the database before its attributes, because AppendAttribute
        // needs a database-resident reference.
        DrawEntity(br, tr, db);
        foreach (ObjectId id in btr)
        {
            var ad = tr.GetObject(id, OpenMode.ForRead) as AttributeDefinition;
            // Constant attributes are not copied into references.
            if (ad == null || ad.Constant) continue;
            var ar = new AttributeReference();
            // This places the attribute through the reference's transform, so it follows the
            // insertion point, scale and rotation.
            ar.SetAttributeFromBlock(ad, br.BlockTransform);
            string v;
            // A tag without a value keeps the definition's text, which is empty for blocks made by
            // DinhNghiaBlock.
            if (values.TryGetValue(ad.Tag, out v)) ar.TextString = v;
            ar.ColorIndex = mau;
            // With h <= 0 the definition's height is kept.
            if (h > 0) ar.Height = h;
            br.AttributeCollection.AppendAttribute(ar);
            tr.AddNewlyCreatedDBObject(ar, true);
        }
        return br;
    }

    /// <summary>
    /// The order of both arrays must match the value order in ChenBlockDiem, which pairs them by
    /// position.
    /// </summary>
    static readonly string[] DiemHien = { "KC", "CD", "LOP" };
    static readonly string[] DiemAn = { "CDG", "KCG", "DIENTICH", "CHIEUDAY", "CHIEURONG", "CHIEMDUNGTRAI", "CHIEMDUNGPHAI", "CHIEUDAIPL" };

    /// <summary>A point marker HK_BlockDiemTrai/Tim/Phai: KC, CD, LOP shown; CDG, KCG (the true values, kept when the shown
    /// ones are masked) and the six measures hidden.</summary>
    public static void ChenBlockDiem(Database db, Transaction tr, Point3d position, string blockName, string khoangCachText, string caoDoText, string sttText, string layerName,
        double dienTich, double chieuDay = 0, double chieuRong = 0, double chiemDungTrai = 0, double chiemDungPhai = 0, double chieuDaiPL = 0)
    {
        KiemTraLayerCoChua(tr, db, layerName, 7);
        // Left markers put their text at x = −1.0, to the left of the circle; the others put it at
        // x = 0.2.
        DinhNghiaBlock(tr, db, blockName, new Circle(Point3d.Origin, Vector3d.ZAxis, 0.1), blockName == "HK_BlockDiemTrai" ? -1.0 : 0.2, 0.15, DiemHien, DiemAn);
        // Round-trip invariant text, so the hidden measures read back exactly.
        var so = new[] { dienTich, chieuDay, chieuRong, chiemDungTrai, chiemDungPhai, chieuDaiPL }.Select(d => d.ToString("R", CultureInfo.InvariantCulture));
        // The 11 tags pair by position with 11 values: KC←distance, CD←level, LOP←stt, CDG←level,
        // KCG←distance, then the six measures. Reordering either side mislabels values.
        var values = DiemHien.Concat(DiemAn).Zip(new[] { khoangCachText, caoDoText, sttText, caoDoText, khoangCachText }.Concat(so), (t, v) => new { t, v }).ToDictionary(x => x.t, x => x.v);
        ChenBlock(tr, db, position, blockName, layerName, values);
    }

    /// <summary>The structure-name label: block hk_block_tenketcau on layer hk_tenketcau, in its own (nested) transaction.</summary>
    public static void ChenBlockText_ATT(Point3d position, string text, int colorIndex, double height)
    {
        Database db = DbHienHanh;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            KiemTraLayerCoChua(tr, db, LayerNames.Hk_Text_TenKetCau, 7);
            DinhNghiaBlock(tr, db, BlockNames.Hk_TenKetCau, null, 0, 0.5, new[] { "TENKETCAU" });
            ChenBlock(tr, db, position, BlockNames.Hk_TenKetCau, LayerNames.Hk_Text_TenKetCau, new Dictionary<string, string> { { "TENKETCAU", text } }, colorIndex, height);
            // Inside an outer transaction this commit takes effect only when the outer one
            // commits.
            tr.Commit();
        }
    }

    /// <summary>Free plan: about one point marker in <paramref name="n"/> shows "(?)" for KC and CD; the hidden CDG/KCG keep the values.</summary>
    public static void An_CDKC_TrenBanVe_Random(Transaction tr, Database db, Editor ed, int n, bool isFree)
    {
        // Nothing is masked unless the plan is free; n = 1 masks every marker.
        if (!isFree || n <= 0) return;
        var rd = new Random();
        int dem = 0;
        foreach (EntInfo e in Get_Ent_All(tr, db))
        {
            // A name is set only for block references, so attributes is non-null here. Markers
            // already showing "(?)" are skipped and not counted again. Each remaining marker is
            // picked with chance 1/n.
            if (e.name == null || !e.name.StartsWith("HK_BlockDiem") || e.attributes.Values.Contains("(?)") || rd.Next(n) != 0) continue;
            foreach (ObjectId id in ((BlockReference)tr.GetObject(e.id, OpenMode.ForRead)).AttributeCollection)
            {
                var ar = (AttributeReference)tr.GetObject(id, OpenMode.ForWrite);
                // Only the visible KC and CD are masked; the hidden CDG and KCG keep the real
                // values.
                if (!ar.Invisible && (ar.Tag == "KC" || ar.Tag == "CD")) ar.TextString = "(?)";
            }
            dem++;
        }
        ed.WriteMessage("\nBản Free: đã ẩn cao độ, khoảng cách của " + dem + " điểm.");
    }
    #endregion

    #region Layer, kiểu chữ, nét in, thứ tự vẽ, khung nhìn
    public static void TaoLayerNeuChuaCo(string layerName, short colorIndex)
    {
        Database db = DbHienHanh;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            KiemTraLayerCoChua(tr, db, layerName, colorIndex);
            tr.Commit();
        }
    }

    public static void KiemTraLayerCoChua(Transaction tr, Database db, string layerName, int colorIndex)
    {
        var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
        // An existing layer keeps its colour; colorIndex applies only on creation.
        if (lt.Has(layerName)) return;
        lt.UpgradeOpen();
        var ltr = new LayerTableRecord { Name = layerName, Color = Color.FromColorIndex(ColorMethod.ByAci, (short)colorIndex) };
        lt.Add(ltr);
        tr.AddNewlyCreatedDBObject(ltr, true);
    }

    public static List<string> GetBang_Layers()
    {
        Database db = DbHienHanh;
        using (Transaction tr = db.TransactionManager.StartTransaction())
            return ((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead)).Cast<ObjectId>()
                .Select(id => ((LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name).ToList();
    }

    public static ObjectId TaoTextStyle_NeuChuaCo(string styleName, string fontName)
    {
        Database db = DbHienHanh;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            var tst = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
            // An existing style is returned unchanged, so fontName is ignored for it.
            if (tst.Has(styleName)) return tst[styleName];
            tst.UpgradeOpen();
            var r = new TextStyleTableRecord { Name = styleName, Font = new FontDescriptor(fontName, false, false, 0, 0) };
            ObjectId id = tst.Add(r);
            tr.AddNewlyCreatedDBObject(r, true);
            tr.Commit();
            return id;
        }
    }

    /// <summary>DBText.TextStyleId from AutoCAD 2010 on; DBText.TextStyle before it.</summary>
    public static void SetTextStyleCompat(DBText txt, ObjectId textStyleId)
    {
        (typeof(DBText).GetProperty("TextStyleId") ?? typeof(DBText).GetProperty("TextStyle")).SetValue(txt, textStyleId, null);
    }

    /// <summary>Sets the lineweight of the entities of the current space that <paramref name="chon"/> picks; returns how many it picked.</summary>
    static int DatLineWeight(Transaction tr, Database db, Func<Entity, bool> chon, LineWeight lw)
    {
        int n = 0;
        foreach (ObjectId id in KhongGianHienHanh(tr, db))
        {
            var ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
            if (ent == null || !chon(ent)) continue;
            // Only entities needing a change are opened for write. The count also includes those
            // already at lw.
            if (ent.LineWeight != lw) { ent.UpgradeOpen(); ent.LineWeight = lw; }
            n++;
        }
        return n;
    }

    public static int Set_LineWeight_Ent(Transaction tr, Database db, Editor ed, string layerName, LineWeight lw)
        => DatLineWeight(tr, db, e => KhopLayer(layerName, e.Layer, e.ColorIndex), lw);

    public static void Set_LineWeight_Ent_2(string layerName, LineWeight lw)
    {
        Database db = DbHienHanh;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            DatLineWeight(tr, db, e => KhopLayer(layerName, e.Layer, e.ColorIndex), lw);
            tr.Commit();
        }
    }

    public static void Set_LineWeight_ListEnt_2(Transaction tr, Database db, Editor ed, List<string> layers, LineWeight lw)
        => DatLineWeight(tr, db, e => layers.Any(k => KhopLayer(k, e.Layer, e.ColorIndex)), lw);

    /// <summary>Every lineweight of the current space goes back to ByLayer.</summary>
    public static void off_lineweight_all(Transaction tr, Database db, Editor ed)
        => DatLineWeight(tr, db, e => true, LineWeight.ByLayer);

    /// <summary>How many polylines of the layer key still have a default (ByLayer/ByBlock/Default) lineweight; -1 when it has none.</summary>
    public static int Get_SL_LineWeight_Default_ListEnt_PL(string layerName)
    {
        Database db = DbHienHanh;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            var pls = KhongGianHienHanh(tr, db).Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead) as Polyline)
                .Where(p => p != null && KhopLayer(layerName, p.Layer, p.ColorIndex)).ToList();
            // ByLayer, ByBlock and Default are the negative LineWeight values. −1 means no
            // polyline matched, which is distinct from 0 still defaulted.
            return pls.Count == 0 ? -1 : pls.Count(p => (int)p.LineWeight < 0);
        }
    }

    public static void Set_LineWeightDisplay_On(bool on) => AcApp.SetSystemVariable("LWDISPLAY", on ? 1 : 0);

    public static void Set_DisplayToBottom_Ent(Transaction tr, Database db, List<string> layers)
    {
        BlockTableRecord cs = KhongGianHienHanh(tr, db);
        var ids = new ObjectIdCollection();
        foreach (ObjectId id in cs)
        {
            var ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
            // Layers are compared by bare name here, so "layer|colour" keys never match.
            if (ent != null && layers.Contains(ent.Layer)) ids.Add(id);
        }
        // An empty set skips opening the draw order table.
        if (ids.Count > 0) ((DrawOrderTable)tr.GetObject(cs.DrawOrderTableId, OpenMode.ForWrite)).MoveToBottom(ids);
    }

    public static void ZoomToBlock(Editor ed, Point3d center, double width, double height)
    {
        using (ViewTableRecord view = ed.GetCurrentView())
        {
            view.CenterPoint = new Point2d(center.X, center.Y);
            view.Width = width;
            view.Height = height;
            ed.SetCurrentView(view);
        }
    }

    /// <summary>Shows the progress of a run on AutoCAD's status line; 100 clears it.</summary>
    public static void UpdateProcess(int percent) => AcApp.SetSystemVariable("MODEMACRO", percent >= 100 ? "" : "IxtaZa: " + percent + "%");
    #endregion

    #region Chữ và số
    /// <summary>Layer thicknesses "N*t + … + rest" (button46's tooltip): "2*0.2 + 3*0.25 + 0.2" gives 0.2, 0.2, 0.25, 0.25,
    /// 0.25, 0.2; the last term, a bare thickness, is the one for every remaining layer. Malformed text gives an empty list.</summary>
    public static List<double> ChieuDayPL(string text)
    {
        var list = new List<double>();
        // A comma becomes a decimal point ("0,2" → 0.2), so only + and ; separate terms.
        string[] phan = (text ?? "").Replace(',', '.').Split('+', ';');
        for (int i = 0; i < phan.Length; i++)
        {
            string[] t = phan[i].Split('*');
            int n = 1;
            double d;
            // "N*" is allowed only before the last term, with N a positive unsigned integer. Every
            // thickness must be positive. One bad term empties the whole list: "2*0.2" alone and
            // empty text both give no layers.
            if (t.Length > 2 || (t.Length == 2 && (i == phan.Length - 1 || !int.TryParse(t[0].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out n) || n <= 0))
                || !double.TryParse(t[t.Length - 1].Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d) || d <= 0)
                return new List<double>();
            list.AddRange(Enumerable.Repeat(d, n));
        }
        return list;
    }

    /// <summary>Chainage text to metres: "Km1+234.50" → 1234.5; without "+", the first number; 0 when there is none.</summary>
    public static double ConvertTextLyTrinhToDouble(string text)
    {
        text = (text ?? "").Replace(',', '.');
        // The digits before "+" are kilometres: "Km1+234.50" gives groups 1 and 234.50, so 1·1000
        // + 234.5 = 1234.5.
        Match m = Regex.Match(text, @"(\d+)\s*\+\s*(\d+(?:\.\d+)?)");
        if (m.Success) return double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) * 1000 + double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
        // Without a "+", "K12.5" gives 12.5.
        m = Regex.Match(text, @"\d+(?:\.\d+)?");
        return m.Success ? double.Parse(m.Value, CultureInfo.InvariantCulture) : 0;
    }

    /// <summary>Cuts to <paramref name="digits"/> decimals toward zero (-1.239 → -1.23), in decimal so 0.29 stays 0.29.</summary>
    public static double RoundDownTowardZero(double value, int digits)
    {
        // Converting the double to decimal rounds 0.29 to 0.29 first. In double, 0.29·100
        // truncates to 28.
        decimal p = (decimal)Math.Pow(10, digits);
        return (double)(Math.Truncate((decimal)value * p) / p);
    }
    #endregion

    #region ListView
    /// <summary>Row of listView1: STT, Tên cọc, Lý trình; Tag = TagData with the frame, the centre and the design level.</summary>
    public static void Them1DongVaoListView1(ListView lv, string stt, string tenCoc, string lyTrinh, Point3d ptMin, Point3d ptTim, Point3d ptMax, string cdtk)
    {
        // The Tag carries the frame and centre, so later steps use them without reading the
        // drawing again.
        var item = new ListViewItem(new[] { stt, tenCoc, lyTrinh }) { Tag = new TagData { pt_min = ptMin, pt_tim = ptTim, pt_max = ptMax, CaoDoTK = cdtk } };
        lv.Items.Add(item);
    }

    /// <summary>Row of listView2: STT, Tên cọc, Lý trình, layer counts left/centre/right, note; Tag = TagData with the
    /// points and layers TabExport reads back; <paramref name="coOn"/> shades alternate rows.</summary>
    public static void Them1DongVaoListView2(ListView lv, int stt, string tenCoc, string lyTrinh, int soLopTrai, int soLopTim, int soLopPhai, string ghiChu,
        List<data1diem> diems, List<data1lop> lops, List<data1lopFullDiem> lopsFull, bool coOn, Point3d ptMin, Point3d ptTim, Point3d ptMax)
    {
        var item = new ListViewItem(new[] { stt.ToString(CultureInfo.InvariantCulture), tenCoc, lyTrinh, soLopTrai.ToString(CultureInfo.InvariantCulture),
            soLopTim.ToString(CultureInfo.InvariantCulture), soLopPhai.ToString(CultureInfo.InvariantCulture), ghiChu });
        item.Tag = new TagData { ListDiem = diems, ListLop = lops, ListData1LopFullDiem = lopsFull, pt_min = ptMin, pt_tim = ptTim, pt_max = ptMax };
        if (coOn) item.BackColor = System.Drawing.Color.WhiteSmoke;
        lv.Items.Add(item);
    }
    #endregion
}
