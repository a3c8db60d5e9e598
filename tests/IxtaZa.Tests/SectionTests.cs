using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AcadStandIn;
using Xunit;

namespace IxtaZa.Tests
{
    /// <summary>Section registration (B1–B3) on hand-written drawings in the in-process host, prompts answered through Host.Input.</summary>
    [Collection("Host")]
    public class SectionTests
    {
        /// <summary>Opens a drawing with <paramref name="n"/> sections <paramref name="step"/> apart, centres (x, 9): pile name
        /// "C{i}", chainage "Km0+{i}00", design level 1{i}.50, ground line TN 30 wide; section <paramref name="noName"/> has no pile name.</summary>
        static Document Open(int n, int step = 100, int noName = -1) =>
            Shared.Open(Enumerable.Range(0, n).SelectMany(i => Shared.Section(i * step, i == noName ? null : "C" + i, $"Km0+{i}00", $"1{i}.50")
                .Append(Shared.Pl("TN", false, i * step - 15, 5, i * step + 15, 5))));

        /// <summary>
        /// Sorted by centre X so that index 1 is always the section at x = 100, whatever order the
        /// frames are read back in.
        /// </summary>
        static List<Bao1MatCat> Sections(Document doc) => Functions.Get_ListBaoMC_byTim(Shared.All(doc.Database)).OrderBy(b => b.ptTim.X).ToList();

        static string Describe(Document doc) => string.Join("; ", Sections(doc).Select(b => $"{b.TextTenCoc} {b.TextLyTrinh} {b.CDTK} {b.ptTim}"));

        static int Marks(Document doc) => Shared.All(doc.Database).Count(e => e.layer == LayerNames.Hk_VeHinhTronTimMC);

        [Fact]
        public void BatchRegistrationSurvivesSaveAndReopen()
        {
            Document doc = Open(2);
            Assert.True(Shared.Register(doc));
            // Two marks per registered section, so 2 sections give 4.
            Assert.Equal(4, Marks(doc));
            Host.Save(doc.Name);
            // Reopening from disk shows that the registration is stored in the drawing itself.
            doc = Host.Start(doc.Name);
            Assert.Equal("C0 Km0+000 10.50 (0,9,0); C1 Km0+100 11.50 (100,9,0)", Describe(doc));
            Bao1MatCat b = Sections(doc)[1];
            // The frame spans x 84..116, one unit beyond each end of the 85..115 ground line
            // around the centre at 100.
            Assert.Equal(new[] { 84.0, -6, 116, 12 }, new[] { b.ptMin.X, b.ptMin.Y, b.ptMax.X, b.ptMax.Y });
            // Registering again must not add duplicates: the count stays at 2.
            Assert.True(Shared.Register(doc));
            Assert.Equal(2, Sections(doc).Count);
        }

        [Fact]
        public void SectionWithoutPileNameIsReportedNotRegistered()
        {
            Document doc = Open(3, noName: 1);
            string said = Shared.Answering(() => Assert.True(Shared.Register(doc)));
            // The unnamed section is reported by its centre, and the other two are still
            // registered.
            Assert.Contains("(100, 9): không tìm thấy tên cọc", said);
            Assert.Equal("C0 Km0+000 10.50 (0,9,0); C2 Km0+200 12.50 (200,9,0)", Describe(doc));
        }

        [Fact]
        public void ManualRegistrationPicksCentreAndTexts()
        {
            Document doc = Open(2);
            // The window takes in only the second section; the point answers follow it one per
            // line, in prompt order.
            Host.Input = new StringReader("W 50,-50 150,50\n100,9\n97.5,-2.5\n97.5,-4.5\n102,11.5\n");
            CL_DangKyMC.ChenBlockThuCongVaoTimMC();
            Assert.Equal("C1 Km0+100 11.50 (100,9,0)", Describe(doc));
        }

        [Fact]
        public void ShowAndHideRedrawOnlyTheMarks()
        {
            Document doc = Open(2);
            // Showing reports false while nothing is registered yet.
            Assert.False(CL_DangKyMC.HienThi());
            Shared.Register(doc);
            Assert.True(CL_DangKyMC.An());
            // Hiding removes only the marks; the registrations stay.
            Assert.Equal(0, Marks(doc));
            Assert.Equal(2, Sections(doc).Count);
            Assert.True(CL_DangKyMC.HienThi());
            // Showing twice must not double the marks: still 4.
            Assert.True(CL_DangKyMC.HienThi());
            Assert.Equal(4, Marks(doc));
        }

        [Fact]
        public void OverlappingFramesAreRefused()
        {
            // With centres 25 apart and 30-wide ground lines, the frames overlap, so the
            // registered set has to pass the check.
            Document doc = Open(2, step: 25);
            Shared.Register(doc);
            Assert.True(Functions.isCheckTrungBaoMC(Sections(doc)));
            var p = new Func<double, double, Point3d>((x, y) => new Point3d(x, y, 0));
            // Frames that only share the edge x = 10 already fail the check.
            Assert.False(Functions.isCheckTrungBaoMC(new List<Bao1MatCat> { new Bao1MatCat(p(0, 0), p(10, 10)), new Bao1MatCat(p(10, 0), p(20, 10)) }));
        }

        [Theory]
        [InlineData("KM 12 + 5,25", 12005.25)]
        [InlineData("234.5", 234.5)]
        [InlineData("", 0)]
        public void ChainageTextToMetres(string text, double metres)
        {
            // "KM 12 + 5,25" is 12 × 1000 + 5.25 = 12005.25 (a comma counts as the decimal point);
            // empty text gives 0.
            Assert.Equal(metres, Functions.ConvertTextLyTrinhToDouble(text), 9);
        }

        [Theory]
        [InlineData("2*0.2 + 3*0.25 + 0.2", "0.2 0.2 0.25 0.25 0.25 0.2")]
        [InlineData("0,3", "0.3")]
        [InlineData("2*0.2", "")]
        [InlineData("0*0.2 + 0.2", "")]
        [InlineData("0.2 + abc", "")]
        public void ThicknessText(string text, string layers)
        {
            // "n*t" repeats layer t n times. A lone multiplied term, a zero count or any
            // unreadable term gives no layers at all.
            Assert.Equal(layers, string.Join(" ", Functions.ChieuDayPL(text).Select(d => d.ToString(System.Globalization.CultureInfo.InvariantCulture))));
        }

        [Fact]
        public void RoundDownGoesTowardZero()
        {
            // -1.239 becomes -1.23, not -1.24, and 0.29 must not slip down to 0.28.
            Assert.Equal(-1.23, Functions.RoundDownTowardZero(-1.239, 2));
            Assert.Equal(0.29, Functions.RoundDownTowardZero(0.29, 2));
        }

        [Fact]
        public void EntityOnTheFrameEdgeIsInside()
        {
            var bao = new Bao1MatCat(new Point3d(0, 0, 0), new Point3d(10, 10, 0));
            Func<double, double, double, double, EntInfo> line = (x1, y1, x2, y2) => new EntInfo { type = "Line", hop = new Extents3d(new Point3d(x1, y1, 0), new Point3d(x2, y2, 0)) };
            Assert.True(Functions.is_1ent_in_Bao1MC(bao, line(0, 0, 0, 10)));
            Assert.False(Functions.is_1ent_in_Bao1MC(bao, line(0, 0, 10.01, 0)));
            // A block reference is judged by its insertion point, here the corner (10,10), even
            // though its extents reach 12,12.
            Assert.True(Functions.is_1ent_in_Bao1MC(bao, new EntInfo { type = "BlockReference", position = new Point3d(10, 10, 0), hop = line(9, 9, 12, 12).hop }));
        }
    }
}
