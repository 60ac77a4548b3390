/*
 * Hosts a modal window that wraps an analog-output panel for one remote I/O module reached through
 * a CIO object, with an optional Event Log page and an About page. The DCON_24 plugin entry builds
 * the form and shows it modally. The constructor picks the supported channel type codes from the
 * module type and ID, then builds the AOCtrl panel. On Load the form fills the About list, saves
 * the current captions as English, then applies a translated set. On first activation it runs a
 * loop that polls AOCtrl.UpdateAO until Exit, Closing or a grade 2 config event clears runFlag,
 * while static EventCenter events feed the status bar, message boxes and the event list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

namespace LANNOTRA
{
	/// <summary>
	/// The Activated handler does not return while the monitor loop runs, so the UI stays
	/// responsive only through the Application.DoEvents calls inside that loop.
	/// </summary>
	public class frmRemote8K24 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabAO;
		private System.Windows.Forms.TabPage tbAO;
		private System.Windows.Forms.TabPage tbEvent;
		private System.Windows.Forms.CheckBox ckLogOption;
		private System.Windows.Forms.Button btnSaveEvent;
		private System.Windows.Forms.ListBox lstEvent;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.TabPage tbAbout;
		private System.Windows.Forms.ListBox lstAbout;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Button btnExit;

		/// <summary>
		/// ID, Firmware and the channel-count properties all read through its module member, so it
		/// must be set before ConfigID or Load run.
		/// </summary>
		private CIO gIO;
		/// <summary>
		/// Created in ConfigID and polled by RunMonitor; LoadVer reads its version strings, which
		/// works because the constructor builds it before Load.
		/// </summary>
		private AOCtrl ao;

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemote8K24));
            this.tabAO = new System.Windows.Forms.TabControl();
            this.tbAO = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.tabAO.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabAO
            // 
            this.tabAO.Controls.Add(this.tbAO);
            this.tabAO.Controls.Add(this.tbEvent);
            this.tabAO.Controls.Add(this.tbAbout);
            this.tabAO.Location = new System.Drawing.Point(3, 3);
            this.tabAO.Name = "tabAO";
            this.tabAO.SelectedIndex = 0;
            this.tabAO.Size = new System.Drawing.Size(675, 337);
            this.tabAO.TabIndex = 52;
            // 
            // tbAO
            // 
            this.tbAO.Location = new System.Drawing.Point(4, 25);
            this.tbAO.Name = "tbAO";
            this.tbAO.Size = new System.Drawing.Size(667, 308);
            this.tbAO.Text = "AO";
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(667, 308);
            this.tbEvent.Text = "Event Log";
            // 
            // ckLogOption
            // 
            this.ckLogOption.Location = new System.Drawing.Point(321, 286);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(147, 15);
            this.ckLogOption.TabIndex = 114;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Location = new System.Drawing.Point(20, 282);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(177, 23);
            this.btnSaveEvent.TabIndex = 113;
            this.btnSaveEvent.Text = "Save to path\\log_report\\";
            // 
            // lstEvent
            // 
            this.lstEvent.Location = new System.Drawing.Point(3, 3);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(617, 274);
            this.lstEvent.TabIndex = 109;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(203, 282);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 23);
            this.btnClear.TabIndex = 107;
            this.btnClear.Text = "Clear";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(667, 308);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(10, 14);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(602, 274);
            this.lstAbout.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 374);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(681, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 346);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 54;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // frmRemote8K24
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(681, 398);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabAO);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemote8K24";
            this.Text = "frmRemote8K24";
            this.Load += new System.EventHandler(this.frmRemote8K24_Load);
            this.Activated += new System.EventHandler(this.frmRemote8K24_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRemote8K24_Closing);
            this.tabAO.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components = null;

		private bool OfflineFlag = false;		
		private bool frmActivated = false;
		/// <summary>
		/// Gates both EventCenter handlers and keeps the monitor loop from starting twice.
		/// </summary>
		private bool activated = false;

		/// <summary>
		/// Loop condition for RunMonitor; cleared by Exit, Closing, grade 2 config events and a
		/// failure escaping the loop.
		/// </summary>
		private bool runFlag = false;

        /// <summary>
        /// Name and version of the executing assembly, filled in the constructor and listed by
        /// LoadVer.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
		
		private short useDataFormat = 0;

		/// <summary>
		/// Replaced by the array UpdateAO returns on the first poll.
		/// </summary>
		private Byte[] useAoChannelTypeCode = new byte[256];
		/// <summary>
		/// Stays a 256-byte zero array, with multiTypeCode false, when no branch in ConfigID
		/// matches.
		/// </summary>
		private Byte[] supportAoChannelTypeCode = new byte[256];
		private bool multiTypeCode = false;

		/// <summary>
		/// Subscribes to the static events, then builds the controls, and only then runs ConfigID,
		/// which adds the AO panel to tbAO and may remove a tab page, so InitializeComponent must
		/// have run first.
		/// </summary>
		public frmRemote8K24(CIO io, bool ifOffline)
		{
			gIO = io;
			OfflineFlag = ifOffline;
            
            Assembly assem = Assembly.GetExecutingAssembly();
            // The local assemName hides the field; the this. prefix writes the field.
            AssemblyName assemName = assem.GetName();
            this.assemName = assemName.Name;
            this.assemVer = assemName.Version.ToString();

			EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
			EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);

			InitializeComponent();

			ConfigID();
		}

		/// <summary>
		/// Branches are tested in order and the first match wins: module type 2 or ID "8024" gives
		/// six codes 48 through 53, an ID containing "22" or "26" gives 48 to 50, "28C" gives 48
		/// and 49, "28U" gives 48 to 53, and "28V" or "28V2" give one fixed code each.
		/// </summary>
		private void ConfigID()
		{
			#region Analog Output ID selection
			if (gIO.module.moduleType == 2 || ID == "8024")
			{
				multiTypeCode = true;
				this.supportAoChannelTypeCode = new Byte[6] ; 
				for (byte i = 0; i < 6; i++)
				{
					this.supportAoChannelTypeCode[i] = (byte)(i+48);
				}
			}
			else if (ID.IndexOf("22") >= 0 || ID.IndexOf("26") >= 0)
			{
				multiTypeCode = true;
				this.supportAoChannelTypeCode = new Byte[3] ;
				for (byte i = 0; i < 3; i++)
				{
					this.supportAoChannelTypeCode[i] = (byte)(i+48);
				}
			}
			else if (ID.IndexOf("28C") >= 0)
			{
				multiTypeCode = true;
				this.supportAoChannelTypeCode = new Byte[2] ;
				for (byte i = 0; i < 2; i++)
				{
					this.supportAoChannelTypeCode[i] = (byte)(i + 48);
				}
			}
			else if (ID.IndexOf("28U") >= 0)
			{
				multiTypeCode = true;
				this.supportAoChannelTypeCode = new Byte[6] ;
				for (byte i = 0; i < 6; i++)
				{
					this.supportAoChannelTypeCode[i] = (byte)(i + 48);
				}
			}
			else if (ID.IndexOf("28V") >= 0 && ID.IndexOf("28V2") < 0)
			{
				// An ID such as "8028V2" also contains "28V", so the condition above excludes
				// "28V2" and leaves it to the next branch.
				multiTypeCode = true;
				this.supportAoChannelTypeCode = new Byte[1] ;
				for (byte i = 0; i < 1; i++)
				{
					this.supportAoChannelTypeCode[i] = 0x32;
				}
			}
			else if(ID.IndexOf("28V2") >= 0)
			{
				multiTypeCode = true;
				this.supportAoChannelTypeCode = new Byte[1];
				for (byte i = 0; i < 1; i++)
				{
					this.supportAoChannelTypeCode[i] = 0x36;
				}
			}

			// Built after the branch choice so the panel receives the final multiTypeCode and code
			// array.
			this.ao = new AOCtrl(gIO, this.OfflineFlag,this.multiTypeCode,this.supportAoChannelTypeCode);
            this.tbAO.Controls.Add(this.ao);
			#endregion

			// When ifDebug is 0 the Event Log tab is found by name and removed; lstEvent still
			// exists and OnConfigEvent keeps adding to it out of sight.
			if (gIO.ifDebug == 0)
			{
				// remove the Event Log page
				int i = 0;
				foreach (TabPage tp in tabAO.TabPages)
				{
					if (tp.Name == "tbEvent")
						break;
					else
						i++;
				}
				tabAO.TabPages.RemoveAt(i);
			}

		}

		/// <summary>
		/// Each pass stores the codes UpdateAO returns, sleeps 2 ms and pumps the message queue so
		/// clicks, Closing and EventCenter handlers can run and clear runFlag. An exception in one
		/// pass is shown in a message box and the loop carries on, so a repeating failure shows a
		/// box on every pass.
		/// </summary>
		private void RunMonitor()
		{
			int stepNo = 0;

			while (runFlag)
			{
				try
				{
                    this.useAoChannelTypeCode = ao.UpdateAO();
					Thread.Sleep(2);
					Application.DoEvents();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "Exception happened at Step " + stepNo.ToString());
				}
			}    // end of while loop
		}

		/// <summary>
		/// Ignored before the first activation and after closing; the source is shown as the box
		/// text and the message as its caption.
		/// </summary>
		private void OnExceptionMessage(string exceptionSource, string msg)
		{
			if (activated)
			{
				MessageBox.Show(exceptionSource, msg);
			}
		}

		/// <summary>
		/// Grades 0 and 4 go to the status bar and, with Log All Commands checked, to the event
		/// list; 1, 3, 5 and 6 always log and show a box; 2 logs only when checked, then stops the
		/// loop and closes the form. Other grades only pump messages.
		/// </summary>
		private void OnConfigEvent(int grade, string title, string message)
		{
			if (activated)
			{
				switch (grade)
				{
					case 0:
					case 4:
						if (ckLogOption.Checked)
						{
							lstEvent.Items.Add(title + "==>" + message);
						}
						statusBar.Text = title + "==>" + message;
						break;

					case 1:		// Information
						MessageBox.Show(message, title);
						lstEvent.Items.Add(title + "==>" + message);
						break;

					case 2:		// Configuration Error
						if (ckLogOption.Checked)
							lstEvent.Items.Add(title + "==>" + message);
						MessageBox.Show(Var.communicationConfigInfo, message);
						// Clearing runFlag before Close lets the monitor loop end at its next
						// check.
						runFlag = false;
						this.Close();
						break;

					case 3:		// Command Error
						lstEvent.Items.Add(title + "==>" + message);
						MessageBox.Show(Var.communicationConfigError, message);
						break;

					case 5:
						MessageBox.Show(Var.possibleInitConfigInfo, title);
						lstEvent.Items.Add(title + "==>" + message);
						break;

					case 6:
						MessageBox.Show(Var.ZTConfigInfo, title);
						lstEvent.Items.Add(title + "==>" + message);
						break;

				}
				// Pumps pending messages so the updated status bar and list can repaint.
				Application.DoEvents();
			}
		}


		/// <summary>
		/// SaveUILanguage must run before LoadUILanguage so the saved English set holds the
		/// designer captions, not text already replaced by a translation.
		/// </summary>
		private void frmRemote8K24_Load(object sender, System.EventArgs e)
		{
			LoadVer();
			SaveUILanguage();
			LoadUILanguage();

			// Firmware is shown as four upper-case hex digits, so 261 becomes "0105".
			this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";

			EventCenter.ActivatedEvent(ID, this.Handle);
		}

		/// <summary>
		/// The handler stays inside RunMonitor until runFlag clears, and the activated flag stops
		/// later Activated events raised during DoEvents from starting a second loop.
		/// </summary>
		private void frmRemote8K24_Activated(object sender, System.EventArgs e)
		{
			if (!activated)
			{
                runFlag = true;
				this.frmActivated = true;
				this.activated = true;

				try
				{
					RunMonitor();
				}
				catch (Exception ex)
				{
					// A failure that escapes the loop stops it and is reported through
					// EventCenter.
					runFlag = false;
					EventCenter.Raise(ex.Message, "Run Monitor Error");
				}
			}
		}

		/// <summary>
		/// Detaches from the static events so they stop reaching this form, and clears runFlag so
		/// the loop in the Activated handler ends; clearing activated also mutes the handlers for
		/// any event still in flight.
		/// </summary>
		private void frmRemote8K24_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			frmActivated = false;
			// Removing with a new delegate works because delegates for the same method and target
			// compare equal.
			EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
			EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);

			runFlag = false;
            activated = false;  
		}

		/// <summary>
		/// Passes each line, in list order, to Document.TLog with the module ID; the first failure
		/// stops the rest and is raised through EventCenter.
		/// </summary>
		private void btnSaveEvent_Click(object sender, System.EventArgs e)
		{
			try
			{
				for (int i = 0; i < lstEvent.Items.Count; i++)
				{
					Document.TLog(ID, lstEvent.Items[i].ToString());
				}
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "Exception at SaveEventMessage");
			}
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			lstEvent.Items.Clear();
		}


		/// <summary>
		/// Collects name and caption pairs from top-level controls and, in each TabControl, from
		/// every tab page and its direct children, then saves them as the "English" set for this
		/// module ID. Combo boxes, text boxes, numeric up-downs and list boxes are skipped, and
		/// controls with empty text are left out, but tab page captions are kept even when empty.
		/// Controls nested deeper, such as those inside the AO panel, are not visited.
		/// </summary>
		private void SaveUILanguage()
		{
			string ControlName = string.Empty;
			string ControlText = string.Empty;
			ArrayList UIName = new ArrayList();
			ArrayList UIMessage = new ArrayList();
			try
			{
				foreach (Control ctl in this.Controls)
				{
					if (ctl is ComboBox){
						// do not save number data to file for multi-language issue
					}
					else if (ctl is TextBox){
						// do not save number data to file for multi-language issue
					}
					else if (ctl is TabControl)
					{
						TabControl tc = (TabControl)ctl;
						for (int i = 0; i < tc.TabPages.Count; i++)
						{
							ControlName = tc.TabPages[i].Name;
							ControlText = tc.TabPages[i].Text;
                            UIName.Add(ControlName);
                            UIMessage.Add(ControlText);

							foreach (Control ctr in tc.TabPages[i].Controls)
							{
                                if (ctr is ComboBox)
                                { // do not save number data to file for multi-language issue
                                }
                                else if (ctr is TextBox)
                                { // do not save number data to file for multi-language issue
                                }
                                else if (ctr is NumericUpDown)
                                { }
                                else if (ctr is ListBox)
                                { }
                                else
								{
									ControlName = ctr.Name;
									ControlText = ctr.Text;
									if (ControlText != "" && ControlText != null)
									{
										UIName.Add(ControlName);
										UIMessage.Add(ControlText);
									}
								}
							}
						}
					}
					else if (ctl is ListBox){
						// do not save number data to file for multi-language issue
					}
					else
					{
						ControlName = ctl.Name;
						ControlText = ctl.Text;
						if (ControlText != "" && ControlText != null)
						{
							UIName.Add(ControlName);
							UIMessage.Add(ControlText);
						}
					}
				}
				Document.SaveUILanguage(ID, "English", UIName, UIMessage, false);
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
			}
		}

		/// <summary>
		/// Lists the name and version of this assembly, IOModule, Utility and the AO panel's
		/// assembly.
		/// </summary>
		private void LoadVer()
		{
			
			lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
			lstAbout.Items.Add(ao.assemName + ".dll Version :" + ao.assemVer);

		}


		/// <summary>
		/// Walks the controls the same way SaveUILanguage does and applies the set
		/// Document.LoadLanguage returns for the module ID and Utility.UseLanguage; nothing changes
		/// when the load returns false. Each control takes the first entry with its name, so later
		/// duplicates are ignored, and controls without an entry keep their text.
		/// </summary>
		private void LoadUILanguage()
		{
			ArrayList UIName = new ArrayList();
			ArrayList UIMessage = new ArrayList();
			try
			{
				if (Document.LoadLanguage(ID, Utility.UseLanguage, ref UIName, ref UIMessage))
				{
					foreach (Control ctl in this.Controls)
					{
                        if (ctl is ComboBox)
                        { // do not save number data to file for multi-language issue
                        }
                        else if (ctl is TabControl)
						{
							TabControl tc = (TabControl)ctl;
							for (int i = 0; i < tc.TabPages.Count; i++)
							{
								for (int z = 0; z < UIName.Count; z++)
								{
									if (tc.TabPages[i].Name == (string)UIName[z])
									{
										tc.TabPages[i].Text = (string)UIMessage[z];
										break;
									}
								}

								foreach (Control ctr in tc.TabPages[i].Controls)
								{
                                    if (ctr is ComboBox)
                                    { // do not save number data to file for multi-language issue
                                    }
                                    else if (ctr is TextBox)
                                    { // do not save number data to file for multi-language issue
                                    }
                                    else if (ctr is NumericUpDown)
                                    { }
                                    else if (ctr is ListBox)
                                    { // do not save number data to file for multi-language issue
                                    }
                                    else
                                    {
                                        for (int z = 0; z < UIName.Count; z++)
                                        {
                                            if (ctr.Name == (string)UIName[z])
                                            {
                                                ctr.Text = (string)UIMessage[z];
                                                break;
                                            }
                                        }
                                    }
								}
							}
						}
                        else if (ctl is ListBox)
                        { // do not save string data to file for multi-language issue
                        }
                        else
						{
							for (int z = 0; z < UIName.Count; z++)
							{
								if (ctl.Name == (string)UIName[z])
								{
									ctl.Text = (string)UIMessage[z];
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
			}
		}


		/// <summary>
		/// Converted by Utility.ToFirmware; shown in the title.
		/// </summary>
		public int Firmware
		{
			get 
			{ 
				return Utility.ToFirmware(gIO.module.Firmware);
			}
		}

		/// <summary>
		/// Drives the type code choice in ConfigID and is passed to the Document calls for language
		/// sets and log lines.
		/// </summary>
		public string ID
		{
			get
			{
				return gIO.module.ID;
			}
		}

		public short DOCh
		{
			get
			{
				return gIO.module.doCh;
			}
		}

		public short DICh
		{
			get
			{
				return gIO.module.diCh;
			}
		}

		public short AICh
		{
			get
			{
				return gIO.module.aiCh;
			}
		}

		/// <summary>
		/// Clears runFlag before closing; Closing clears it again.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
            runFlag = false;
			this.Close();
		}
	}

	public class DCON_24 : IPlugin
	{
		/// <summary>
		/// Blocks in ShowDialog until the form closes, then disposes it; a failure while building
		/// or showing it is raised through EventCenter with the module ID.
		/// </summary>
		public void Execute(CIO io, bool ifOffline)
		{
			try
			{
				frmRemote8K24 frm = new frmRemote8K24(io, ifOffline);
				if (frm.ShowDialog() == DialogResult.OK)
				{
					frm.Text = io.module.ID + "====[" + io.module.Firmware + "]";
				}
				frm.Dispose();
			}
			catch (Exception ex)
			{
				EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
			}
		}

		public DCON_24()
		{
		}
	}
}
