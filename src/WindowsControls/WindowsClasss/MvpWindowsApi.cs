using System;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;
using MelvaRa.Region.Params;

namespace MelvaRa.WindowsControls.WindowsClasss
{
    /// <summary>
    /// P/Invoke bindings of the native display window. Every entry point takes the window handle
    /// written by open_window (a long); image, region, contour and polygon display calls take it
    /// second. Zero means success; MvpWindow turns other codes into exceptions where it reports them.
    /// </summary>
    public static class MvpWindowsApi
    {
        /// <summary>
        /// Every DllImport in the class shares this library name.
        /// </summary>
        private const string dllName = "ZalveviaAlgorithm64";

        /// <summary>
        /// Native mouse callback of a Windows Forms window. state: 0 down, 1 up, 2 move, 3 wheel.
        /// </summary>
        public delegate int MouseCALLBACK(ref MvpMouseEventArgsInfo backInfo);

        /// <summary>
        /// Native mouse callback of a WPF window. state: 0 down, 1 up, 2 move, 3 wheel.
        /// </summary>
        public delegate int MouseCALLBACKWPF(ref MvpMouseEventArgsInfoWPF backInfo);

        #region 窗口
        /// <summary>
        /// 打开窗口: rect (x = column, y = row) inside the parent window fatherWindow; machine is an
        /// ANSI string. The new window handle is written to windowHandle.
        /// </summary>
        [DllImport(dllName)]
        public static extern int open_window(ref MvpRect2D32s rect, long fatherWindow, IntPtr hdev, IntPtr machine, ref long windowHandle);

        /// <summary>
        /// 关闭窗口
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpCloseWindow(long windowHandle);

        /// <summary>
        /// 停止绘制
        /// </summary>
        [DllImport(dllName)]
        public static extern int stop_paint(long windowHandle);

        /// <summary>
        /// 改变窗口位置和大小
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpResizeWindow(long windowHandle, int row, int column, int width, int height);

        /// <summary>
        /// 注册鼠标回调; the delegate must stay referenced while it is attached.
        /// </summary>
        [DllImport(dllName)]
        public static extern void mvpAttachMouseCallback(long windowHandle, MouseCALLBACK callBack);

        /// <summary>
        /// 注册WPF鼠标回调; the delegate must stay referenced while it is attached.
        /// </summary>
        [DllImport(dllName)]
        public static extern void mvpAttachMouseCallbackWPF(long windowHandle, MouseCALLBACKWPF callBack);

        /// <summary>
        /// 是否接收鼠标事件
        /// </summary>
        [DllImport(dllName)]
        public static extern void acceptMouseEvent(long windowHandle, bool accept);

        /// <summary>
        /// 禁用滚轮缩放
        /// </summary>
        [DllImport(dllName)]
        public static extern void mvpSetWheelDisable(long windowHandle, bool disable);

        /// <summary>
        /// 恢复原始显示位姿
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpSetOriginalPose(long windowHandle);

        /// <summary>
        /// 设置显示的图像区域
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpSetPart(long windowHandle, double row1, double column1, double row2, double column2);

        /// <summary>
        /// 清空窗口
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpClearWindowEx(long windowHandle);

        /// <summary>
        /// 清除显示内容; type is the int value of EMvpShapeType.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpClearContent(long windowHandle, int type);

        /// <summary>
        /// 窗口截图: the window content is written into image.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDumpWindowImage(long windowHandle, ref MvpImageStruct image);

        /// <summary>
        /// 获取图像像素信息: fills the MvpImagePixelInfo that pixelInfo points to.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpGetPixelInfo(long windowHandle, double row, double column, IntPtr pixelInfo);

        /// <summary>
        /// 获取鼠标位置(亚像素)
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpGetMpositionSubPix(long windowHandle, ref double row, ref double column, ref int button);

        /// <summary>
        /// 设置角度方向
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpSetClockWiseDircetion(long windowHandle, int direction);
        #endregion

        #region 显示属性
        /// <summary>
        /// 设置填充模式; mode is an ANSI string ("fill" or "margin").
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpSetDraw(long windowHandle, IntPtr mode);

        /// <summary>
        /// 设置颜色
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpSetColor(long windowHandle, string color);

        /// <summary>
        /// 设置颜色(RGBA)
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpSetRgba(long windowHandle, int r, int g, int b, int a);

        /// <summary>
        /// 设置多边形填充颜色(RGBA)
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpSetDrawPolygonFillRgba(long windowHandle, int r, int g, int b, int a);

        /// <summary>
        /// 设置线宽
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpSetLineWidth(long windowHandle, double width);

        /// <summary>
        /// 设置字体
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpSetFont(long windowHandle, string font);

        /// <summary>
        /// 设置字体加粗
        /// </summary>
        [DllImport(dllName)]
        public static extern void mvpSetFontBold(long windowHandle, bool bold);

        /// <summary>
        /// 设置文字位置
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpSetTposition(long windowHandle, double row, double column);

        /// <summary>
        /// 获取字符串显示尺寸
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpGetStringExtents(long windowHandle, string text, out int ascent, out int descent, out int width, out int height);
        #endregion

        #region 显示
        /// <summary>
        /// 显示图像
        /// </summary>
        [DllImport(dllName)]
        public static extern void mvpDispImageEx(ref MvpImageStruct image, long windowHandle);

        /// <summary>
        /// 显示区域; region points to an MvpRegionStruct.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDispRegion(IntPtr region, long windowHandle);

        /// <summary>
        /// 显示轮廓; contour points to an MvpContourStruct.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDispXld(IntPtr contour, long windowHandle);

        /// <summary>
        /// 显示圆
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDispCircle(long windowHandle, double row, double column, double radius);

        /// <summary>
        /// 显示椭圆
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDispEllipse(long windowHandle, double row, double column, double phi, double radius1, double radius2);

        /// <summary>
        /// 显示箭头
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDispArrow(long windowHandle, double row1, double column1, double row2, double column2, double size);

        /// <summary>
        /// 显示十字
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDispCross(long windowHandle, double row, double column, double size, double angle);

        /// <summary>
        /// 显示直线
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDispLine(long windowHandle, double row1, double column1, double row2, double column2);

        /// <summary>
        /// 显示多边形; rows and columns point to n doubles each.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDispPolygon(long windowHandle, IntPtr rows, IntPtr columns, int n);

        /// <summary>
        /// 显示矩形(两角点)
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDispRectangle1(long windowHandle, double row1, double column1, double row2, double column2);

        /// <summary>
        /// 显示旋转矩形(中心, 角度, 半长)
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDispRectangle2(long windowHandle, double row, double column, double phi, double length1, double length2);

        /// <summary>
        /// 显示文字
        /// </summary>
        [DllImport(dllName)]
        public static extern void mvpWriteString(long windowHandle, string text);
        #endregion

        #region 交互绘制
        /// <summary>
        /// 交互绘制圆
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawCircleEx(long windowHandle, ref double row, ref double column, ref double radius);

        /// <summary>
        /// 从给定的圆开始交互修改
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawCircleMod(long windowHandle, double rowIn, double columnIn, double radiusIn, ref double row, ref double column, ref double radius);

        /// <summary>
        /// 交互绘制椭圆
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawEllipse(long windowHandle, ref double row, ref double column, ref double phi, ref double radius1, ref double radius2);

        /// <summary>
        /// 从给定的椭圆开始交互修改
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawEllipseMod(long windowHandle, double rowIn, double columnIn, double phiIn, double radius1In, double radius2In,
            ref double row, ref double column, ref double phi, ref double radius1, ref double radius2);

        /// <summary>
        /// 交互绘制直线
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawLineEx(long windowHandle, ref double row1, ref double column1, ref double row2, ref double column2);

        /// <summary>
        /// 从给定的直线开始交互修改
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawLineMod(long windowHandle, double row1In, double column1In, double row2In, double column2In,
            ref double row1, ref double column1, ref double row2, ref double column2);

        /// <summary>
        /// 交互绘制点
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawPoint(long windowHandle, ref double row, ref double column);

        /// <summary>
        /// 从给定的点开始交互修改
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawPointMod(long windowHandle, double rowIn, double columnIn, ref double row, ref double column);

        /// <summary>
        /// 交互绘制矩形(两角点)
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawRectangle1(long windowHandle, ref double row1, ref double column1, ref double row2, ref double column2);

        /// <summary>
        /// 从给定的矩形开始交互修改(两角点)
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawRectangle1Mod(long windowHandle, double row1In, double column1In, double row2In, double column2In,
            ref double row1, ref double column1, ref double row2, ref double column2);

        /// <summary>
        /// 交互绘制旋转矩形(中心, 角度, 半长)
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawRectangle2(long windowHandle, ref double row, ref double column, ref double phi, ref double length1, ref double length2);

        /// <summary>
        /// 从给定的旋转矩形开始交互修改
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawRectangle2Mod(long windowHandle, double rowIn, double columnIn, double phiIn, double length1In, double length2In,
            ref double row, ref double column, ref double phi, ref double length1, ref double length2);

        /// <summary>
        /// 交互绘制多边形区域
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpDrawPolygon(ref MvpRegionStruct region, long windowHandle);
        #endregion
    }
}
