/*
 * Generic TypeConverter that turns a runtime object of type From into its configuration type To
 * through the subclass's ConvertToConfig. ConvertFrom and ConvertTo both route to that one method,
 * and ConvertList lets subclasses convert child lists with whatever converter is registered for
 * the element type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using DradaVio.FwdSvc2.Config.Mask;

namespace DradaVio.FwdSvc2
{
    internal abstract class ConfigTypeConverterBase<From, To> : TypeConverter
    {
        protected internal abstract To ConvertToConfig(From source);

        protected internal static void ConvertList<T, U>(IList<T> list, out U[] array)
        {
            if (list != null)
            {
                // The converter is looked up once from the declared type T, not from each item's
                // runtime type.
                TypeConverter converter = TypeDescriptor.GetConverter(typeof (T));
                array = new U[list.Count];
                for (int index = 0; index < array.Length; index++)
                {
                    T item = list[index];
                    // Throws InvalidCastException if the element converter returns something that
                    // is not a U.
                    array[index] = (U) converter.ConvertFrom(item);
                }
            }
            else
            {
                // A null list gives a null array, while an empty list gives a zero-length array.
                array = null;
            }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (sourceType == typeof (From));
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return (destinationType == typeof (To));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return ConvertToConfig((From) value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // destinationType is ignored, so the value is always treated as From and converted to
            // To.
            return ConvertToConfig((From)value);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return (value is From);
        }
    }
}
