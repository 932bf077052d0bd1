using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DradaVio.FwdSvc2.CommonRuntime.Notification
{
	/// <summary>
	/// What happened to a watched item; the first four names are those of WatcherChangeTypes.
	/// </summary>
	public enum Action
	{
		Created,
		Changed,
		Deleted,
		Renamed,
		NoEvent
	}

	/// <summary>
	/// Notification modes a notification supports.
	/// </summary>
	public enum NotificationMode
	{
		Common,
		Good,
		BigNotification,
		Both
	}

	/// <summary>
	/// Kind of the changed item.
	/// </summary>
	public enum FileOrFolder
	{
		Unknown,
		File,
		Folder
	}

	/// <summary>
	/// Whether the changed file could be opened for exclusive use.
	/// </summary>
	public enum LockState
	{
		Unknown,
		Locked,
		Unlocked
	}

	/// <summary>
	/// Named value that filters attach to an entry.
	/// </summary>
	[Serializable]
	public sealed class CustomData
	{
		[XmlAttribute]
		public string Name;

		[XmlAttribute]
		public string Value;

		public CustomData()
		{
		}

		public CustomData(string name, string value)
		{
			Name = name;
			Value = value;
		}
	}

	/// <summary>
	/// One file system event as it travels through filters and notifications.
	/// </summary>
	[Serializable]
	public sealed class NotificationEntry
	{
		public Action Action;
		public string Name;
		public string OldName;
		public string Path;
		public string Label;
		public string Owner;
		public DateTime TimeStamp;
		public DateTime UTCTimeStamp;
		public FileOrFolder FileOrFolder;
		public long FileSize = -1;
		public LockState Locked;
		public CustomData[] CustomData;
	}

	/// <summary>
	/// A batch of entries of one watched item.
	/// </summary>
	[Serializable]
	public sealed class NotificationEntryList : List<NotificationEntry>
	{
		/// <summary>
		/// Serializer of a batch; the mail templates read its output.
		/// </summary>
		public static readonly Util.XmlSerializer Serializer = new Util.XmlSerializer(typeof(NotificationEntryList));

		public NotificationEntryList()
		{
		}

		public NotificationEntryList(IEnumerable<NotificationEntry> collection) : base(collection)
		{
		}

		[XmlAttribute]
		public string Root { get; set; }

		[XmlAttribute]
		public string Label { get; set; }
	}
}
