/*
 * Hosts an MvpWindow, a native drawing window, inside a WPF UserControl. The constructor only
 * creates the MvpWindow. Init opens it as a child of the hosting Window's handle, placed over this
 * control in pixels, then attaches this control and the mouse callback. layoutupdate repeats the
 * same geometry to resize the native window. Native mouse events come back through the internal
 * handlers and are raised again as the public Mvp events. ImagePart translates between a Rect and
 * the inclusive corners kept by SetPart and GetPart.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using MelvaRa;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.WindowsControls.WindowsClasss;
using System.Windows.Controls;
using Grid = System.Windows.Controls.Grid;
using Point = System.Windows.Point;
using System.Windows.Media;

namespace MelvaRa
{
    /// <summary>
    /// <see cref="UserControl"/> that is responsible for displaying <see cref="MvpWindow"/> instance.
    /// </summary>
    public partial class MvpWindowControlWPF : UserControl
    {
        /// <summary>
        /// The getter rebuilds the Rect from the inclusive corners that GetPart caches, so width is
        /// right - left + 1: left 0 and right 639 give 640. Because window is created in the
        /// constructor, this normally replaces the stored value, and before any SetPart the zeros
        /// give a 1 by 1 rect.
        /// </summary>
        public Rect ImagePart
        {
            get
            {
                if (window != null)
                {
                    int top;
                    int left;
                    int bottom;
                    int right;
                    window.GetPart(out top, out left, out bottom, out right);
                    imagePart = new Rect(left, top, right - left + 1, bottom - top + 1);
                }

                return imagePart;
            }
            set
            {
                // Each component is truncated to a whole number, so a Left of 10.7 becomes 10
                // before it is sent to the window.
                imagePart = new Rect((int)value.Left, (int)value.Top,(int)value.Width, (int)value.Height);
                UpdatePart();
            }
        }


        private void UpdatePart()
        {
            if (window != null)
            {
                // Converts width and height back to inclusive corners: Top 0 with Height 480 gives
                // bottom 479.
                window.SetPart((int)imagePart.Top, (int)imagePart.Left, (int)(imagePart.Top + imagePart.Height - 1), (int)(imagePart.Left + imagePart.Width - 1));
            }

        }


        /// <summary>
        /// Callbacks
        /// </summary>
        public delegate void MvpMouseEventHandler(object sender, MvpMouseEventArgsWPF e);

        public event MvpMouseEventHandler MvpMouseMove;

        public event MvpMouseEventHandler MvpMouseDown;

        public event MvpMouseEventHandler MvpMouseUp ;

        public event MvpMouseEventHandler MvpMouseWheel;


        /// <summary>
        /// The actual MVP window used for display
        /// </summary>
        public MvpWindow window=null;
        /// <summary>
        /// Returned only while window is null.
        /// </summary>
        private Rect imagePart = new Rect(0, 0, 640, 480);

        /// <summary>
        /// Determine whether user control is in the design mode
        /// </summary>
        protected bool DesignMode
        {
            get
            {
                bool returnValue = false;
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                {
                    returnValue = true;
                }
                else if (Process.GetCurrentProcess().ProcessName.ToUpper().Equals("DEVENV"))
                {
                    returnValue = true;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Construct Control
        /// </summary>
        public MvpWindowControlWPF()
        {
            InitializeComponent();
            this.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            // The window is created here but stays unopened until Init runs.
            window = new MvpWindow();
        }

        ~MvpWindowControlWPF()
        {
            // In design mode no native window is closed.
            if (DesignMode)
            {
                return;
            }
            if (window != null)
            {
                window.StopPaint();
                window.CloseWindow();
                window = null;
            }
        }

        /// <summary>
        /// Retrieve internal MvpWindow instance. Create if necessary.
        /// </summary>
        public MvpWindow MvpWindow
        {
            get
            {
                if (window != null)
                {
                    return window;
                }

                // This instance is neither stored nor opened, so each call while window is null
                // returns a different, unopened object.
                return new MvpWindow();
            }
        }


        public void Init()
        {
            // Init must run once the control is shown in a Window, because the HwndSource handle
            // becomes the native window's parent.
            var hwnd = PresentationSource.FromDependencyObject(this) as System.Windows.Interop.HwndSource;
            var window_handle = hwnd.Handle;

            //  获取ReanderWindow所在最外层窗口句柄（即Grid窗口）
            //  得到外层窗口的实例，ReanderWindow的实际位置是相对于Window的位置决定的
            #region "获取RenderWindow所在最外层窗口句柄（即Grid窗口）并获取窗口位置大小"
            DependencyObject parentObject = System.Windows.Media.VisualTreeHelper.GetParent(this);
            parentObject = System.Windows.Media.VisualTreeHelper.GetParent(this);
            // 得到最外层窗体
            while (parentObject !=null && !(parentObject is System.Windows.Window))
            {
                parentObject = System.Windows.Media.VisualTreeHelper.GetParent(parentObject);
            }

            // If no Window ancestor exists, Init does nothing and the native window stays
            // unopened.
            if (parentObject is System.Windows.Window)
            {
                // 坐标转换
                GeneralTransform gt = this.TransformToAncestor(parentObject as System.Windows.Window);
                // the area
                Point p = gt.Transform(new Point(0, 0));
                // Transforming both corners includes any scaling between this control and the
                // Window: ActualWidth 400 under a 1.5 scale gives realwidth 600 and widthScaleWPF
                // 1.5, which MouseBackWPF later divides by.
                Point p2 = gt.Transform(new Point(ActualWidth, ActualHeight));
                double realwidth = p2.X - p.X;
                double realheight = p2.Y - p.Y;
                //计算缩放比例
                double X_ScaleRatio, Y_ScaleRatio;
                getScreenRatio(out X_ScaleRatio, out Y_ScaleRatio);
                //计算横向和纵向缩放比
                window.widthScaleWPF = (double)realwidth / ActualWidth;
                window.heightScaleWPF = (double)realheight / ActualHeight;

                // WPF units are multiplied by the DPI ratio to get pixels, and 2 is added to each
                // size: at 144 DPI, p.X 100 becomes column 150 and realwidth 600 becomes width
                // 902.
                window.OpenWindow((int)(p.Y * Y_ScaleRatio), (int)(p.X * X_ScaleRatio), (int)(realwidth * X_ScaleRatio + 2), (int)(realheight * Y_ScaleRatio + 2), window_handle, "", "CSharp");
                window.Fathcontrol(this);  //将控件的实例传给其内部的值
                // AddMouseCallBack picks its callback from the attached control, so Fathcontrol
                // has to come first.
                window.AddMouseCallBack();
            }
            #endregion
        }


        /// <summary>
        /// Called from MvpWindow's native mouse callback; the event is raised only when something
        /// has subscribed.
        /// </summary>
        internal void MvpWindowControl_MouseMove(object sender, MvpMouseEventArgsWPF e)
        {
            if (MvpMouseMove != null)
            {
                MvpMouseMove(sender, e);
            }
        }

        internal void MvpWindowControl_MouseUp(object sender, MvpMouseEventArgsWPF e)
        {
            if (MvpMouseUp != null)
            {
                MvpMouseUp(sender, e);
            }
        }


        internal void MvpWindowControl_MouseDown(object sender, MvpMouseEventArgsWPF e)
        {
            if (MvpMouseDown != null)
            {
                MvpMouseDown(sender, e);
            }
        }

        internal void MvpWindowControl_MouseWeel(object sender, MvpMouseEventArgsWPF e)
        {
            if (MvpMouseWheel != null)
            {
                MvpMouseWheel(sender, e);
            }
        }



        /// <summary>
        /// 三个层次控件，需要在UserControl控件更新时，将子窗口的位置做相应的更新
        /// </summary>
        /// <param name="sender">子控件里的ReandWindows对象</param>
        /// <param name="e"></param>
        private void layoutupdate(object sender, EventArgs e)
        {
            // Does the same geometry as Init, but calls ResizeWindow instead of OpenWindow.
            // ResizeWindow also updates the stored size that MvpWindow uses for WPF extents.
            if (DesignMode)
            {
                return;
            }
            DependencyObject parentObject = System.Windows.Media.VisualTreeHelper.GetParent(this);
            parentObject = System.Windows.Media.VisualTreeHelper.GetParent(this);
            // 得到最外层窗体
            while (parentObject != null && !(parentObject is System.Windows.Window))
            {
                parentObject = System.Windows.Media.VisualTreeHelper.GetParent(parentObject);
            }
            //捕获布局的最外层Window的窗口改变事件布局变化的事件
            if (parentObject is System.Windows.Window)
            {
                // 坐标变换对象
                GeneralTransform gt = this.TransformToAncestor(parentObject as System.Windows.Window);
                // the area 将控件左上和右下的x,y坐标更具坐标变换对象转化为Point类
                Point p = gt.Transform(new Point(0, 0));
                Point p2 = gt.Transform(new Point(ActualWidth, ActualHeight));
                // 传给Mvp .net框架使用的矩形框面积
                double realwidth = p2.X - p.X;
                double realheight = p2.Y - p.Y;
                //计算横向和纵向缩放比
                window.widthScaleWPF = (double)realwidth / ActualWidth;
                window.heightScaleWPF = (double)realheight / ActualHeight;
                double x_ScaleRatio, y_ScaleRatio;
                //求出dpi的缩放比例
                getScreenRatio(out x_ScaleRatio, out y_ScaleRatio);
                //重新设置窗口的大小
                window.ResizeWindow((int)(p.Y * y_ScaleRatio), (int)(p.X * x_ScaleRatio), (int)(realwidth * x_ScaleRatio + 2), (int)(realheight * y_ScaleRatio + 2));
            }

        }


        /// <summary>
        /// 根据电脑的分辨率，计算dpi缩放比例
        /// </summary>
        /// <param name="scaleRatioX">X方向的缩放因数</param>
        /// <param name="scaleRatioY">y方向的缩放因数</param>
        public void getScreenRatio(out double scaleRatioX, out double scaleRatioY)
        {
            // 1 is the value for 96 DPI, where WPF units equal pixels.
            scaleRatioX = 1;
            scaleRatioY = 1;
            // A Graphics for a zero handle reads the screen DPI: 120 DPI gives a ratio of 1.25.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // Get resolution when running the app.
                float dx = g.DpiX;
                float dy = g.DpiY;
                scaleRatioX = dx / 96;

                scaleRatioY = dy / 96;
            }
        }
    }
}
