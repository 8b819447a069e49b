/*
 * Only Forms of this process respond, and every show command but SW_HIDE just makes one visible,
 * unlike the Windows calls of these names, which act on any window.
 */
using System;
using System.Windows.Forms;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Window calls on the windows of this process, by handle: show or hide, minimize, maximize
	/// and restore through WM_SYSCOMMAND, and their state.
	/// </summary>
	public class Win32Layer
	{
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_MINIMIZE = 0xF020;
		private const int SC_MAXIMIZE = 0xF030;
		private const int SC_RESTORE = 0xF120;

		private static Form FormOf(IntPtr hwnd)
		{
			return Control.FromHandle(hwnd) as Form;
		}

		public static void ShowWindow(IntPtr hwnd, int nCmdShow)
		{
			Form form = FormOf(hwnd);
			if (form != null)
				form.Visible = nCmdShow != NativeConstants.SW_HIDE;
		}

		public static void SendMessage(IntPtr hwnd, int message, int wParam, int lParam)
		{
			Form form = FormOf(hwnd);
			if (form == null || message != WM_SYSCOMMAND)
				return;
			if (wParam == SC_MINIMIZE)
				form.WindowState = FormWindowState.Minimized;
			else if (wParam == SC_MAXIMIZE)
				form.WindowState = FormWindowState.Maximized;
			else if (wParam == SC_RESTORE)
				form.WindowState = FormWindowState.Normal;
		}

		public static bool IsIconic(IntPtr hwnd)
		{
			Form form = FormOf(hwnd);
			return form != null && form.WindowState == FormWindowState.Minimized;
		}

		public static bool IsZoomed(IntPtr hwnd)
		{
			Form form = FormOf(hwnd);
			return form != null && form.WindowState == FormWindowState.Maximized;
		}

		public static bool IsWindowVisible(IntPtr hwnd)
		{
			Form form = FormOf(hwnd);
			return form != null && form.Visible;
		}
	}
}
