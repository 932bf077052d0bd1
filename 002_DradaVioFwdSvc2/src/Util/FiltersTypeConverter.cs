namespace DradaVio.FwdSvc2.Util {
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Globalization;
    using Config.Xml;
    using Filter;

    /// <summary>Provides conversion from FilterList objects to filters' configuration data.</summary>
    internal sealed class FiltersTypeConverter : TypeConverter {

        /// <summary>Is conversion supported from this type?</summary>
        /// <param name="context">Context object.</param>
        /// <param name="sourceType">Type being tested.</param>
        /// <returns>True if conversion is supported, false otherwise.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context,Type sourceType) {
            // Only FilterList is accepted as a source type.
            return sourceType==typeof(FilterList);
        }

        /// <summary>Is conversion supported to this type?</summary>
        /// <param name="context">Context object.</param>
        /// <param name="destinationType">Type being tested.</param>
        /// <returns>True if conversion is supported, false otherwise.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType) {
            // The only supported target is the generated filters configuration class.
            return destinationType==typeof(filters);
        }

        /// <summary>Converts filter list to filters configuration section.</summary>
        /// <param name="context">Context object.</param>
        /// <param name="culture">Culture in which to convert.</param>
        /// <param name="value">Object to convert.</param>
        /// <returns>Converted object.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture,object value) {
            // ConvertFrom and ConvertTo both produce the same config section from a FilterList; a
            // value of any other type throws InvalidCastException.
            return ConvertToConfig((FilterList)value);
        }

        /// <summary>Converts filter list to filters configuration section.</summary>
        /// <param name="context">Context object.</param>
        /// <param name="culture">Culture in which to convert.</param>
        /// <param name="value">Value to convert.</param>
        /// <param name="destinationType">Type to convert to.</param>
        /// <returns>Converted object.</returns>
        public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value,Type destinationType) {
            return ConvertToConfig((FilterList)value);
        }

        /// <summary>Checks whether the value is a filter list.</summary>
        /// <param name="context">Context object.</param>
        /// <param name="value">Value to test.</param>
        /// <returns>True if conversion possible, false otherwise.</returns>
        public override bool IsValid(ITypeDescriptorContext context,object value) {
            return value is FilterList;
        }

        /// <summary>Converts filter list to filters configuration section.</summary>
        /// <param name="filters">Filter list to convert from.</param>
        /// <returns>Converted configuration section.</returns>
        private static filters ConvertToConfig(FilterList filters) {
            // Only each filter's type name is recorded; a filter's own settings are not written
            // out.
            Config.Xml.filters f = new Config.Xml.filters();
            List<filter> filterList = new List<filter>();
            foreach(CommonRuntime.Filter.IFilter fi in filters) {
                filter flt = new filter();
                // Assembly-qualified short name, e.g. "DradaVio.FwdSvc2.Filter.FilterCreatedOnly,
                // FwdSvc2", so the type can be resolved again when loading.
                flt.type=string.Format("{0}, {1}",fi.GetType().FullName,fi.GetType().Assembly.GetName().Name);
                filterList.Add(flt);
            }
            // An empty FilterList yields an empty array, not null.
            f.filter = filterList.ToArray();

            return f;
        }

    }
}
