// Stand-in for an analog-output module of the I-8024 / I-87024 family: its DCON command line
// as a TCP server on 127.0.0.1, holding each channel's output value and type code.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LANNOTRA
{
	public class AOModule
	{
		public int Port;
		public int received = 0;
		public double[] values;
		public Byte[] codes;

		private string address;
		private string name;
		private string firmware;
		private TcpListener listener;

		// ranges of the type codes 30 to 35
		private static double[] low = { 0, 4, 0, -10, 0, -5 };
		private static double[] high = { 20, 20, 10, 10, 5, 5 };

		public AOModule(string address, string name, string firmware, int channels)
		{
			this.address = address;
			this.name = name;
			this.firmware = firmware;
			this.values = new double[channels];
			this.codes = new Byte[channels];
			for (int i = 0; i < channels; i++)
			{
				this.codes[i] = 0x30;
			}
			this.listener = new TcpListener(IPAddress.Loopback, 0);
			this.listener.Start();
			this.Port = ((IPEndPoint)this.listener.LocalEndpoint).Port;
			Thread serve = new Thread(new ThreadStart(this.Serve));
			serve.IsBackground = true;
			serve.Start();
		}

		private void Serve()
		{
			while (true)
			{
				TcpClient client = this.listener.AcceptTcpClient();
				try
				{
					NetworkStream ns = client.GetStream();
					string cmd = string.Empty;
					for (int b = ns.ReadByte(); b >= 0; b = ns.ReadByte())
					{
						if (b != 0x0D)
						{
							cmd += (char)b;
							continue;
						}
						string reply = this.Answer(cmd);
						cmd = string.Empty;
						if (reply != null)
						{
							byte[] data = Encoding.ASCII.GetBytes(reply + "\r");
							ns.Write(data, 0, data.Length);
						}
					}
				}
				catch (IOException)
				{
				}
				client.Close();
			}
		}

		private int Channel(string body, int at)
		{
			int ch = body.Length > at ? "0123456789ABCDEF".IndexOf(body[at]) : -1;
			return ch < this.values.Length ? ch : -1;
		}

		private string Answer(string cmd)
		{
			this.received++;
			if (cmd.Length < 3 || cmd.Substring(1, 2) != this.address)
			{
				return null;
			}
			string body = cmd.Substring(3);
			string ok = "!" + this.address;
			string error = "?" + this.address;
			double value;
			if (cmd[0] == '#')
			{
				int ch = this.Channel(body, 0);
				if (ch < 0 || !double.TryParse(body.Substring(1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				{
					return error;
				}
				if (value < low[this.codes[ch] - 0x30] || value > high[this.codes[ch] - 0x30])
				{
					return "?";
				}
				this.values[ch] = value;
				return ">";
			}
			if (cmd[0] != '$')
			{
				return error;
			}
			if (body == "M")
			{
				return ok + this.name;
			}
			if (body == "F")
			{
				return ok + this.firmware;
			}
			if (body.Length == 2 && body[0] == '6' && this.Channel(body, 1) >= 0)
			{
				value = this.values[this.Channel(body, 1)];
				return ok + (value < 0 ? "-" : "+") + Math.Abs(value).ToString("00.000", CultureInfo.InvariantCulture);
			}
			int c = this.Channel(body, 2);
			if (body.Length == 3 && body.StartsWith("8C") && c >= 0)
			{
				return ok + body.Substring(1) + "R" + this.codes[c].ToString("X2");
			}
			// $AA7CiRrr: codes 30 to 35
			if (body.Length == 6 && body.StartsWith("7C") && c >= 0 && body[3] == 'R' && string.CompareOrdinal(body.Substring(4), "30") >= 0 && string.CompareOrdinal(body.Substring(4), "35") <= 0)
			{
				this.codes[c] = Convert.ToByte(body.Substring(4), 16);
				return ok;
			}
			return error;
		}
	}
}
