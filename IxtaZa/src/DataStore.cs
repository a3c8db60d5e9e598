/*
 * Holds a process-wide static list of block records, each carrying an index, the block's drawing
 * ObjectId, its name and a map of attribute tags to values.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace IxtaZa
{
    public static class DataStore
    {
        /// <summary>
        /// A single shared instance that any code can change, so its contents last until something
        /// clears or replaces the list.
        /// </summary>
        public static List<BlockAttributeData> SortedBlocks = new List<BlockAttributeData>();
    }
    public class BlockAttributeData
    {
        public int Index { get; set; }
        public ObjectId BlockId { get; set; }
        public string BlockName { get; set; }
        public Dictionary<string, string> Attributes { get; set; }

        public BlockAttributeData()
        {
            // Starts the map empty so callers can add entries without a null check.
            Attributes = new Dictionary<string, string>();
        }
    }

}
