/*
 * One contour vertex: its position and five attribute slots, one for each flag in
 * MvpXldContourAttribute, stored inline.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.MeasureTool.MvpXldContour.Params
{
    public struct MvpXldContourVertex
    {
        public float x;                           // 轮廓内点的X坐标
        public float y;                           // 轮廓内点的Y坐标
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public float[] attrib;             // attrib根据度量工具的属性决定，度量工具属性采用位操作添加，属性对应的值存放在attrib中，顺序：角度，方向，边缘属性，响应，长度
    }
}
