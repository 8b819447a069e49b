/*
 * Wizard page control for run settings: program arguments, iteration count, interactive playback
 * and ARM enablement. Initial states come from an option and from the first line of an ARM
 * configuration file. Arguments and count are cached in fields as the user types, and their
 * getters return those cached values. The iteration count accepts digits or the localized "all"
 * word, and prefixes of that word are tolerated while typing.
 */
using System;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Dialogs;
using com.ibm.rational.test.lt.arm;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Launcher
{
	/// <summary>
	/// Provide user interface for specifying arguments to be passed into the
	/// program that to be run.
	/// </summary>
	internal class SpecifyRunArgumentsPageControl : UserControl
	{
		private static FtDebug debug = new FtDebug("SpecifyRunArgumentsPageControl");

		// Label that describes the combo box, to specify run execution arguments.
		public System.Windows.Forms.Label labelProgramArgs;
		// The actual combo box, that accepts run execution arguments.
		public System.Windows.Forms.ComboBox comboProgramArgs;

		// Label that describes the combo box, to specify run iterations count.
		public System.Windows.Forms.Label labelIterationCount;
		// The actual combo box, that accepts run iterations count.
		public System.Windows.Forms.ComboBox comboBoxIterationCount;

		// Check box to indicate run execution mode
		public CheckBox chkInteractive;
		// Texbox which has description about the run execution mode
		public Label chkInteractiveDesc;

		// description about the arm enablement
		public Label chkArmDesc;
		// Check box to indicate the arm enablement
		public CheckBox armEnabled;


		// current holder
		private string args = "";
		/// <summary>
		/// One iteration is the default until the user types an accepted value.
		/// </summary>
		private string iterationCount = "1";

		public SpecifyRunArgumentsPageControl()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.comboProgramArgs = new System.Windows.Forms.ComboBox();
			this.labelProgramArgs = new System.Windows.Forms.Label();
			this.labelIterationCount = new System.Windows.Forms.Label();
			this.comboBoxIterationCount = new System.Windows.Forms.ComboBox();
			this.chkInteractive = new System.Windows.Forms.CheckBox();
			this.chkInteractiveDesc = new System.Windows.Forms.Label();
			this.armEnabled = new System.Windows.Forms.CheckBox();
			this.chkArmDesc = new System.Windows.Forms.Label();

			this.SuspendLayout();
			// 
			// comboProgramArgs
			// 
			this.comboProgramArgs.Location = new System.Drawing.Point(8, 32);
			this.comboProgramArgs.Name = "comboProgramArgs";
			this.comboProgramArgs.Size = new System.Drawing.Size(360, 21);
			this.comboProgramArgs.TabIndex = 0;
			this.comboProgramArgs.TextChanged += new System.EventHandler(this.comboProgramArgs_TextChanged);
			this.comboProgramArgs.SelectedIndexChanged += new System.EventHandler(this.comboProgramArgs_SelectedIndexChanged);

			// 
			// labelProgramArgs
			// 
			this.labelProgramArgs.AutoSize = true;
			this.labelProgramArgs.Location = new System.Drawing.Point(8, 8);
			this.labelProgramArgs.Name = "labelProgramArgs";
			this.labelProgramArgs.Size = new System.Drawing.Size(95, 16);
			this.labelProgramArgs.TabIndex = 1;
			this.labelProgramArgs.Text = @"labelProgramArgs";

			// 
			// labelIterationCount
			// 
			this.labelIterationCount.AutoSize = true;
			this.labelIterationCount.Location = new System.Drawing.Point(8, 64);
			this.labelIterationCount.Name = "labelIterationCount";
			this.labelIterationCount.Size = new System.Drawing.Size(99, 16);
			this.labelIterationCount.TabIndex = 2;
			this.labelIterationCount.Text = @"labelIterationCount";
            // 
            // comboBoxIterationCount
            // 
            this.comboBoxIterationCount.Location = new System.Drawing.Point(8, 88);
            this.comboBoxIterationCount.Name = "comboBoxIterationCount";
            this.comboBoxIterationCount.Size = new System.Drawing.Size(360, 21);
            this.comboBoxIterationCount.TabIndex = 3;
            this.comboBoxIterationCount.TextChanged += new System.EventHandler(this.comboBoxIterationCount_TextChanged);
            
            // 
            // chkInteractive
            // 
            
            this.chkInteractive.Checked = OptionManager.GetBoolean("rt.perform_playback_in_interactive_mode");
            this.chkInteractive.Location = new System.Drawing.Point(8, 120);
            this.chkInteractive.Name = "chkInteractive";
            this.chkInteractive.Size = new System.Drawing.Size(504, 20);
            this.chkInteractive.TabIndex = 4;
            this.chkInteractive.Text = @"chkInteractive";
            this.chkInteractive.CheckedChanged += new System.EventHandler(this.chkInteractive_CheckedChanged);
            // 
            // chkInteractiveDesc
            // 
            this.chkInteractiveDesc.Location = new System.Drawing.Point(8, 145);
            this.chkInteractiveDesc.Name = "chkInteractiveDesc";
            this.chkInteractiveDesc.Size = new System.Drawing.Size(504, 50);
            this.chkInteractiveDesc.TabIndex = 0;
            this.chkInteractiveDesc.Text = @"chkInteractiveDesc";
            // 
            // armEnabled
            //
            if (File.Exists(ArmRFTConstants.ARM_CONFIGURE_FILE))
            {                
                // read the all contents of given file, if that is enabled then set the value true
                // otherwise set the value false
                string armConfDisableStatus = null;                
                StreamReader armConfigFileReader = null;
                try
                {
                    armConfigFileReader = new StreamReader(ArmRFTConstants.ARM_CONFIGURE_FILE);
                    armConfDisableStatus = armConfigFileReader.ReadLine();
                    if (FtDebug.DEBUG)
                        debug.Debug("Got Access to the ARM streamReader");
                }
                catch (UnauthorizedAccessException uaex)
                {
                    if (FtDebug.DEBUG)
                        debug.Debug("UnauthorizedAccessException occured : " + uaex);
                }
                catch (IOException ioex)
                {
                    if (FtDebug.DEBUG)
                        debug.Debug("IOException occured while accessing config : " + ioex);
                }
                catch (Exception ex)
                {
                    if (FtDebug.DEBUG)
                        debug.Debug("Exception occured while accessing config file : " + ex);
                }
                finally
                {
                    if (armConfigFileReader != null)
                    {
                        try
                        {
                            armConfigFileReader.Close();
                        }
                        catch(Exception ex)
                        {
                            if (FtDebug.DEBUG)
                                debug.Debug("Exception occured while closing the armConfigFileReader : " + ex);
                        }
                    }
                }

                if (armConfDisableStatus != null)
                {
                    if (armConfDisableStatus.Equals(ArmRFTConstants.ARM_CONFIGURE_ENABLE))
                    {
                        this.armEnabled.Checked = true;
                        this.armEnabled.CheckState = CheckState.Checked;
                    }
                    else if (armConfDisableStatus.Equals(ArmRFTConstants.ARM_CONFIGURE_DISABLE))
                    {
                        this.armEnabled.Checked = false;
                        this.armEnabled.CheckState = CheckState.Unchecked;
                    }
                }
                else
                {
                    this.armEnabled.Checked = false;
                    this.armEnabled.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                this.armEnabled.Checked = false;
                this.armEnabled.CheckState = CheckState.Unchecked;
            }
            this.armEnabled.Location = new System.Drawing.Point(8, 195);
            this.armEnabled.Name = "armEnabled";
            this.armEnabled.Size = new System.Drawing.Size(504, 20);
            this.armEnabled.TabIndex = 5;
            this.armEnabled.Text = Message.Fmt("vs.runmode.arm_label");
            this.armEnabled.CheckedChanged += new System.EventHandler(this.armEnabled_CheckedChanged);
            // 
            // chkArmDesc
            // 
            this.chkArmDesc.Location = new System.Drawing.Point(8, 215);
            this.chkArmDesc.Name = "chkArmDesc";
            this.chkArmDesc.Size = new System.Drawing.Size(504, 50);
            this.chkArmDesc.TabIndex = 0;
            this.chkArmDesc.Text = Message.Fmt("vs.runmode.arm_desc");
            // 
            // SpecifyRunArgumentsPageControl
            //
            this.Controls.Add(this.armEnabled);
            this.Controls.Add(this.chkArmDesc);
            this.Controls.Add(this.chkInteractive);
            this.Controls.Add(this.chkInteractiveDesc);
            this.Controls.Add(this.comboBoxIterationCount);
            this.Controls.Add(this.labelIterationCount);
            this.Controls.Add(this.labelProgramArgs);
            this.Controls.Add(this.comboProgramArgs);
            this.Name = "SpecifyRunArgumentsPageControl";
            this.Size = new System.Drawing.Size(520, 270);
			this.ResumeLayout(false);
		}

		private void comboProgramArgs_TextChanged(object sender, EventArgs e)
		{
			// Stored trimmed; GetArguments returns this value rather than reading the combo box.
			args = this.comboProgramArgs.Text.Trim();
		}

		private void comboProgramArgs_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void comboBoxIterationCount_TextChanged(object sender, EventArgs e)
		{
			// Empty or all-digit text is kept as typed. A case-insensitive prefix of the localized
			// all word is accepted but kept only at full length, when "All" is stored. Anything
			// else shows an error and keeps the previous count.
			bool isErrorDetected = false;

			// message resources accordingly .. 
			string dpAll = Message.Fmt("dpiterationcount.dp_all");

			string iCount = comboBoxIterationCount.Text;
			int length = iCount.Length;
			for (int i=0; i<length; i++)
			{
				// Char.IsNumber counts any Unicode numeric character, not only ASCII digits.
				if(!Char.IsNumber(iCount,i))
				{
					// While the user is still typing, a partial prefix of the "all" word passes,
					// so entering "Al" raises no error, but it is not kept as the count.
					if(string.Compare(dpAll, 0, iCount, 0, length, true) == 0) // input has same prefix as of Message.Fmt("dpiterationcount.dp_all") 
					{
						// Example: if the word is "All", typing "Al" returns here and keeps the
						// previous count, while typing "all" reaches the assignment below.
						if(dpAll.Length != length)
						{
							return;
						}
						// both input and Message.Fmt("dpiterationcount.dp_all") has same length
						// overwrite iCount with Message.Fmt("dpiterationcount.dp_all")
						// to make all cases warning free
						iCount = "All";
						break;
					}
					isErrorDetected = true;
					// Shown for the first offending character only; the stored count keeps its
					// previous value.
					MessageBox.Show(Message.Fmt("integerdisplay.keytyped.errormsg",iCount),
									Message.Fmt("ide.error_title"),
									MessageBoxButtons.OK,
									MessageBoxIcon.Stop);
					break;
				}
			}

			if (!isErrorDetected)
				this.iterationCount = iCount;
			
		} 

		//
		// return entered arguments
		//
		public string GetArguments()
		{
			return args;
		}

		//
		// return entered iteration count
		//
		public string GetIterationCount()
		{
			return iterationCount;
		}

		/// <summary>
		/// Unlike the arguments and count, both checkbox states are read live from the controls.
		/// </summary>
		public bool IsInteractive()
		{
			return chkInteractive.Checked;
		}

		public bool IsArmEnabled()
		{
			return armEnabled.Checked;
		}

		/// <summary>
		/// to change the textbox which displays description about the run configuration
		/// once the user changes the check box value (Interactive and Non-Interactive)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkInteractive_CheckedChanged(object sender, EventArgs e)
		{
			if (this.chkInteractive.Checked)
			{
				this.chkInteractiveDesc.Text = Message.Fmt("vs.runmode.interactivedesc");				
			} else
			{
				this.chkInteractiveDesc.Text = Message.Fmt("vs.runmode.non_interactivedesc");
			}
		}

		private void armEnabled_CheckedChanged(object sender, EventArgs e)
		{
		}

    }//class
} //namespace
