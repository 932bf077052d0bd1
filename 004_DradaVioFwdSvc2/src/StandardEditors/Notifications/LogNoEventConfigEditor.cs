using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {
	sealed class LogConfigEditor
		: NotificationConfigEditorBase<LogForm, LogConfig>
	{
	}

	[XmlRoot("logNoEvent", Namespace = "http://fwdsvc.example/fwdsvc2/NotificationConfigLogNoEvent.xsd")]
	[DataObject]
	public sealed
	class LogNoEventConfig
		: LogConfigBase
	{
		private string _message;

		public LogNoEventConfig() {
			CommonRuntime.Gui.EditableBase.PopulateDefaults(this);
		}

		[DefaultValue("{date}\t{time}\tNo changes\t{x-label}\t{x-path}")]
		[XmlElement("message")]
		public string Message {
			get { return _message; }
			set { _message = value; }
		}
	}

	sealed class LogNoEventConfigEditor
		: NotificationConfigEditorBase<LogNoEventForm, LogNoEventConfig>
	{
	}
}
