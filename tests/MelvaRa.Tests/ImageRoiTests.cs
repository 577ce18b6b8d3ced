/*
 * Builds a mask from a rectangle with a circle cut out of it, then checks the mask's pixels, its
 * bounding box and its rectangle list.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.ImageRoi;
using MelvaRa.ImageRoi.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class ImageRoiTests
    {
        [Fact]
        public void RectangleMinusCircleGivesTheirAreaDifference()
        {
            var tool = new ImageRoiToolEx(160, 120);
            // Only the first two of the 32 graph slots are filled, matching nGraph.
            var param = new MvpRoiProcessParamEx { nGraph = 2, pGraph = new MvpRoiGraphExt[32] };
            param.pGraph[0].type = EMvpGraphType.MVP_GRAPH_RECT;
            param.pGraph[0].operation = MvpGraphOperation.MVP_GRAPH_OPERATION_ADD;
            param.pGraph[0].shape.rect = new MvpRectangle { cx = 59.5f, cy = 49.5f, lx = 100, ly = 80 };   // columns 10..109, rows 10..89
            param.pGraph[1].type = EMvpGraphType.MVP_GRAPH_CIRCLE;
            param.pGraph[1].operation = MvpGraphOperation.MVP_GRAPH_OPERATION_DELETE;
            // The circle lies wholly inside the rectangle, so it only removes pixels and leaves
            // the bounding box at the rectangle.
            param.pGraph[1].shape.circle = new MvpCircle { cx = 60, cy = 50, radius = 20 };
            var result = new MvpRoiResultEx();

            Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpRoiProcessEx(ref param, ref result));
            MvpMask mask = result.roi.mask;
            var pixels = new byte[mask.width * mask.height];
            // The mask bytes are copied before Dispose, so the later checks use only the managed
            // copy.
            Marshal.Copy(mask.imageData, pixels, 0, pixels.Length);
            tool.Dispose();

            Assert.Equal(160 * 120, pixels.Length);
            Assert.Equal(pixels.Length, pixels.Count(p => p == 0 || p == 255));
            // 100*80=8000 minus the circle's 400π ≈ 1257 leaves about 6743 set pixels, with 40
            // pixels of slack for the rasterised edge.
            Assert.InRange(pixels.Count(p => p == 255), 8000 - Math.PI * 400 - 40, 8000 - Math.PI * 400 + 40);
            Assert.Equal(new MvpRect { x = 10, y = 10, width = 100, height = 80 }, result.maxRect);
            Assert.Equal(1, result.roi.roi.num);
            Assert.Equal(new MvpRect2D32s { x = 10, y = 10, width = 100, height = 80 }, result.roi.roi.rect[0]);
        }
    }
}
