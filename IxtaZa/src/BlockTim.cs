/*
 * A mutable value struct bundling an AutoCAD Point3d, three strings, a double LyTrinh, and
 * GocMin/GocMax fields.
 */
using Autodesk.AutoCAD.Geometry;

namespace IxtaZa
{
    public struct BlockTim
    {
        public Point3d Position;
        public string TenCoc;
        public string LyTrinhText;
        public string CaoDoTK;
        public double LyTrinh;
        public BaoMC_KCmin GocMin;
        public BaoMC_KCmax GocMax;
    }
}
