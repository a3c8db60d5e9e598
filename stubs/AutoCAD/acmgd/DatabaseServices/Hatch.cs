// AutoCAD stand-in: Hatch with its boundary loops (HatchLoop, BulgeVertex), what the quick tool "Tạo đường bao quanh
// Hatch" reads. Every loop is held as a polyline loop; in a drawing file: "loops": [[[x, y, bulge], ...], ...].
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Newtonsoft.Json.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class BulgeVertex
    {
        public BulgeVertex(Point2d vertex, double bulge) { Vertex = vertex; Bulge = bulge; }
        public Point2d Vertex { get; private set; }
        public double Bulge { get; private set; }
    }

    public class BulgeVertexCollection : IEnumerable
    {
        internal readonly List<BulgeVertex> items = new List<BulgeVertex>();
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class HatchLoop
    {
        /// <summary>
        /// IsPolyline is always true in this stub; in AutoCAD a loop built from edges gives false
        /// and its edges are read from Curves instead.
        /// </summary>
        public bool IsPolyline { get { return true; } }
        public BulgeVertexCollection Polyline { get; } = new BulgeVertexCollection();
    }

    public class Hatch : Entity
    {
        readonly List<HatchLoop> loops = new List<HatchLoop>();
        public int NumberOfLoops { get { return loops.Count; } }
        public HatchLoop GetLoopAt(int loopIndex) { return loops[loopIndex]; }
        internal override IEnumerable<Point3d> ExtentPoints
        {
            get { return loops.SelectMany(l => l.Polyline.items).Select(v => new Point3d(v.Vertex.X, v.Vertex.Y, 0)); }
        }
        internal override void Save(JObject o)
        {
            base.Save(o);
            o["loops"] = new JArray(loops.Select(l => new JArray(l.Polyline.items.Select(v => new JArray(v.Vertex.X, v.Vertex.Y, v.Bulge)))));
        }
        internal override void Load(JObject o)
        {
            base.Load(o);
            loops.Clear();
            foreach (JArray l in o["loops"] as JArray ?? new JArray())
            {
                var loop = new HatchLoop();
                loop.Polyline.items.AddRange(l.Select(v => new BulgeVertex(new Point2d((double)v[0], (double)v[1]), (double)v[2])));
                loops.Add(loop);
            }
        }
    }
}
