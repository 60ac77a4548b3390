/*
 * Shared static helpers: EventCenter passes config, exception and window-activated events from any
 * caller to whatever handlers are attached, Document keeps text files beside the running program,
 * and Utility and Var hold a firmware parser and fixed message texts. Log lines go to
 * log_report/<id>.log and interface texts to Language/<language>/<id>.txt.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace LANNOTRA
{
	public static class EventCenter
	{
		public delegate void ConfigEventHandler(int grade, string title, string message);
		public delegate void ExceptionHandler(string exceptionSource, string msg);
		public delegate void ActivatedHandler(string id, IntPtr handle);

		public static event ConfigEventHandler doConfigEvent;
		public static event ExceptionHandler ExceptionEvent;
		public static event ActivatedHandler FormActivated;

		/// <summary>
		/// With no handler attached nothing happens. In the shown code, grade 0 carries a command
		/// and its reply, 2 a command with no answer and 3 a refused one.
		/// </summary>
		public static void RaiseConfig(int grade, string title, string message)
		{
			if (doConfigEvent != null)
			{
				doConfigEvent(grade, title, message);
			}
		}

		public static void Raise(string exceptionSource, string msg)
		{
			if (ExceptionEvent != null)
			{
				ExceptionEvent(exceptionSource, msg);
			}
		}

		public static void ActivatedEvent(string id, IntPtr handle)
		{
			if (FormActivated != null)
			{
				FormActivated(id, handle);
			}
		}
	}

	public static class Document
	{
		public static void TLog(string id, string message)
		{
			string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log_report");
			Directory.CreateDirectory(dir);
			// The slashes in the format become the current culture's date separator.
			File.AppendAllText(Path.Combine(dir, id + ".log"), DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss ") + message + Environment.NewLine);
		}

		/// <summary>
		/// names and texts are parallel lists, and texts needs at least as many items. Setting
		/// append to false rewrites the file.
		/// </summary>
		public static void SaveUILanguage(string id, string language, ArrayList names, ArrayList texts, bool append)
		{
			string file = LanguageFile(id, language);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			using (StreamWriter sw = new StreamWriter(file, append))
			{
				for (int i = 0; i < names.Count; i++)
				{
					sw.WriteLine(names[i] + "=" + texts[i]);
				}
			}
		}

		public static bool LoadLanguage(string id, string language, ref ArrayList names, ref ArrayList texts)
		{
			string file = LanguageFile(id, language);
			if (!File.Exists(file))
			{
				return false;
			}
			foreach (string line in File.ReadAllLines(file))
			{
				// Only the first = splits a line, so a text may contain =. Lines without one, or
				// starting with it, are skipped. Entries are added to the given lists without
				// clearing them.
				int i = line.IndexOf('=');
				if (i > 0)
				{
					names.Add(line.Substring(0, i));
					texts.Add(line.Substring(i + 1));
				}
			}
			return true;
		}

		private static string LanguageFile(string id, string language)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", language, id + ".txt");
		}
	}

	public static class Utility
	{
		public static string assemName = Assembly.GetExecutingAssembly().GetName().Name;
		public static string assemVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		public static string UseLanguage = "English";

		// "A106" -> 0xA106: the hex digits of the firmware text
		public static int ToFirmware(string firmware)
		{
			// Letters a to f count as digits as well: Ver 1.2 keeps e12 and gives 0xE12. With no
			// hex digit the result is 0, and more than eight make Convert.ToInt32 throw.
			string hex = string.Empty;
			foreach (char c in firmware)
			{
				if (Uri.IsHexDigit(c))
				{
					hex += c;
				}
			}
			return hex.Length == 0 ? 0 : Convert.ToInt32(hex, 16);
		}
	}

	public static class Var
	{
		public static string communicationConfigInfo = "The module did not answer. Check the connection, the module's address, baud rate and checksum setting.";
		public static string communicationConfigError = "The module refused the command. Check the value and the module's configuration.";
		public static string possibleInitConfigInfo = "The module may be in INIT mode. Check its INIT switch and configuration.";
		public static string ZTConfigInfo = "Check the configuration of the ZT converter that links the module.";
	}
}
