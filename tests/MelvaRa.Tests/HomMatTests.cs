/*
 * Checks MvpHomMat, a 2D homogeneous matrix on (row, column) points. It is built by translation,
 * rotation, scaling and from point pairs or poses, then inverted, composed and applied. Each test
 * applies the matrix to a few points whose images are known and compares the results to nine
 * decimals.
 */
using System;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class HomMatTests
    {
        [Fact]
        public void TranslatedMatrixMovesAPointByItsOffsets()
        {
            var m = new MvpHomMat().MvpHomMat2dTranslate(3, 4);
            double row = m.MvpAffineTransPoint2d(10, 20, out double col);
            Assert.Equal(13, row, 9);
            Assert.Equal(24, col, 9);
            // For a pure translation, the pixel variant gives the same (13, 24) as the point
            // variant.
            m.MvpAffineTransPixel(10, 20, out double prow, out double pcol);
            Assert.Equal(13, prow, 9);
            Assert.Equal(24, pcol, 9);
        }

        [Fact]
        public void RotationInvertsAndComposesBackToIdentity()
        {
            var rot = new MvpHomMat().MvpHomMat2dRotate(Math.PI / 2, 0, 0);
            double row = rot.MvpAffineTransPoint2d(0, 1, out double col);   // counterclockwise: right of the origin goes up
            Assert.Equal(-1, row, 9);
            Assert.Equal(0, col, 9);
            MvpHomMat inv = rot.MvpHomMat2dInvert();
            // The inverse sends (-1, 0) back to (0, 1).
            row = inv.MvpAffineTransPoint2d(row, col, out col);
            Assert.Equal(0, row, 9);
            Assert.Equal(1, col, 9);
            // Composing rot with its inverse rounds to the identity, listed as nine values.
            double[] id = rot.MvpHomMat2dCompose(inv).mat;
            Assert.Equal(new[] { 1.0, 0, 0, 0, 1, 0, 0, 0, 1 }, Array.ConvertAll(id, v => Math.Round(v, 9)));
            // A rotation has determinant 1, so rotating and then scaling by 2 and 3 gives a
            // determinant of 2*3=6.
            Assert.Equal(1, rot.MvpHomMat2dScale(2, 3, 0, 0).MvpHomMat2dDeterminant() / 6, 9);
        }

        [Fact]
        public void VectorAngleToRigidMapsTheFirstPoseOntoTheSecond()
        {
            var m = new MvpHomMat();
            m.MvpVectorAngleToRigid(10, 20, 0, 40, 30, Math.PI / 2);
            double row = m.MvpAffineTransPoint2d(10, 20, out double col);
            Assert.Equal(40, row, 9);
            Assert.Equal(30, col, 9);
            // A one-column step from the first pose becomes a one-row step up in the second, so
            // (10, 21) goes to (39, 30).
            row = m.MvpAffineTransPoint2d(10, 21, out col);   // one step along the first pose turns a quarter
            Assert.Equal(39, row, 9);
            Assert.Equal(30, col, 9);
            double sx = m.MvpHomMat2dToAffinePar(out double sy, out double phi, out double theta, out double tx, out double ty);
            Assert.Equal(1, sx, 9);
            Assert.Equal(Math.PI / 2, phi, 9);
        }

        [Fact]
        public void PointPairsGiveMatricesThatMoveRowsAsRows()
        {
            // one pair five rows apart
            var single = new[] { new MvpHomMat().MvpVectorToHomMat2d(10, 20, 15, 20), new MvpHomMat().MvpVectorToRigid(10, 20, 15, 20),
                new MvpHomMat().MvpVectorToSimilarity(10, 20, 15, 20) };
            foreach (MvpHomMat m in single)
            {
                // Each of the three builders, given one pair five rows apart, shifts (1, 2) to (6,
                // 2).
                double row = m.MvpAffineTransPoint2d(1, 2, out double col);
                Assert.Equal(6, row, 9);
                Assert.Equal(2, col, 9);
            }
            // the corners of a square and their quarter turn about the origin
            double[] rows = { 0, 0, 10, 10 }, cols = { 0, 10, 0, 10 };
            var turn = new MvpHomMat().MvpHomMat2dRotate(Math.PI / 2, 0, 0);
            double[] turnedRows = turn.MvpAffineTransPoint2d(rows, cols, out double[] turnedCols);
            foreach (MvpHomMat m in new[] { new MvpHomMat().MvpVectorToRigid(rows, cols, turnedRows, turnedCols),
                new MvpHomMat().MvpVectorToSimilarity(rows, cols, turnedRows, turnedCols) })
            {
                // The quarter turn sends (0, 1) to (-1, 0), so (3, 4) should go to (-4, 3); the
                // rigid and similarity fits of the four corner pairs must agree with it.
                double row = m.MvpAffineTransPoint2d(3, 4, out double col);
                Assert.Equal(turn.MvpAffineTransPoint2d(3, 4, out double expectedCol), row, 9);
                Assert.Equal(expectedCol, col, 9);
            }
        }

        [Fact]
        public void SingularMatrixCannotBeInverted()
        {
            var flat = new MvpHomMat().MvpHomMat2dScale(0, 1, 0, 0);
            // Scaling rows by 0 gives determinant 0, so inverting raises the not-invertible error.
            var e = Assert.Throws<MvpException>(() => flat.MvpHomMat2dInvert());
            Assert.Equal((int)ErrorInfoEnum.MVP_MAT_ERR_NOT_INVERTIBLE, e.GetErrorCode());
        }
    }
}
