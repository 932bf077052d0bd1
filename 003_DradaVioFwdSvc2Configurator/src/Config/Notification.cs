/*
 * Keeps one notification of a watched item in a form the property grid can edit, and converts it
 * to and from the saved Xml.notification record. The user picks a display name, which
 * NotificationFactory.Instance turns into the stored type string; the description is read from the
 * same factory by type. GetError reports only the first problem it finds: no type, then no
 * settings element, then the error of the filters. NotificationListTypeConverter gives each
 * notification in a list its own numbered row, counting from 1.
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
    /// A notification of a watched item: its type ("Type, Assembly"), chosen by display name from
    /// the notifications in the configurator's .config section, its settings element, edited by
    /// the editor the notification type names, and its own filters.
    /// </summary>
    [TypeConverter(typeof(NotificationTypeConverter))]
    internal sealed class Notification : Base, ICloneable<Notification>
    {
        /// <summary>
        /// Null or empty means no notification type has been chosen yet; GetError reports that
        /// before anything else.
        /// </summary>
        private string _type;
        /// <summary>
        /// The settings element; null until one is set or loaded, which GetError treats as an
        /// error.
        /// </summary>
        private XmlElement _config;
        /// <summary>
        /// Starts as an empty collection, so a new notification already has filters for the filter
        /// editor to work on.
        /// </summary>
        private FilterCollection _filters = new FilterCollection();

        /// <summary>
        /// The type name ("Type, Assembly"); the grid edits it through NotificationDisplayName.
        /// </summary>
        [Browsable(false)]
        public string Type
        {
            get { return _type; }
            // The NotificationDisplayName setter also goes through here, so picking a display name
            // raises a change for "Type", not for NotificationDisplayName.
            set { _type = value; NotifyPropertyChange("Type"); }
        }

        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.NotificationConfig)]
        [LDescription(SR.Description.NotificationConfig)]
        [TypeConverter(typeof(ConfigElementConverter))]
        [Editor(typeof(ConfigElementEditor), typeof(UITypeEditor))]
        public XmlElement NotificationConfig
        {
            get { return _config; }
            set { _config = value; NotifyPropertyChange("NotificationConfig"); }
        }

        [DisplayInListEditor]
        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.NotificationDisplayName)]
        [LDescription(SR.Description.NotificationDisplayName)]
        [TypeConverter(typeof(NotificationDisplayNameConverter))]
        public string NotificationDisplayName
        {
            // When the factory gives no display name for the type, the raw type string is shown so
            // the row is not blank.
            get { return NotificationFactory.Instance.GetDisplayName(_type) ?? _type; }
            // Maps the chosen display name back to its type string through the factory and stores
            // it through Type.
            set { Type = NotificationFactory.Instance.GetType(value); }
        }

        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.NotificationDescription)]
        [LDescription(SR.Description.NotificationDescription)]
        public string NotificationDescription
        {
            get { return NotificationFactory.Instance.GetDescription(_type); }
        }

        [LCategory(SR.CategoryName.Filtering)]
        [LDisplayName(SR.DisplayName.Filters)]
        [LDescription(SR.Description.Filters)]
        [TypeConverter(typeof(FilterCollection.FilterListTypeConverter))]
        [Editor(typeof(FilterCollectionEditor), typeof(UITypeEditor))]
        public FilterCollection Filters
        {
            get { return _filters; }
            set { _filters = value; NotifyPropertyChange("Filters"); }
        }

        protected override string GetError()
        {
            // Only the first problem is returned: a notification with neither type nor settings
            // reports just the missing type.
            if (string.IsNullOrEmpty(_type))
                return SR.GetString(SR.DataError.NotificationType);
            if (_config == null)
                return SR.GetString(SR.DataError.NotificationConfig);
            // Once type and settings are both present, the error is whatever the filter collection
            // reports through IDataErrorInfo.
            return ((IDataErrorInfo)_filters).Error;
        }

        public Notification Clone()
        {
            Notification clone = new Notification();
            clone._type = _type;
            // Deep copy of the settings element, so editing the clone's settings leaves the
            // original element untouched; a null element stays null.
            clone._config = _config == null ? null : (XmlElement)_config.CloneNode(true);
            // The filters are copied through their own Clone rather than shared with the original.
            clone._filters = (FilterCollection)_filters.Clone();
            return clone;
        }

        public override string ToString()
        {
            // List editors show the same text as NotificationDisplayName, including the fallback
            // to the raw type string.
            return NotificationDisplayName;
        }

        internal sealed class NotificationTypeConverter : TypeConverterBaseT<Notification, Xml.notification>
        {
            protected override Xml.notification InternalConvert(Notification source)
            {
                Xml.notification notification = new Xml.notification();
                notification.type = source.Type;
                // The settings element becomes the record's Any content; the filters go through
                // the converter registered for FilterCollection.
                notification.Any = source.NotificationConfig;
                notification.filters = (Xml.filters)TypeDescriptor.GetConverter(typeof(FilterCollection)).ConvertTo(source.Filters, typeof(Xml.filters));
                return notification;
            }

            protected override Notification InternalConvert(Xml.notification source)
            {
                Notification notification = new Notification();
                // Fields are set directly, so loading a notification raises no property change
                // notifications.
                notification._type = source.type;
                notification._config = source.Any;
                // The filter converter is asked, through ConvertTo, to turn the saved filters back
                // into a FilterCollection.
                notification._filters = (FilterCollection)TypeDescriptor.GetConverter(typeof(FilterCollection)).ConvertTo(source.filters, typeof(FilterCollection));
                return notification;
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
            {
                // Lets the grid expand a notification into its own properties, filtered by the
                // given attributes.
                return TypeDescriptor.GetProperties(value, attributes);
            }
        }

        /// <summary>
        /// Supplies NotificationFactory.Instance as the factory the display-name converter uses for
        /// notification types.
        /// </summary>
        internal sealed class NotificationDisplayNameConverter : ProcessorDisplayNameConverter<CommonRuntime.Notification.NotificationAttribute>
        {
            protected override EventProcessorFactoryBase<CommonRuntime.Notification.NotificationAttribute> Factory
            {
                get { return NotificationFactory.Instance; }
            }
        }
    }

    /// <summary>
    /// Gives the notifications of a watched item numbered rows in the property grid.
    /// </summary>
    internal sealed class NotificationListTypeConverter : ListTypeConverterBaseT<Notification>
    {
        protected override ListItemPropertyDescriptor GetItemPropertyDescriptor(int index)
        {
            // Each list index gets its own descriptor, which names the row after that index.
            return new NotificationListItemPropertyDescriptor(index);
        }

        sealed class NotificationListItemPropertyDescriptor : ListItemPropertyDescriptor
        {
            public NotificationListItemPropertyDescriptor(int index) : base(index) {}

            public override string DisplayName
            {
                // Rows count from 1: the item at index 2 is shown as the resource text for
                // Notification followed by " #3".
                get { return string.Format("{0} #{1}", SR.GetString(SR.DisplayName.Notification), _index + 1); }
            }

            public override string Description
            {
                get { return SR.GetString(SR.Description.Notification); }
            }
        }
    }
}
