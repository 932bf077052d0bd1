/*
 * Holds a bindable list of Filter objects and converts it both ways to and from the XML filters
 * type. The converter attached to the class wraps a non-empty collection's converted elements in
 * an XmlFilters, and builds a fresh collection from an XmlFilters. Each element goes through
 * whatever converter TypeDescriptor finds for Filter or the XML filter type. The nested list
 * converter gives each item a property descriptor that numbers filters from one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using DradaVio.FwdSvc2.Configurator.Generic;
using DradaVio.FwdSvc2.Config.Xml;
using System.Runtime.CompilerServices;
using XmlFilter = DradaVio.FwdSvc2.Config.Xml.filter;
using XmlFilters = DradaVio.FwdSvc2.Config.Xml.filters;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// Registering the converter on the class lets TypeDescriptor.GetConverter find it for
    /// FilterCollection, so callers never name the private nested type.
    /// </summary>
    [TypeConverter(typeof(FilterCollection.FilterCollectionTypeConverter))]
    internal class FilterCollection : ListWithDataErrorInfo<Filter>
    {
        public FilterCollection()
            : base()
        { }

        public FilterCollection(IList<Filter> filters)
            : base(filters)
        { }

        /// <summary>
        /// The base class's Error text uses this as a format string, filling {0} with the one-based
        /// position of each filter that reports an error.
        /// </summary>
        protected override string ErrorItemFormatString
        {
            get { return SR.GetString("DataError_InvalidFilter"); }
        }

        private sealed class FilterCollectionTypeConverter : TypeConverterBaseT<FilterCollection, XmlFilters>
        {
            protected override XmlFilters InternalConvert(FilterCollection source)
            {
                // An empty collection, or one whose elements all convert to null, gives null
                // rather than an empty XmlFilters.
                XmlFilters ret = null;
                if (source.Count > 0)
                {
                    XmlFilter[] filters = ConvertArray<Filter, XmlFilter>(source);
                    if (filters.Length > 0)
                    {
                        ret = new XmlFilters();
                        ret.filter = filters;
                    }
                }
                return ret;
            }

            protected override FilterCollection InternalConvert(XmlFilters source)
            {
                FilterCollection ret = new FilterCollection();
                // A null source or a missing or empty array still gives an empty, non-null
                // collection.
                if (source != null && source.filter != null && source.filter.Length > 0)
                {
                    Filter[] filters = ConvertArray<XmlFilter, Filter>(source.filter);
                    ret.AddRange(filters);
                }
                return ret;
            }
        }

        internal sealed class FilterListTypeConverter : ListTypeConverterBaseT<Filter>
        {
            protected override ListTypeConverterBaseT<Filter>.ListItemPropertyDescriptor GetItemPropertyDescriptor(int index)
            {
                return new FilterListItemPropertyDescriptor(index);
            }

            private sealed class FilterListItemPropertyDescriptor : ListItemPropertyDescriptor
            {
                public FilterListItemPropertyDescriptor(int index)
                    : base(index)
                { }

                public override string DisplayName
                {
                    get
                    {
                        // The index is zero-based, so the item at index 0 is shown with #1.
                        return string.Format("{0} #{1}", 
                            SR.GetString("DisplayName_Filter"),
                            _index + 1);
                    }
                }

                public override string Description
                {
                    get { return SR.GetString("Description_Filter"); }
                }
            }
        }
    }
}
