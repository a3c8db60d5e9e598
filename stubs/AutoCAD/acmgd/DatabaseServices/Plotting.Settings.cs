// AutoCAD stand-in: the plot settings of Autodesk.AutoCAD.DatabaseServices (PlotSettings, PlotSettingsValidator and their
// enums, LayoutManager), checked against the plotter stand-in's configured devices (PlottingServices/PlotEngine.cs).
using System;
using System.Collections.Specialized;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum PlotRotation { Degrees000 = 0, Degrees090 = 1 }
    public enum PlotType { Extents = 1, Window = 4 }
    public enum StdScaleType { ScaleToFit = 0 }

    public partial struct Extents2d
    {
        public Extents2d(Point2d min, Point2d max) { MinPoint = min; MaxPoint = max; }
        public Extents2d(double minX, double minY, double maxX, double maxY) : this(new Point2d(minX, minY), new Point2d(maxX, maxY)) { }
        public Point2d MinPoint { get; private set; }
        public Point2d MaxPoint { get; private set; }
    }

    public partial struct CustomScale
    {
        public CustomScale(double numerator, double denominator) { Numerator = numerator; Denominator = denominator; }
        public double Numerator { get; private set; }
        public double Denominator { get; private set; }
    }

    public partial class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType) { }
        public string PlotConfigurationName { get; internal set; } = "None";
        public string CanonicalMediaName { get; internal set; } = "";
        public string CurrentStyleSheet { get; internal set; } = "";
        public PlotType PlotType { get; internal set; } = PlotType.Extents;
        public Extents2d PlotWindowArea { get; internal set; }
        public bool UseStandardScale { get; internal set; } = true;
        public StdScaleType StdScaleType { get; internal set; } = StdScaleType.ScaleToFit;
        public CustomScale CustomPrintScale { get; internal set; } = new CustomScale(1, 1);
        public PlotRotation PlotRotation { get; internal set; }
    }

    /// <summary>The stand-in has no Layout objects: a layout is known by its block, "Model" by model space.</summary>
    public class LayoutManager
    {
        public static LayoutManager Current { get; } = new LayoutManager();
        /// <summary>
        /// Always "Model" in this stub, while AutoCAD gives the name of the active layout.
        /// </summary>
        public string CurrentLayout { get { return "Model"; } }
        public ObjectId GetLayoutId(string name)
        {
            return name == "Model" ? SymbolUtilityServices.GetBlockModelSpaceId(HostApplicationServices.WorkingDatabase) : ObjectId.Null;
        }
    }

    public partial class PlotSettingsValidator
    {
        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();

        static StringCollection List(System.Collections.Generic.IEnumerable<string> names)
        {
            var c = new StringCollection();
            c.AddRange(names.ToArray());
            return c;
        }
        public StringCollection GetPlotDeviceList() { return List(PlotEngine.Devices.Keys); }
        public StringCollection GetPlotStyleSheetList() { return List(PlotEngine.StyleSheets); }
        public StringCollection GetCanonicalMediaNameList(PlotSettings ps) { return List(PlotEngine.Devices[ps.PlotConfigurationName]); }
        /// <summary>
        /// Does nothing here, while AutoCAD refreshes the validator's device and media lists before
        /// they are read.
        /// </summary>
        public void RefreshLists(PlotSettings ps) { }

        /// <summary>As the real validator: an unknown device or a media the device does not have is eInvalidInput; null media keeps the device's first.</summary>
        public void SetPlotConfigurationName(PlotSettings ps, string plotConfigName, string mediaName)
        {
            string[] media;
            if (plotConfigName == null || !PlotEngine.Devices.TryGetValue(plotConfigName, out media)) throw new Runtime.Exception(ErrorStatus.InvalidInput, "No plot device " + plotConfigName);
            if (mediaName != null && !media.Contains(mediaName)) throw new Runtime.Exception(ErrorStatus.InvalidInput, plotConfigName + " has no media " + mediaName);
            ps.PlotConfigurationName = plotConfigName;
            ps.CanonicalMediaName = mediaName ?? media[0];
        }
        public void SetCurrentStyleSheet(PlotSettings ps, string styleSheetName)
        {
            if (!PlotEngine.StyleSheets.Contains(styleSheetName)) throw new Runtime.Exception(ErrorStatus.InvalidInput, "No plot style table " + styleSheetName);
            ps.CurrentStyleSheet = styleSheetName;
        }
        public void SetPlotWindowArea(PlotSettings ps, Extents2d window) { ps.PlotWindowArea = window; }
        public void SetPlotType(PlotSettings ps, PlotType plotType) { ps.PlotType = plotType; }
        public void SetUseStandardScale(PlotSettings ps, bool useStandard) { ps.UseStandardScale = useStandard; }
        public void SetStdScaleType(PlotSettings ps, StdScaleType scaleType) { ps.StdScaleType = scaleType; }
        public void SetCustomPrintScale(PlotSettings ps, CustomScale scale)
        {
            if (scale.Numerator <= 0 || scale.Denominator <= 0) throw new Runtime.Exception(ErrorStatus.InvalidInput, "Bad plot scale");
            ps.CustomPrintScale = scale;
        }
        public void SetPlotRotation(PlotSettings ps, PlotRotation rotation) { ps.PlotRotation = rotation; }
        /// <summary>
        /// The argument is ignored and nothing is stored, unlike AutoCAD, which keeps it in
        /// PlotCentered.
        /// </summary>
        public void SetPlotCentered(PlotSettings ps, bool isCentered) { }
    }
}
