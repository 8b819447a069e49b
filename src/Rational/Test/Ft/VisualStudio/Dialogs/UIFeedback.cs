using System;
using System.Threading;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Dialogs
{
	/// <summary>
	/// Progress monitor whose form lives on its own thread with its own message loop, while calls
	/// come from the creating thread.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class UIFeedback : Rational.Test.Ft.Services.IActionMonitor
	{
		/// <summary>
		/// Static handoff. WorkerThreadMethod takes no arguments and reads the instance from here,
		/// so it must be set before the thread starts.
		/// </summary>
		protected static UIFeedback m_UIFeedbackThreaded;

		UIFeedbackInternal m_feedback = null;
		protected IntPtr m_parent;

		private ManualResetEvent m_event;

		/// <summary>
		/// Uses the main window of the development environment as the parent.
		/// </summary>
		public UIFeedback():this( CMDTEHolder.GetInstance().GetMainWindowHWnd()) 
		{
		}
		
		/// <summary>
		/// Threaded Version of Feedbackform
		/// since this class is instanciated into main VS thread.
		/// New modal dialog boxes creates their own message pump thus we create a new thread and
		/// create a new void message pump to make it run at somehow modal
		/// </summary>
		/// <param name="parent">the parent window handle.</param>
		public UIFeedback( IntPtr parent )
		{	
			m_event = new ManualResetEvent(false);
			m_parent = parent;
			// Mono's Windows Forms drive one user-interface thread only, so there the window is
			// shown without a thread of its own.
			if (Type.GetType("Mono.Runtime") != null)
			{
				m_feedback = new UIFeedbackInternal( m_parent );
				m_feedback.Show();
				return;
			}
			m_UIFeedbackThreaded = this;
			Thread thread = new Thread( new ThreadStart(UIFeedback.WorkerThreadMethod));
			thread.Start();
			// Blocks until the worker has built the form. After this, m_feedback is set for every
			// forwarding method below.
			m_event.WaitOne();
		}

		public void StartupFeedback()
		{
			m_feedback = new UIFeedbackInternal( m_parent );
			m_feedback.SetThreaded( true );
			m_feedback.UseTimerProgress( false );
			// we must signal the constructor thread saying the form has been built
			// before the form is shown that way the activate method does is cannot give focus back
			// to the owner while its trying to retrieve the foreground window as the window will
			// still be building
			m_event.Set();
			// In threaded mode Show calls ShowDialog. That runs the message loop on the worker
			// thread and returns only when the form closes.
			m_feedback.Show();
		}

		public static void WorkerThreadMethod()
		{
			m_UIFeedbackThreaded.StartupFeedback();
		}

		/// <summary>
		/// The calls below run on the caller's thread. The form marshals them to its own thread
		/// through Invoke.
		/// </summary>
		public void SetItemCount( int nCount, int nConfidence )
		{
			m_feedback.SetItemCount( nCount, nConfidence );
		}

		public void UpdateProgress( string sMessage )
		{
			m_feedback.UpdateProgress( sMessage );
		}

		public bool IsCanceled()
		{
			return m_feedback.IsCanceled();
		}

		public void CheckCancel()
		{
			m_feedback.CheckCancel();
		}

		public int GetDetailLevel()
		{
			return m_feedback.GetDetailLevel();
		}

		public void Action(string sMessage)
		{
			m_feedback.Action( sMessage );
		}

		public void HighLevel(string sMessage)
		{
			m_feedback.HighLevel( sMessage );
		}

		public void Verbose(string sMessage)
		{
			m_feedback.Verbose( sMessage );
		}

		public void BeginTask(string sTaskText, int size)
		{
			m_feedback.BeginTask( sTaskText, size );
		}

		public void BeginTask(string sTaskText, int size, bool bCanBeCanceled)
		{
			m_feedback.BeginTask( sTaskText, size, bCanBeCanceled );
		}
		public void SubTask(string sSubTaskText, int size)
		{
			m_feedback.SubTask( sSubTaskText, size );
		}

		public void Worked(int size)
		{
			m_feedback.Worked( size );
		}

		public void Done()
		{
			m_feedback.Done();
		}
	}
}
