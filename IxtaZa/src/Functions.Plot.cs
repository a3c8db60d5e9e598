using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;

public static partial class Functions
{
    /// <summary>The paper sizes (canonical media names) of a plot device.</summary>
    public static List<string> ListKhoGiay(Database db, string printer)
    {
        var ds = new List<string>();
        PlotSettingsValidator psv = PlotSettingsValidator.Current;
        using (PlotSettings ps = new PlotSettings(true))
        {
            psv.SetPlotConfigurationName(ps, printer, null);
            psv.RefreshLists(ps);
            foreach (string kho in psv.GetCanonicalMediaNameList(ps)) ds.Add(kho);
        }
        return ds;
    }

    /// <summary>Plots the window min..max of model space as one sheet; with pdf, to "&lt;drawing&gt;_X_Y.pdf" beside the drawing.</summary>
    public static void inHangLoat(Point3d min, Point3d max, string mayIn, string netIn, string khoGiay, bool vuaKhit, PlotRotation huong, double donViGiay, double donViBanVe, bool pdf)
    {
        // While another plot is running, the call returns without plotting and without any
        // message.
        if (PlotFactory.ProcessPlotState != ProcessPlotState.NotPlotting) return;
        Document doc = Application.DocumentManager.MdiActiveDocument;
        PlotSettings ps = new PlotSettings(true);
        PlotSettingsValidator psv = PlotSettingsValidator.Current;
        // The paper must be a canonical media name, as ListKhoGiay returns for the same device.
        psv.SetPlotConfigurationName(ps, mayIn, khoGiay);
        psv.SetPlotWindowArea(ps, new Extents2d(min.X, min.Y, max.X, max.Y));
        psv.SetPlotType(ps, PlotType.Window);
        psv.SetUseStandardScale(ps, vuaKhit);
        // A custom scale is paper units to drawing units: 1 and 100 plot at 1:100.
        if (vuaKhit) psv.SetStdScaleType(ps, StdScaleType.ScaleToFit);
        else psv.SetCustomPrintScale(ps, new CustomScale(donViGiay, donViBanVe));
        psv.SetPlotRotation(ps, huong);
        psv.SetPlotCentered(ps, true);
        if (!string.IsNullOrEmpty(netIn)) psv.SetCurrentStyleSheet(ps, netIn);
        LayoutManager lm = LayoutManager.Current;
        PlotInfo pi = new PlotInfo { Layout = lm.GetLayoutId(lm.CurrentLayout), OverrideSettings = ps };
        // Validation must come before BeginDocument. MatchEnabled lets the device substitute the
        // closest media when the exact one is missing.
        new PlotInfoValidator { MediaMatchingPolicy = MatchingPolicy.MatchEnabled }.Validate(pi);
        string tep = pdf ? Path.Combine(Path.GetDirectoryName(Path.GetFullPath(doc.Name)),
            string.Format(CultureInfo.InvariantCulture, "{0}_{1:0}_{2:0}.pdf", Path.GetFileNameWithoutExtension(doc.Name), min.X, min.Y)) : null;
        using (PlotEngine pe = PlotFactory.CreatePublishEngine())
        {
            // These Begin/End calls must nest and pair in exactly this order. One document with
            // one page and one copy means each call plots one sheet.
            pe.BeginPlot(null, null);
            pe.BeginDocument(pi, doc.Name, null, 1, pdf, tep);
            pe.BeginPage(new PlotPageInfo(), pi, true, null);
            pe.BeginGenerateGraphics(null);
            pe.EndGenerateGraphics(null);
            pe.EndPage(null);
            pe.EndDocument(null);
            pe.EndPlot(null);
        }
    }
}
