using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpContour.Params;
using MelvaRa.WindowsControls.WindowsClasss;
using MelvaRa.Region.Params;
using System.Windows;
using MelvaRa.ToolInterface;
using System.Windows.Forms;

namespace MelvaRa.WindowsControls.WindowsClasss
{
    /// <summary>
    /// 显示窗口
    /// </summary>
    public class MvpWindow
    {
        /// <summary>
        /// Lets the extents query be called through a delegate with the same signature as
        /// GetWinFormWindowExtents.
        /// </summary>
        public delegate void getWindowExtentDel(out int row, out int column, out int width, out int height);

        public delegate void shootDown(out MvpImage image);

        /// <summary>
        /// Signature of the screenshot method that is marshaled to the UI thread and returns the
        /// captured image.
        /// </summary>
        public delegate MvpImage dumwindowDel();
        internal MvpImage showImage;
        private int _Trow = 0;
        private int _Tcolumn = 0;
        private string _Tcontent = "rectangle1";
        private bool _IsFillRegion = false;
        private int _setPartRow1 = 0;
        private int _setPartColumn1 = 0;
        private int _setPartRow2 = 0;
        private int _setPartColumn2 = 0;
        private MvpWindowsApi.MouseCALLBACK mouseCallBack;
        private MvpWindowsApi.MouseCALLBACKWPF mouseCallBackWPF;
        public double widthScaleWPF = 1;
        public double heightScaleWPF = 1;
        internal bool drawCircleFlag = false;
        internal bool drawEllipseFlag = false;
        internal bool drawLineFlag = false;
        internal bool drawRectangleFlag = false;
        internal int windowWidth = 0;
        internal int windowHeight = 0;
        private bool MouseEvent = false;
        bool bFill = false;
        MvpWindowControl mvpControl = null;
        #if WPF
        MvpWindowControlWPF mvpControlWPF = null;
        #endif
        internal ToolInterfaceTool internalTool = new ToolInterfaceTool();
        bool isLoad = false;
        private IntPtr _fatherWindow = IntPtr.Zero;
        public long windowHandle = 0;
        private double _lastdelta = 0;

        public MvpWindow()
        {
        }
        private void IsEnbleControl(bool r)
        {
        }

        public void SetDraw(string mode)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    // The mode is marshaled as an ANSI string and freed right after the native
                    // call, whether or not the call failed.
                    IntPtr tmp = Marshal.StringToHGlobalAnsi(mode);
                    int r = MvpWindowsApi.mvpSetDraw(windowHandle, tmp);
                    FreeInptr(tmp);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    IntPtr tmp = Marshal.StringToHGlobalAnsi(mode);
                    int r = MvpWindowsApi.mvpSetDraw(windowHandle, tmp);
                    FreeInptr(tmp);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #endif
        }

        public void SetWheelDisable(bool isWheel)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    MvpWindowsApi.mvpSetWheelDisable(windowHandle, isWheel);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    MvpWindowsApi.mvpSetWheelDisable(windowHandle, isWheel);
                }));
            }
            #endif
        }

        public void SetFontBold(bool isBold)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    MvpWindowsApi.mvpSetFontBold(windowHandle, isBold);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    MvpWindowsApi.mvpSetFontBold(windowHandle, isBold);
                }));
            }
            #endif
        }

        /// <summary>
        /// Closes the native window, removes its handle from the shared window list, and resets the
        /// handle to 0. Any later call on this instance passes handle 0 to native code.
        /// </summary>
        public void CloseWindow()
        {

            int r = MvpWindowsApi.mvpCloseWindow(windowHandle);
            MvpOperatorSet.WindowList.Remove(windowHandle);
            windowHandle = 0;
            return;
        }

        public void ClearWindow()
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    // Replacing showImage with a new, empty image makes the next DispImage go down
                    // the initial conversion branch. It does not reuse the old buffer.
                    showImage = new MvpImage();
                    bFill = false;
                    int r = MvpWindowsApi.mvpClearWindowEx(windowHandle);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    showImage = new MvpImage();
                    bFill = false;
                    int r = MvpWindowsApi.mvpClearWindowEx(windowHandle);
                }));
            }
            #endif
        }

        public void StopPaint()
        {
            int r = MvpWindowsApi.stop_paint(windowHandle);
        }

        /// <summary>
        /// Calls native code directly on the caller's thread, with no control marshaling.
        /// </summary>
        public void SetMouseEvent(bool r)
        {
            MvpWindowsApi.acceptMouseEvent(windowHandle, r);
        }

        public void SetPaint(String mode)
        {

        }

        /// <summary>
        /// The shape type is passed as its integer value, so EMvpShapeType values must match the
        /// native codes. DispImage uses e_ALL to clear everything.
        /// </summary>
        public void ClearContent(EMvpShapeType type)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpClearContent(windowHandle, (int)type);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpClearContent(windowHandle, (int)type);
                }));
            }
            #endif
        }

        public void DispCircle(double row, double colum, double radius)
        {
            // While an interactive circle draw is running, the matching Draw method sets this
            // flag, so circle display requests are ignored until it finishes.
            if (drawCircleFlag) return;
            else if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispCircle(windowHandle, row, colum, radius);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispCircle(windowHandle, row, colum, radius);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #endif

        }

        public void DispCircle(MvpCircle64f circle)
        {
            if (drawCircleFlag) return;
            else if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispCircle(windowHandle, circle.cy, circle.cx, circle.radius);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispCircle(windowHandle, circle.cy, circle.cx, circle.radius);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #endif

        }

        public void DispEllipse(MvpEllipse ellipse)
        {
            if (drawEllipseFlag) return;
            else
            {
                if (mvpControl != null)
                {
                    mvpControl.Invoke(new Action(() =>
                    {
                        IsEnbleControl(false);
                        int r = MvpWindowsApi.mvpDispEllipse(windowHandle, ellipse.cy, ellipse.cx, ellipse.ra, ellipse.rx, ellipse.ry);
                        MvpAPI.ErrorMessage(r);
                    }));
                }
                #if WPF
                else if (mvpControlWPF != null)
                {
                    mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                    {
                        IsEnbleControl(false);
                        int r = MvpWindowsApi.mvpDispEllipse(windowHandle, ellipse.cy, ellipse.cx, ellipse.ra, ellipse.rx, ellipse.ry);
                        MvpAPI.ErrorMessage(r);
                    }));
                }
                #endif

            }
        }

        public void DispEllipse(double centerRow, double centerCol, double phi, double radius1, double radius2)
        {
            if (drawEllipseFlag) return;
            else if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispEllipse(windowHandle, centerRow, centerCol, phi, radius1, radius2);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispEllipse(windowHandle, centerRow, centerCol, phi, radius1, radius2);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #endif

        }

        public void DispArrow(double row1, double column1, double row2, double column2, double size)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpDispArrow(windowHandle, row1, column1, row2, column2, size);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpDispArrow(windowHandle, row1, column1, row2, column2, size);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #endif
        }

        public void DispCross(double row, double column, double size, double angle)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpDispCross(windowHandle, row, column, size, angle);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpDispCross(windowHandle, row, column, size, angle);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #endif
        }

        /// <summary>
        /// The first call creates an empty showImage. Later calls reuse its native buffer through
        /// mvpCoverImageInternal. ClearWindow resets showImage, so the next call goes down the
        /// first-image path again.
        /// </summary>
        public void DispImage(MvpImage image)
        {
            if (!isLoad)
            {
                showImage = new MvpImage();
                isLoad = true;
            }
            // All overlays are cleared before the null check inside the Invoke. A null image
            // therefore still leaves the window with its shapes removed.
            ClearContent(EMvpShapeType.e_ALL);
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    if (image == null)
                    {
                        return;
                    }
                    // A non-zero imageData means a previous image buffer exists. The new image is
                    // written over that buffer instead of allocating a new one.
                    if (showImage.imageData != IntPtr.Zero)
                    {
                        var r = internalTool.mvpCoverImageInternal(ref showImage, ref image, ref showImage);
                    }
                    else
                    {
                        // The first image is converted to packed RGB into showImage. Every later
                        // cover call then works on that same RGB buffer.
                        internalTool.mvpGetDomainImage(ref image, ref showImage, EColorSpace.MVP_COLOR_SPACE_RGB, EMvpImgPixelFormat.MVP_IMGPF_PACKED);
                    }
                    var pin = showImage.GetImageStruct();
                    MvpWindowsApi.mvpDispImageEx(ref pin, windowHandle);
                    // Restores the text cursor saved by SetTposition, because displaying an image
                    // would otherwise leave text placement at the native default.
                    MvpWindowsApi.mvpSetTposition(windowHandle, _Trow, _Tcolumn);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    if (image == null)
                    {
                        return;
                    }
                    if (showImage.imageData != IntPtr.Zero)
                    {
                        var r = internalTool.mvpCoverImageInternal(ref showImage, ref image, ref showImage);
                    }
                    else
                    {
                        internalTool.mvpGetDomainImage(ref image, ref showImage, EColorSpace.MVP_COLOR_SPACE_RGB, EMvpImgPixelFormat.MVP_IMGPF_PACKED);
                    }
                    var pin = showImage.GetImageStruct();
                    MvpWindowsApi.mvpDispImageEx(ref pin, windowHandle);
                    MvpWindowsApi.mvpSetTposition(windowHandle, _Trow, _Tcolumn);
                }));
            }
            #endif
        }

        public void DispLine(double row1, double column1, double row2, double column2)
        {
            if (drawLineFlag) return;
            else if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispLine(windowHandle, row1, column1, row2, column2);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispLine(windowHandle, row1, column1, row2, column2);
                }));
            }
            #endif
        }
        public void DispLine(MvpLineSegTwoPt64f lineSeg)
        {
            if (drawLineFlag) return;
            else if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispLine(windowHandle, lineSeg.pt1.y, lineSeg.pt1.x, lineSeg.pt2.y, lineSeg.pt2.x);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispLine(windowHandle, lineSeg.pt1.y, lineSeg.pt1.x, lineSeg.pt2.y, lineSeg.pt2.x);
                }));
            }
            #endif
        }

        public void DispPolygon(double[] row, double[] col)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    if (row.Length == 0)
                        return;
                    else if (col.Length != row.Length)
                        return;
                    // Empty arrays, or row and column arrays of different lengths, return without
                    // drawing and without reporting an error. Both arrays are copied to unmanaged
                    // memory and freed after the call.
                    IntPtr ptrrow = MarshalTool.MarshalStructArrayToPtr(row, (int)row.Length);
                    IntPtr ptrcol = MarshalTool.MarshalStructArrayToPtr(col, (int)col.Length);
                    int r = MvpWindowsApi.mvpDispPolygon(windowHandle, ptrrow, ptrcol, (int)row.Length);
                    FreeInptr(ptrrow);
                    FreeInptr(ptrcol);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    if (row.Length == 0)
                        return;
                    else if (col.Length != row.Length)
                        return;
                    IntPtr ptrrow = MarshalTool.MarshalStructArrayToPtr(row, (int)row.Length);
                    IntPtr ptrcol = MarshalTool.MarshalStructArrayToPtr(col, (int)col.Length);
                    int r = MvpWindowsApi.mvpDispPolygon(windowHandle, ptrrow, ptrcol, (int)row.Length);
                    FreeInptr(ptrrow);
                    FreeInptr(ptrcol);
                }));
            }
            #endif
        }

        public void DispRectangle(MvpRectangle rectangle)
        {
            if (drawRectangleFlag) return;
            else if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    // MvpRectangle holds full side lengths, but the native call takes
                    // half-lengths. For example, lx 100 and ly 40 are passed as 50 and 20.
                    int r = MvpWindowsApi.mvpDispRectangle2(windowHandle, rectangle.cy, rectangle.cx, rectangle.ra, rectangle.lx / 2, rectangle.ly / 2);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispRectangle2(windowHandle, rectangle.cy, rectangle.cx, rectangle.ra, rectangle.lx / 2, rectangle.ly / 2);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #endif
        }

        public void DispRectangle(double row1, double column1, double row2, double column2)
        {
            if (drawRectangleFlag) return;
            else if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispRectangle1(windowHandle, row1, column1, row2, column2);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispRectangle1(windowHandle, row1, column1, row2, column2);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #endif
        }

        public void DispRegion(MvpRegions dispRegions)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    // The region struct is marshaled to unmanaged memory for the duration of the
                    // call and then released with FreeHGlobal.
                    var regionStruct = dispRegions.GetRegionStruct();
                    var dispptr = MarshalTool.MarshalStructureToPtr(regionStruct);
                    int r = MvpWindowsApi.mvpDispRegion(dispptr, windowHandle);
                    Marshal.FreeHGlobal(dispptr);

                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    var regionStruct = dispRegions.GetRegionStruct();
                    var dispptr = MarshalTool.MarshalStructureToPtr(regionStruct);
                    int r = MvpWindowsApi.mvpDispRegion(dispptr, windowHandle);
                    Marshal.FreeHGlobal(dispptr);
                }));
            }
            #endif
        }

        public void DispXld(MvpContours XLDObject)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    // Contours with no raw data are skipped without reporting an error.
                    if (XLDObject.RawDataPtr == IntPtr.Zero)
                    {
                        return;
                    }
                    MvpContourStruct mvpContourStruct = XLDObject.GetMvpContourStruct();
                    IntPtr ptr = MarshalTool.MarshalStructureToPtr(mvpContourStruct);
                    int r = MvpWindowsApi.mvpDispXld(ptr, windowHandle);
                    FreeInptr(ptr);

                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    if (XLDObject.RawDataPtr == IntPtr.Zero)
                    {
                        return;
                    }
                    MvpContourStruct mvpContourStruct = XLDObject.GetMvpContourStruct();
                    IntPtr ptr = MarshalTool.MarshalStructureToPtr(mvpContourStruct);
                    int r = MvpWindowsApi.mvpDispXld(ptr, windowHandle);
                    FreeInptr(ptr);
                }));
            }
            #endif
        }

        /// <summary>
        /// The position is also cached so that DispImage can restore it after each image display.
        /// </summary>
        public void SetTposition(int row, int column)
        {
            int r = MvpWindowsApi.mvpSetTposition(windowHandle, row, column);
            _Trow = row;
            _Tcolumn = column;
        }

        /// <summary>
        /// Same capture as dumwindow_Method, but it runs on the caller's thread without marshaling
        /// to the UI thread.
        /// </summary>
        public void shoot_Down(out MvpImage screenShootImage)
        {
            screenShootImage = new MvpImage();
            MvpImageStruct imageStruct = screenShootImage.GetImageStruct();
            int r = MvpWindowsApi.mvpDumpWindowImage(windowHandle, ref imageStruct);
            screenShootImage.Update(imageStruct);
        }

        /// <summary>
        /// Gets the extents of the hosting control. The values stay at zero when no control is
        /// attached. If both controls were set, the WPF values would overwrite the Windows Forms
        /// ones because both ifs run.
        /// </summary>
        private void GetWinFormWindowExtents(out int row, out int column, out int width, out int height)
        {
            row = 0;
            column = 0;
            width = 0;
            height = 0;
            if (mvpControl != null)
            {
                var point = mvpControl.PointToScreen(new System.Drawing.Point(0, 0));
                row = point.Y;
                column = point.X;
                width = mvpControl.Width;
                height = mvpControl.Height;
            }
            #if WPF
            if (mvpControlWPF != null)
            {
                var point = mvpControlWPF.PointToScreen(new System.Windows.Point(0, 0));
                row = (int)point.Y;
                column = (int)point.X;
                // For WPF the stored window size from OpenWindow or ResizeWindow is used, not the
                // control's own size. The position is truncated from the WPF double coordinates.
                width = windowWidth;
                height = windowHeight;
            }
            #endif
        }

        /// <summary>
        /// Captures the rendered window contents into a new image on the UI thread. The native call
        /// fills the struct, and Update copies it back into the image object.
        /// </summary>
        public MvpImage dumwindow_Method()
        {
            MvpImage screenShootImage = new MvpImage();
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    MvpImageStruct imageStruct = screenShootImage.GetImageStruct();
                    int r = MvpWindowsApi.mvpDumpWindowImage(windowHandle, ref imageStruct);
                    screenShootImage.Update(imageStruct);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    MvpImageStruct imageStruct = screenShootImage.GetImageStruct();
                    int r = MvpWindowsApi.mvpDumpWindowImage(windowHandle, ref imageStruct);
                    screenShootImage.Update(imageStruct);
                }));
            }
            #endif
            return screenShootImage;
        }

        /// <summary>
        /// Runs dumwindow_Method through the UI thread and casts its returned image. That method
        /// invokes again; a nested Invoke from the owning thread runs at once and does not
        /// deadlock. With no control attached, an empty image is returned.
        /// </summary>
        public void DumpWindowImage(out MvpImage screenShootImage)
        {
            screenShootImage = new MvpImage();
            dumwindowDel callBack = new dumwindowDel(dumwindow_Method);
            if (mvpControl != null)
            {
                screenShootImage = (MvpImage)mvpControl.Invoke(callBack);
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                screenShootImage = (MvpImage)mvpControlWPF.Dispatcher.Invoke(callBack);
            }
            #endif
        }
        public MvpImage DumpWindowImage()
        {
            MvpImage image = new MvpImage();
            dumwindowDel callBack = new dumwindowDel(dumwindow_Method);
            if (mvpControl != null)
            {
                image = (MvpImage)mvpControl.Invoke(callBack);
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                image = (MvpImage)mvpControlWPF.Dispatcher.Invoke(callBack);
            }
            #endif
            return image;
        }

        public void SetLineWidth(double width)
        {
            int r = MvpWindowsApi.mvpSetLineWidth(windowHandle, width);
            MvpAPI.ErrorMessage(r);
        }

        public void Getgrayval(double Row, double Column, out double Grayval)
        {
            Grayval = 0;
            MvpImagePixelInfo pixelInfo = new MvpImagePixelInfo();
            // An unmanaged buffer of the pixel-info struct size is allocated, filled by native
            // code, read back into a managed struct, and then freed. Grayval stays 0 only if the
            // native call leaves gray at 0.
            IntPtr ptr = MarshalTool.MarshalStructureToPtr(new MvpImagePixelInfo());
            int r = MvpWindowsApi.mvpGetPixelInfo(windowHandle, Row, Column, ptr);
            pixelInfo = MarshalTool.MarshalPtrToStruct<MvpImagePixelInfo>(ptr);
            Grayval = pixelInfo.gray;
            FreeInptr(ptr);
        }

        public void GetpixelInfo(MvpPoint2D64f points, out MvpImagePixelInfo pixelInfo)
        {
            pixelInfo = new MvpImagePixelInfo();
            IntPtr ptr = MarshalTool.MarshalStructureToPtr(new MvpImagePixelInfo());
            // The point is passed as y then x because the native call takes row and column order.
            int r = MvpWindowsApi.mvpGetPixelInfo(windowHandle, points.y, points.x, ptr);
            pixelInfo = MarshalTool.MarshalPtrToStruct<MvpImagePixelInfo>(ptr);
            FreeInptr(ptr);
        }

        public void Getpixelinfo(MvpPoint2D64f points, out MvpImagePixelInfo pixelInfo)
        {
            pixelInfo = new MvpImagePixelInfo();
            IntPtr ptr = MarshalTool.MarshalStructureToPtr(new MvpImagePixelInfo());
            int r = MvpWindowsApi.mvpGetPixelInfo(windowHandle, points.y, points.x, ptr);
            pixelInfo = MarshalTool.MarshalPtrToStruct<MvpImagePixelInfo>(ptr);
            FreeInptr(ptr);
        }

        /// <summary>
        /// Returns the values cached by SetPart, not a value queried from the native window. They
        /// read as zeros until SetPart is first called.
        /// </summary>
        public void GetPart(out int row1, out int column1, out int row2, out int column2)
        {
            row1 = 0;
            column1 = 0;
            row2 = 0;
            column2 = 0;
            row1 = _setPartRow1;
            column1 = _setPartColumn1;
            row2 = _setPartRow2;
            column2 = _setPartColumn2;

        }

        /// <summary>
        /// Reversed coordinates report error -1107, but the truncated values are still stored, so
        /// GetPart returns them. For example, 10.7 is stored as 10. The native part is set only
        /// when row1 is not greater than row2 and col1 is not greater than col2, and the native
        /// call gets the untruncated doubles.
        /// </summary>
        public void SetPart(double row1, double col1, double row2, double col2)
        {
            if (row2 < row1 || col2 < col1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            _setPartRow1 = (int)row1;
            _setPartColumn1 = (int)col1;
            _setPartRow2 = (int)row2;
            _setPartColumn2 = (int)col2;
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    if (row1 > row2 || col1 > col2)
                    {
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    }
                    else
                    {
                        int r = MvpWindowsApi.mvpSetPart(windowHandle, row1, col1, row2, col2);
                    }
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    if (row1 > row2 || col1 > col2)
                    {
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    }
                    else
                    {
                        int r = MvpWindowsApi.mvpSetPart(windowHandle, row1, col1, row2, col2);
                    }
                }));
            }
            #endif
        }

        public void DrawCircle(out MvpCircle64f circle)
        {
            IsEnbleControl(true);
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            circle = new MvpCircle64f();
            // The flag is raised only around the blocking native draw call. DispCircle checks it
            // so that it does not draw into the window during user interaction. The flag is
            // cleared only when the native call returns normally.
            drawCircleFlag = true;
            // The native call blocks until the user finishes drawing. It runs on the caller's
            // thread rather than through Invoke, unlike the Disp methods.
            int r = MvpWindowsApi.mvpDrawCircleEx(windowHandle, ref circle.cy, ref circle.cx, ref circle.radius);
            drawCircleFlag = false;
        }

        public void DrawCircle(out double row, out double column, out double radius)
        {
            IsEnbleControl(true);
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            row = 1;
            column = 1;
            radius = 1;
            drawCircleFlag = true;
            int r = MvpWindowsApi.mvpDrawCircleEx(windowHandle, ref row, ref column, ref radius);
            drawCircleFlag = false;
        }

        public void DrawCircle(out MvpCircle64f circle, double row, double column, double radius)
        {
            IsEnbleControl(true);
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            circle = new MvpCircle64f();
            drawCircleFlag = true;
            int r = MvpWindowsApi.mvpDrawCircleMod(windowHandle, row, column, radius, ref circle.cy, ref circle.cx, ref circle.radius);
            MvpAPI.ErrorMessage(r);
            drawCircleFlag = false;
        }

        public void DrawCircleMod(double rowIn, double columnIn, double radiusIn, out double row, out double column, out double radius)
        {
            IsEnbleControl(true);
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            // The out values are seeded with the inputs before the call, so the caller keeps the
            // start shape even if native code leaves them unchanged.
            column = columnIn;
            row = rowIn;
            radius = radiusIn;
            drawCircleFlag = true;
            int r = MvpWindowsApi.mvpDrawCircleMod(windowHandle, rowIn, columnIn, radiusIn, ref row, ref column, ref radius);
            MvpAPI.ErrorMessage(r);
            drawCircleFlag = false;
        }

        public void DrawEllipse(out MvpEllipse ellipse)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            ellipse = new MvpEllipse();
            double row = 0;
            double column = 0;
            double phi = 0;
            double radius1 = 0;
            double radius2 = 0;

            ellipse.cx = 1f;
            ellipse.cy = 1f;
            ellipse.ra = 0;
            ellipse.rx = 1;
            ellipse.ry = 1;
            drawEllipseFlag = true;
            int r = MvpWindowsApi.mvpDrawEllipse(windowHandle, ref row, ref column, ref phi, ref radius1, ref radius2);
            drawEllipseFlag = false;
            // The native results are doubles, but MvpEllipse stores floats, so the returned values
            // are rounded to float precision.
            ellipse.cx = (float)column;
            ellipse.cy = (float)row;
            ellipse.ra = (float)phi;
            ellipse.rx = (float)radius1;
            ellipse.ry = (float)radius2;
        }

        public void DrawEllipse(out double row, out double column, out double phi, out double radius1, out double radius2)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            column = 1;
            row = 1;
            phi = 0;
            radius1 = 1;
            radius2 = 1;
            drawEllipseFlag = true;
            int r = MvpWindowsApi.mvpDrawEllipse(windowHandle, ref row, ref column, ref phi, ref radius1, ref radius2);
            drawEllipseFlag = false;
        }

        public void DrawEllipse(out MvpEllipse ellipse, double row, double column, double rowradius, double columnradius)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            double rrow = 0;
            double rcolumn = 0;
            double rradius = 0;
            double rrowradius = 0;
            double rcolumnradius = 0;
            ellipse = new MvpEllipse();
            ellipse.cx = (float)column;
            ellipse.cy = (float)row;
            ellipse.rx = (float)columnradius;
            ellipse.ry = (float)rowradius;
            drawEllipseFlag = true;
            // The start ellipse is passed with angle 0, columnradius as the first radius and
            // rowradius as the second. The results are mapped back in the same way: rcolumnradius
            // goes to rx and rrowradius goes to ry.
            int r = MvpWindowsApi.mvpDrawEllipseMod(windowHandle, row, column, 0, columnradius,
                rowradius, ref rrow, ref rcolumn, ref rradius, ref rcolumnradius, ref rrowradius);
            drawEllipseFlag = false;
            MvpAPI.ErrorMessage(r);
            ellipse.cx = (float)rcolumn;
            ellipse.cy = (float)rrow;
            ellipse.ra = (float)rradius;
            ellipse.rx = (float)rcolumnradius;
            ellipse.ry = (float)rrowradius;
        }

        public void DrawEllipseMod(double rowIn, double columnIn, double phiIn, double radius1In, double radius2In,
            out double row, out double column, out double phi, out double radius1, out double radius2)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            column = columnIn;
            row = rowIn;
            phi = phiIn;
            radius1 = radius1In;
            radius2 = radius2In;
            drawEllipseFlag = true;
            int r = MvpWindowsApi.mvpDrawEllipseMod(windowHandle, rowIn, columnIn, phiIn, radius1In,
                radius2In,
                ref row, ref column, ref phi, ref radius1, ref radius2);
            drawEllipseFlag = false;
            MvpAPI.ErrorMessage(r);
        }

        public void DrawLine(out double row1, out double column1, out double row2, out double column2)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
               mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            row1 = 1;
            column1 = 1;
            row2 = 2;
            column2 = 2;
            drawLineFlag = true;
            int r = MvpWindowsApi.mvpDrawLineEx(windowHandle, ref row1, ref column1, ref row2, ref column2);
            drawLineFlag = false;
        }

        public void DrawLine(out double row1, out double column1, out double row2,
            out double column2, double rowstartpose, double columnstartpose,
            double rowendpose, double columnendpose)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
               mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            row1 = rowstartpose;
            column1 = columnstartpose;
            row2 = rowendpose;
            column2 = columnendpose;
            drawLineFlag = true;
            int r = MvpWindowsApi.mvpDrawLineMod(windowHandle, rowstartpose,
            columnstartpose, rowendpose, columnendpose,
            ref row1, ref column1, ref row2, ref column2);
            drawLineFlag = false;
        }

        public void DrawLineMod(double row1In, double column1In, double row2In, double column2In,
            out double row1, out double column1, out double row2, out double column2)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
               mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            row1 = row1In;
            column1 = column1In;
            row2 = row2In;
            column2 = column2In;
            drawLineFlag = true;
            int r = MvpWindowsApi.mvpDrawLineMod(windowHandle, row1In,
            column1In, row2In, column2In,
            ref row1, ref column1, ref row2, ref column2);

            MvpAPI.ErrorMessage(r);
            drawLineFlag = false;
        }

        public void DrawPoint(out double row, out double column)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            row = 1;
            column = 1;
            int r = MvpWindowsApi.mvpDrawPoint(windowHandle, ref row, ref column);
        }

        public void DrawPointMod(double rowIn, double columnIn,
            out double row, out double column)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            row = rowIn;
            column = columnIn;
            int r = MvpWindowsApi.mvpDrawPointMod(windowHandle, rowIn, columnIn,
                ref row, ref column);
        }

        public void DrawPoint(out double row, out double column, 
            double setrow, double setcolumn)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
               mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            // The output point starts at the given position; the native call then updates it from
            // user interaction.
            column = setcolumn;
            row = setrow;
            int r = MvpWindowsApi.mvpDrawPointMod(windowHandle, setrow, setcolumn,
                ref row, ref column);
        }

        public void DrawRectangle(out MvpRectangle rect, double row1, double column1, double row2, double column2)
        {

            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            rect = new MvpRectangle();
            // Converts the two corner points into a center and full side lengths. For example,
            // columns 10 and 30 with rows 5 and 25 give cx 20, cy 15, lx 20 and ly 20. Abs makes
            // the result independent of which corner comes first.
            rect.cx = (float)((double)(column1 + column2) / 2.0);
            rect.cy = (float)((double)(row1 + row2) / 2.0);
            rect.lx = (float)System.Math.Abs(column1 - column2);
            rect.ly = (float)System.Math.Abs(row1 - row2);
            double row = 1;
            double column = 1;
            double phi = 1;
            double length1 = 1;
            double length2 = 1;
            drawRectangleFlag = true;
            // The start rectangle is passed with angle 0 and half-lengths, so the 20 by 20 example
            // starts as half-lengths 10 and 10.
            int r = MvpWindowsApi.mvpDrawRectangle2Mod(windowHandle, rect.cy, rect.cx, 0, rect.lx / 2, rect.ly / 2, ref row, ref column, ref phi, ref length1, ref length2);
            drawRectangleFlag = false;
            rect.cx = (float)column;
            rect.cy = (float)row;
            rect.ra = (float)phi;
            // The native result is in half-lengths, so it is doubled back to full lengths: length1
            // 12.5 becomes lx 25. The cast applies before the multiplication, so the doubling is
            // done in float.
            rect.lx = (float)length1 * 2;
            rect.ly = (float)length2 * 2;
            MvpAPI.ErrorMessage(r);
        }

        public void DrawRectangle(out MvpRectangle rect)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
               mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            MvpRectangle rectin = new MvpRectangle();
            rect = new MvpRectangle();
            rect.cx = 1;
            rect.cy = 1;
            rect.lx = 1;
            rect.ly = 1;
            double row = 1;
            double column = 1;
            double phi = 1;
            double length1 = 1;
            double length2 = 1;
            drawRectangleFlag = true;
            int r = MvpWindowsApi.mvpDrawRectangle2(windowHandle, ref row, ref column,
                 ref phi, ref length1, ref length2);
            drawRectangleFlag = false;
            rect.cx = (float)column;
            rect.cy = (float)row;
            rect.ra = (float)phi;
            // The native call returns half-lengths; doubling restores the full-length convention
            // MvpRectangle uses elsewhere in this class.
            rect.lx = (float)length1 * 2;
            rect.ly = (float)length2 * 2;
        }

        public void DrawRectangle(out CMvpRectangle rect)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
             mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            MvpRectangle rectin = new MvpRectangle();
            rect = new CMvpRectangle();
            rect.cx = 1;
            rect.cy = 1;
            rect.lx = 1;
            rect.ly = 1;
            double row = 1;
            double column = 1;
            double phi = 1;
            double length1 = 1;
            double length2 = 1;
            drawRectangleFlag = true;
            int r = MvpWindowsApi.mvpDrawRectangle2(windowHandle, ref row, ref column, ref phi, ref length1, ref length2);
            drawRectangleFlag = false;
            rect.cx = column;
            rect.cy = row;
            rect.ra = phi;
            // CMvpRectangle keeps double precision here, unlike the float MvpRectangle overload.
            // The half-lengths are still doubled to full lengths.
            rect.lx = length1 * 2;
            rect.ly = length2 * 2;
        }

        public void DrawRectangle2(out double row, out double column,
            out double phi, out double length1, out double length2)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
            mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            row = 1;
            column = 1;
            phi = 0;
            length1 = 1;
            length2 = 1;
            drawRectangleFlag = true;
            int r = MvpWindowsApi.mvpDrawRectangle2(windowHandle, ref row, ref column, ref phi, ref length1, ref length2);
            drawRectangleFlag = false;
        }

        public MvpRegions DrawPolygon()
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
               mvpControlWPF.Focus();
            }
            #endif
            MvpRegions mvpRegions = new MvpRegions();
            var regionStruct = mvpRegions.GetRegionStruct();

            // The native call fills the region struct, and Update copies it back into the managed
            // MvpRegions before it is returned.
            int r = MvpWindowsApi.mvpDrawPolygon(ref regionStruct, windowHandle);
            MvpAPI.ErrorMessage(r);
            mvpRegions.Update(regionStruct);
            return mvpRegions;
        }

        public void DrawRectangle1(out double row1, out double column1,
            out double row2, out double column2)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
              mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            row1 = 1;
            column1 = 1;
            row2 = 2;
            column2 = 2;
            drawRectangleFlag = true;
            int r = MvpWindowsApi.mvpDrawRectangle1(windowHandle, ref row1,
                ref column1, ref row2, ref column2);
            drawRectangleFlag = false;
        }

        public void DrawRectangle1Mod(double row1In, double column1In,
            double row2In, double column2In,
            out double row1, out double column1, out double row2, out double column2)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
             mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            row1 = row1In;
            column1 = column1In;
            row2 = row2In;
            column2 = column2In;
            drawRectangleFlag = true;
            int r = MvpWindowsApi.mvpDrawRectangle1Mod(windowHandle, row1In, column1In,
                row2In, column2In, ref row1, ref column1, ref row2, ref column2);
            MvpAPI.ErrorMessage(r);
            drawRectangleFlag = false;
        }

        public void DrawRectangle2Mod(double rowIn, double columnIn, double phiIn, double length1In, double length2In,
            out double row, out double column, out double phi, out double length1, out double length2)
        {
            if (mvpControl != null)
            {
                mvpControl.Focus();
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
               mvpControlWPF.Focus();
            }
            #endif
            IsEnbleControl(true);
            row = rowIn;
            column = columnIn;
            phi = phiIn;
            length1 = length1In;
            length2 = length2In;
            drawRectangleFlag = true;
            int r = MvpWindowsApi.mvpDrawRectangle2Mod(windowHandle, rowIn, columnIn, phiIn, length1In, length2In,
                ref row, ref column, ref phi, ref length1, ref length2);
            MvpAPI.ErrorMessage(r);
            drawRectangleFlag = false;
        }

        public void DispRectangle1(double row1, double column1, double row2, double column2)
        {
            if (drawRectangleFlag) return;
            else if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispRectangle1(windowHandle, row1, column1, row2, column2);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispRectangle1(windowHandle, row1, column1, row2, column2);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #endif

        }

        public void DispRectangle2(double centerRow, double centerCol, double phi, double length1, double length2)
        {
            if (drawRectangleFlag) return;
            else if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispRectangle2(windowHandle, centerRow, centerCol, phi, length1, length2);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    int r = MvpWindowsApi.mvpDispRectangle2(windowHandle, centerRow, centerCol, phi, length1, length2);
                    MvpAPI.ErrorMessage(r);
                }));
            }
            #endif
        }

        public void SetColor(string color)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpSetColor(windowHandle, color);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpSetColor(windowHandle, color);
                }));
            }
            #endif
        }

        public void SetFont(string str)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpSetFont(windowHandle, str);
                    // Only non-zero return codes are reported.
                    if (r != 0)
                    {
                        MvpAPI.ErrorMessage(r);
                    }
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpSetFont(windowHandle, str);
                    if (r != 0)
                    {
                        MvpAPI.ErrorMessage(r);
                    }
                }));
            }
            #endif
        }

        public void WriteString(string stringVal, int fontSize, MvpPoint2D64f point2d)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    IsEnbleControl(false);
                    // The font specification is built from the given size before positioning, so
                    // this overload changes the window font for later text as well.
                    MvpWindowsApi.mvpSetFont(windowHandle, "-黑体-" + fontSize.ToString() + "-");
                    // The point is passed as y then x to match the native row and column order.
                    MvpWindowsApi.mvpSetTposition(windowHandle, point2d.y, point2d.x);
                    MvpWindowsApi.mvpWriteString(windowHandle, stringVal);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
               mvpControlWPF.Dispatcher.Invoke(new Action(() =>
               {
                   IsEnbleControl(false);
                   MvpWindowsApi.mvpSetFont(windowHandle, "-黑体-" + fontSize.ToString() + "-");
                   MvpWindowsApi.mvpSetTposition(windowHandle, point2d.y, point2d.x);
                   MvpWindowsApi.mvpWriteString(windowHandle, stringVal);
               }));
            }
            #endif
        }

        public void WriteString(string stringVal)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    MvpWindowsApi.mvpWriteString(windowHandle, stringVal);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    MvpWindowsApi.mvpWriteString(windowHandle, stringVal);
                }));

            }
            #endif
        }

        public void GetmpositionSubPix(out double row, out double column, out int button)
        {
            row = 0;
            column = 0;
            button = 0;
            int r = MvpWindowsApi.mvpGetMpositionSubPix(windowHandle, ref row, ref column, ref button);
        }

        public void GetMpositionSubPix(out double row, out double column, out int button)
        {
            row = 0;
            column = 0;
            button = 0;
            int r = MvpWindowsApi.mvpGetMpositionSubPix(windowHandle, ref row, ref column, ref button);
        }

        /// <summary>
        /// Runs GetWinFormWindowExtents on the caller's thread; it does not marshal to the UI
        /// thread.
        /// </summary>
        public void MvpGetWindowExtents(out int row, out int column, out int width, out int height)
        {
            row = 0;
            column = 0;
            width = 0;
            height = 0;
            getWindowExtentDel callBack = new getWindowExtentDel(GetWinFormWindowExtents);
            callBack(out row, out column, out width, out height);
        }

        /// <summary>
        /// Records the parent handle and size, opens the native window (which writes windowHandle
        /// through ref), then registers the handle in the shared window list. windowWidth and
        /// windowHeight are later used as the WPF extents.
        /// </summary>
        public void OpenWindow(int row, int column, int width, int height, IntPtr fatherWindow, String mode, String machine)
        {
            _fatherWindow = fatherWindow;
            MvpRect2D32s rect = new MvpRect2D32s() { y = row, x = column, width = width, height = height };
            windowWidth = width;
            windowHeight = height;
            IntPtr mv_hdev_std = IntPtr.Zero;
            // The machine string is marshaled as ANSI into unmanaged memory. It is freed right
            // after open_window returns.
            IntPtr ptrMachine = Marshal.StringToHGlobalAnsi(machine);
            int r = MvpWindowsApi.open_window(ref rect, (long)fatherWindow, mv_hdev_std, ptrMachine,
                    ref windowHandle);
            FreeInptr(ptrMachine);
            MvpOperatorSet.WindowList.Add(windowHandle);
            int system_1 = -1;
            int system_2 = -1;
            int system_3 = -1;
            MvpOperatorSet.MvsGetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, out system_2);
            // Maps the clockwise setting: 0 and 1 map to 0, 2 maps to 1, and any other value
            // leaves -1. When the radian setting is 1, 2 is added. For example, clockwise 2 with
            // radian 1 gives 3.
            switch (system_2)
            {
                case 0:
                    system_1 = 0;
                    break;
                case 1:
                    system_1 = 0;
                    break;
                case 2:
                    system_1 = 1;
                    break;
                default:
                    break;
            }

            MvpOperatorSet.MvsGetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, out system_3);
            if (system_3 == 1)
            {
                system_1 += 2;
            }
        }

        /// <summary>
        /// Routes native mouse events to the Windows Forms control. It uses the same state codes as
        /// the WPF path: 0 down, 1 up, 2 move, 3 wheel. It always returns 0. Nothing is forwarded
        /// when no Windows Forms control is attached.
        /// </summary>
        private int MouseBack(ref MvpMouseEventArgsInfo backInfo)
        {
            //是mvpcontrol的
            if (mvpControl != null)
            {
                switch (backInfo.state)
                {
                    case 0:
                        MvpMouseEventArgs e = (new MvpMouseEventArgs(backInfo.button, backInfo.clicks, backInfo.x, backInfo.y, backInfo.delta));
                        // A mouse-down is forwarded only for the left, middle or right button. Any
                        // other button value is dropped for state 0, while up, move and wheel
                        // events are forwarded for any button.
                        if (backInfo.button == EMouseButtons.Left)
                        {
                            mvpControl.MvpWindowControl_MouseDown(mvpControl, e);

                        }
                        else if (backInfo.button == EMouseButtons.Middle)
                        {
                            mvpControl.MvpWindowControl_MouseDown(mvpControl, e);

                        }
                        else if (backInfo.button == EMouseButtons.Right)
                        {
                            mvpControl.MvpWindowControl_MouseDown(mvpControl, e);

                        }
                        break;
                    case 1:
                        MvpMouseEventArgs e1 = (new MvpMouseEventArgs(backInfo.button, backInfo.clicks, backInfo.x, backInfo.y, backInfo.delta));
                        mvpControl.MvpWindowControl_MouseUp(mvpControl, e1);
                        break;
                    case 2:
                        MvpMouseEventArgs e2 = (new MvpMouseEventArgs(backInfo.button, backInfo.clicks, backInfo.x, backInfo.y, backInfo.delta));
                        mvpControl.MvpWindowControl_MouseMove(mvpControl, e2);
                        break;
                    case 3:
                        MvpMouseEventArgs e3 = (new MvpMouseEventArgs(backInfo.button, backInfo.clicks, backInfo.x, backInfo.y, backInfo.delta));
                        mvpControl.MvpWindowControl_MouseWeel(mvpControl, e3);
                        break;
                }
            }
            return 0;
        }
        /// <summary>
        /// Routes native mouse events to the WPF control. The state codes map as 0 down, 1 up, 2
        /// move and 3 wheel. Other states are ignored, and the method always returns 0 to native
        /// code.
        /// </summary>
        private int MouseBackWPF(ref MvpMouseEventArgsInfoWPF backInfo)
        {
            //是mvpcontrol的
            #if WPF
            if (mvpControlWPF != null)
            {
                switch (backInfo.state)
                {
                    case 0:
                        // Window coordinates are divided by the WPF scale factors to turn native
                        // pixel positions into WPF units. For example, windowX 300 with
                        // widthScaleWPF 1.5 gives 200. The image position is passed as y then x,
                        // so the constructor receives row before column. A scale of zero would
                        // divide by zero and give an infinite value that is then cast to int.
                        MvpMouseEventArgsWPF e = (new MvpMouseEventArgsWPF((int)(backInfo.windowX / widthScaleWPF), (int)(backInfo.windowY / heightScaleWPF),
                            backInfo.y, backInfo.x,
                            backInfo.delta, backInfo.button));
                        if (backInfo.button == EMouseButtons.Left)
                        {
                            mvpControlWPF.MvpWindowControl_MouseDown(mvpControlWPF, e);

                        }
                        else if (backInfo.button == EMouseButtons.Middle)
                        {
                            mvpControlWPF.MvpWindowControl_MouseDown(mvpControlWPF, e);

                        }
                        else if (backInfo.button == EMouseButtons.Right)
                        {
                            mvpControlWPF.MvpWindowControl_MouseDown(mvpControlWPF, e);

                        }
                        break;
                    case 1:
                        MvpMouseEventArgsWPF e1 = (new MvpMouseEventArgsWPF((int)(backInfo.windowX / widthScaleWPF), (int)(backInfo.windowY / heightScaleWPF),
                            backInfo.y, backInfo.x,
                            backInfo.delta, backInfo.button));
                        mvpControlWPF.MvpWindowControl_MouseUp(mvpControlWPF, e1);
                        break;
                    case 2:
                        MvpMouseEventArgsWPF e2 = (new MvpMouseEventArgsWPF((int)(backInfo.windowX / widthScaleWPF), (int)(backInfo.windowY / heightScaleWPF),
                            backInfo.y, backInfo.x,
                            backInfo.delta, backInfo.button));
                        mvpControlWPF.MvpWindowControl_MouseMove(mvpControlWPF, e2);
                        break;
                    case 3:
                        MvpMouseEventArgsWPF e3 = (new MvpMouseEventArgsWPF((int)(backInfo.windowX / widthScaleWPF), (int)(backInfo.windowY / heightScaleWPF),
                            backInfo.y, backInfo.x,
                            backInfo.delta, backInfo.button));
                        mvpControlWPF.MvpWindowControl_MouseWeel(mvpControlWPF, e3);
                        break;
                }
            }
            #endif
            return 0;
        }

        /// <summary>
        /// Color components are passed to native code unchanged; no range check is done in managed
        /// code.
        /// </summary>
        public void SetRgba(int r, int g, int b, int a)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    int e = MvpWindowsApi.mvpSetRgba(windowHandle, r, g, b, a);
                    MvpAPI.ErrorMessage(e);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    int e = MvpWindowsApi.mvpSetRgba(windowHandle, r, g, b, a);
                    MvpAPI.ErrorMessage(e);
                }));
            }
            #endif
        }

        public void SetSetDrawPolygonFillRgba(int r, int g, int b, int a)
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    int i = MvpWindowsApi.mvpSetDrawPolygonFillRgba(windowHandle, r, g, b, a);
                    MvpAPI.ErrorMessage(i);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    int i = MvpWindowsApi.mvpSetDrawPolygonFillRgba(windowHandle, r, g, b, a);
                    MvpAPI.ErrorMessage(i);
                }));
            }
            #endif
        }
        /// <summary>
        /// Call this only after a control is attached and the window is open. It attaches the
        /// callback that matches the attached control type, and does nothing when neither type is
        /// attached.
        /// </summary>
        public void AddMouseCallBack()
        {
            if (mvpControl != null)
            {
                // The delegate is kept in a field, not a local, because native code holds only a
                // function pointer to it. A delegate that nothing managed still references can be
                // garbage-collected while the native window keeps calling it. Keep this field
                // alive for as long as the callback stays attached.
                mouseCallBack = new MvpWindowsApi.MouseCALLBACK(MouseBack);
                MvpWindowsApi.mvpAttachMouseCallback(windowHandle, mouseCallBack);
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                // Same rule as the Windows Forms branch: the field keeps the WPF callback delegate
                // reachable while native code holds its pointer.
                mouseCallBackWPF = new MvpWindowsApi.MouseCALLBACKWPF(MouseBackWPF);
                MvpWindowsApi.mvpAttachMouseCallbackWPF(windowHandle, mouseCallBackWPF);
            }
            #endif
        }

        /// <summary>
        /// Resets the native view pose on the UI thread of whichever control is attached.
        /// </summary>
        public void SetOriginalPose()
        {
            if (mvpControl != null)
            {
                mvpControl.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpSetOriginalPose(windowHandle);
                }));
            }
            #if WPF
            else if (mvpControlWPF != null)
            {
                mvpControlWPF.Dispatcher.Invoke(new Action(() =>
                {
                    int r = MvpWindowsApi.mvpSetOriginalPose(windowHandle);
                }));
            }
            #endif
        }

        /// <summary>
        /// Only ascent is returned; descent, width and height come back through the out parameters.
        /// The native status code is not reported.
        /// </summary>
        public int GetStringExtents(string values, out int descent, out int width, out int height)
        {
            int ascent = 0;
            int r = MvpWindowsApi.mvpGetStringExtents(windowHandle, values, out ascent, out descent, out width, out height);
            return ascent;
        }

        /// <summary>
        /// The stored size is updated together with the native window, so WPF extents and later
        /// queries match the resized window.
        /// </summary>
        internal void ResizeWindow(int row, int column, int width, int height)
        {
            int r = MvpWindowsApi.mvpResizeWindow(windowHandle, row, column, width, height);
            windowWidth = width;
            windowHeight = height;
        }

        public void SetClockWiseDircetion(int direction)
        {
            int r = MvpWindowsApi.mvpSetClockWiseDircetion(windowHandle, direction);
        }


        /// <summary>
        /// Attaching a Windows Forms control selects Control.Invoke for marshaling. If no control
        /// is attached, most display methods do nothing.
        /// </summary>
        internal void Fathcontrol(MvpWindowControl control)
        {
            this.mvpControl = control;
        }

        #if WPF
        /// <summary>
        /// Attaching a WPF control selects Dispatcher.Invoke and the WPF mouse callback path.
        /// </summary>
        internal void Fathcontrol(MvpWindowControlWPF control)
        {
            this.mvpControlWPF = control;
        }
        #endif

        internal void regionToBgrImage(MvpRegions dispRegions, MvpImage image, byte r, byte g, byte b)
        {
        }

        /// <summary>
        /// Frees unmanaged memory that was allocated with AllocHGlobal. A zero pointer is ignored,
        /// and any exception from the free is swallowed. Setting ptr to zero affects only the local
        /// copy.
        /// </summary>
        private void FreeInptr(IntPtr ptr)
        {
            try
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                    ptr = IntPtr.Zero;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
