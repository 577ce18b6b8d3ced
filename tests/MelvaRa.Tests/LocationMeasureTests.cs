/*
 * Runs the location and measurement tools on one synthetic scene and on hand-made geometry. Blob
 * analysis and a caliper work on the scene's disc and rectangle; the other tests cover the
 * distance and intersection helpers, line orientation, least-squares fits, a metrology circle, an
 * XLD contour file round trip and the rectangle finder's reference handling. Scene draws the disc
 * with the same InDisc test that the blob test uses to count the expected area, so pixel counts
 * agree exactly. Expected edge positions follow from the constants: the rectangle's sides lie
 * halfway between columns 109/110 and 169/170, and its centre is at column 139.5, row 59.5.
 */
using System;
using System.IO;
using System.Linq;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Location.AutoFindRectangle;
using MelvaRa.Location.AutoFindRectangle.param;
using MelvaRa.Location.Blob.Params;
using MelvaRa.MeasureTool;
using MelvaRa.MeasureTool.CaliperTool;
using MelvaRa.MeasureTool.CaliperTool.Params;
using MelvaRa.MeasureTool.mvpFitLine;
using MelvaRa.MeasureTool.MvpMetrology;
using MelvaRa.MeasureTool.MvpXldContour;
using MelvaRa.MeasureTool.MvpXldContour.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class LocationMeasureTests
    {
        // 200 x 120, dark ground (20), a bright (220) disc of radius 25 around column 50, row 60,
        // and a bright rectangle over columns 110..169, rows 35..84
        const int W = 200, H = 120;
        const double DiscX = 50, DiscY = 60, DiscR = 25;

        /// <summary>
        /// A pixel belongs to the disc when its squared distance from (50, 60) is at most 625, so
        /// pixels exactly 25 away count as well.
        /// </summary>
        static bool InDisc(int x, int y) => (x - DiscX) * (x - DiscX) + (y - DiscY) * (y - DiscY) <= DiscR * DiscR;

        static MvpImage Scene()
        {
            var data = new byte[W * H];
            // Every pixel outside both shapes gets 20, so any threshold between 20 and 220
            // separates the shapes from the ground.
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                    data[y * W + x] = (byte)(InDisc(x, y) || (x >= 110 && x < 170 && y >= 35 && y < 85) ? 220 : 20);
            return new MvpImage(W, H, data);
        }

        [Fact]
        public void BlobFindsTheDiscWithItsAreaAndCentre()
        {
            int area = 0;
            // Counts the expected area with the same predicate the scene uses rather than pi r
            // squared, so the blob area must match exactly.
            for (int y = 0; y < H; y++) for (int x = 0; x < W; x++) if (InDisc(x, y)) area++;
            using (var tool = new BlobToolEx(W, H))
            {
                var cfg = new MvpBlobConfigParam();
                // Reads the current config first, so the fields not set below keep the tool's own
                // values.
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpBlobGetConfig(ref cfg));
                cfg.polarity = MvpBlobPolar.MVP_BLOB_POLAR_LIGHT_ON_DARK;
                cfg.blobDetectMode = MvpBlobDetectMode.MVP_BLOB_DETECT_BLOB;
                cfg.thrType = MvpBlobThresholdType.MVP_BLOB_THRESHOLD_HARD;
                // 128 lies between the ground value 20 and the shape value 220.
                cfg.thrParam.thrHard.thr = 128;
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpBlobSetConfig(ref cfg));
                var param = new MvpBlobProcessParamEx { img = Scene() };
                var result = new MvpBlobProcessResultEx();
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpBlobProcess(ref param, ref result));
                // Two blobs are expected: the disc and the rectangle.
                Assert.Equal(2, result.nBlob);
                // The rectangle's mass centre is at column 139.5, so x < 100 picks the disc.
                var disc = result.pBlob.Single(b => b.massCenter.x < 100);
                Assert.Equal(area, disc.area);
                // The disc is symmetric about (50, 60), so its mass centre must match to 3
                // decimals.
                Assert.Equal(DiscX, disc.massCenter.x, 3);
                Assert.Equal(DiscY, disc.massCenter.y, 3);
                Assert.Equal(disc.contourSize, disc.contour.Count);
                // Every contour point must itself pass InDisc, so the contour runs on disc pixels
                // and not on the ground around them.
                Assert.All(disc.contour, p => Assert.True(InDisc(p.x, p.y)));
            }
        }

        [Fact]
        public void CaliperFindsTheRectangleSidesAndTheirDistance()
        {
            using (var tool = new CaliperToolEx(W, H))
            {
                // Single-edge mode with ignored polarity accepts both the dark-to-bright and the
                // bright-to-dark edge of the rectangle.
                var cfg = new MvpCpConfigParam
                {
                    edgeMode = MvpCpEdgeMode.CP_EDGE_SINGLE,
                    edgeSingle = MvpCpEdgePolarity.CP_POLARITY_IGNORE,
                    edgeDouble = new MvpCpEdgePolarity[2],
                    method = MvpCpScoringMethod.CP_SCORING_CONTRAST,
                    contrastThresh = 30,
                    filterHalfSize = 1,
                    maxResNum = 10,
                    homography = new float[9],
                    reserved = new int[18],
                };
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpCpSetConfig(ref cfg));
                // The ROI is centred at (140, 60), 100 long and 10 high, so it spans columns 90 to
                // 190 and crosses both vertical sides of the rectangle (columns 110..169) inside
                // its rows 35..84.
                var param = new MvpCpProcessParamEx { image = Scene(), roiRect = new MvpRectangle { cx = 140, cy = 60, lx = 100, ly = 10 } };
                var result = new MvpCpProcessResultEx();
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpCpProcess(ref param, ref result));
                Assert.Equal(2u, result.nEdge);
                // Each edge lies between the last dark and the first bright pixel: 109.5 on the
                // left and 169.5 on the right, listed in increasing x.
                Assert.Equal(109.5, result.edgeInfo[0].positionX, 1);
                Assert.Equal(169.5, result.edgeInfo[1].positionX, 1);
                // One distance between the two edges: 169.5 - 109.5 = 60.
                Assert.Equal(60, result.distances.Single(), 1);
            }
        }

        [Fact]
        public void GeometryGivesDistancesAndIntersections()
        {
            var tool = new MvpMeasureTool();
            double d = 0;
            var foot = new MvpPoint2D64f();
            // A line through the origin with angle 0 is the x axis.
            var line = new MvpLinePA64f { point = new MvpPoint2D64f { x = 0, y = 0 }, angle = 0 };
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpDistancePointLine(new MvpPoint2D64f { x = 3, y = 4 }, line, ref d, ref foot));
            // (3, 4) lies 4 above the x axis, and its foot on the axis is (3, 0).
            Assert.Equal(4, d, 9);
            Assert.Equal(3, foot.x, 9);
            Assert.Equal(0, foot.y, 9);

            // Local helper that builds a segment from its two end points.
            MvpLineSeg Seg(double x1, double y1, double x2, double y2) => new MvpLineSeg
            {
                type = MvpLineSegType.MVP_LINESEG_TOW_POINT,
                lineSeg = new MvpUnionLineSeg { twoPt = new MvpLineSegTwoPt64f { pt1 = new MvpPoint2D64f { x = x1, y = y1 }, pt2 = new MvpPoint2D64f { x = x2, y = y2 } } },
                reserved = new int[31],
            };
            int npt = 0;
            var pt = new MvpPoint2D64f();
            // The vertical segment x = 5 from y = -3 to 7 crosses the horizontal one at (5, 0),
            // giving one intersection.
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpIntersectSegmentSegment(Seg(0, 0, 10, 0), Seg(5, -3, 5, 7), ref npt, ref pt));
            Assert.Equal(1, npt);
            Assert.Equal(5, pt.x, 9);
            Assert.Equal(0, pt.y, 9);
            // Here the vertical segment starts at y = 1 and stops short of y = 0: the lines would
            // meet at (5, 0), but the segments do not, so npt is 0.
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpIntersectSegmentSegment(Seg(0, 0, 10, 0), Seg(5, 1, 5, 7), ref npt, ref pt));
            Assert.Equal(0, npt);
            // distances between the finite segments, from the end (10, 0)
            var pa = new MvpPoint2D64f();
            var pb = new MvpPoint2D64f();
            // The nearest points are (10, 0) and (20, 5), 10 across and 5 up, so the distance is
            // sqrt(100 + 25) = sqrt(125).
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpDistanceSegmentSegment(Seg(0, 0, 10, 0), Seg(20, 5, 20, 15), ref d, ref pa, ref pb));
            Assert.Equal(Math.Sqrt(125), d, 9);
            // With angle 90 the line runs vertically through (20, 0), so the test expects angles
            // in degrees.
            var vertical = new MvpLinePA64f { point = new MvpPoint2D64f { x = 20, y = 0 }, angle = 90 };
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpDistanceSegmentLine(Seg(0, 0, 10, 0), vertical, ref d, ref pa, ref pb, 2));
            Assert.Equal(10, d, 9);
            // pa is the segment's end (10, 0) and pb its foot (20, 0) on the line; pb is rounded
            // to 9 decimals so tiny floating-point error does not break the exact array
            // comparison.
            Assert.Equal(new[] { 10.0, 0, 20, 0 }, new[] { pa.x, pa.y, Math.Round(pb.x, 9), Math.Round(pb.y, 9) });

            var pts = new MvpPoint2D64f[0];
            var circle = new MvpCircle64f { cx = 0, cy = 0, radius = 5 };
            // Two radius-5 circles whose centres are 8 apart meet at x = 4 and y = ±3, the 3-4-5
            // triangle.
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpIntersectCircleCircle(circle, new MvpCircle64f { cx = 8, cy = 0, radius = 5 }, ref pts));
            Assert.Equal(2, pts.Length);
            Assert.All(pts, p => Assert.Equal(4, p.x, 9));
            // One point lies 3 above and one 3 below the axis, so their y values differ by 6
            // whatever their order.
            Assert.Equal(6, Math.Abs(pts[0].y - pts[1].y), 9);
        }

        [Fact]
        public void LineOrientationIsTheSameFromEitherEnd()
        {
            var misc = new MvpMisc();
            // From (10, 10) to (0, 0) the result is -pi/4.
            double upLeft = misc.MvpLineOrientation(10, 10, 0, 0);
            Assert.Equal(-Math.PI / 4, upLeft, 6);
            // Swapping the ends gives the same angle, so the result does not depend on the
            // direction of travel.
            Assert.Equal(upLeft, misc.MvpLineOrientation(0, 0, 10, 10), 6);
            // The array overload pairs the arrays elementwise: element 0 is (10, 10, 0, 0) and
            // element 1 is (0, 0, 10, 10), the same line in both directions.
            double[] both = misc.MvpLineOrientation(new[] { 10.0, 0 }, new[] { 10.0, 0 }, new[] { 0.0, 10 }, new[] { 0.0, 10 });
            Assert.All(both, angle => Assert.Equal(upLeft, angle, 6));
        }

        [Fact]
        public void FitLineAndCircleThroughPoints()
        {
            var tool = new MvpFitLineTool();
            // Ten points lying exactly on y = 0.5x + 2.
            var onLine = Enumerable.Range(0, 10).Select(i => new MvpPoint2D32f { x = i, y = 0.5f * i + 2 }).ToArray();
            var line = new MvpLinePA();
            float rms = -1;
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpFitLine(ref onLine, 0, ref line, ref rms));
            // The fitted line comes back as a point and an angle; the point must lie on y = 0.5x +
            // 2 to 4 decimals.
            Assert.Equal(0.5 * line.point.x + 2, line.point.y, 4);
            Assert.True(rms < 1e-4);

            // Twelve points, one every 30 degrees, on the circle of radius 7 around (10, -5).
            var onCircle = Enumerable.Range(0, 12).Select(i => new MvpPoint2D32f
            {
                x = (float)(10 + 7 * Math.Cos(i * Math.PI / 6)),
                y = (float)(-5 + 7 * Math.Sin(i * Math.PI / 6)),
            }).ToArray();
            var circle = new MvpCircle();
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpFitCircle(ref onCircle, 0, ref circle, ref rms));
            Assert.Equal(10, circle.cx, 3);
            Assert.Equal(-5, circle.cy, 3);
            Assert.Equal(7, circle.radius, 3);
        }

        [Fact]
        public void FitOfNoPointsThrowsBeforeTheNativeCall()
        {
            var empty = new MvpPoint2D32f[0];
            var line = new MvpLinePA();
            float rms = 0;
            // An empty point array must throw IndexOutOfRangeException instead of returning an
            // error code.
            Assert.Throws<IndexOutOfRangeException>(() => new MvpFitLineTool().mvpFitLine(ref empty, 0, ref line, ref rms));
        }

        [Fact]
        public void MetrologyFitsTheDiscBorder()
        {
            using (var model = new MvpMetrologyModel())
            {
                model.MvpSetMetrologyModelImageSize(W, H);
                // The start circle is given as row, column and radius and sits off the disc by +2
                // rows, -1 column and -2 in radius; the config asks for 36 measures.
                int[] idx = model.MvpAddMetrologyObjectCircleMeasure(new[] { DiscY + 2 }, new[] { DiscX - 1 }, new[] { DiscR - 2 },
                    10, 3, 1, 30, new[] { EMvpMetrologyConfigParam.MVP_METROLOGY_NUM_MEASURES }, new double[] { 36 });
                model.MvpApplyMetrologyModel(Scene());
                // The result holds row, column and radius, in that order.
                double[] fit = model.MvpGetMetrologyObjectResult(idx, 0,
                    new[] { EMvpMetrologyGenParamName.MVP_METROLOGY_RESULT_TYPE }, new[] { EMvpMetrologyGenParamValue.MVP_METROLOGY_ALL_PARAM });
                Assert.Equal(3, fit.Length);
                // With precision 0 the values are rounded to whole numbers, so row and column must
                // round to the disc's 60 and 50.
                Assert.Equal(DiscY, fit[0], 0);
                Assert.Equal(DiscX, fit[1], 0);
                Assert.InRange(fit[2], DiscR - 0.5, DiscR + 0.5);
                model.MvpGetMetrologyObjectMeasures(idx, EMvpMetrologyPolar.MVP_METROLOGY_ALL, out double[] rows, out double[] cols);
                // At least three edge points, the fewest that fix a circle, with rows and columns
                // in pairs.
                Assert.True(rows.Length >= 3);
                Assert.Equal(rows.Length, cols.Length);
            }
        }

        [Fact]
        public void XldCircleWrittenAndReadBackIsTheSame()
        {
            string file = Path.GetTempFileName();
            var tool = new MvpXldContourToolEx();
            var circle = new MvpXldTotalContourEx();
            // Generates one closed contour of radius 10 around (50, 60).
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpGenCircleXldContour(ref circle, 50, 60, 10));
            var first = circle.contour.Single().pts;
            Assert.All(first, p => Assert.Equal(10, Math.Sqrt((p.x - 50) * (p.x - 50) + (p.y - 60) * (p.y - 60)), 3));
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpWriteXldContour(file, ref circle));
            var read = new MvpXldTotalContourEx();
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpReadXldContour(file, ref read));
            // The contour read back must match point by point, exactly, in x and y.
            Assert.Equal(first.Select(p => (p.x, p.y)), read.contour.Single().pts.Select(p => (p.x, p.y)));
            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpReleaseXldContour(ref read));
            File.Delete(file);
        }

        [Fact]
        public void AutoFindRectangleReadsBackASavedReferenceAndFindsNoShape()
        {
            // A unique name under the temp folder keeps separate runs apart.
            string dir = Path.Combine(Path.GetTempPath(), "lmAutoFind" + Guid.NewGuid().ToString("N"));
            using (var tool = new CMvpFindRectangleTool(W, H))
            {
                // The ROI covers the rectangle exactly: centre (139.5, 59.5), 60 wide and 50 high,
                // which gives columns 110..169 and rows 35..84.
                var roi = new CMvpRectangle { cx = 139.5, cy = 59.5, lx = 60, ly = 50 };
                tool.MvpAutoFindRectangleSetReference(Scene(), roi, 1, dir);
                tool.MvpReadReferenceInfo(dir);
                // The search covers the whole image, and the test expects no rectangle to be
                // reported.
                tool.MvpAutoFindRectangleProcess(Scene(), new MvpRect { x = 0, y = 0, width = W, height = H }, out CMvpAutoFindRectangleProcessResult result);
                Assert.Empty(result.rectangleInfos);
            }
            // Cleanup deletes the files beside the folder whose names start with the folder's
            // name, then the folder with its contents.
            foreach (string f in Directory.GetFiles(Path.GetDirectoryName(dir), Path.GetFileName(dir) + "*")) File.Delete(f);
            Directory.Delete(dir, true);
        }
    }
}
