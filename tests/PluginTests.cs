/*
 * Drives the plug-in window against the AOModule TCP server and checks what reaches the server and
 * what the window shows. Connect starts the server, points a CIO at its port and runs the host's
 * scan. Run then calls Execute while a one-second WinForms timer, ticking from the window's
 * message loop, closes message boxes, runs one step per tick and finally presses Exit. An
 * exception from a step is kept in failure and rethrown once Execute returns, so the test fails
 * after the window is gone. boxes collects the caption of each closed box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA
{
	public class PluginTests
	{
		private AOModule module;
		private CIO io;
		private Form form;
		private List<string> boxes = new List<string>();
		private Action[] steps;
		private int step = 0;
		private Exception failure = null;

		// the simulated module and the CIO that the host fills after its scan
		private void Connect(string id, short aoCh, int ifDebug)
		{
			this.module = new AOModule("01", id, "A106", aoCh);
			this.io = new CIO("127.0.0.1", this.module.Port);
			DCONUtility.Scan(this.io);
			this.io.module.aoCh = aoCh;
			this.io.ifDebug = ifDebug;
		}

		// opens the window through the plug-in; each second a tick closes the message boxes or does one step, then presses Exit
		private void Run(bool offline, params Action[] steps)
		{
			this.steps = steps;
			Timer timer = new Timer();
			timer.Interval = 1000;
			timer.Tick += new EventHandler(this.timer_Tick);
			timer.Start();
			IPlugin plugin = new DCON_24();
			plugin.Execute(this.io, offline);
			timer.Stop();
			if (this.failure != null)
			{
				throw this.failure;
			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			this.form = null;
			int count = this.boxes.Count;
			// OpenForms is copied because closing a form while looping over it would change the
			// collection.
			foreach (Form open in new ArrayList(Application.OpenForms))
			{
				if (open is frmRemote8K24)
				{
					this.form = open;
				}
				else
				{
					this.boxes.Add(open.Text);
					open.Close();
				}
			}
			// A tick that closed a box, or finds no plug-in window, runs no step, so each step
			// meets the window with no box open.
			if (this.form == null || this.boxes.Count > count)
			{
				return;
			}
			try
			{
				if (this.step < this.steps.Length)
				{
					this.steps[this.step++]();
					return;
				}
			}
			catch (Exception ex)
			{
				this.failure = ex;
			}
			// Reached after the last step, or once a step has thrown.
			this.Press("btnExit");
		}

		private Control Find(string name)
		{
			Control[] found = this.form.Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}

		// a click from the message loop, so that a message box it opens does not block the tick
		private void Press(string name)
		{
			// BeginInvoke queues the click, and a box it opens runs its own loop, in which later
			// ticks still fire and close it.
			this.form.BeginInvoke(new MethodInvoker(((Button)this.Find(name)).PerformClick));
		}

		[Fact]
		public void OpenShowsModuleAndVersions()
		{
			Connect("8024", 4, 0);
			Run(false, () =>
			{
				Assert.Equal("8024 Firmware[A106]", this.form.Text);
				string[] names = { "8K24", "IOModule", "Utility", "AOCtrl" };
				ListBox about = (ListBox)Find("lstAbout");
				for (int i = 0; i < names.Length; i++)
				{
					Assert.StartsWith(names[i] + ".dll Version :", (string)about.Items[i]);
				}
				Assert.Equal(6, ((ComboBox)Find("cbType0")).Items.Count);
				Assert.Null(Find("lstEvent"));
			});
		}

		[Fact]
		public void SetValueReachesModuleAndReadsBack()
		{
			Connect("8024", 4, 0);
			// Channel 1 and 5 go out as #011+05.000, the server keeps 5.0, and the next read-back
			// shows +05.000. The emptied text box then raises AO Value Error and the value stays
			// 5.0.
			Run(false,
				() => { Find("txtValue1").Text = "5"; Press("btnSet1"); },
				() => { Assert.Equal(5.0, this.module.values[1]); Assert.Contains("==>!01", Find("statusBar").Text); },
				() => { Assert.Equal("+05.000", Find("lblRead1").Text); Find("txtValue1").Text = string.Empty; Press("btnSet1"); });
			Assert.Equal(5.0, this.module.values[1]);
			Assert.Contains("AO Value Error", this.boxes);
		}

		[Fact]
		public void TypeCodeReachesModuleAndReadsBack()
		{
			Connect("87028C", 8, 0);
			Run(false,
				() =>
				{
					ComboBox codes = (ComboBox)Find("cbType7");
					Assert.Equal(new object[] { "30", "31" }, new ArrayList(codes.Items).ToArray());
					// Index 1 sends $017C7R31. Changing the server's code for channel 0 lets the
					// read-back $018C0, answered !01C0R31, move cbType0 to 31.
					codes.SelectedIndex = 1;
					this.module.codes[0] = 0x31;
				},
				() => Assert.Equal("31", Find("cbType0").Text));
			Assert.Equal(0x31, this.module.codes[7]);
		}

		[Fact]
		public void RefusedValueIsLoggedAsCommandError()
		{
			Connect("87024", 4, 1);
			// Under code 0x30 the server accepts 0 to 20, so -5 is answered ?, which CIO raises as
			// a command error.
			Run(false,
				() => { Assert.Null(Find("cbType0")); Find("txtValue2").Text = "-5"; Press("btnSet2"); },
				() => Assert.True(((ListBox)Find("lstEvent")).Items.Contains("Command Error==>#012-05.000==>?")));
			Assert.Equal(0.0, this.module.values[2]);
		}

		[Fact]
		public void EventLogShowsSavesAndClears()
		{
			string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log_report", "8024.log");
			File.Delete(log);
			Connect("8024", 4, 1);
			Run(false,
				() => { ((TabControl)Find("tabAO")).SelectedTab = (TabPage)Find("tbEvent"); ((CheckBox)Find("ckLogOption")).Checked = true; },
				() => { Assert.True(((ListBox)Find("lstEvent")).Items.Contains("$0160==>!01+00.000")); Press("btnSaveEvent"); },
				() => { Assert.Contains("$0160==>!01+00.000", File.ReadAllText(log)); ((CheckBox)Find("ckLogOption")).Checked = false; Press("btnClear"); },
				() => Assert.Empty(((ListBox)Find("lstEvent")).Items));
		}

		[Fact]
		public void LanguageFileChangesTexts()
		{
			string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");
			Directory.CreateDirectory(Path.Combine(dir, "Deutsch"));
			File.WriteAllText(Path.Combine(dir, "Deutsch", "8024.txt"), "btnExit=Beenden\ntbAbout=Info\n");
			Connect("8024", 4, 0);
			Utility.UseLanguage = "Deutsch";
			try
			{
				Run(false, () => { Assert.Equal("Beenden", Find("btnExit").Text); Assert.Equal("Info", Find("tbAbout").Text); });
			}
			finally
			{
				Utility.UseLanguage = "English";
			}
			Assert.Contains("btnExit=Exit", File.ReadAllLines(Path.Combine(dir, "English", "8024.txt")));
		}

		[Fact]
		public void OfflineSendsNothing()
		{
			Connect("8024", 4, 0);
			// Taken after the scan, which already sent $01M and $01F.
			int received = this.module.received;
			Run(true, () =>
			{
				Assert.NotNull(Find("txtValue3"));
				Assert.Null(Find("txtValue4"));
				Find("txtValue0").Text = "5";
				Press("btnSet0");
				((ComboBox)Find("cbType0")).SelectedIndex = 2;
			});
			Assert.Equal(received, this.module.received);
		}

		[Fact]
		public void NoAnswerClosesWindow()
		{
			Connect("8024", 4, 0);
			// The server ignores another address, so the read times out and CIO reports No answer
			// to $0260. The second step fails if the window is still open by then.
			this.io.module.Address = "02";
			Run(false, () => { }, () => Assert.Fail("the window is still open"));
			Assert.Contains("No answer to $0260", this.boxes);
		}
	}
}
