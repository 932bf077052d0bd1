using System;
using System.Diagnostics;
using System.Globalization;

namespace DradaVio.FwdSvc2.CommonRuntime.Log
{
	/// <summary>
	/// Writes the service's messages to the console (console mode) and to the event log under the
	/// controller service's source, which is what the controller reads back.
	/// </summary>
	public static class Logger
	{
		/// <summary>
		/// Event log written to; the controller service hands its own in service mode.
		/// </summary>
		public static EventLog s_EventLog = new EventLog("Application", ".", "Folder Watchdog Service 2 Controller");

		private static bool s_consoleOutputEnabled;

		public static bool ConsoleOutputEnabled
		{
			set { s_consoleOutputEnabled = value; }
		}

		public static bool EventLogEnabled
		{
			get { return s_EventLog != null; }
		}

		public static void Info(string format, params object[] args)
		{
			Write(EventLogEntryType.Information, null, format, args);
		}

		public static void Warn(string format, params object[] args)
		{
			Write(EventLogEntryType.Warning, null, format, args);
		}

		public static void Error(string format, params object[] args)
		{
			Write(EventLogEntryType.Error, null, format, args);
		}

		public static void Error(Exception ex, string format, params object[] args)
		{
			Write(EventLogEntryType.Error, ex, format, args);
		}

		private static void Write(EventLogEntryType type, Exception ex, string format, object[] args)
		{
			string message = (args == null || args.Length == 0) ? format : string.Format(CultureInfo.InvariantCulture, format, args);
			if (ex != null)
			{
				message = message + Environment.NewLine + ex;
			}
			if (s_consoleOutputEnabled)
			{
				Console.WriteLine("{0:HH:mm:ss.fff} {1}: {2}", DateTime.Now, type, message);
			}
			EventLog eventLog = s_EventLog;
			if (eventLog != null)
			{
				try
				{
					eventLog.WriteEntry(message, type);
				}
				catch (Exception)
				{
					// A log that cannot be written must not stop the caller.
				}
			}
		}
	}
}
