using System;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
    /// <summary>
    /// Преобразователь типа для режимов маски.
    /// </summary>
    public class FDCMaskModeTypeConverter : EnumLConverter
    {
        /// <summary>
        /// Конструктор с 1 параметром.
        /// </summary>
        /// <param name="type"></param>
        public FDCMaskModeTypeConverter(Type type)
            : base(type)
        { }
    }

    /// <summary>
    /// Режим маски.
    /// </summary>
    [TypeConverter(typeof(FDCMaskModeTypeConverter))]
    public enum FDCMaskMode
    {
        /// <summary>
        /// Выражение-шаблон.
        /// </summary>
        [Attribute.LDisplayNameAttribute(SR.FDCMaskMode.Wildcard)]
        Wildcard,

        /// <summary>
        /// Регулярное выражение.
        /// </summary>
        [Attribute.LDisplayNameAttribute(SR.FDCMaskMode.Regex)]
        Regex
    }
}
