// AutoCAD stand-in: Autodesk.AutoCAD.DatabaseServices.Database, the drawing held in memory.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database
    {
        /// <summary>System variables of the drawing (LWDISPLAY, GRIDMODE, ...), by upper-case name.</summary>
        public Dictionary<string, object> SystemVariables { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    }
}
