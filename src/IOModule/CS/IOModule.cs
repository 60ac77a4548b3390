/*
 * Declares the plug-in entry point, the description of one module that the host fills in, and CIO,
 * which exchanges DCON text commands with that module over a TCP connection opened on first use
 * and then reused. Each exchange and each failure is reported through EventCenter.RaiseConfig.
 */
using System;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

namespace LANNOTRA
{
	public interface IPlugin
	{
		void Execute(CIO io, bool ifOffline);
	}

	public class IOModule
	{
		public static string assemName = Assembly.GetExecutingAssembly().GetName().Name;
		public static string assemVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();

		public string ID = string.Empty;
		public string Firmware = string.Empty;
		public string Address = "01";
		public int moduleType = 0;
		public short doCh = 0;
		public short diCh = 0;
		public short aiCh = 0;
		public short aoCh = 0;
	}

	public class CIO
	{
		public IOModule module = new IOModule();
		public int ifDebug = 0;

		private string host;
		private int port;
		private TcpClient client = null;

		public CIO(string host, int port)
		{
			this.host = host;
			this.port = port;
		}

		// one DCON command and its reply, both ended by a carriage return
		public string SendCmd(string cmd)
		{
			string reply = string.Empty;
			try
			{
				if (this.client == null)
				{
					this.client = new TcpClient(this.host, this.port);
					// A silent module makes ReadByte throw after about a second, which ends in the
					// catch below.
					this.client.ReceiveTimeout = 1000;
				}
				NetworkStream ns = this.client.GetStream();
				byte[] data = Encoding.ASCII.GetBytes(cmd + "\r");
				ns.Write(data, 0, data.Length);
				for (int b = ns.ReadByte(); b != 0x0D; b = ns.ReadByte())
				{
					if (b < 0)
					{
						throw new Exception("Connection closed");
					}
					reply += (char)b;
				}
			}
			catch (Exception)
			{
				// Dropping the client makes the next call reconnect. The empty return is what
				// callers test for to detect no answer.
				if (this.client != null)
				{
					this.client.Close();
					this.client = null;
				}
				EventCenter.RaiseConfig(2, "Communication Error", "No answer to " + cmd);
				return string.Empty;
			}
			// A reply starting with ? is raised a second time, as grade 3.
			EventCenter.RaiseConfig(0, cmd, reply);
			if (reply.StartsWith("?"))
			{
				EventCenter.RaiseConfig(3, "Command Error", cmd + "==>" + reply);
			}
			return reply;
		}
	}
}
