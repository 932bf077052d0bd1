/*
 * Holds the spawn notification settings as an XML-serializable object, and SpawnConfigEditor pairs
 * them with SpawnForm through its generic base without adding anything. The interval lives in one
 * TimeSpan field that is exposed twice: as a TimeSpan for code and binding, and as a string for
 * XML.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using DradaVio.FwdSvc2.CommonRuntime.Gui;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {
	/// <summary>
	/// The settings of the spawn notification: the program run with a trace file of the events,
	/// the trace folder, how often it runs and whether runs may overlap.
	/// </summary>
	[XmlRoot("spawn", Namespace = "http://mirazo.com/fwdsvc2/NotificationConfigSpawn.xsd")]
	[DataObject]
	public sealed
	class SpawnConfig
		: EditableBase
	{
		private bool _enabled;
		private string _module;
		private string _traceFolder;
		private TimeSpan _spawnInterval;
		private bool _allowManyInstances;

		public SpawnConfig() {
			PopulateDefaults(this);
		}

		[DefaultValue(false)]
		[XmlAttribute("enabled")]
		public bool Enabled {
			get { return _enabled; }
			set { _enabled = value; }
		}

		[XmlAttribute("module")]
		public string Module {
			get { return _module; }
			set { _module = value; }
		}

		[DefaultValue("%TEMP%")]
		[XmlAttribute("traceFolder")]
		public string TraceFolder {
			get { return _traceFolder; }
			set { _traceFolder = value; }
		}

		[DefaultValue("00:01:00")]
		[XmlAttribute("spawnInterval")]
		public string SpawnIntervalValue {
			get { return _spawnInterval.ToString("c", CultureInfo.InvariantCulture); }
			set { _spawnInterval = TimeSpan.Parse(value, CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// This property is kept out of the XML so that only SpawnIntervalValue writes the
		/// interval, and SpawnForm's interval picker binds to it.
		/// </summary>
		[XmlIgnore]
		public TimeSpan SpawnInterval {
			get { return _spawnInterval; }
			set { _spawnInterval = value; }
		}

		[DefaultValue(true)]
		[XmlAttribute("allowManyInstances")]
		public bool AllowManyInstances {
			get { return _allowManyInstances; }
			set { _allowManyInstances = value; }
		}
	}

	sealed class SpawnConfigEditor
		: NotificationConfigEditorBase<SpawnForm, SpawnConfig>
	{
	}
}
