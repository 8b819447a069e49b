using System;

namespace Rational.Test.Ft.Sys.Graphical
{
	public class Win32Layer
	{
		public static void ShowWindow(System.IntPtr topWindow, int nCmdShow) { throw new System.NotImplementedException(); }
		public static void SendMessage(System.IntPtr arg0, int wM_SYSCOMMAND, int sC_MINIMIZE, int arg3) { throw new System.NotImplementedException(); }
		public static bool IsIconic(System.IntPtr hwnd) { throw new System.NotImplementedException(); }
		public static bool IsWindowVisible(System.IntPtr hWnd) { throw new System.NotImplementedException(); }
		public static bool IsZoomed(System.IntPtr hWnd) { throw new System.NotImplementedException(); }
	}
}
