/*
 * Windows Forms host for an MvpWindow. The constructor creates the window unless in design mode.
 * Init opens it as a child of this control's own handle at 0,0 and sized to the whole control,
 * then attaches the control and the mouse callback. SizeChanged keeps the native window matched to
 * the control size. Handle destruction and finalization stop painting and close it. Native mouse
 * events return through the internal handlers as the public Mvp events, and ImagePart maps a
 * Rectangle onto SetPart and GetPart.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using MelvaRa.WindowsControls.WindowsClasss;

namespace MelvaRa.WindowsControls
{
    /// <summary>
    /// <see cref="UserControl"/> that is responsible for displaying <see cref="MvpWindow"/> instance.
    /// </summary>
    public partial class MvpWindowControl : UserControl
    {
        MvpWindow window;

        /// <summary>
        /// Closing here sets window to null, so the finalizer skips it and the MvpWindow property
        /// then hands out fresh, unopened instances.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            //该控件的句柄被销毁后，关闭此控件Handle所指向的窗口以及指令的控件
            if (!DesignMode)
            {
                if (window != null)
                {
                    window.StopPaint();
                    window.CloseWindow();
                    window = null;
                }
            }
            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// Determine whether user control is in the design mode
        /// 确定用户控制是否处于设计模式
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

        Rectangle imagePart = new Rectangle(0, 0, 640, 480);
        Rectangle windowExtents = new Rectangle(0, 0, 320, 240);
        int borderWidth = 0;
        Color borderColor = Color.Black;

        /// <summary>
        /// Construct Control
        /// 构造控件
        /// </summary>
        public MvpWindowControl()
        {
            InitializeComponent();
            if (DesignMode)
            {
                // In design mode window stays null.
                return;
            }

            window = new MvpWindow();
        }

        ~MvpWindowControl()
        {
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

        public void Init()
        {
            if (DesignMode)
            {
                return;
            }

            // Covers the full control, border ignored, matching the size passed to OpenWindow.
            windowExtents = new Rectangle(0, 0, Width, Height);
            if (window == null)
            {
                // Replaces a window cleared by OnHandleDestroyed, so Init can run again after the
                // handle is recreated.
                window = new MvpWindow();
            }
            // Reading Handle creates the control's handle if it does not exist yet. Row and column
            // 0 place the native child at the control's top-left.
            window.OpenWindow(0, 0, Width, Height, Handle, "", "CSharp");
            window.Fathcontrol(this);  //将控件(MvpWindowControl)的实例传给window里的值
            window.AddMouseCallBack();
        }

        /// <summary>
        /// Retrieve internal MvpWindow instance. Create if necessary.
        /// 检索内部MvpWindow实例。如有必要，创建新的
        /// </summary>
        public MvpWindow MvpWindow
        {
            get
            {
                if (window != null)
                {
                    return window;
                }

                return new MvpWindow();
            }
        }

        /// <summary>
        /// Callbacks
        /// </summary>
        public delegate void MvpMouseEventHandler(object sender, MvpMouseEventArgs e);

        public event MvpMouseEventHandler MvpMouseMove;

        public event MvpMouseEventHandler MvpMouseDown;

        public event MvpMouseEventHandler MvpMouseUp;

        public event MvpMouseEventHandler MvpMouseWheel;

        /// <summary>
        /// 更新窗口内部配置
        /// </summary>
        void UpdateWindowExtents()
        {
            // Insets the extents by the border on every side: a 320 by 240 client area with border
            // 5 gives (5, 5, 310, 230).
            windowExtents = new Rectangle(borderWidth, borderWidth,
                ClientSize.Width - 2 * borderWidth, ClientSize.Height - 2 * borderWidth);
            Refresh();
        }

        /// <summary>
        /// Width of the boundary around MVP window
        /// 设置控件的边框粗细
        /// </summary>
        private int BorderWidth
        {
            get
            {
                return borderWidth;
            }

            set
            {
                borderWidth = value;
                UpdateWindowExtents();
            }
        }

        public Rectangle ImagePart
        {
            get
            {
                // The MvpWindow property never returns null; with no window it reads zeros from a
                // new instance, giving a 1 by 1 rectangle.
                if (MvpWindow != null)
                {
                    int top;
                    int left;
                    int bottom;
                    int right;
                    MvpWindow.GetPart(out top, out left, out bottom, out right);
                    imagePart = new Rectangle(left, top, right - left + 1, bottom - top + 1);
                }

                return imagePart;
            }

            set
            {
                if (value.IsEmpty)
                {
                    // An empty value selects the whole control minus borders: 320 by 240 with
                    // border 0 gives (0, 0, 320, 240).
                    imagePart = new Rectangle(0, 0, Width - 2 * borderWidth, Height - 2 * BorderWidth);
                }
                else
                {
                    imagePart = value;
                }
                UpdatePart();
            }
        }

        private void UpdatePart()
        {
            if (window != null)
            {
                // Inclusive corners, as the WPF control sends them: Left 0 with Width 640 gives right 639.
                window.SetPart(imagePart.Top, imagePart.Left, imagePart.Top + imagePart.Height - 1, imagePart.Left + imagePart.Width - 1);
            }

        }

        /// <summary>
        /// Size of the Mvp window in pixels. Without border, this will be identical to the control size
        /// 单位像素的Mvp窗口的大小，没有边框，这将是等于控制的大小。
        /// </summary>
        [Category("Layout"), Description("Size of the Mvp window in pixels. Without border, this will be identical to the control size")]
        public Size WindowSize
        {
            get
            {
                return windowExtents.Size;
            }

            set
            {
                // Adds the border to both sides: a requested 300 by 200 with border 5 sets the
                // client size to 310 by 210.
                ClientSize = new Size(value.Width + 2 * borderWidth, value.Height + 2 * borderWidth);
                UpdateWindowExtents();
                Refresh();
            }

        }

        private void MvpWindowrControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called from MvpWindow's native mouse callback; the event is raised only when something
        /// has subscribed.
        /// </summary>
        internal void MvpWindowControl_MouseMove(object sender, MvpMouseEventArgs e)
        {
            if (MvpMouseMove != null)
            {
                MvpMouseMove(sender, e);
            }
        }

        internal void MvpWindowControl_MouseUp(object sender, MvpMouseEventArgs e)
        {
            if (MvpMouseUp != null)
            {
                MvpMouseUp(sender, e);
            }
        }

        internal void MvpWindowControl_MouseDown(object sender, MvpMouseEventArgs e)
        {
            if (MvpMouseDown != null)
            {
                MvpMouseDown(sender, e);
            }
        }

        internal void MvpWindowControl_MouseWeel(object sender, MvpMouseEventArgs e)
        {
            if (MvpMouseWheel != null)
            {
                MvpMouseWheel(sender, e);
            }
        }

        //窗口发生改变时透传结果给window
        private void MvpWindowControl_SizeChanged(object sender, EventArgs e)
        {
            // Outside design mode, the bordered extents computed here are replaced by the full
            // control size, and the native window is resized to fill the control from 0,0.
            UpdateWindowExtents();
            Refresh();
            if (DesignMode)
            {
                ;
            }
            else
            {
                windowExtents = new Rectangle(0, 0, Width, Height);
                MvpWindow.ResizeWindow(0, 0, Width, Height);

            }
        }
    }
}
