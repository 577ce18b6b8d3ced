/*
 * One stitch defect: the corners of its box and three gray measures, each stored as a byte and so
 * ranging from 0 to 255.
 */
namespace MelvaRa.MvpStitch.Params
{
    public struct MvpMTStitchResInspect
    {
        public int x1;      // 检测到缺陷的区域左上角列坐标
        public int y1;      // 检测到缺陷的区域左上角行坐标
        public int x2;      // 检测到缺陷的区域右下角列坐标
        public int y2;      // 检测到缺陷的区域右下角行坐标
        public byte grayVal;    // 检测到缺陷的区域灰度值
        public byte absdiffWithPanel;   // 检测到缺陷的区域与屏内平均灰度差值
        public byte absdiffWithRow;     // 检测到缺陷的区域与所在的屏内列平均灰度差值
    }
}
