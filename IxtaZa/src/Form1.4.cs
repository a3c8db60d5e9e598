using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;

using IxtaZa;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

namespace IxtaZa
{
    public partial class Form1 : Form
    {
       
    }
}
