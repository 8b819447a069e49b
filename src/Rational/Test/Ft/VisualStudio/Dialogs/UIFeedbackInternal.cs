using System;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.VisualStudio.Dialogs
{
	/// <summary>
	/// action monitor wrapper around the progress feedback form
	/// </summary>
	internal class UIFeedbackInternal : Rational.Test.Ft.Services.IActionMonitor
	{
		/// <summary>
		/// private form
		/// </summary>
		private UIFeedbackForm m_form;
		/// <summary>
		/// constant for progress size
		/// </summary>
		public const int POINT_COUNT = 100;
		/// <summary>
		/// the progress size in percent
		/// </summary>
		double m_fTotalProgress;
		/// <summary>
		/// Defaults are count 5 and confidence 1 until SetItemCount is called.
		/// </summary>
		int m_nCount;
		int m_nConfidence;
		/// <summary>
		/// the progress indicator position.
		/// </summary>
		double m_fIncrementBy;
		/// <summary>
		/// we track whether we should enable the cancel button.
		/// </summary>
		bool m_bThreaded = false;

		/// <summary>
		/// construktor with parent window handle parameter.
		/// </summary>
		/// <param name="parent">the parent window handle.</param>
		public UIFeedbackInternal( IntPtr parent ) 
		{
			m_form = new UIFeedbackForm( parent );
			m_fTotalProgress = 0;
			m_nConfidence = 1;
			m_nCount = 5;
			m_form.EnableCancel( false );		// disable cancelbutton by default
		}

		/// <summary>
		/// construktor for parentless FeedbackForm.
		/// </summary>
		public UIFeedbackInternal() 
		{
			m_form = new UIFeedbackForm();
			m_fTotalProgress = 0;
			m_nConfidence = 1;
			m_nCount = 5;
			m_form.EnableCancel( false );		// disable cancelbutton by default
		}

		/// <summary>
		/// we track whether the form is controlled by another thread.
		/// if task is canceled we need this information to ensure cancel-button handling
		/// </summary>
		/// <param name="bThreaded">whether the form runs in its own thread.</param>
		public void SetThreaded( bool  bThreaded )
		{
			m_bThreaded = bThreaded;
			// Threaded mode also enables the cancel button, since only then can the form react
			// while the task runs.
			m_form.EnableCancel(bThreaded);
		}

		/// <summary>
		/// if a dlg is in use and progress is not communicated correctly we use timer progress to indicate something
		/// like progress.
		/// </summary>
		/// <param name="bUseTimerProgress">whether the timer drives the progress bar.</param>
		public void UseTimerProgress( bool bUseTimerProgress )
		{
			m_form.UseTimerProgress( bUseTimerProgress );
		}


		/// <summary>
		/// enable/disable the cancel button.
		/// </summary>
		/// <param name="bCancel">determines the button activiation.</param>
		public void EnableCancel( bool bCancel )
		{
			m_form.EnableCancel( bCancel );
		}

		/// <summary>
		/// show the UIFeedbackForm.
		/// </summary>
		public void Show()
		{
			m_form.Activate();
			m_form.BringToFront();
			m_form.Refresh();
			// When threaded, ShowDialog blocks this thread and runs the form's message loop.
			// Otherwise Show returns at once.
			if (m_bThreaded)
			{
				m_form.ShowDialog();
			}
			else
			{
				m_form.Show();
			}
		}

		/// <summary>
		/// initial first layer progress.
		/// </summary>
		/// <param name="nCount">progress percentage last time it was measured.</param>
		/// <param name="nConfidence">the confidence level for the feedback-dlg.</param>
		public void SetItemCount(int nCount, int nConfidence)
		{
			m_nConfidence = nConfidence;
			m_nCount = nCount;
		}

		/// <summary>
		/// updates the progressbar meter and the status message.
		/// </summary>
		/// <param name="sMessage">status message</param>
		public void UpdateProgress(string sMessage)
		{
			// A count of 0 becomes 1, so the integer divisions below never divide by zero.
			if (m_nCount == 0)
			{
				m_nCount = 1;
			}
			if (m_nConfidence == 3)
			{
				// The division is on integers before it is stored as a double. With count 3 the
				// step is 33, and the total goes 33, 66, 99.
				m_fIncrementBy = POINT_COUNT/m_nCount;
				m_fTotalProgress += m_fIncrementBy;
			}
			else if ((m_nConfidence == 2) || (m_nConfidence == 1))
			{
				// Below 70 the step is 70/m_nCount in integer division; a count of 5 gives 14.
				// Between 90 and 95 the step grows by one on each call. Any other confidence value
				// keeps the previous step.
				if (m_fTotalProgress < 70)
				{
					m_fIncrementBy = 70/m_nCount;
				}
				else if (m_fTotalProgress < 80)
				{
					m_fIncrementBy = 5;
				}
				else if (m_fTotalProgress < 90)
				{
					m_fIncrementBy = 3;
				}
				else if (m_fTotalProgress < 95)
				{
					m_fIncrementBy += 1;
				}
				m_fTotalProgress += m_fIncrementBy;
			}
			if( m_form != null )
			{
				// The step is at least 1, so every message moves the bar.
				if (m_fIncrementBy <= 0.0)
				{
					m_fIncrementBy = 1.0;
				}
				// Once the total reaches 100 the step becomes 100. WorkedEventHandler applies only
				// steps that keep Value below 100.
				if ((int)m_fTotalProgress >= POINT_COUNT)
				{
					m_fIncrementBy = POINT_COUNT;
				}
				// ERROR if m_fIncrementBy is larger than 100 we will break the progress bar. It will be wrong stretched.
				m_form.Worked( (int)m_fIncrementBy );

			}
			m_form.SetText( sMessage );
		}

		/// <summary>
		/// pending request on cancel button clicked.
		/// </summary>
		/// <returns>if the cancel button has been clicked.</returns>
		public bool IsCanceled()
		{
			if ( m_form != null)
			{
				return m_form.IsCanceled();
			}
			return false;
		}

		/// <summary>
		/// check if the user canceled a running task.
		/// </summary>
		public void CheckCancel()
		{
			if (m_form != null)
			{
				if ( m_form.IsCanceled() )
				{
					// Throwing lets long operations unwind from wherever they poll for cancel.
					throw new RationalCMInterruptedException( Message.Fmt( "uifeedback.interrupt" ));
				}
			}
		}

		public int GetDetailLevel()
		{
			// Fixed detail level. Action, HighLevel and Verbose are all handled the same way
			// below.
			return 3;
		}

		public void Action(string sMessage)
		{
			UpdateProgress( sMessage );
		}

		public void HighLevel(string sMessage)
		{
			UpdateProgress( sMessage );
		}

		public void Verbose(string sMessage)
		{
			UpdateProgress( sMessage );
		}	

		public void BeginTask(string sTaskText, int size)
		{
			m_form.BeginTask( sTaskText, size );
		}

		public void BeginTask(string sTaskText, int size, bool bCanBeCanceled)
		{
			m_form.BeginTask( sTaskText, size, bCanBeCanceled );
		}
		
		public void SubTask(string sSubTaskText, int size)
		{
			m_form.SubTask( sSubTaskText, size );
		}

		public void Worked(int size)
		{
			m_form.Worked( size );
		}

		public void Done()
		{
			m_form.Done();
		}
	}
}
