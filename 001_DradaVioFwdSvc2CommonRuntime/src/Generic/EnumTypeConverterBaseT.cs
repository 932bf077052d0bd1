using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace DradaVio.FwdSvc2.CommonRuntime.Generic
{
	/// <summary>
	/// Enum type converter base
	/// </summary>
	/// <typeparam name="LocalEnum">The type of the local enum.</typeparam>
	/// <typeparam name="RemoteEnum">The type of the remote enum.</typeparam>
	public abstract class EnumTypeConverterBaseT<LocalEnum, RemoteEnum> : EnumConverter
	{
		#region Private Fields

		private Dictionary<string, LocalEnum> _fromString;
		private Dictionary<LocalEnum, string> _toString;
		private volatile object _lock = new object();
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EnumTypeConverterBaseT&lt;LocalEnum, RemoteEnum&gt;"/> class.
		/// </summary>
		/// <param name="type">The type.</param>
		protected EnumTypeConverterBaseT(Type type)
			: base(type)
		{
			Initialize();
		}
		#endregion

		#region Initialization

		private void Initialize()
		{
			if ((_fromString == null) && (_toString == null))
			{
				lock (_lock)
				{
					_fromString = new Dictionary<string, LocalEnum>();
					_toString = new Dictionary<LocalEnum, string>();
					foreach (var fi in typeof(LocalEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
					{
						if (fi.Name == null)
						{
							continue;
						}
						string displayedName = fi.Name;
						DisplayNameAttribute[] disNameAttr = (DisplayNameAttribute[])fi.GetCustomAttributes(typeof(DisplayNameAttribute), false);
						if ((disNameAttr != null) && (disNameAttr.Length == 1))
						{
							displayedName = disNameAttr[0].DisplayName;
						}

						var value = (LocalEnum)fi.GetValue(null);
						_fromString.Add(displayedName, value);
						_toString.Add(value, displayedName);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Internals the convert.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <returns>LocalEnum</returns>
		protected abstract LocalEnum InternalConvert(RemoteEnum source);

		/// <summary>
		/// Internals the convert.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <returns>RemoteEnum</returns>
		protected abstract RemoteEnum InternalConvert(LocalEnum source);

		#region Overridden implementations

		/// <summary>
		/// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="sourceType">A <see cref="T:System.Type"/> that represents the type you want to convert from.</param>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false.
		/// </returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			var result = ((sourceType == typeof(RemoteEnum)) || (sourceType == typeof(LocalEnum)));
			if (!result)
			{
				result = base.CanConvertFrom(context, sourceType);
			}
			return result;
		}

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="destinationType">A <see cref="T:System.Type"/> that represents the type you want to convert to.</param>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false.
		/// </returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			var result = ((destinationType == typeof(RemoteEnum)) || (destinationType == typeof(LocalEnum)));
			if (!result)
			{
				result = base.CanConvertTo(context, destinationType);
			}
			return result;
		}

		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
		/// <returns>
		/// An <see cref="T:System.Object"/> that represents the converted value.
		/// </returns>
		/// <exception cref="T:System.NotSupportedException">The conversion cannot be performed. </exception>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value != null)
			{
				if (value is RemoteEnum)
				{
					return InternalConvert((RemoteEnum) value);
				}
				if (value is LocalEnum)
				{
					return InternalConvert((LocalEnum) value);
				}
				if (value is string)
				{
					return _fromString[(string) value];
				}
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
		/// <param name="destinationType">The <see cref="T:System.Type"/> to convert the <paramref name="value"/> parameter to.</param>
		/// <returns>
		/// An <see cref="T:System.Object"/> that represents the converted value.
		/// </returns>
		/// <exception cref="T:System.ArgumentNullException">
		/// 	<paramref name="destinationType"/> is null. </exception>
		/// <exception cref="T:System.NotSupportedException">The conversion cannot be performed. </exception>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				if (value == null)
					return null;
				return _toString[(LocalEnum) value];
			}
			if (value == null)
				return null; 
			if (destinationType == typeof(RemoteEnum))
			{
				return value is RemoteEnum ? value : InternalConvert((LocalEnum)value);
			}
			if (destinationType == typeof(LocalEnum))
			{
				return value is LocalEnum ? value : InternalConvert((RemoteEnum)value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Determines whether the specified context is valid.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="value">The value.</param>
		/// <returns>
		/// 	<c>true</c> if the specified context is valid; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsValid(ITypeDescriptorContext context, object value)
		{
			return (value is RemoteEnum) || (value is LocalEnum) || base.IsValid(context, value);
		}
		#endregion
	}
}
