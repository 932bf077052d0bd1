/*
 * Rewrites the file name of created, changed and renamed notifications with a configured
 * regular-expression replacement. The path and every other entry are left untouched. The pattern
 * and replacement are stored URI-escaped in a <reName> element. They are unescaped when read and
 * escaped again by the type converter, so characters awkward in XML survive the round trip.
 */
using System;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.CommonRuntime.Log;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.Config.Xml;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.IO;
using Action = DradaVio.FwdSvc2.CommonRuntime.Notification.Action;

namespace DradaVio.FwdSvc2.StandardFilters
{
	[Editor("DradaVio.FwdSvc2.StandardEditors.Filters.FilterReNameEditor, StandardEditors", "System.Drawing.Design.UITypeEditor")]
	[FilterAttribute("FilterReName_DisplayName", "FilterReName_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	[TypeConverter(typeof(FilterReNameTypeConverter))]
	sealed class FilterReName : IFilter
	{
		readonly string _match;
		readonly string _replace;
		readonly Regex _reMatch;

		#region Ctor
		public FilterReName()
		{ }

		public FilterReName(System.Xml.XmlElement configElement)
		{
			if (configElement == null)
				throw new ArgumentException("<reName> element is invalid");

			using (System.Xml.XmlNodeReader xnr = new System.Xml.XmlNodeReader(configElement))
			{
				XmlSerializer<reName> xs = new XmlSerializer<reName>();
				reName ren = xs.Deserialize(xnr);
				// Without a match pattern the regex stays null and every entry passes unchanged. A
				// missing replacement becomes an empty string, which deletes the matched text.
				if (ren != null && ren.match != null)
				{
					_match = Uri.UnescapeDataString(ren.match);
					_replace = Uri.UnescapeDataString( ren.replace ?? String.Empty );
					// Singleline lets '.' match newlines too. An invalid pattern throws here,
					// during construction.
					_reMatch = new Regex(_match, RegexOptions.Compiled | RegexOptions.Singleline);
					Logger.Info("FilterReName initialized with {0}->{1}", _match, _replace);
				}
			}
		}
		#endregion

		#region IFilter Members

		public void Process(NotificationEntryList entries)
		{
			for (int i = 0; i < entries.Count; i++)
			{
				NotificationEntry entry = entries[i];
				switch (entry.Action)
				{
					case Action.Created:
					case Action.Changed:
					case Action.Renamed:
						// Calls the single-entry overload, not this method recursively.
						Process(entry);
						break;
                }
			}
		}

		private void Process(NotificationEntry entry)
		{
            if (_reMatch != null)
                entry.Name = _reMatch.Replace(entry.Name, _replace);
		}

		#endregion

		#region FilterReNameTypeConverter class

		internal sealed class FilterReNameTypeConverter : ConfigTypeConverterBase<FilterReName, filter>
		{
			protected override filter ConvertToConfig(FilterReName item)
			{
				filter cf = new filter();
				cf.type = String.Format("{0}, {1}", item.GetType().FullName, item.GetType().Assembly.GetName().Name);
				// When no pattern was configured, the filter element is written with no settings,
				// the same state the constructor leaves.
				if (item._match != null)
				{
					reName ren = new reName();
					ren.match = Uri.EscapeDataString(item._match);
					ren.replace = Uri.EscapeDataString(item._replace ?? String.Empty);

					using (MemoryStream ms = new MemoryStream())
					{
						XmlSerializer<reName> xs = new XmlSerializer<reName>();
						xs.Serialize(ms, ren);
						ms.Position = 0;
						System.Xml.XmlDocument d = new System.Xml.XmlDocument();
						d.Load(ms);
						cf.Any = d.DocumentElement;
					}
				}

				return cf;
			}
		}

		#endregion 
	}
}
