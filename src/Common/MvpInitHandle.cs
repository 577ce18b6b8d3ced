/*
 * Two static sets of defaults, one for 200 x 200 and one for 3840 x 2160, each single-channel and
 * each with its own pointer-keyed dictionary.
 */
using System;
using System.Collections.Generic;

namespace MelvaRa.Common
{
	public static class MvpInitHandle
	{
		public static int Width = 200;
		public static int Height = 200;
		public static int Channel = 1;
		public static Dictionary<IntPtr, int> cash = new Dictionary<IntPtr, int>();
	}

	public static class MvpInitHandleXL
	{
		public static int Width = 3840;
		public static int Height = 2160;
		public static int Channel = 1;
		public static Dictionary<IntPtr, int> cash = new Dictionary<IntPtr, int>();
	}

}
