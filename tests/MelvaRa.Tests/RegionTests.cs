/*
 * Tests the region library on small synthetic images and regions. The tests cover thresholds,
 * connected components and shape selection, runs, copies and region files, set operations and
 * moves, morphology, shape features, gray statistics, painting, shape transforms, hole filling,
 * polygons, the live region counter and empty input. Image builds gray images from inclusive
 * rectangles, and regions are built from inclusive row and column corners, from a centre and
 * radius, or as a rotated rectangle. Most checks compare pixel counts from Area, or whole regions
 * through MvpTestEqualRegion, which gives 1 for equal regions.
 */
using System;
using System.IO;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Region;
using MelvaRa.Region.Params;
using MvpCore;
using Xunit;

namespace MelvaRa.Tests
{
    // Not run beside other tests: one test counts the region sets alive in the library.
    [CollectionDefinition(nameof(RegionTests), DisableParallelization = true)]
    public class RegionTestsCollection { }

    /// <summary>
    /// Joins the collection defined above, so these tests run apart from the others and the region
    /// counter sees only its own region.
    /// </summary>
    [Collection(nameof(RegionTests))]
    public class RegionTests
    {
        // w x h gray image, 0 everywhere but the given inclusive rectangles (r1, c1, r2, c2) at value v
        static MvpImage Image(int w, int h, int v, params int[][] rects)
        {
            // Rectangle r covers rows r[0]..r[2] and columns r[1]..r[3] inclusive, and pixel (x,
            // y) sits at index y * w + x.
            var px = new byte[w * h];
            foreach (var r in rects)
                for (int y = r[0]; y <= r[2]; y++)
                    for (int x = r[1]; x <= r[3]; x++) px[y * w + x] = (byte)v;
            return new MvpImage(w, h, px);
        }

        [Fact]
        public void ThresholdGivesTheBrightRectangle()
        {
            // Rows 5..14 and columns 10..29 give 10 x 20 = 200 pixels at 200, centred at row (5 +
            // 14) / 2 = 9.5 and column (10 + 29) / 2 = 19.5.
            var img = Image(40, 30, 200, new[] { 5, 10, 14, 29 });
            MvpRegions bright = img.MvpThreshold(128, 255);
            Assert.Equal(1, bright.MvpCountRegion());
            Assert.Equal(new[] { 200 }, bright.MvpAreaCenter(out double[] row, out double[] column));
            Assert.Equal(9.5, row[0], 6);
            Assert.Equal(19.5, column[0], 6);
            // Otsu finds a threshold between the two gray values and the same rectangle.
            MvpRegions otsu = img.MvpBinaryThreshold(ESeparatemethodType.MVP_THR_MAX_SEPARABILITY, ESeparateLighType.MVP_THR_LIGHT, out int used);
            // The chosen threshold must lie strictly between the gray values 0 and 200.
            Assert.InRange(used, 1, 199);
            Assert.Equal(1, otsu.MvpTestEqualRegion(bright));
            // The call with default arguments must keep the 1000 dark background pixels, not the
            // rectangle.
            Assert.Equal(new[] { 1200 - 200 }, img.MvpBinThreshold().Area);
            // The operator set reaches the same threshold.
            MvpOperatorSet.MvpThreshold(img, out MvpObject viaSet, 128, 255);
            // The operator set hands back an MvpObject, which is cast to MvpRegions for the
            // comparison.
            Assert.Equal(1, bright.MvpTestEqualRegion((MvpRegions)viaSet));
        }

        [Fact]
        public void DynamicAndVariableThresholdsFindTheBrightBlob()
        {
            var img = Image(40, 30, 200, new[] { 5, 10, 14, 29 });
            var flat = Image(40, 30, 0);
            // Against an all-zero reference with offset 50, every pixel at 200 passes and every
            // pixel at 0 does not.
            Assert.Equal(new[] { 200 }, img.MvpDynThreshold(flat, 50, ESeparateLighType.MVP_THR_LIGHT).Area);
            // Inside a 5 x 5 window only the rectangle's edge pixels stand out from their neighbourhood.
            var edge = img.MvpVarThreshold(5, 5, 2, 5, ESeparateLighType.MVP_THR_LIGHT);
            // The 5 x 5 window reaches 2 pixels out, so only the rectangle's 2-pixel border band
            // sees background; the 16 x 6 = 96 pixels further in do not, leaving 200 - 96 = 104.
            Assert.Equal(new[] { 200 - 16 * 6 }, edge.Area);
            // "not_equal" keeps the pixels farther than the offset from the reference on either side.
            var mid = Image(40, 30, 150, new[] { 0, 0, 29, 39 });
            MvpOperatorSet.MvpDynThreshold(img, mid, out MvpObject notEqual, 10, "not_equal");
            // Each pixel differs from 150 by 150 (value 0) or 50 (value 200), both more than 10,
            // so all 1200 are kept.
            Assert.Equal(new[] { 40 * 30 }, ((MvpRegions)notEqual).Area);
        }

        [Fact]
        public void ConnectionSplitsTwoBlobsAndShapeSelectionKeepsTheLarger()
        {
            var img = Image(40, 30, 255, new[] { 2, 2, 5, 5 }, new[] { 10, 10, 19, 29 });
            // Threshold 1..255 takes both rectangles as one region, and MvpConnection splits it
            // into 4 x 4 = 16 and 10 x 20 = 200 pixels, in that order.
            MvpRegions blobs = img.MvpThreshold(1, 255).MvpConnection();
            Assert.Equal(new[] { 16, 200 }, blobs.Area);
            // The area range 100..1000 keeps only the 200-pixel blob.
            MvpRegions large = blobs.MvpSelectShape(ERegionType.MVP_REG_FEA_AREA, 0, 100, 1000);
            Assert.Equal(new[] { 200 }, large.Area);
            // features come region by region
            Assert.Equal(new double[] { 4, 4, 20, 10 }, blobs.MvpRegionFeatures(new[] { ERegionType.MVP_REG_FEA_WIDTH, ERegionType.MVP_REG_FEA_HEIGHT }));
        }

        [Fact]
        public void RegionsKeepTheirRunsThroughCopiesAndFiles()
        {
            // Rows and columns 0..9 inclusive: 100 pixels.
            var a = new MvpRegions(0, 0, 9, 9);
            a.MvpGetRegionRuns(out int[] row, out int[] begin, out int[] end);
            // One run per row; run ends are inclusive, so row 3 runs from column 0 to 9.
            Assert.Equal(10, row.Length);
            Assert.Equal(new[] { 0, 9 }, new[] { begin[3], end[3] });
            var runs = new MvpRegions();
            runs.MvpGenRegionRuns(row, begin, end);
            Assert.Equal(1, runs.MvpTestEqualRegion(a));
            // Rows 20..21 and columns 20..22: 2 x 3 = 6 pixels.
            MvpRegions both = a.MvpConcatRegion(new MvpRegions(20, 20, 21, 22));
            Assert.Equal(2, both.MvpCountRegion());
            // MvpSelectRegion counts from 1, so 2 picks the 6-pixel region.
            Assert.Equal(new[] { 6 }, both.MvpSelectRegion(2).Area);
            Assert.Equal(1, both.Clone().MvpTestEqualRegion(both));
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".reg");
            // The written file must read back into the same two regions.
            both.MvpWriteRegion(file);
            var back = new MvpRegions();
            back.MvpReadRegion(file);
            Assert.Equal(1, back.MvpTestEqualRegion(both));
            File.Delete(file);
        }

        [Fact]
        public void SetOperationsAndMovesFollowThePixels()
        {
            var a = new MvpRegions(0, 0, 9, 9);
            var b = new MvpRegions(5, 5, 14, 14);
            // a and b overlap in rows and columns 5..9, which is 25 pixels: the union is 100 + 100
            // - 25 = 175 and the difference 100 - 25 = 75.
            Assert.Equal(new[] { 175 }, a.MvpUnion2(b).Area);
            Assert.Equal(new[] { 25 }, a.MvpIntersection(b).Area);
            Assert.Equal(new[] { 75 }, a.MvpDifference(b).Area);
            // Moving a by 5 rows and 5 columns gives exactly b.
            Assert.Equal(1, a.MvpMoveRegion(5, 5).MvpTestEqualRegion(b));
            // (9, 9) is a's last pixel, and (10, 9) lies just outside it.
            Assert.Equal(1, a.MvpTestRegionPoint(9, 9));
            Assert.Equal(0, a.MvpTestRegionPoint(10, 9));
        }

        [Fact]
        public void DilationGrowsARectangleByTheMaskAndErosionShrinksItBack()
        {
            var a = new MvpRegions(10, 10, 19, 19);
            // A 5 x 5 mask adds 2 on every side, so rows and columns 10..19 become 8..21.
            MvpRegions grown = a.MvpDilationRectangle1(5, 5);
            grown.MvpSmallestRectangle1(out int[] r1, out int[] c1, out int[] r2, out int[] c2);
            Assert.Equal(new[] { 8, 8, 21, 21 }, new[] { r1[0], c1[0], r2[0], c2[0] });
            Assert.Equal(1, grown.MvpErosionRectangle1(5, 5).MvpTestEqualRegion(a));
            // opening a square with a smaller mask gives the square back
            MvpOperatorSet.MvpOpeningRectangle1(a, out MvpObject opened, 5, 5);
            // The 10 x 10 square's inner boundary is 100 - 64 = 36 pixels once its 8 x 8 interior
            // is removed.
            Assert.Equal(1, ((MvpRegions)opened).MvpTestEqualRegion(a));
            // the inner boundary of a 10 x 10 square is its 36 border pixels
            Assert.Equal(new[] { 36 }, a.MvpBoundary(EMvpRegBoundaryType.MVP_REG_BOUNDARY_INNER).Area);
        }

        [Fact]
        public void ShapeFeaturesOfACircleAndARotatedRectangle()
        {
            // A circle of radius 20 around row 50, column 60.
            var circle = new MvpRegions(50, 60, 20);
            Assert.InRange(circle.MvpCircularity()[0], 0.95, 1.0);
            circle.MvpSmallestCircle(out double[] row, out double[] column, out double[] radius);
            Assert.Equal(50, row[0], 6);
            Assert.Equal(60, column[0], 6);
            Assert.Equal(20, radius[0], 6);
            // Centre row 50 and column 60, angle 0.5, lengths 30 and 10.
            var rect = new MvpRegions(50.0, 60.0, 0.5, 30.0, 10.0);
            rect.MvpSmallestRectangle2(out row, out column, out double[] phi, out double[] len1, out double[] len2);
            Assert.Equal(0.5, phi[0], 2);
            // With precision 0, the lengths need only round to 30 and 10.
            Assert.Equal(30, len1[0], 0);
            Assert.Equal(10, len2[0], 0);
        }

        [Fact]
        public void GrayStatisticsCoverOnlyTheRegion()
        {
            var img = Image(20, 20, 100, new[] { 0, 0, 19, 9 });
            var half = new MvpRegions(0, 5, 9, 14);   // 50 pixels at 100, 50 at 0
            // Mean (50 x 100 + 50 x 0) / 100 = 50, and every value is 50 away from it, so the
            // deviation is also 50.
            double[] mean = img.MvpIntensity(half, out double[] deviation);
            Assert.Equal(50, mean[0], 6);
            Assert.Equal(50, deviation[0], 6);
            img.MvpMinMaxGray(half, 0, out double[] min, out double[] max, out double[] range);
            Assert.Equal(new[] { 0.0, 100.0 }, new[] { min[0], max[0] });
            // histo counts pixels per gray value, and relative divides by the region's 100 pixels,
            // so value 0 gets 0.5.
            int[] histo = img.MvpGrayHisto(half, out double[] relative);
            Assert.Equal(50, histo[100]);
            Assert.Equal(0.5, relative[0], 6);
        }

        [Fact]
        public void PaintingARegionSetsItsPixelsOnly()
        {
            var img = Image(10, 10, 0);
            // Paints into a new image, so img itself keeps 0 at (3, 3).
            MvpImage painted = img.MvpPaintRegion(new MvpRegions(2, 2, 4, 4), new[] { 255 }, ERegionFillType.MVP_REG_FILL);
            Assert.Equal(new[] { 255 }, painted.MvpGetGrayVal(3, 3));
            Assert.Equal(new[] { 0 }, painted.MvpGetGrayVal(5, 5));
            Assert.Equal(new[] { 0 }, img.MvpGetGrayVal(3, 3));
            // The 3 x 3 region becomes 255 on a 10 x 10 background of 0, so thresholding at 255
            // finds 9 pixels.
            MvpImage bin = new MvpRegions(2, 2, 4, 4).MvpRegionToBin(255, 0, 10, 10);
            Assert.Equal(new[] { 9 }, bin.MvpThreshold(255, 255).Area);
        }

        [Fact]
        public void ShapeTransGivesOneShapePerRegion()
        {
            // an L (a 20 x 5 bar on a 5 x 20 foot) and a 10 x 30 rectangle
            var L = new MvpRegions(0, 0, 19, 4).MvpUnion2(new MvpRegions(15, 0, 19, 19));
            var rect = new MvpRegions(30, 30, 39, 59);
            // Two regions, with L first.
            var both = L.MvpConcatRegion(rect);
            // the hull adds the triangle between bar and foot: rows 0..14 hold 5 + row pixels
            Assert.Equal(new[] { 280, 300 }, both.MvpShapeTrans(ERegionShapeType.MVP_REG_SHAPE_CONVEX).Area);
            var boxes = new MvpRegions(0, 0, 19, 19).MvpConcatRegion(rect);
            // Both rectangle types must give L's bounding box, rows and columns 0..19, and the
            // rectangle itself.
            Assert.Equal(1, both.MvpShapeTrans(ERegionShapeType.MVP_REG_SHAPE_RECTANGLE_1).MvpTestEqualRegion(boxes));
            Assert.Equal(1, both.MvpShapeTrans(ERegionShapeType.MVP_REG_SHAPE_RECTANGLE_2).MvpTestEqualRegion(boxes));
            // The largest axis-parallel rectangle inside L holds 100 pixels, as both the 20 x 5
            // bar and the 5 x 20 foot do; the rectangle stays 300.
            Assert.Equal(new[] { 100, 300 }, both.MvpShapeTrans(ERegionShapeType.MVP_REG_SHAPE_INNER_RECTANGLE_1).Area);
            // the first largest circle (in row order) in the 5 pixel wide bar: the 5 x 5 pixels within 2.83 of (2, 2)
            Assert.Equal(1, L.MvpShapeTrans(ERegionShapeType.MVP_REG_SHAPE_INNER_CIRCLE).MvpTestEqualRegion(new MvpRegions(0, 0, 4, 4)));
            // a circle is its own ellipse, outer and inner circle; its inner centre is its centre
            var circle = new MvpRegions(50, 60, 20);
            foreach (var type in new[] { ERegionShapeType.MVP_REG_SHAPE_ELLIPSE, ERegionShapeType.MVP_REG_SHAPE_OUT_CIRCLE, ERegionShapeType.MVP_REG_SHAPE_INNER_CIRCLE })
                Assert.Equal(1, circle.MvpShapeTrans(type).MvpTestEqualRegion(circle));
            // The inner centre is the single pixel at row 50, column 60.
            Assert.Equal(1, circle.MvpShapeTrans(ERegionShapeType.MVP_REG_SHAPE_INNER_CENTER).MvpTestEqualRegion(new MvpRegions(50, 60, 50, 60)));
        }

        [Fact]
        public void FillUpShapeFillsOnlyTheHolesInTheAreaRange()
        {
            // a 30 x 30 square with a 10 x 10 and a 2 x 2 hole
            var ring = new MvpRegions(0, 0, 29, 29).MvpDifference(new MvpRegions(5, 5, 14, 14)).MvpDifference(new MvpRegions(20, 20, 21, 21));
            // The 900-pixel square minus its 100- and 4-pixel holes.
            Assert.Equal(new[] { 900 - 100 - 4 }, ring.Area);
            // Only holes with area 1..10 are filled, which is the 4-pixel one, giving 800.
            Assert.Equal(new[] { 900 - 100 }, ring.MvpFillUpShape(ERegionType.MVP_REG_FEA_AREA, 1, 10).Area);
            // The range 50..1000 fills only the 100-pixel hole, giving 896.
            Assert.Equal(new[] { 900 - 4 }, ring.MvpFillUpShape(ERegionType.MVP_REG_FEA_AREA, 50, 1000).Area);
        }

        [Fact]
        public void PolygonOfARectangleIsItsFourCorners()
        {
            new MvpRegions(2, 3, 5, 10).MvpGetRegionPolygon(1, out int[] rows, out int[] columns);
            // Corners come back top-left, top-right, bottom-right, bottom-left: rows 2, 2, 5, 5
            // and columns 3, 10, 10, 3.
            Assert.Equal(new[] { 2, 2, 5, 5 }, rows);
            Assert.Equal(new[] { 3, 10, 10, 3 }, columns);
        }

        [Fact]
        public void HandleRegionsNumberCountsTheLiveRegionSets()
        {
            // finalizers of earlier tests' regions run now, not between the counts
            GC.Collect();
            GC.WaitForPendingFinalizers();
            var tool = new RegionTool();
            int before = 0, created = 0, disposed = 0;
            // The counter is read three times: before creating, after creating and after disposing
            // one region.
            tool.mvpGetHandleRegionsNumber(ref before);
            var region = new MvpRegions(0, 0, 9, 9);
            tool.mvpGetHandleRegionsNumber(ref created);
            region.Dispose();
            tool.mvpGetHandleRegionsNumber(ref disposed);
            // Creating one region adds one live set, and Dispose removes it again.
            Assert.Equal(new[] { before + 1, before }, new[] { created, disposed });
        }

        [Fact]
        public void OperationsOnAnEmptyRegionGiveEmptyResults()
        {
            var empty = new MvpRegions();
            // A default MvpRegions holds no region, so Area is an empty array.
            Assert.Empty(empty.Area);
            Assert.Equal(0, empty.MvpConnection().MvpCountRegion());
            Assert.Equal(0, empty.MvpDilationRectangle1(5, 5).MvpCountRegion());
            Assert.Empty(empty.MvpRegionFeatures(ERegionType.MVP_REG_FEA_CIRCULARITY));
            // Gray statistics over a set with no region give no values; by contrast, a threshold
            // that no pixel passes yields one region of area 0.
            Assert.Empty(Image(4, 4, 0).MvpIntensity(empty, out double[] deviation));
            // a threshold that no pixel passes gives one region without pixels
            Assert.Equal(new[] { 0 }, Image(4, 4, 0).MvpThreshold(10, 20).Area);
        }
    }
}
