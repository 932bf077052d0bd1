/*
 * Base for filters that need no settings: subclasses supply only Process, and the nested converter
 * turns any instance into a <filter> element holding just its type name.
 */
using System;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.Config.Xml;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.StandardFilters
{
	[TypeConverter(typeof(ParameterlessFilterBaseTypeConverter))]
	public abstract class ParameterlessFilterBase : IFilter
	{
		public abstract void Process(NotificationEntryList entries);

		#region ParameterlessFilterBaseTypeConverter class
		protected class ParameterlessFilterBaseTypeConverter : ConfigTypeConverterBase<ParameterlessFilterBase, filter>
		{
			protected override filter ConvertToConfig(ParameterlessFilterBase item)
			{
				filter cf = new filter();
				// The type string is "<full class name>, <assembly simple name>", with no version
				// or culture.
				cf.type = String.Format("{0}, {1}", item.GetType().FullName, item.GetType().Assembly.GetName().Name);

				return cf;
			}
		}
		#endregion 
	}
}
