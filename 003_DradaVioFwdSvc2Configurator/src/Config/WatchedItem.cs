/*
 * Keeps the settings of one watched folder for editing and converts them to and from the saved
 * Xml.watchedItem record. Every setter stores its value and raises a change notification named
 * after the property, while loading from XML writes the fields directly and raises none. Each
 * nested part, such as mode, changes, masks, filters, notifications and schedule, is converted by
 * the TypeConverter registered for its type. Clone runs the item out to the XML form and back, so
 * a copy holds what would be saved. GetError requires a path and adds the errors of the
 * properties.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using DradaVio.FwdSvc2.Configurator.Attribute;
using DradaVio.FwdSvc2.Configurator.Generic;
using Xml = DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// One watched folder as the configurator edits it: the wizard binds its properties by name,
    /// the main window's property grid shows them through their converters and editors.
    /// </summary>
    [TypeConverter(typeof(WatchedItemTypeConverter))]
    internal sealed class WatchedItem : Base, ICloneable<WatchedItem>
    {
        private string _label;
        private string _path;
        private bool _recursive;
        /// <summary>
        /// Event by default, the same value the DefaultValue attribute on Mode names.
        /// </summary>
        private WatchMode _mode = WatchMode.Event;
        /// <summary>
        /// This field and the collections and schedule below start as new objects, so a newly
        /// created item has no null parts for the grid or the converter.
        /// </summary>
        private Changes _changes = new Changes();
        private bool _lockMonitor;
        /// <summary>
        /// 100 by default, matching the DefaultValue attribute on RecoveryInterval.
        /// </summary>
        private int _recoveryInterval = 100;
        private MaskCollection _masks = new MaskCollection();
        private FilterCollection _filters = new FilterCollection();
        private NotificationCollection _notifications = new NotificationCollection();
        private Schedule _schedule = new Schedule();

        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.Path)]
        [LDescription(SR.Description.Path)]
        public string Path
        {
            get { return _path; }
            set { _path = value; NotifyPropertyChange("Path"); }
        }

        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.Label)]
        [LDescription(SR.Description.Label)]
        public string Label
        {
            get { return _label; }
            set { _label = value; NotifyPropertyChange("Label"); }
        }

        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.Recursive)]
        [LDescription(SR.Description.Recursive)]
        [DefaultValue(false)]
        public bool Recursive
        {
            get { return _recursive; }
            set { _recursive = value; NotifyPropertyChange("Recursive"); }
        }

        [LCategory(SR.CategoryName.Main)]
        [LDisplayName("DisplayName_Mode")]
        [LDescription("Description_Mode")]
        [DefaultValue(WatchMode.Event)]
        public WatchMode Mode
        {
            get { return _mode; }
            set { _mode = value; NotifyPropertyChange("Mode"); }
        }

        [LCategory(SR.CategoryName.Filtering)]
        [LDisplayName(SR.DisplayName.Changes)]
        [LDescription(SR.Description.Changes)]
        public Changes Changes
        {
            get { return _changes; }
            set { _changes = value; NotifyPropertyChange("Changes"); }
        }

        [LCategory(SR.CategoryName.Filtering)]
        [LDisplayName("DisplayName_LockMonitor")]
        [LDescription("Description_LockMonitor")]
        [DefaultValue(false)]
        public bool LockMonitor
        {
            get { return _lockMonitor; }
            set { _lockMonitor = value; NotifyPropertyChange("LockMonitor"); }
        }

        [LCategory(SR.CategoryName.Optional)]
        [LDisplayName("DisplayName_RecoveryInterval")]
        [LDescription("Description_RecoveryInterval")]
        [DefaultValue(100)]
        public int RecoveryInterval
        {
            get { return _recoveryInterval; }
            set { _recoveryInterval = value; NotifyPropertyChange("RecoveryInterval"); }
        }

        [LCategory(SR.CategoryName.Filtering)]
        [LDisplayName(SR.DisplayName.Masks)]
        [LDescription(SR.Description.Masks)]
        [Editor(typeof(MaskCollectionEditor), typeof(UITypeEditor))]
        public MaskCollection Masks
        {
            get { return _masks; }
            set { _masks = value; NotifyPropertyChange("Masks"); }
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

        [LCategory(SR.CategoryName.Action)]
        [LDisplayName(SR.DisplayName.Notifications)]
        [LDescription(SR.Description.Notifications)]
        [TypeConverter(typeof(NotificationListTypeConverter))]
        [Editor(typeof(NotificationCollectionEditor), typeof(UITypeEditor))]
        public NotificationCollection Notifications
        {
            get { return _notifications; }
            set { _notifications = value; NotifyPropertyChange("Notifications"); }
        }

        [LCategory(SR.CategoryName.Optional)]
        [LDisplayName(SR.DisplayName.Schedule)]
        [LDescription(SR.Description.Schedule)]
        public Schedule Schedule
        {
            get { return _schedule; }
            set { _schedule = value; NotifyPropertyChange("Schedule"); }
        }

        /// <summary>
        /// The path must be given; the parts report their own errors.
        /// </summary>
        protected override string GetError()
        {
            StringBuilder sb = new StringBuilder();
            // A missing path is listed first, on its own line, before the errors the properties
            // report.
            if (string.IsNullOrEmpty(_path))
                sb.AppendLine(SR.GetString(SR.DataError.Path));
            GetErrorFromProperties(sb, this);
            // Trailing line breaks left by the last message are trimmed from the end of the text.
            return sb.ToString().TrimEnd('\r', '\n');
        }

        public override string ToString()
        {
            // Shows the label when one is set; an empty or null label falls back to the path.
            return string.IsNullOrEmpty(_label) ? _path : _label;
        }

        /// <summary>
        /// A deep copy, made through the stored form.
        /// </summary>
        public WatchedItem Clone()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(WatchedItem));
            // A copy through the saved form: ConvertTo builds an Xml.watchedItem and ConvertFrom
            // builds a new item from it. The copy matches the original only as far as the saved
            // form does; an empty label, for instance, comes back as null.
            return (WatchedItem)converter.ConvertFrom(converter.ConvertTo(this, typeof(Xml.watchedItem)));
        }

        internal sealed class WatchedItemTypeConverter : TypeConverterBaseT<WatchedItem, Xml.watchedItem>
        {
            protected override Xml.watchedItem InternalConvert(WatchedItem source)
            {
                Xml.watchedItem item = new Xml.watchedItem();
                // An empty label is saved as null, so only a non-empty label is carried into the
                // record.
                item.label = string.IsNullOrEmpty(source.Label) ? null : source.Label;
                item.path = source.Path;
                item.recursive = source.Recursive;
                // The enum goes through the converter registered for WatchMode to become the saved
                // watchMode.
                item.mode = (Xml.watchMode)TypeDescriptor.GetConverter(typeof(WatchMode)).ConvertTo(source.Mode, typeof(Xml.watchMode));
                item.lockMonitor = source.LockMonitor;
                item.recoveryInterval = source.RecoveryInterval;
                // The selected change types are saved as an array of notifyFilter values.
                item.notifyFilter = (Xml.notifyFilter[])TypeDescriptor.GetConverter(typeof(Changes)).ConvertTo(source.Changes, typeof(Xml.notifyFilter[]));
                item.masks = (Xml.masks)TypeDescriptor.GetConverter(typeof(MaskCollection)).ConvertTo(source.Masks, typeof(Xml.masks));
                item.filters = (Xml.filters)TypeDescriptor.GetConverter(typeof(FilterCollection)).ConvertTo(source.Filters, typeof(Xml.filters));
                item.notifications = (Xml.notifications)TypeDescriptor.GetConverter(typeof(NotificationCollection)).ConvertTo(source.Notifications, typeof(Xml.notifications));
                // The Schedule converter gives null here for a disabled schedule without
                // intervals.
                item.schedule = (Xml.schedule)TypeDescriptor.GetConverter(typeof(Schedule)).ConvertTo(source.Schedule, typeof(Xml.schedule));
                return item;
            }

            protected override WatchedItem InternalConvert(Xml.watchedItem source)
            {
                WatchedItem item = new WatchedItem();
                // Fields are assigned directly, so building the item from the record raises no
                // change notifications.
                item._label = source.label;
                item._path = source.path;
                item._recursive = source.recursive;
                // Mode is read with ConvertFrom, the reverse of the ConvertTo used when saving.
                item._mode = (WatchMode)TypeDescriptor.GetConverter(typeof(WatchMode)).ConvertFrom(source.mode);
                item._lockMonitor = source.lockMonitor;
                item._recoveryInterval = source.recoveryInterval;
                // A record without notifyFilter entries is given an empty array, so the Changes
                // converter is not handed null.
                item._changes = (Changes)TypeDescriptor.GetConverter(typeof(Changes)).ConvertFrom(source.notifyFilter ?? new Xml.notifyFilter[0]);
                // The collections are rebuilt by asking their converters, through ConvertTo, for
                // the editor type; the parts of the record are passed on as they are, null
                // included.
                item._masks = (MaskCollection)TypeDescriptor.GetConverter(typeof(MaskCollection)).ConvertTo(source.masks, typeof(MaskCollection));
                item._filters = (FilterCollection)TypeDescriptor.GetConverter(typeof(FilterCollection)).ConvertTo(source.filters, typeof(FilterCollection));
                item._notifications = (NotificationCollection)TypeDescriptor.GetConverter(typeof(NotificationCollection)).ConvertTo(source.notifications, typeof(NotificationCollection));
                // A null schedule in the record becomes a new, disabled schedule with no
                // intervals, as the Schedule converter's InternalConvert builds it.
                item._schedule = (Schedule)TypeDescriptor.GetConverter(typeof(Schedule)).ConvertTo(source.schedule, typeof(Schedule));
                return item;
            }
        }
    }
}
