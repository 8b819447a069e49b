/*
 * Minimizes, hides or restores the IDE main window around recording and playback, according to
 * per-user preferences kept in the preference store. SetToRecord and SetToPlayback apply the
 * chosen mode before the run. SetToAfterRecord and SetToAfterPlayback undo it, so calls are
 * expected in matching pairs. When debug is set, playback uses the debug preference instead. The
 * constructor publishes the latest instance through a static field that GetInstance returns.
 */
using System;
using System.Runtime.InteropServices;
using EnvDTE;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Controls the IDE main window during recording and playback.
	/// </summary>
	internal class IDEModes : IIDEModes
	{
		/// <summary>
		/// Window-mode codes that are stored in the preferences. Zero is reserved as NOT_SET, so
		/// every mode code is nonzero.
		/// </summary>
		private const int MINIMIZE_RESTORE	= 1;
		private const int NONE				= 2;
		private const int MINIMIZE			= 3;
		private const int HIDE				= 4;
    
		private const int SW_SHOWMINIMIZED = 2;


		private const int	RECORD_DEFAULT		= MINIMIZE_RESTORE;
		private const int	PLAYBACK_DEFAULT	= MINIMIZE_RESTORE;
		private const int	DEBUG_DEFAULT		= NONE;

		private const string	RECORD_START_OPTION		= "record.start";
		private const string	PLAYBACK_START_OPTION	= "playback.start";
		private const string	DEBUG_START_OPTION		= "debug.start";
		/// <summary>
		/// The preference store returns 0 for a missing or non-integer value, which the getters
		/// treat as unset and replace with the default.
		/// </summary>
		private const int	NOT_SET				= 0;

		/// <summary>
		/// Holds the most recently constructed instance. It is null until the constructor has run.
		/// </summary>
		private static IDEModes wm;
        private static PreferenceStore store = PreferenceStore.GetPreferenceStore();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SetForegroundWindow(IntPtr hwnd);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		static extern IntPtr GetLastActivePopup(IntPtr hwnd);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		static extern bool ShowOwnedPopups(IntPtr hwnd, bool bShow);

		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		static extern IntPtr GetParent(IntPtr hwnd);

		[DllImport("user32.dll")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_RESTORE = 0xF120;

		private bool maximized;
		private DTE dte;
		private bool isDebug;
		public IDEModes(DTE dte)
		{
			wm = this;
			this.dte = dte;
		}
		public static IDEModes GetInstance()
		{
			return wm;
		}

		/// <summary>
		/// Reads the record mode from the store and falls back to minimize-and-restore when the
		/// value is 0. The playback and debug getters follow the same pattern.
		/// </summary>
		public int GetRecordValue()
		{
			int actionMode = store.GetInt(RECORD_START_OPTION);
			if (actionMode == NOT_SET)
				actionMode = RECORD_DEFAULT;
			return actionMode;
		}
		public int GetPlaybackValue()
		{
			int actionMode = store.GetInt(PLAYBACK_START_OPTION);
			if (actionMode == NOT_SET)
				actionMode = PLAYBACK_DEFAULT;
			return actionMode;
		}
		public int GetDebugValue()
		{
			int actionMode = store.GetInt(DEBUG_START_OPTION);
			if (actionMode == NOT_SET)
				actionMode = DEBUG_DEFAULT;
			return actionMode;
		}

		public int GetRecordValueDefault()
		{
			return RECORD_DEFAULT;
		}
		public int GetPlaybackValueDefault()
		{
			return PLAYBACK_DEFAULT;
		}
		public int GetDebugValueDefault()
		{
			return DEBUG_DEFAULT;
		}

		public void SetRecordValue(int actionMode)
		{
			store.SetValue(RECORD_START_OPTION, actionMode);
		}
		public void SetPlaybackValue(int actionMode)
		{
			store.SetValue(PLAYBACK_START_OPTION, actionMode);
		}
		public void SetDebugValue(int actionMode)
		{
			store.SetValue(DEBUG_START_OPTION, actionMode);
		}
		public void SetDebug (bool debugmode)
		{
			this.isDebug = debugmode;
		}
		public bool IsDebug ()
		{
			return isDebug;
		}
		public void SetToRecord()
		{
			int actionMode = GetRecordValue();
			Set(actionMode);
		}

		public void SetToAfterRecord()
		{
			int actionMode = GetRecordValue();
			Reset(actionMode);

		}

		public void SetToPlayback()
		{
			// The debug flag decides which preference is used, so it must not change between
			// SetToPlayback and SetToAfterPlayback, or the undo step could use a different mode.
			int actionMode = isDebug?GetDebugValue():GetPlaybackValue();
			Set(actionMode);
		}

		public void SetToAfterPlayback()
		{
			int actionMode = isDebug?GetDebugValue():GetPlaybackValue();
			Reset(actionMode);

		}

		public void Activate()
		{
			dte.MainWindow.Activate();
		}

		public void SetVisible(bool visible)
		{
			int nCmdShow = visible ? Rational.Test.Ft.Sys.NativeConstants.SW_SHOW :
				Rational.Test.Ft.Sys.NativeConstants.SW_HIDE;
			IntPtr topWindow = IntPtr.Zero;
			// Walks up the parent chain from the main window to find the topmost window, then
			// shows or hides that window together with its owned popups.
			for (IntPtr hwnd = dte.MainWindow.HWnd;
				hwnd != IntPtr.Zero; hwnd = GetParent(hwnd))
			{
				topWindow = hwnd;
			}
			if (topWindow != IntPtr.Zero)
			{
				Win32Layer.ShowWindow(topWindow, nCmdShow);
				ShowOwnedPopups(topWindow, visible);
			}
		}

        public void Minimize()
        {
            Win32Layer.SendMessage(dte.MainWindow.HWnd, WM_SYSCOMMAND, SC_MINIMIZE, 0);
        }

        public void Maximize()
        {
            Win32Layer.SendMessage(dte.MainWindow.HWnd, WM_SYSCOMMAND, SC_MAXIMIZE, 0);
        }

        public void Restore()
        {
            IntPtr hwnd = dte.MainWindow.HWnd;
            // Sends a restore command only when the window is minimized. After that it brings the
            // window to the foreground and activates it.
            if (Win32Layer.IsIconic(hwnd))
            {
                Win32Layer.SendMessage(hwnd, WM_SYSCOMMAND, SC_RESTORE, 0);
            }
            SetForegroundWindow((IntPtr)((Int64)hwnd | 0x1L)); 
			this.Activate();
        }
		private void Set(int actionMode)
		{
			switch (actionMode)
			{
				case MINIMIZE_RESTORE:
					// Records whether the window was maximized before minimizing it. Reset then
					// only calls Restore for this mode.
					maximized = GetMaximized();
					SetMinimized (true);
					break;
				case MINIMIZE:
					SetMinimized (true);
					break;
				case HIDE:
					SetVisible (false);
					break;
				case NONE:
					return;
			}
		}
		private void Reset(int actionMode)
		{
			switch (actionMode)
			{
				case MINIMIZE_RESTORE:
					Restore();
					break;
				case MINIMIZE:
					// A window that was minimized without restore is left minimized after the run.
					break;
				case HIDE:
					SetVisible (true);
					break;
				case NONE:
					break;
			}
		}

		private bool GetMaximized()
		{
			IntPtr hWnd = dte.MainWindow.HWnd;
			// The window counts as maximized only when it is both visible and zoomed.
			return Win32Layer.IsWindowVisible(hWnd) && Win32Layer.IsZoomed(hWnd);
		}

		private void SetMaximized(bool maximized)
		{
			this.Restore();
			if (maximized)
				this.Maximize();
		}
		/// <summary>
		/// Minimizes the window when the argument is true and restores it otherwise.
		/// </summary>
		private void SetMinimized(bool minimized)
		{
			if (minimized)
				this.Minimize();
			else
				this.Restore();
		}
	}
}
