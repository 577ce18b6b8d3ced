/*
 * Checks three calibration paths against maps built in code: a similarity fitted from point pairs
 * and saved to a file, a projective homography used in both directions, and the robot pose
 * correction. Pairs runs five fixed image points through a given map to make exact image/world
 * pairs, so a correct fit leaves a residual near zero.
 */
using System;
using System.IO;
using MelvaRa.Calibration.CalibrationCommon.Params;
using MelvaRa.Calibration.CalibrationLc;
using MelvaRa.Calibration.CheckerBoardCalibration;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class CalibrationTests
    {
        // world = s * R(angle) * image + shift
        static MvpPoint2D64f World(MvpPoint2D64f p)
        {
            // Scale 0.05, rotation 30 degrees and shift (12.5, -7.25) are the values the first
            // test expects the fit to recover.
            double s = 0.05, a = 30 * Math.PI / 180;
            return new MvpPoint2D64f { x = s * (Math.Cos(a) * p.x - Math.Sin(a) * p.y) + 12.5, y = s * (Math.Sin(a) * p.x + Math.Cos(a) * p.y) - 7.25 };
        }

        static MvpCalibCornersEx Pairs(Func<MvpPoint2D64f, MvpPoint2D64f> map)
        {
            var img = new[] { new MvpPoint2D64f { x = 10, y = 20 }, new MvpPoint2D64f { x = 300, y = 25 }, new MvpPoint2D64f { x = 40, y = 280 }, new MvpPoint2D64f { x = 310, y = 290 }, new MvpPoint2D64f { x = 160, y = 150 } };
            var world = new MvpPoint2D64f[img.Length];
            for (int i = 0; i < img.Length; i++) world[i] = map(img[i]);
            return new MvpCalibCornersEx { nPts = img.Length, imagePts = img, worldPts = world };
        }

        [Fact]
        public void PointPairCalibrationFindsTheTransformAndRoundTripsItsFile()
        {
            // The temporary file is created here and removed once both tools are done with it.
            string file = Path.GetTempFileName();
            using (var tool = new MvpLcCalibTool())
            {
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpLCCalibCalcTransMat(new[] { Pairs(World) }, 0, out MvpLCCalibResult result));
                double c = 0.05 * Math.Cos(Math.PI / 6), s = 0.05 * Math.Sin(Math.PI / 6);
                // Here c = 0.05*cos 30 ≈ 0.0433 and s = 0.05*sin 30 = 0.025. The expected layout
                // puts the linear part at indices 0, 1, 3 and 4, and the shift at 9 and 10.
                Assert.Equal(c, result.trans[0], 6); Assert.Equal(-s, result.trans[1], 6);
                Assert.Equal(s, result.trans[3], 6); Assert.Equal(c, result.trans[4], 6);
                Assert.Equal(12.5, result.trans[9], 6); Assert.Equal(-7.25, result.trans[10], 6);
                Assert.True(result.rms < 1e-6);
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpLCCalibWriteTransMat(file));
            }
            // A second tool that only reads the saved file must map (123, 45) exactly as World
            // does, so the file has to carry the whole transform.
            using (var read = new MvpLcCalibTool())
            {
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, read.mvpLCCalibReadTransMat(file));
                var p = new MvpPoint2D64f { x = 123, y = 45 };
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, read.mvpLCCalibTransPoint(new[] { p }, out MvpPoint2D64f[] o));
                Assert.Equal(World(p).x, o[0].x, 6); Assert.Equal(World(p).y, o[0].y, 6);
            }
            File.Delete(file);
        }

        [Fact]
        public void CheckerboardHomographyTransformsPointsBothWays()
        {
            // a projective map: world = H * image
            Func<MvpPoint2D64f, MvpPoint2D64f> proj = p =>
            {
                // For the point (200, 100) the divisor is 0.1+0.02+1=1.12, which gives world
                // (25/1.12, 8/1.12) ≈ (22.32, 7.14).
                double w = 0.0005 * p.x + 0.0002 * p.y + 1;
                return new MvpPoint2D64f { x = (0.1 * p.x + 0.02 * p.y + 3) / w, y = (-0.01 * p.x + 0.12 * p.y - 2) / w };
            };
            using (var tool = new CheckerBoardCalibrationToolEx(640, 480))
            {
                var corners = Pairs(proj);
                var hom = new MvpCalibHomResult();
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpCalibCalcHomography(ref corners, ref hom));
                Assert.True(hom.rms < 1e-6);
                var p = new MvpPoint2D64f { x = 200, y = 100 };
                var w = new MvpPoint2D64f[1];
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpCalibTransPoint(new[] { p }, ref w, MvpCalibTransType.MVP_CALIB_TRANS_IMAGE2WORLD));
                Assert.Equal(proj(p).x, w[0].x, 6); Assert.Equal(proj(p).y, w[0].y, 6);
                var back = new MvpPoint2D64f[1];
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpCalibTransPoint(w, ref back, MvpCalibTransType.MVP_CALIB_TRANS_WORLD2IMAGE));
                // The world-to-image direction reverses the homography and returns the starting
                // point (200, 100).
                Assert.Equal(200, back[0].x, 6); Assert.Equal(100, back[0].y, 6);
                // too few pairs and an empty point list are refused
                var three = new MvpCalibCornersEx { nPts = 3, imagePts = new MvpPoint2D64f[3], worldPts = new MvpPoint2D64f[3] };
                // The fit above uses five pairs; these three pairs, all at zero, only need to give
                // some status other than OK, not a fixed code.
                Assert.NotEqual(ErrorInfoEnum.MVP_SYS_OK, tool.mvpCalibCalcHomography(ref three, ref hom));
                Assert.Equal(ErrorInfoEnum.MVP_ERR_CONFIG_CONTROL_VALUE, tool.mvpCalibTransPoint(new MvpPoint2D64f[0], ref w, MvpCalibTransType.MVP_CALIB_TRANS_IMAGE2WORLD));
            }
        }

        [Fact]
        public void RobotCorrectionCarriesTheTaughtPoseWithTheObject()
        {
            using (var tool = new CheckerBoardCalibrationToolEx(640, 480))
            {
                var model = new MvpPos2D64f { pos = new MvpPoint2D64f { x = 100, y = 100 }, angle = 0 };
                var teach = new MvpPos2D64f { pos = new MvpPoint2D64f { x = 110, y = 100 }, angle = 5 };
                var run = new MvpPos2D64f { pos = new MvpPoint2D64f { x = 200, y = 50 }, angle = 90 };
                var o = new MvpPos2D64f();
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.MvpRobotPositionCal(model, teach, run, CheckerBoardCalibrationToolEx.ERobotCalType.RobotCal_Correct, ref o));
                // The taught pose sits 10 to the right of the model at +5 degrees. Turning that
                // offset by the run's 90 degrees gives (0, 10), so the result is (200, 60) at 95
                // degrees.
                Assert.Equal(200, o.pos.x, 6); Assert.Equal(60, o.pos.y, 6); Assert.Equal(95, o.angle, 6);
            }
        }
    }
}
