/*
 * Holds the log settings shared by log-type notification configs, serialized as XML attributes.
 * KeepDays and CleanupEnabled are coupled: assigning KeepDays resets CleanupEnabled, and
 * CleanupEnabled is not serialized, so after loading it is derived from keepDays.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using DradaVio.FwdSvc2.CommonRuntime.Gui;
using DradaVio.FwdSvc2.StandardEditors.Notifications;
using DradaVio.FwdSvc2.CommonRuntime.Notification;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {
	public
	abstract class LogConfigBase
		: EditableBase
	{
		private bool _enabled;
		private string _logFileNamePrefix;
		private string _logFileNameSuffix;
		private string _logFolder;
		private int _keepDays;
		private bool _cleanupEnabled;

		[DefaultValue(false)]
		[XmlAttribute("enabled")]
		public bool Enabled {
			get { return _enabled; }
			set { _enabled = value; }
		}

		[XmlAttribute("logSuffix")]
		[DefaultValue(".log")]
		public string LogFileNameSuffix
		{
			get { return _logFileNameSuffix; }
			set { _logFileNameSuffix = value; }
		}

		[DefaultValue("fwdsvc")]
		[XmlAttribute("logPrefix")]
		public string LogFileNamePrefix
		{
			get { return _logFileNamePrefix; }
			set { _logFileNamePrefix = value; }
		}

		[XmlAttribute("logFolder")]
		public string LogFolder
		{
			get { return _logFolder; }
			set { _logFolder = value; }
		}

		[DefaultValue(0)]
		[XmlAttribute("keepDays")]
		public int KeepDays
		{
			get { return _keepDays; }
			set { 
				_keepDays = value;
				// Example: KeepDays = 7 turns cleanup on and KeepDays = 0 turns it off, whatever
				// CleanupEnabled held before.
				_cleanupEnabled = value != 0;
			}
		}

		/// <summary>
		/// Can be switched independently of KeepDays; a later assignment to KeepDays overrides it.
		/// </summary>
		[XmlIgnore]
		public bool CleanupEnabled 
		{
			get { return _cleanupEnabled; }
			set { _cleanupEnabled = value; }
		}
	}

}
