// Stand-in for DCON Utility, the host program: it finds the module on its line, fills a CIO for it
// and calls the plug-in through IPlugin.Execute.
// DCONUtility [ID] [AO channels] [--offline] [--debug] [--type N] [--language NAME]
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
	public class DCONUtility
	{
		[STAThread]
		public static void Main(string[] args)
		{
			string id = "8024";
			short aoCh = 4;
			bool offline = false;
			int ifDebug = 0;
			int moduleType = 0;
			int given = 0;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--offline")
					offline = true;
				else if (args[i] == "--debug")
					ifDebug = 1;
				else if (args[i] == "--type")
					moduleType = int.Parse(args[++i]);
				else if (args[i] == "--language")
					Utility.UseLanguage = args[++i];
				else if (given++ == 0)
					id = args[i];
				else
					aoCh = short.Parse(args[i]);
			}

			CIO io;
			if (offline)
			{
				io = new CIO("127.0.0.1", 0);
				io.module.ID = id;
			}
			else
			{
				AOModule module = new AOModule("01", id, "A106", aoCh);
				io = new CIO("127.0.0.1", module.Port);
				Scan(io);
			}
			io.ifDebug = ifDebug;
			io.module.moduleType = moduleType;
			io.module.aoCh = aoCh;

			EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnException);
			EventCenter.FormActivated += new EventCenter.ActivatedHandler(OnActivated);
			IPlugin plugin = new DCON_24();
			plugin.Execute(io, offline);
		}

		// what the host reads when it scans the line: the module's name and firmware
		public static void Scan(CIO io)
		{
			string head = "!" + io.module.Address;
			io.module.ID = io.SendCmd("$" + io.module.Address + "M").Substring(head.Length);
			io.module.Firmware = io.SendCmd("$" + io.module.Address + "F").Substring(head.Length);
		}

		private static void OnException(string exceptionSource, string msg)
		{
			Console.WriteLine("Exception: " + msg + ": " + exceptionSource);
		}

		private static void OnActivated(string id, IntPtr handle)
		{
			Console.WriteLine("Activated: " + id + " window " + handle.ToString());
		}
	}
}
