/*
 * Builds one row of controls per analog output channel of the module held in the shared CIO and
 * turns user input into DCON commands sent through CIO.SendCmd. Each row's combo box and Set
 * button carry their channel number in Tag, which the handlers use to index the per-channel
 * arrays. useTypeCode holds the last known type code of each channel, and the combo handler,
 * UpdateAO and whoever keeps the array UpdateAO returns all share that one instance. With the
 * offline flag set, only local state changes and nothing is sent.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
	public class AOCtrl : System.Windows.Forms.UserControl
	{
		public string assemName = string.Empty;
		public string assemVer = string.Empty;

		private CIO gIO;
		private bool OfflineFlag = false;
		private bool multiTypeCode = false;
		private Byte[] supportTypeCode;
		private Byte[] useTypeCode;
		private ComboBox[] cbType;
		private TextBox[] txtValue;
		private Label[] lblRead;
		private DateTime lastRead = DateTime.MinValue;

		public AOCtrl(CIO io, bool ifOffline, bool multiTypeCode, Byte[] supportAoChannelTypeCode)
		{
			AssemblyName assemName = Assembly.GetExecutingAssembly().GetName();
			this.assemName = assemName.Name;
			this.assemVer = assemName.Version.ToString();

			this.gIO = io;
			this.OfflineFlag = ifOffline;
			this.multiTypeCode = multiTypeCode;
			this.supportTypeCode = supportAoChannelTypeCode;

			int count = io.module.aoCh;
			this.useTypeCode = new Byte[count];
			this.cbType = new ComboBox[count];
			this.txtValue = new TextBox[count];
			this.lblRead = new Label[count];
			this.Size = new System.Drawing.Size(667, 308);
			this.AutoScroll = true;

			for (int i = 0; i < count; i++)
			{
				int y = 10 + i * 28;
				Label lblCh = new Label();
				lblCh.Text = "CH " + i.ToString();
				lblCh.Location = new System.Drawing.Point(10, y + 3);
				lblCh.Size = new System.Drawing.Size(50, 20);
				this.Controls.Add(lblCh);

				if (multiTypeCode)
				{
					this.cbType[i] = new ComboBox();
					this.cbType[i].Name = "cbType" + i.ToString();
					this.cbType[i].DropDownStyle = ComboBoxStyle.DropDownList;
					this.cbType[i].Location = new System.Drawing.Point(70, y);
					this.cbType[i].Size = new System.Drawing.Size(60, 21);
					foreach (Byte code in supportAoChannelTypeCode)
					{
						this.cbType[i].Items.Add(code.ToString("X2"));
					}
					// With multiTypeCode set, the code list needs at least one entry. The code and
					// index are set before the handler is attached, so building the control sends
					// no command.
					this.useTypeCode[i] = supportAoChannelTypeCode[0];
					this.cbType[i].SelectedIndex = 0;
					this.cbType[i].Tag = i;
					this.cbType[i].SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
					this.Controls.Add(this.cbType[i]);
				}

				this.txtValue[i] = new TextBox();
				this.txtValue[i].Name = "txtValue" + i.ToString();
				this.txtValue[i].Location = new System.Drawing.Point(140, y);
				this.txtValue[i].Size = new System.Drawing.Size(90, 21);
				this.Controls.Add(this.txtValue[i]);

				Button btnSet = new Button();
				btnSet.Name = "btnSet" + i.ToString();
				btnSet.Text = "Set";
				btnSet.Tag = i;
				btnSet.Location = new System.Drawing.Point(240, y);
				btnSet.Size = new System.Drawing.Size(60, 23);
				btnSet.Click += new System.EventHandler(this.btnSet_Click);
				this.Controls.Add(btnSet);

				this.lblRead[i] = new Label();
				this.lblRead[i].Name = "lblRead" + i.ToString();
				this.lblRead[i].Location = new System.Drawing.Point(310, y + 3);
				this.lblRead[i].Size = new System.Drawing.Size(120, 20);
				this.Controls.Add(this.lblRead[i]);
			}
		}

		/// <summary>
		/// Sends #, the address, the channel as a hex digit and a signed value with three decimals:
		/// channel 2 and -5 give #012-05.000. Parsing with the invariant culture keeps a dot as the
		/// decimal point on any system. The reply is not checked here, so a refusal only shows in
		/// the events CIO raises.
		/// </summary>
		private void btnSet_Click(object sender, System.EventArgs e)
		{
			int ch = (int)((Button)sender).Tag;
			double value;
			if (!double.TryParse(this.txtValue[ch].Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				EventCenter.Raise("CH " + ch.ToString() + ": enter a number to set", "AO Value Error");
				return;
			}
			if (!this.OfflineFlag)
			{
				// #AAN(data), data as +00.000
				this.gIO.SendCmd("#" + this.gIO.module.Address + ch.ToString("X") + (value < 0 ? "-" : "+") + Math.Abs(value).ToString("00.000", CultureInfo.InvariantCulture));
			}
		}

		private void cbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cb = (ComboBox)sender;
			int ch = (int)cb.Tag;
			Byte code = this.supportTypeCode[cb.SelectedIndex];
			// Equal codes return early, so when UpdateAO stores a read-back code before moving the
			// selection, the event this causes sends nothing back. Channel 7 picking 0x31 sends
			// $017C7R31.
			if (code == this.useTypeCode[ch])
			{
				return;
			}
			this.useTypeCode[ch] = code;
			if (!this.OfflineFlag)
			{
				// $AA7CiRrr
				this.gIO.SendCmd("$" + this.gIO.module.Address + "7C" + ch.ToString("X") + "R" + code.ToString("X2"));
			}
		}

		// type code of each channel; online it reads the module back every 500 ms
		public Byte[] UpdateAO()
		{
			if (this.OfflineFlag || DateTime.Now - this.lastRead < TimeSpan.FromMilliseconds(500))
			{
				return this.useTypeCode;
			}
			// The time is stored before reading, so a failed pass also waits 500 ms.
			this.lastRead = DateTime.Now;
			string head = "!" + this.gIO.module.Address;
			for (int i = 0; i < this.useTypeCode.Length; i++)
			{
				// $AA6N -> !AA+05.000
				string reply = this.gIO.SendCmd("$" + this.gIO.module.Address + "6" + i.ToString("X"));
				// An empty reply means SendCmd got no answer, and later channels stay unread until
				// the next pass.
				if (reply == string.Empty)
				{
					break;
				}
				if (reply.StartsWith(head))
				{
					this.lblRead[i].Text = reply.Substring(head.Length);
				}
				if (this.multiTypeCode)
				{
					// $AA8Ci -> !AACiRrr
					reply = this.gIO.SendCmd("$" + this.gIO.module.Address + "8C" + i.ToString("X"));
					// A reply such as !01C0R31 is the three-character head plus five, and its last
					// two hex digits give 0x31. A code not in the combo list is still stored, but
					// the selection stays as it was.
					if (reply.StartsWith(head) && reply.Length == head.Length + 5)
					{
						this.useTypeCode[i] = Convert.ToByte(reply.Substring(head.Length + 3), 16);
						int index = Array.IndexOf(this.supportTypeCode, this.useTypeCode[i]);
						if (index >= 0)
						{
							this.cbType[i].SelectedIndex = index;
						}
					}
				}
			}
			return this.useTypeCode;
		}
	}
}
