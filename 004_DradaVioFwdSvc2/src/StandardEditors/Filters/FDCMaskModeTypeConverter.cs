/*
 * Maps the editor mask mode to the config's actionType and back, one-to-one: Wildcard to wildcard
 * and Regex to regex. Any other value throws ArgumentOutOfRangeException in either direction. The
 * enum's TypeConverter attribute points here, so FDCMask's ToString and its XML conversion reach
 * this mapping through TypeDescriptor.
 */
using System;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.StandardFilters;

namespace DradaVio.FwdSvc2.StandardEditors.Filters {
    /// <summary>
    /// Преобразователь типа для режимов маски.
    /// </summary>
    internal sealed class FDCMaskModeTypeConverter : EnumTypeConverterBaseT<FDCMaskMode, actionType> {
        /// <summary>
        /// Конструктор с 1 параметром.
        /// </summary>
        /// <param name="type"></param>
        public FDCMaskModeTypeConverter(Type type)
            : base(type) {}

        protected override actionType InternalConvert(FDCMaskMode source) {
            switch (source) {
                case FDCMaskMode.Wildcard:
                    return actionType.wildcard;

                case FDCMaskMode.Regex:
                    return actionType.regex;

                default:
                    // Only values outside the declared members get here, such as an integer cast
                    // to FDCMaskMode.
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override FDCMaskMode InternalConvert(actionType source) {
            switch (source) {
                case actionType.regex:
                    return FDCMaskMode.Regex;

                case actionType.wildcard:
                    return FDCMaskMode.Wildcard;

                default:
                    // Raised for actionType values other than regex and wildcard, so unknown
                    // config modes never turn into a default.
                    throw new ArgumentOutOfRangeException();
            }
        }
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
        [System.Xml.Serialization.XmlEnum("wildcard")]
        Wildcard,

        /// <summary>
        /// Регулярное выражение.
        /// </summary>
        [Attribute.LDisplayNameAttribute(SR.FDCMaskMode.Regex)]
        [System.Xml.Serialization.XmlEnum("regex")]
        Regex
    }
}
