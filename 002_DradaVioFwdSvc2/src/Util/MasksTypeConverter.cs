/*
 * Converts a Masks collection into the XML masks element. Each mask becomes one mask entry
 * carrying an include or exclude action, a Regex or Wildcard mode, and the pattern text. Both
 * conversion directions call the same private method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using DradaVio.FwdSvc2.Config.Mask;
using DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Util
{
    internal sealed class MasksTypeConverter : TypeConverter
    {
        #region TypeConverter Members
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (sourceType == typeof(DradaVio.FwdSvc2.Config.Mask.Masks));
        }
        
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return (destinationType == typeof(DradaVio.FwdSvc2.Config.Xml.masks));
        }
        
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null value reaches the foreach in ConvertToConfig and throws a
            // NullReferenceException.
            return ConvertToConfig((Masks) value);
        }
        
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, 
            Type destinationType)
        {
            return ConvertToConfig((Masks) value);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return (value is Masks);
        }

        #endregion
        
        #region Private Methods
        
        private static DradaVio.FwdSvc2.Config.Xml.masks ConvertToConfig(Masks masks)
        {
            DradaVio.FwdSvc2.Config.Xml.masks msks = new DradaVio.FwdSvc2.Config.Xml.masks();
            List<DradaVio.FwdSvc2.Config.Xml.mask> list = new List<DradaVio.FwdSvc2.Config.Xml.mask>();
            foreach (IMask mask in masks)
            {
                DradaVio.FwdSvc2.Config.Xml.mask msk = new DradaVio.FwdSvc2.Config.Xml.mask();
                msk.action = mask.IsInclude ? action.include : action.exclude;
                // Only the exact RegexMask type takes this branch. Any other mask, including a
                // subclass of RegexMask, is cast to WildcardMask and throws InvalidCastException
                // if it is not one.
                if (mask.GetType() == typeof(RegexMask))
                {
                    msk.mode = actionType.Regex;
                    msk.value = ((RegexMask)mask).Re.ToString();
                }
                else
                {
                    msk.mode = actionType.Wildcard;
                    msk.value = ((WildcardMask)mask).Wildcard;
                }
                list.Add(msk);
            }
            // An empty Masks collection yields a zero-length array, not null.
            msks.mask = list.ToArray();
            return msks;
        }
        
        #endregion
    }
}
