namespace BririDex
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The user32 calls that lay the browser window over the main window's content.
	/// </summary>
	internal static class Win32
	{
		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int X;
			public int Y;

			public POINT(System.Windows.Point point)
			{
				X = (int)point.X;
				Y = (int)point.Y;
			}
		}

		[DllImport("user32.dll")]
		public static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

		[DllImport("user32.dll")]
		public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
	}

	/// <summary>
	/// The browser control's automation object, late bound, for the page zoom.
	/// </summary>
	[ComImport]
	[Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	internal interface IWebBrowser2
	{
		[DispId(502)]
		void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, IntPtr pvaOut);
	}

	internal enum OLECMDID
	{
		OLECMDID_OPTICAL_ZOOM = 63
	}

	internal enum OLECMDEXECOPT
	{
		OLECMDEXECOPT_DONTPROMPTUSER = 2
	}
}
