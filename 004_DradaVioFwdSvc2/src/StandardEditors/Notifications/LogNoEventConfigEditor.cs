/*
 * Defines the configuration of the log notification written when nothing changed, and pairs each
 * log config type with its editing form by deriving from NotificationConfigEditorBase, which
 * supplies all the editing behaviour.
 */
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {
	sealed class LogConfigEditor
		: NotificationConfigEditorBase<LogForm, LogConfig>
	{
	}

	/// <summary>
	/// This root name and namespace form the element that Serialize produces and Deserialize
	/// expects.
	/// </summary>
	[XmlRoot("logNoEvent", Namespace = "http://mirazo.com/fwdsvc2/NotificationConfigLogNoEvent.xsd")]
	[DataObject]
	public sealed
	class LogNoEventConfig
		: LogConfigBase
	{
		private string _message;

		public LogNoEventConfig() {
			CommonRuntime.Gui.EditableBase.PopulateDefaults(this);
			// not a DefaultValue: the serializer would leave it out, and the service has no default
			_message = "{date}\t{time}\tNo changes\t{x-label}\t{x-path}";
		}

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
