/*
 * Carries native mouse events to managed handlers through two immutable EventArgs types, one for
 * Windows Forms windows and one for WPF windows, each exposing the button, position and wheel
 * delta. An internal static helper holds the shared mouse callback delegate and a current and
 * previous image. Both argument types can only be built inside the assembly, and every value is
 * fixed at construction.
 */
using System;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MelvaRa.WindowsControls.WindowsClasss;
using MelvaRa;

namespace MelvaRa.WindowsControls.WindowsClasss
{
    internal static  class MvpControlHelper
    {
        /// <summary>
        /// Holding the delegate in a static field keeps it reachable, which the native attach calls
        /// require for as long as it stays attached.
        /// </summary>
        public static MvpWindowsApi.MouseCALLBACK mouseCallBack;
        /// <summary>
        /// Both images start as fresh MvpImage objects, so they are never null before a first
        /// assignment.
        /// </summary>
        public static MvpImage currentImage=new MvpImage();
        public static MvpImage previousImage = new MvpImage();
        private static double _lastdelta = 0;


    }


    public class MvpMouseEventArgs : EventArgs
    {
        public EMouseButtons Button
        {
            get { return button; }
        }

        public double X
        {
            get { return x; }
        }

        public int Clicks
        {
            get { return clicks; }
        }

        public double Y
        {
            get { return y; }
        }

        public int Delta
        {
            get { return delta; }
        }

        readonly EMouseButtons button;
        readonly int clicks;
        readonly double x;
        readonly double y;
        readonly int delta;

        /// <summary>
        /// The properties have no setters, so a handler cannot change what later handlers of the
        /// same event see.
        /// </summary>
        internal MvpMouseEventArgs(EMouseButtons button, int clicks, double x, double y, int delta)
        {
            this.button = button;
            this.clicks = clicks;
            this.x = x;
            this.y = y;
            this.delta = delta;
        }
    }

    public class MvpMouseEventArgsWPF : EventArgs
    {
        public EMouseButtons Button
        {
            get { return button; }
        }

        public double X
        {
            get { return x; }
        }

        public double Y
        {
            get { return y; }
        }

        public int Delta
        {
            get { return delta; }
        }

        readonly EMouseButtons button;
        readonly double x;
        readonly double y;
        readonly int delta;
        //defines the row and column of the mouse click that lays within the displayed region of interest.
        private readonly  double row;
        private readonly double  column;
        public double Row
        {
            get { return row; }
        }
        public double Column
        {
            get { return column; }
        }
        /// <summary>
        /// x and y arrive as int, so X and Y always hold whole numbers although typed double. The
        /// button comes last here, unlike the MvpMouseEventArgs constructor, so argument order must
        /// be matched per type.
        /// </summary>
        internal MvpMouseEventArgsWPF(int x, int y, double row, double column, int delta, EMouseButtons button)
        {
            this.x = x;
            this.y = y;
            this.row = row;
            this.column = column;
            this.delta = delta;
            this.button = button;
        }
    }
}
