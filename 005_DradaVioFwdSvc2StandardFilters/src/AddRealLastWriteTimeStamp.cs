/*
 * Stamps each created, changed or renamed notification with its file's actual last-write time,
 * read from disk when the filter runs. The local and UTC times are written as round-trip ("o")
 * strings into the entry's CustomData array. Existing items of the same name are replaced and
 * missing ones appended; other actions pass through untouched.
 */
using System;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.Config.Xml;
using Action = DradaVio.FwdSvc2.CommonRuntime.Notification.Action;

namespace DradaVio.FwdSvc2.StandardFilters
{
	[FilterAttribute("AddRealLastWriteTimeStamp_DisplayName", "AddRealLastWriteTimeStamp_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	sealed class AddRealLastWriteTimeStamp : ParameterlessFilterBase
	{
		public override void Process(NotificationEntryList entries)
		{
			foreach (NotificationEntry entry in entries)
			{
				switch (entry.Action)
				{
					case Action.Created:
					case Action.Changed:
					case Action.Renamed:
						UpdateTimeStamp(entry);
						break;
				}
			}
		}

		static void UpdateTimeStamp(NotificationEntry entry)
		{
			// A failure reading the file is swallowed, leaving the entry unchanged; a missing file
			// or a folder is also skipped because FileInfo.Exists is false.
			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(System.IO.Path.Combine(entry.Path, entry.Name));
				if (fi.Exists)
				{
					AddOrUpdate(ref entry.CustomData, "RealLastWriteTimeStamp", fi.LastWriteTime.ToString("o"));
					AddOrUpdate(ref entry.CustomData, "RealLastWriteTimeStampUTC", fi.LastWriteTimeUtc.ToString("o"));
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Names match exactly and case-sensitively, and the first hit is updated in place.
		/// Otherwise the array grows by one, and a null array becomes a one-element array.
		/// </summary>
		static void AddOrUpdate(ref CustomData[] customData, string name, string value)
		{
			bool found = false;
			if (customData != null)
			{
				foreach (CustomData item in customData)
				{
					if (item.Name == name)
					{
						item.Value = value;
						found = true;
						break;
					}
				}
			}
			if (!found)
			{
				CustomData newItem = new CustomData(name, value);
				if (customData == null)
				{
					customData = new CustomData[] { newItem };
				}
				else
				{
					Array.Resize(ref customData, customData.Length + 1);
					customData[customData.Length - 1] = newItem;
				}
			}
		}
	}
}
