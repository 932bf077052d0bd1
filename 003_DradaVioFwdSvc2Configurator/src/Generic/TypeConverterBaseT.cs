/*
 * Serves as a base for two-way converters between a From and a To type. Subclasses supply the two
 * InternalConvert overloads, and the TypeConverter overrides pick one of them by the value's
 * runtime type or by the requested destination type. A value or type that is neither From nor To
 * falls back to the standard TypeConverter behaviour, unless CallBaseConverter returns false, in
 * which case the result is null or false. ConvertArray converts a sequence element by element
 * through a converter that TypeDescriptor finds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Drawing.Design;

namespace DradaVio.FwdSvc2.Configurator.Generic
{
    internal abstract class TypeConverterBaseT<From, To> : TypeConverter
    {
        protected abstract To InternalConvert(From source);
        protected abstract From InternalConvert(To source);

        /// <summary>
        /// Overriding this to return false limits the converter to From and To only.
        /// </summary>
        protected virtual bool CallBaseConverter
        {
            get { return true; }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            bool ret = sourceType == typeof(From) || sourceType == typeof(To);
            if (!ret && CallBaseConverter)
                ret = base.CanConvertFrom(context, sourceType);
            return ret;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            bool ret = destinationType == typeof(To) || destinationType == typeof(From);
            if (!ret && CallBaseConverter)
                ret = base.CanConvertTo(context, destinationType);
            return ret;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
            object value)
        {
            // Null converts to null without reaching either InternalConvert or the base converter.
            if (value == null)
                return null;

            else if (value is From)
                return InternalConvert((From)value);

            else if (value is To)
                return InternalConvert((To)value);

            else if (CallBaseConverter)
                return base.ConvertFrom(context, culture, value);
            else
                return null;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destinationType)
        {
            // A value that already has the requested type is returned as it is; any other value is
            // converted as the opposite type.
            if (destinationType == typeof(From))
            {
                if (!(value is From))
                    return InternalConvert((To)value);
                return value;
            }
            else if (destinationType == typeof(To))
            {
                if (!(value is To))
                    return InternalConvert((From)value);
                return value;
            }
            else if (CallBaseConverter)
                return base.ConvertTo(context, culture, value, destinationType);
            else
                return null;
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return (value is From || value is To || 
                (CallBaseConverter && base.IsValid(context, value)));
        }

        protected static ToElement[] ConvertArray<FromElement, ToElement>(IEnumerable<FromElement> list)
        {
            List<ToElement> ret = new List<ToElement>();
            // If the source element type has only the plain TypeConverter, the destination type's
            // converter is used instead, so the converter attribute can sit on either element
            // type.
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(FromElement));
            if (converter.GetType() == typeof(TypeConverter))
                converter = TypeDescriptor.GetConverter(typeof(ToElement));

            foreach (FromElement element in list)
            {
                object obj = converter.ConvertFrom(element);
                // Elements that convert to null are dropped, so the array can be shorter than the
                // input.
                if (obj != null)
                {
                    ToElement newElement = (ToElement)obj;
                    ret.Add(newElement);
                }
            }

            return ret.ToArray();
        }
    }
}
