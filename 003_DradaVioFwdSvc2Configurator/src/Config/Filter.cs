/*
 * Holds a filter's type name and its xml settings element for the configurator's property grid,
 * and raises a change notice on each set. The grid shows the type through FilterDisplayName, which
 * FilterFactory maps both ways, and edits Config through ConfigElementEditor. FilterTypeConverter
 * copies both values to and from the xml filter element and lets the grid show the filter's own
 * properties as sub-properties.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using DradaVio.FwdSvc2.Configurator.Attribute;
using DisplayInListEditorAttribute = DradaVio.FwdSvc2.CommonRuntime.Gui.DisplayInListEditorAttribute;
using DradaVio.FwdSvc2.Configurator.Generic;
using Xml = DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// A filter of a watched item or notification: its type ("Type, Assembly"), chosen by display
    /// name from the filters in the configurator's .config section, and its settings element,
    /// edited by the editor the filter type names.
    /// </summary>
    [TypeConverter(typeof(FilterTypeConverter))]
    internal sealed class Filter : Base, ICloneable<Filter>
    {
        private string _type;
        private XmlElement _config;

        /// <summary>
        /// The type name ("Type, Assembly"); the grid edits it through FilterDisplayName.
        /// </summary>
        [Browsable(false)]
        public string Type
        {
            get { return _type; }
            set { _type = value; NotifyPropertyChange("Type"); }
        }

        [LCategory(SR.CategoryName.Main)]
        [LDisplayName("DisplayName_FilterConfig")]
        [LDescription("Description_FilterConfig")]
        [TypeConverter(typeof(ConfigElementConverter))]
        [Editor(typeof(ConfigElementEditor), typeof(UITypeEditor))]
        public XmlElement Config
        {
            get { return _config; }
            set { _config = value; NotifyPropertyChange("Config"); }
        }

        [DisplayInListEditor]
        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.FilterDisplayName)]
        [LDescription(SR.Description.FilterDisplayName)]
        [TypeConverter(typeof(FilterDisplayNameConverter))]
        public string FilterDisplayName
        {
            // When the factory gives no display name, the raw type name is shown instead.
            get { return FilterFactory.Instance.GetDisplayName(_type) ?? _type; }
            // The value goes through Type, so the change notice for Type is raised; the display
            // name itself is not stored.
            set { Type = FilterFactory.Instance.GetType(value); }
        }

        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.FilterDescription)]
        [LDescription(SR.Description.FilterDescription)]
        public string FilterDescription
        {
            get { return FilterFactory.Instance.GetDescription(_type); }
        }

        protected override string GetError()
        {
            // Only a missing type is an error; a null Config is allowed and shows as "(none)".
            return string.IsNullOrEmpty(_type) ? SR.GetString(SR.DataError.FilterType) : null;
        }

        public Filter Clone()
        {
            Filter clone = new Filter();
            clone._type = _type;
            // Deep-copies the settings element, so the clone's element and the original can be
            // changed independently.
            clone._config = _config == null ? null : (XmlElement)_config.CloneNode(true);
            return clone;
        }

        public override string ToString()
        {
            return FilterDisplayName;
        }

        internal sealed class FilterTypeConverter : TypeConverterBaseT<Filter, Xml.filter>
        {
            protected override Xml.filter InternalConvert(Filter source)
            {
                Xml.filter filter = new Xml.filter();
                filter.type = source.Type;
                // The element is shared, not copied, between the Filter and the xml filter, both
                // here and when reading.
                filter.Any = source.Config;
                return filter;
            }

            protected override Filter InternalConvert(Xml.filter source)
            {
                Filter filter = new Filter();
                // Sets the fields directly, so loading raises no change notice.
                filter._type = source.type;
                filter._config = source.Any;
                return filter;
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
            {
                // Lets the grid expand a filter row into the filter's own properties.
                return TypeDescriptor.GetProperties(value, attributes);
            }
        }

        internal sealed class FilterDisplayNameConverter : ProcessorDisplayNameConverter<CommonRuntime.Filter.FilterAttribute>
        {
            protected override EventProcessorFactoryBase<CommonRuntime.Filter.FilterAttribute> Factory
            {
                // Feeds the display-name drop-down from the filter factory.
                get { return FilterFactory.Instance; }
            }
        }
    }
}
