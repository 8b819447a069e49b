using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.VisualStudio.Dialogs
{
	/// <summary>
	/// GUI class to generate a progress bar during long running tasks
	/// </summary>
	internal class UIFeedbackForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.Timer timerProgress;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelSubTask;
		private System.Windows.Forms.Button m_cancelButton;

		/// <summary>
		/// If line operation is canceled this value is set to true.
		/// </summary>
		bool m_bCanceled = false;
		/// <summary>
		/// Task will be executed in a seperate thread.
		/// </summary>
		bool m_bThreaded;
		/// <summary>
		/// These fields pass arguments to the *EventHandler methods run through Invoke. An
		/// EventHandler carries no arguments of its own.
		/// </summary>
		bool m_bCanBeCanceled;
        int m_nSize;
        string m_sMessage;
        string m_sTaskText;
        string m_sSubTaskText;

		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern IntPtr SetParent(
			IntPtr hWndChild,	// handle to window
			IntPtr hWndNewParent 	// new parent window
			);	// to enable the cancel button modeless

		public UIFeedbackForm() 
		{
			InitializeComponent();
            InitControlText();
		}

		/// <summary>
		/// Overrides the designer default, which starts the timer enabled.
		/// </summary>
		public void UseTimerProgress( bool bUseTimerProgress )
		{
			this.timerProgress.Enabled = bUseTimerProgress;
		}

        public UIFeedbackForm(IntPtr parent) 
		{
			InitializeComponent();
            InitControlText();
            // Reading Handle creates the window handle. That handle must exist before SetParent
            // reparents the form under the given window.
            SetParent(this.Handle,parent);
		}

		public void SetThreaded( bool  bThreaded )
		{
			this.m_bThreaded = bThreaded;
		}

		public void EnableCancel( bool bCancel )
		{
			this.m_cancelButton.Enabled = bCancel;
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.labelInfo = new System.Windows.Forms.Label();
			this.timerProgress = new System.Windows.Forms.Timer(this.components);
			this.labelSubTask = new System.Windows.Forms.Label();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(8, 120);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(288, 12);
			this.progressBar.TabIndex = 0;
			// 
			// labelInfo
			// 
			this.labelInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelInfo.Location = new System.Drawing.Point(8, 8);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(384, 47);
			this.labelInfo.TabIndex = 1;
			// 
			// timerProgress
			// 
			this.timerProgress.Enabled = true;
			this.timerProgress.Tick += new System.EventHandler(this.timerProgress_Tick);
			// 
			// labelSubTask
			// 
			this.labelSubTask.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSubTask.Location = new System.Drawing.Point(8, 64);
			this.labelSubTask.Name = "labelSubTask";
			this.labelSubTask.Size = new System.Drawing.Size(384, 46);
			this.labelSubTask.TabIndex = 2;
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cancelButton.Location = new System.Drawing.Point(304, 120);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Size = new System.Drawing.Size(80, 24);
			this.m_cancelButton.TabIndex = 3;
			this.m_cancelButton.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// UIFeedbackForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 154);
			this.ControlBox = false;
			this.Controls.Add(this.labelSubTask);
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.m_cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "UIFeedbackForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion

        private void InitControlText()
        {
            this.Text = Util.Message.Fmt("vs.uifeedbackform.title");
            this.m_cancelButton.Text = Util.Message.Fmt("vs.uifeedbackform.cancel");
            // The cancel button stays hidden until BeginTask is called with bCanBeCanceled true.
            this.m_cancelButton.Visible = false;
        }


        /// <summary>
        /// Control.Invoke calls an EventHandler with this form as sender and empty arguments.
        /// Values therefore arrive through fields set just before the Invoke.
        /// </summary>
        public void SetTextEventHandler( object sender, System.EventArgs e )
		{
			UIFeedbackForm dlg = (UIFeedbackForm)sender;
			dlg.labelInfo.Text = this.m_sMessage;
		}

		public void SetText( string sMessage)
		{
			if (this.InvokeRequired) 
			{
				System.EventHandler handler = new System.EventHandler( SetTextEventHandler);
				// The field must be written before Invoke. Invoke waits until the handler has run
				// on the form's thread.
				this.m_sMessage = sMessage;
				this.Invoke( handler );
			} 
			else 
			{
				this.labelInfo.Text = sMessage;
			}
		}

        public void BeginTaskEventHandler( object sender, System.EventArgs e )
		{
			UIFeedbackForm dlg = (UIFeedbackForm)sender;

			this.labelInfo.Text = this.m_sTaskText;
			dlg.m_cancelButton.Visible = this.m_bCanBeCanceled;
			// A size of -1 means the total is unknown. The bar is scaled to 100 and the timer
			// cycles it.
			if (this.m_nSize == -1) 
			{
				// Not providing a total size; keep working
				// until we are done.
				dlg.progressBar.Maximum = 100;
				dlg.timerProgress.Enabled = true;
			}
			else
			{
				// We have a finite amount of work to do;
				// we get a progress reading on our work.
				dlg.progressBar.Maximum = this.m_nSize;
				dlg.timerProgress.Enabled = false;
			}
		}

		public void BeginTask(string sTaskText, int nSize)
		{
			this.BeginTask( sTaskText, nSize, false );
		}

		public void BeginTask(string sTaskText, int nSize, bool bCanBeCanceled)
		{
			if (this.InvokeRequired) 
			{
				System.EventHandler threadedHandler = new System.EventHandler( BeginTaskEventHandler);
				this.m_sTaskText = sTaskText;
				// m_nSize is shared by BeginTask, SubTask and Worked as their handoff field.
				this.m_nSize = nSize;
				this.m_bCanBeCanceled = bCanBeCanceled;
				this.Invoke( threadedHandler );
				// In this path the Show and Activate block below is not run from the calling
				// thread.
				return;
			} 
			else 
			{
				this.labelInfo.Text = sTaskText;
				this.m_cancelButton.Visible = bCanBeCanceled;
				if (nSize == -1) 
				{
					// Not providing a total size; keep working
					// until we are done.
					this.progressBar.Maximum = 100;
					this.timerProgress.Enabled = true;
				}
				else
				{
					// We have a finite amount of work to do;
					// we get a progress reading on our work.
					this.progressBar.Maximum = nSize;
					this.timerProgress.Enabled = false;
				}
			}
			// Any exception while showing is swallowed, so the task carries on without the window.
			try
			{
				base.Show();
				Activate();
				BringToFront();
				Refresh();
			}
			catch( System.Exception )
			{}
		}

		public void SubTaskEventHandler( object sender, System.EventArgs e )
		{
			UIFeedbackForm dlg = (UIFeedbackForm)sender;
			dlg.labelSubTask.Text = this.m_sSubTaskText;
			// A ProgressBar Value outside 0..Maximum throws ArgumentOutOfRangeException. The added
			// size must keep the sum inside that range.
			dlg.progressBar.Value = dlg.progressBar.Value + this.m_nSize;
		}

		public void SubTask(string sSubTaskText, int nSize )
		{
			if (this.InvokeRequired) 
			{
				System.EventHandler threadedHandler = new System.EventHandler( SubTaskEventHandler);
				this.m_sSubTaskText = sSubTaskText;
				this.m_nSize = nSize;
				this.Invoke( threadedHandler );
			} 
			else 
			{
				labelSubTask.Text = sSubTaskText;
				progressBar.Value += nSize;
				Refresh();
			}
		}

		public void WorkedEventHandler( object sender, System.EventArgs e )
		{
			UIFeedbackForm dlg = (UIFeedbackForm)sender;
			// Protect for values greater than 100, or than a smaller maximum, this may happen for activation 
			// In rare cases activation counter may counter more than 100 messages.
			// In this case we do nothing. We will finish the activation successfully even without the right progress bar indication.

			if (dlg.progressBar.Value + m_nSize < 100 && dlg.progressBar.Value + m_nSize <= dlg.progressBar.Maximum)
			{
				dlg.progressBar.Value = dlg.progressBar.Value + this.m_nSize;
			}
		}

		public void Worked( int nSize )
		{
			if ( this.InvokeRequired)
			{
				System.EventHandler threadedHandler = new System.EventHandler (WorkedEventHandler);
				m_nSize = nSize;
				this.Invoke(threadedHandler);
			}
			else
			{
				// The same check as on the form's own thread, so a total past the bar is not shown.
				m_nSize = nSize;
				WorkedEventHandler(this, System.EventArgs.Empty);
				Refresh();
			}
		}

		/// <summary>
		/// This method closes our dlg.
		/// </summary>
		public void DoneEventHandler( object sender, System.EventArgs e )
		{
			UIFeedbackForm dlg = (UIFeedbackForm)sender;
			// The bar is filled before closing so the form ends on a full bar.
			dlg.progressBar.Value = dlg.progressBar.Maximum;
			dlg.Close();
		}

		/// <summary>
		/// Done will be called to close our dialog.
		/// </summary>
		public void Done()
		{
			if ( this.InvokeRequired)
			{
				System.EventHandler threadedHandler = new System.EventHandler( DoneEventHandler );
				this.Invoke(threadedHandler);
			}
			else
			{
				progressBar.Value = progressBar.Maximum;
				Close();
			}
		}

		/// <summary>
		/// This method is called when no progress can be indicated. We use our timer to indicate something like progress.
		/// </summary>
		private void timerProgress_Tick(object sender, System.EventArgs e)
		{
			// When full, the bar wraps to 0, so the timer shows endless motion rather than real
			// progress.
			if (progressBar.Value < progressBar.Maximum)
			{
				progressBar.Value += 1;
			}
			else
			{
				progressBar.Value = 0;
			}
		}

		public bool IsCanceled()
		{
			return m_bCanceled;
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			// This only sets a flag. Work stops only where callers poll IsCanceled or CheckCancel.
			m_bCanceled = true;
		}
	}
}
