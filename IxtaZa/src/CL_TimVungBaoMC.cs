using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace IxtaZa
{
    public static class CL_TimVungBaoMC
    {
        /// <summary>The frame of the registered section nearest <paramref name="position"/> whose frame holds it; else a
        /// 40 × 20 box around the point.</summary>
        public static HCN VungBao1MC(Point3d position)
        {
            Database db = Functions.DbHienHanh;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Bao1MatCat bao = Functions.Get_ListBaoMC_byTim(Functions.Get_Ent_All(tr, db))
                    .Where(b => Functions.TrongKhung(position, b.ptMin, b.ptMax)).OrderBy(b => b.ptTim.DistanceTo(position)).FirstOrDefault();
                return bao != null ? new HCN(bao.ptMin, bao.ptMax) : new HCN(position - new Vector3d(20, 10, 0), position + new Vector3d(20, 10, 0));
            }
        }
    }
}
