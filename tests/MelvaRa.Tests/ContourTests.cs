/*
 * Checks MvpContours on shapes whose measures are easy to work out: a closed 10x20 polygon, a
 * region border and a circle. The contours are built from row and column arrays, from a region or
 * by generation. They are then measured, moved, joined, picked by index or filled back into a
 * region.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpContour.Params;
using MelvaRa.Region.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class ContourTests
    {
        // a closed 10 x 20 rectangle, clockwise on screen
        static readonly double[] Rows = { 0, 0, 10, 10, 0 }, Cols = { 0, 20, 20, 0, 0 };

        [Fact]
        public void PolygonContourGivesItsPointsAreaCentreAndLength()
        {
            using (var c = new MvpContours(Rows, Cols))
            {
                c.MvpGetContourXld(out double[] rows, out double[] cols);
                Assert.Equal(Rows, rows);
                Assert.Equal(Cols, cols);
                double area = c.MvpAreaCenterContourXld(out double row, out double col, out EPointOrder order);
                // Area is 10*20=200, the centre is at half of each side (5, 10), and the length is
                // 10+20+10+20=60; the repeated first point makes the contour closed.
                Assert.Equal(200, area, 3);
                Assert.Equal(5, row, 3);
                Assert.Equal(10, col, 3);
                Assert.Equal(EPointOrder.MVP_NEGATIVE, order);
                Assert.Equal(new[] { 60.0 }, c.MvpLengthContourXld());
                Assert.Equal(new[] { 1 }, c.MvpTestClosedContourXld());
            }
        }

        [Fact]
        public void RegionBorderContourFillsBackToTheSameRegion()
        {
            // Rows 10..19 and columns 20..39 give a 10x20 region of 200 pixels centred at (14.5,
            // 29.5).
            using (var region = new MvpRegions(10, 20, 19, 39))
            using (MvpContours border = region.MvpGenContourRegionXld(EContoursModelType.MVP_CON_REG_BORDER))
            {
                double area = border.MvpAreaCenterContourXld(out double row, out double col, out EPointOrder order);
                // The border's area is 200, not the 9*19=171 that a polygon through pixel centres
                // would enclose, and filling it gives back the same 200 pixels.
                Assert.Equal(200, area, 3);
                Assert.Equal(14.5, row, 3);
                Assert.Equal(29.5, col, 3);
                using (MvpRegions back = border.MvpGenRegionContourXld(ERegionFillType.MVP_REG_FILL))
                {
                    int[] a = back.MvpAreaCenter(out double[] r, out double[] c);
                    Assert.Equal(new[] { 200 }, a);
                    Assert.Equal(14.5, r[0], 3);
                    Assert.Equal(29.5, c[0], 3);
                }
            }
        }

        [Fact]
        public void AffineTransformAndSelectionWorkOnTheSet()
        {
            using (var c = new MvpContours(Rows, Cols))
            using (var circle = new MvpContours())
            {
                circle.MvpGenCircleContourXld(50, 60, 5, 0, 2 * System.Math.PI, EContourPointOrderType.MVP_POINTORDER_POSITIVE, 0.5);
                MvpContours both = c.MvpConcatContourXld(circle);
                Assert.Equal(2, both.nContours);
                MvpContours moved = both.MvpAffineTransContourXld(new MvpHomMat().MvpHomMat2dTranslate(5, 7));
                moved.MvpAreaCenterContourXld(out double[] row, out double[] col, out EPointOrder[] order);
                // Translate(5, 7) adds 5 to each row, so the rectangle's centre row 5 becomes 10
                // and the circle's centre row 50 becomes 55.
                Assert.Equal(new[] { 10.0, 55.0 }, new[] { System.Math.Round(row[0], 3), System.Math.Round(row[1], 3) });
                Assert.Equal(EPointOrder.MVP_POSITIVE, order[1]);
                // Indices are 1-based: 2 picks the circle, which is the second of the two joined
                // contours.
                double ratio = moved.MvpSelectContourXld(2).MvpCircularityContourXld()[0];
                Assert.True(ratio > 0.99);
            }
        }

        [Fact]
        public void EmptySetsGiveEmptyResultsAndBadIndicesRaise()
        {
            using (var empty = new MvpContours())
            using (var c = new MvpContours(Rows, Cols))
            {
                Assert.Empty(empty.MvpLengthContourXld());
                empty.MvpGetContourXld(out double[] rows, out double[] cols);
                Assert.Empty(rows);
                // With a single contour, index 3 is out of range and raises the
                // input-control-value error.
                var e = Assert.Throws<MvpException>(() => c.MvpSelectContourXld(3));
                Assert.Equal((int)ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE, e.GetErrorCode());
            }
        }
    }
}
