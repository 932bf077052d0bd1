using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace DradaVio.FwdSvc2.CommonRuntime.Generic
{
	/// <summary>
	/// Type converter base T
	/// </summary>
	/// <typeparam name="From">From type</typeparam>
	/// <typeparam name="To">To type</typeparam>
	public abstract class TypeConverterBaseT<From, To> : TypeConverter
	{
		/// <summary>
		/// Internals the convert.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <returns>
		/// To instance
		/// </returns>
		protected abstract To InternalConvert(From source);

		/// <summary>
		/// Internals the convert.
		/// </summary>
		/// <param name="config">The config.</param>
		/// <returns>
		/// From instance
		/// </returns>
		protected abstract From InternalConvert(To config);

		/// <summary>
		/// Allow call of base converter
		/// </summary>
		protected virtual bool CallBaseConverter { get { return true; } }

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
			bool result = (sourceType == typeof (From)) | (sourceType == typeof (To));
			if (!result && CallBaseConverter)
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
			bool result = (destinationType == typeof (To)) | (destinationType == typeof (From));
			if (!result && CallBaseConverter)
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
			if (value == null)
			{
				return null;
			}
			if (value is From)
			{
				return InternalConvert((From) value);
			}
			if (value is To)
			{
				return InternalConvert((To) value);
			}
			if (CallBaseConverter)
			{
				return base.ConvertFrom(context, culture, value);
			}
			return null;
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
			if (destinationType == typeof (From))
			{
				return value is From ? value : InternalConvert((To) value);
			}
			if (destinationType == typeof (To))
			{
				return value is To ? value : InternalConvert((From) value);
			}
			if (CallBaseConverter)
			{
				return base.ConvertTo(context, culture, value, destinationType);
			}
			return null;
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
			return (value is From) | (value is To) | (CallBaseConverter && base.IsValid(context, value));
		}
		#endregion

		/// <summary>
		/// Converts the array.
		/// </summary>
		/// <typeparam name="FromElement">The type of the from element.</typeparam>
		/// <typeparam name="ToElement">The type of the to element.</typeparam>
		/// <param name="list">The list.</param>
		/// <returns>ToElement[] array</returns>
		protected static ToElement[] ConvertArray<FromElement, ToElement>(IEnumerable<FromElement> list)
		{
			var newFromList = new List<ToElement>();
			var converter = TypeDescriptor.GetConverter(typeof(FromElement));
			if (converter.GetType() == typeof(TypeConverter))
			{
				converter = TypeDescriptor.GetConverter(typeof (ToElement));
			}
			foreach (var ce in list)
			{
				object converted = converter.ConvertFrom(ce);
				if (converted != null)
				{
					newFromList.Add((ToElement) converted);
				}
			}
			return newFromList.ToArray();
		}
	}
}
