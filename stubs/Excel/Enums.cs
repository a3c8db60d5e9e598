// Excel stand-in: the enumerations of Microsoft.Office.Interop.Excel (and office.dll's MsoTriState) that the project
// calls, with Excel's own values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10, xlInsideVertical = 11, xlInsideHorizontal = 12 }
    public enum XlLineStyle { xlContinuous = 1, xlDot = -4118, xlLineStyleNone = -4142 }
    public enum XlBorderWeight { xlHairline = 1, xlThin = 2 }
    public enum XlDirection { xlToLeft = -4159 }
    public enum XlFileFormat { xlOpenXMLWorkbook = 51, xlExcel8 = 56 }
    public enum XlHAlign { xlHAlignCenter = -4108 }
    public enum XlInsertShiftDirection { xlShiftDown = -4121 }
    public enum XlSaveAsAccessMode { xlExclusive = 3 }
    public enum XlSaveConflictResolution { xlLocalSessionChanges = 2 }
}
namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
}
