using DradaVio.FwdSvc2.Config.Xml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;

namespace DradaVio.FwdSvc2.CommonRuntime.Filter
{
	/// <summary>
	/// Filter list type
	/// </summary>
	[TypeConverter(typeof(FiltersTypeConverter))]
	public sealed class FilterList : List<IFilter>, IEquatable<FilterList>
	{
		#region Type Converter

		private sealed class FiltersTypeConverter : TypeConverter
		{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				return sourceType == typeof(FilterList);
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				return destinationType == typeof(filters);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				return ConvertToConfig((FilterList)value);
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				return ConvertToConfig((FilterList)value);
			}

			public override bool IsValid(ITypeDescriptorContext context, object value)
			{
				return value is FilterList;
			}
			
			private static filters ConvertToConfig(FilterList source)
			{
				filters result = new filters();
				List<filter> filterList = new List<filter>();
				foreach (IFilter item in source)
				{
					TypeConverter filterConverter = TypeDescriptor.GetConverter(item);
					filter xmlFilter = (filter) filterConverter.ConvertFrom(item);
					filterList.Add(xmlFilter);
				}

				result.filter = filterList.ToArray();
				return result;
			}

			public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
			{
				return new FilterList();
			}
		}
		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterList"/> class.
		/// </summary>
		/// <param name="collection">The collection.</param>
		public FilterList(IEnumerable<IFilter> collection) : base(collection) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterList"/> class.
		/// </summary>
		public FilterList() { }
		#endregion

		#region Operator implementations

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		///   <c>true</c> if the current object is equal to the 
		/// <paramref name="other"/> parameter; otherwise, <c>false</c>.
		/// </returns>
		public bool Equals(FilterList other)
		{
			var result = ((other != null) && (Count == other.Count));
			if (result)
			{
				for (int i = 0; i < Count; i++)
				{
					if (!Equals(this[i], other[i]))
					{
						result = false;
						break;
					}
				}
			}
			return result;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Creates the filter list.
		/// </summary>
		/// <param name="filters">The filters.</param>
		/// <returns>FilterList instance</returns>
		public static FilterList CreateFilterList(filters filters)
		{
			FilterList result;
			if ((filters != null) && ((filters.filter != null) && (filters.filter.Length > 0)))
			{
				result = new FilterList();
				var typeConverter = new TypeNameConverter();

				foreach (filter filter in filters.filter)
				{
					// Mono's converter gives null for a type it cannot load, where .NET's throws.
					Type filterType = (Type) typeConverter.ConvertFrom(filter.type) ?? Type.GetType(filter.type, true);
					IFilter instance = (filter.Any == null) ? (IFilter) Activator.CreateInstance(filterType) : (IFilter) Activator.CreateInstance(filterType, filter.Any);
					result.Add(instance);
				}
			}
			else
			{
				result = null;
			}

			return result;
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
		/// <returns>
		/// 	<c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			return (obj != null) && ((obj is FilterList) && Equals((FilterList)obj));
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			var result = Count;
			foreach (IFilter filter in this)
			{
				result = (result * 397) ^ ((filter == null) ? 0 : filter.GetHashCode());
			}
			return result;
		}
		#endregion
	}
}
