/*
 * Keeps only deletion notifications and removes every other entry from the list in place.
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
	[FilterAttribute("FilterDeletedOnly_DisplayName", "FilterDeletedOnly_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	sealed class FilterDeletedOnly : ParameterlessFilterBase
	{
		public override void Process(NotificationEntryList entries)
		{
			// Walks backwards so that RemoveAt never shifts an entry that has not yet been
			// visited.
			for (int i = entries.Count - 1; i >= 0 && entries.Count > 0; i--)
			{
				if (entries[i].Action != Action.Deleted)
				{
					entries.RemoveAt(i);
				}
			}
		}
	}
}
