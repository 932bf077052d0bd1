using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace DradaVio.FwdSvc2.CommonRuntime.Generic
{
	/// <summary>
	/// Config type converter base
	/// </summary>
	/// <typeparam name="From">From type</typeparam>
	/// <typeparam name="To">To type</typeparam>
	public abstract class ConfigTypeConverterBase<From, To> : TypeConverter
	{
		#region TypeConvertor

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
			return sourceType == typeof (From);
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
			return destinationType == typeof(To);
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
			return ConvertToConfig((From)value);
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
			return ConvertToConfig((From)value);
		}

		/// <summary>
		/// Determines whether this instance is valid.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="value">The value.</param>
		/// <returns>
		/// 	<c>true</c> if the specified context is valid; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsValid(ITypeDescriptorContext context, object value)
		{
			return value is From;
		}

		/// <summary>
		/// Converts to config.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <returns>To instance</returns>
		protected internal abstract To ConvertToConfig(From source);
		#endregion

		#region Static Helper Methods

		/// <summary>
		/// Converts the list.
		/// </summary>
		/// <typeparam name="T">Source list item type</typeparam>
		/// <typeparam name="U">Target list item type</typeparam>
		/// <param name="list">The list.</param>
		/// <param name="array">The array to initialize.</param>
		protected internal static void ConvertList<T, U>(IList<T> list, out U[] array)
		{
			if (list != null)
			{
				array = new U[list.Count];
				for (int i = 0; i < array.Length; i++)
				{
					T sourceItem = list[i];
					var converter = TypeDescriptor.GetConverter(list[i]) ?? TypeDescriptor.GetConverter(typeof(T));
					array[i] = (U)converter.ConvertFrom(sourceItem);
				}
			}
			else
			{
				array = null;
			}
		}
		#endregion
	}
}
