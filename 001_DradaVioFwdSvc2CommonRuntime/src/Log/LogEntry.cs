using System;
using System.Diagnostics;

namespace DradaVio.FwdSvc2.CommonRuntime.Log
{
	/// <summary>
	/// One entry of the service's log as a remote client receives it.
	/// </summary>
	[Serializable]
	public sealed class LogEntry
	{
		public EventLogEntryType EntryType;
		public DateTime TimeStamp;
		public string Msg;
	}
}
