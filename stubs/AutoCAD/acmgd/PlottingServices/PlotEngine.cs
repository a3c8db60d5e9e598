// AutoCAD stand-in: the plotter (Autodesk.AutoCAD.PlottingServices). A plotter is a device, so none is rebuilt: a few
// configured devices with their media and plot-style tables, and for each plotted sheet one plain record line
// (device, media, window, scale or fit, rotation, style table, PDF file or not) appended to "<drawing>.plot.txt" beside
// the drawing; a plot to file also writes that line to the file it names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.PlottingServices
{
    public enum ProcessPlotState { NotPlotting = 0, ForegroundPlotting = 1 }
    public enum MatchingPolicy { MatchEnabled = 2 }

    public class PlotInfo
    {
        public ObjectId Layout { get; set; }
        public PlotSettings OverrideSettings { get; set; }
        public PlotSettings ValidatedSettings { get; internal set; }
    }

    public class PlotInfoValidator
    {
        public MatchingPolicy MediaMatchingPolicy { get; set; }
        public void Validate(PlotInfo info)
        {
            if (info.Layout.IsNull) throw new Runtime.Exception(ErrorStatus.NullObjectId, "PlotInfo.Layout not set");
            // Only a missing override or an inverted or empty window is refused. Device, media and
            // style table are not checked, and the override object itself becomes the validated
            // settings.
            if (info.OverrideSettings == null || info.OverrideSettings.PlotType == PlotType.Window && info.OverrideSettings.PlotWindowArea.MaxPoint.X <= info.OverrideSettings.PlotWindowArea.MinPoint.X)
                throw new Runtime.Exception(ErrorStatus.InvalidInput, "Plot settings not valid");
            info.ValidatedSettings = info.OverrideSettings;
        }
    }

    public class PlotPageInfo { }
    public class PlotProgressDialog { }

    public static class PlotFactory
    {
        public static ProcessPlotState ProcessPlotState { get; internal set; }
        public static PlotEngine CreatePublishEngine() { return new PlotEngine(); }
    }

    public class PlotEngine : IDisposable
    {
        internal static readonly Dictionary<string, string[]> Devices = new Dictionary<string, string[]>
        {
            ["DWG To PDF.pc3"] = new[] { "ISO_full_bleed_A4_(297.00_x_210.00_MM)", "ISO_full_bleed_A3_(420.00_x_297.00_MM)", "ISO_full_bleed_A1_(841.00_x_594.00_MM)" },
            ["DWF6 ePlot.pc3"] = new[] { "ISO_full_bleed_A3_(420.00_x_297.00_MM)", "ISO_full_bleed_A2_(594.00_x_420.00_MM)" },
            ["HP LaserJet A3"] = new[] { "A4", "A3" },
        };
        internal static readonly string[] StyleSheets = { "acad.ctb", "monochrome.ctb", "Grayscale.ctb" };

        string drawing, file;
        internal PlotEngine() { }

        public void BeginPlot(PlotProgressDialog dialog, object parameters) { PlotFactory.ProcessPlotState = ProcessPlotState.ForegroundPlotting; }
        public void BeginDocument(PlotInfo plotInfo, string documentName, object parameters, int copies, bool plotToFile, string fileName)
        {
            drawing = documentName;
            file = plotToFile ? fileName : null;
        }
        public void BeginPage(PlotPageInfo pageInfo, PlotInfo plotInfo, bool lastPage, object parameters)
        {
            PlotSettings s = plotInfo.ValidatedSettings;
            if (s == null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "PlotInfo not validated");
            var w = s.PlotWindowArea;
            string line = string.Format(CultureInfo.InvariantCulture, "device={0} | media={1} | window={2},{3} - {4},{5} | scale={6} | rotation={7} | style={8} | pdf={9}",
                s.PlotConfigurationName, s.CanonicalMediaName, w.MinPoint.X, w.MinPoint.Y, w.MaxPoint.X, w.MaxPoint.Y,
                s.UseStandardScale && s.StdScaleType == StdScaleType.ScaleToFit ? "fit" : s.CustomPrintScale.Numerator + ":" + s.CustomPrintScale.Denominator,
                (int)s.PlotRotation * 90, s.CurrentStyleSheet, file ?? "no");
            string log = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(drawing)), Path.GetFileNameWithoutExtension(drawing) + ".plot.txt");
            File.AppendAllText(log, line + Environment.NewLine);
            if (file != null) File.WriteAllText(file, line + Environment.NewLine);
        }
        public void BeginGenerateGraphics(object parameters) { }
        public void EndGenerateGraphics(object parameters) { }
        public void EndPage(object parameters) { }
        public void EndDocument(object parameters) { }
        public void EndPlot(object parameters) { PlotFactory.ProcessPlotState = ProcessPlotState.NotPlotting; }
        public void Dispose() { PlotFactory.ProcessPlotState = ProcessPlotState.NotPlotting; }
    }
}
