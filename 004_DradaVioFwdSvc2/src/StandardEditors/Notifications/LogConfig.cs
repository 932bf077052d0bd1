/*
 * XML-serializable set of notification log line templates, one for each change kind: changed,
 * created, deleted and renamed. Each default is a tab-separated row of placeholders, and renamed
 * adds a seventh field, {s-uri-stem}. The constructor passes the new instance to
 * EditableBase.PopulateDefaults.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Gui;
using System.Xml;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications
{
	[XmlRoot("log", Namespace = "http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd")]
	[DataObject]
	public sealed class LogConfig : LogConfigBase
	{
		private string _created;
		/// <summary>
		/// DefaultValue also makes XmlSerializer leave out a property whose value equals it.
		/// </summary>
		[XmlElement("changed"), DefaultValue("{date}\t{time}\tchanged\t{x-label}\t{x-path}\t{c-uri-stem}")]
		public string Changed
		{
			get { return _changed; }
			set { _changed = value; }
		}
		[XmlElement("created"), DefaultValue("{date}\t{time}\tcreated\t{x-label}\t{x-path}\t{c-uri-stem}")]
		public string Created
		{
			get { return _created; }
			set { _created = value; }
		}

		private string _deleted;
		[XmlElement("deleted"), DefaultValue("{date}\t{time}\tdeleted\t{x-label}\t{x-path}\t{c-uri-stem}")]
		public string Deleted
		{
			get { return _deleted; }
			set { _deleted = value; }
		}

		private string _renamed;
		[XmlElement("renamed"), DefaultValue("{date}\t{time}\trenamed\t{x-label}\t{x-path}\t{c-uri-stem}\t{s-uri-stem}")]
		public string Renamed
		{
			get { return _renamed; }
			set { _renamed = value; }
		}

		private string _changed;

		public LogConfig()
		{
			EditableBase.PopulateDefaults(this);
		}
	}
}
