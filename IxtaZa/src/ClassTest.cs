using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.PlottingServices;
using Exception = System.Exception;
using System.Runtime.InteropServices.ComTypes;
using Color = Autodesk.AutoCAD.Colors.Color;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Region = Autodesk.AutoCAD.DatabaseServices.Region;

namespace IxtaZa
{
    public class ClassTest
    {
        [CommandMethod("cc")]
        public static void test()
        {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                TaoRegionTuBlock(ed, db, tr);
                tr.Commit();
            }

            ed.Regen();
        }


        /// <summary>
        /// Picks a block, turns each curve of its exploded contents into a closed outline of width
        /// Cai_H, unites the regions into one, then draws a region from the largest loop widened by
        /// Cai_H.
        /// </summary>
        public static void TaoRegionTuBlock(Editor ed, Database db, Transaction tr)
        {
            
            // Half-width used both for the outline around each curve and for the final widening,
            // in drawing units.
            double Cai_H = 0.02;
            // Chọn block
            PromptEntityOptions peo = new PromptEntityOptions("\nChọn Block: ");
            peo.SetRejectMessage("\nPhải chọn BlockReference!");
            peo.AddAllowedClass(typeof(BlockReference), false);

            PromptEntityResult per = ed.GetEntity(peo);
            if (per.Status != PromptStatus.OK)
                return;

            // Read access is enough: Explode puts new objects in the collection and leaves the
            // block unchanged.
            BlockReference br = tr.GetObject(per.ObjectId, OpenMode.ForRead) as BlockReference;

            // Explode to collect boundaries
            DBObjectCollection explodeObjs = new DBObjectCollection();
            br.Explode(explodeObjs);

            // Collect curves (ghi lại clone để sau này xử lý)
            List<Curve> curves = new List<Curve>();
            foreach (DBObject obj in explodeObjs)
            {
                if (obj is Curve c)
                {
                    // Each exploded curve is cloned and the original disposed, so only the clones
                    // in the list live on.
                    Curve cl = c.Clone() as Curve;
                    if (cl != null)
                    {
                        curves.Add(cl);
                    }
                    c.Dispose();
                }

                else obj.Dispose();
            }

            List<Region> Regions = new List<Region>();
            if (curves.Count > 0)
            {
                foreach (Curve c in curves)
                {
                    if (c == null) continue;
                    using (Polyline PL_from_c = Functions.TaoPL_BaoQuanh_Curve_OpenOrClose(c, Cai_H))
                    {
                        if (PL_from_c == null) continue;
                        DBObjectCollection colPL = new DBObjectCollection();
                        colPL.Add(PL_from_c);

                        using (colPL)
                        {
                            // The regions made here are kept past this using block; disposing the
                            // collection does not dispose its members.
                            using (DBObjectCollection regions = Region.CreateFromCurves(colPL)) // Region là class Autocad
                            {
                                foreach (DBObject r in regions)
                                {
                                    Region reg = r as Region;
                                    if (reg != null)
                                    {
                                        Regions.Add(reg);
                                    }
                                    else r.Dispose();
                                }
                            }
                        }
                    }
                }
            }

            foreach (Curve c in curves) c.Dispose();

            //1 Region được sinh ra Từ PL đã có thể bao bọc hết khu vực mong muốn
            //Nếu có từ 2 Region trở lên=> thực hiện phép tính UNITE để biến thành 1 region
            if (Regions.Count > 0) { 
                // Every other region is united into the first one, so reg ends as the single
                // merged region.
                Region reg = Regions[0];
                if (Regions.Count > 1)
                {
                    for (int j = 1; j < Regions.Count; j++)
                    {
                        Region regGop = Regions[j];
                        // A copy of each region is drawn before it is united, so the separate pieces
                        // stay in the drawing as well.
                        Functions.DrawEntity((Region)regGop.Clone(), tr, db);
                        reg.BooleanOperation(BooleanOperationType.BoolUnite, regGop);
                        // After BoolUnite regGop is emptied into reg and no longer needed.
                        regGop.Dispose();
                    }
                }

                // Lấy ra tất cả loop trong Region (Có thể 1 region có nhiều vòng lặp kín)

                List<Polyline> dsLoops = Functions.ConvertRegionToPolylines(reg, tr, db, ed);
                // Strict greater-than keeps the first loop when areas tie; with no loops, itemMax
                // stays null.
                double MaxArea = 0;
                Polyline itemMax = null;
                if (dsLoops.Count > 0)
                {
                    foreach (var ploop in dsLoops)
                    {
                        if (ploop.Area > MaxArea) {
                            MaxArea= ploop.Area;
                            itemMax= ploop;
                        }
                    }
                }
                //Tiến hành Offset mở rộng theo InPolyline
               Polyline plMoRong = Functions.OffsetInPL(itemMax, Cai_H);
               Region rgMoRong = Functions.ConvertPolylineToRegion(plMoRong);
                rgMoRong.ColorIndex = 5;// vạch màu XANH
                Functions.DrawEntity(rgMoRong, tr, db);
                // The merged region and its loops are not in the drawing.
                foreach (var ploop in dsLoops) ploop.Dispose();
                reg.Dispose();
            }
        }


        /// <summary>
        /// Returns the picked curve opened for read within tr, or null if the prompt is cancelled.
        /// </summary>
        public static Curve PickCurve(Editor ed, Transaction tr)
        {
            PromptEntityOptions peo = new PromptEntityOptions("\nChọn một đường (Line, PL, Arc, Circle...): ");
            peo.SetRejectMessage("\nĐối tượng chọn không phải là một đường (Curve) hợp lệ!");
            peo.AddAllowedClass(typeof(Curve), false);

            PromptEntityResult per = ed.GetEntity(peo);
            if (per.Status != PromptStatus.OK) return null;

            return tr.GetObject(per.ObjectId, OpenMode.ForRead) as Curve;
        }
    }
}
