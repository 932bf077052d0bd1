/*
 * Holds the enabled flag and the intervals of a watched item's schedule for the property grid, and
 * converts them to and from Xml.schedule. A disabled schedule with no intervals converts to null,
 * and a null record loads as a new, disabled schedule with an empty interval list, so that state
 * survives a round trip. Errors are gathered from the properties through GetErrorFromProperties,
 * and ToString shows the Enabled or Disabled text from the resources.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using DradaVio.FwdSvc2.Configurator.Attribute;
using DradaVio.FwdSvc2.Configurator.Generic;
using Xml = DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// The periods of a NoEvent item: while the schedule is enabled, the service reports each period
    /// of its intervals that ends without events (the time outside them counts as one period). An
    /// Event-mode item does not use it.
    /// </summary>
    [TypeConverter(typeof(ScheduleTypeConverter))]
    internal sealed class Schedule : Base
    {
        /// <summary>
        /// False by default, the same value the DefaultValue attribute on ScheduleEnabled declares.
        /// </summary>
        private bool _enabled;
        /// <summary>
        /// Starts empty, so a new schedule has an interval list for the interval editor.
        /// </summary>
        private IntervalCollection _intervals = new IntervalCollection();

        [LDisplayName(SR.DisplayName.ScheduleEnabled)]
        [LDescription(SR.Description.ScheduleEnabled)]
        [DefaultValue(false)]
        public bool ScheduleEnabled
        {
            get { return _enabled; }
            set { _enabled = value; NotifyPropertyChange("ScheduleEnabled"); }
        }

        [LDisplayName(SR.DisplayName.ScheduleIntervals)]
        [LDescription(SR.Description.ScheduleIntervals)]
        [TypeConverter(typeof(IntervalCollection.IntervalListTypeConverter))]
        [Editor(typeof(IntervalCollectionEditor), typeof(UITypeEditor))]
        public IntervalCollection ScheduleIntervals
        {
            get { return _intervals; }
            set { _intervals = value; NotifyPropertyChange("ScheduleIntervals"); }
        }

        protected override string GetError()
        {
            StringBuilder sb = new StringBuilder();
            GetErrorFromProperties(sb, this);
            // Trailing line breaks left by the collected messages are trimmed from the end of the
            // text.
            return sb.ToString().TrimEnd('\r', '\n');
        }

        public override string ToString()
        {
            return SR.GetString(_enabled ? SR.Enabled : SR.Disabled);
        }

        internal sealed class ScheduleTypeConverter : TypeConverterBaseT<Schedule, Xml.schedule>
        {
            /// <summary>
            /// A disabled schedule without intervals is not written.
            /// </summary>
            protected override Xml.schedule InternalConvert(Schedule source)
            {
                Xml.schedule schedule = null;
                // Written when either part carries something: an enabled schedule with no
                // intervals is kept, and so is a disabled one that has intervals.
                if (source.ScheduleEnabled || source.ScheduleIntervals.Count > 0)
                {
                    schedule = new Xml.schedule();
                    schedule.enabled = source.ScheduleEnabled;
                    // The intervals become an Xml.interval array through the converter registered
                    // for IntervalCollection.
                    schedule.interval = (Xml.interval[])TypeDescriptor.GetConverter(typeof(IntervalCollection)).ConvertTo(source.ScheduleIntervals, typeof(Xml.interval[]));
                }
                return schedule;
            }

            protected override Schedule InternalConvert(Xml.schedule source)
            {
                Schedule schedule = new Schedule();
                // A null record leaves the new schedule disabled with its default empty interval
                // list.
                if (source != null)
                {
                    schedule._enabled = source.enabled;
                    schedule._intervals = (IntervalCollection)TypeDescriptor.GetConverter(typeof(IntervalCollection)).ConvertTo(source.interval, typeof(IntervalCollection));
                }
                return schedule;
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
            {
                // Lets the grid expand the schedule into its flag and intervals, filtered by the
                // given attributes.
                return TypeDescriptor.GetProperties(value, attributes);
            }
        }
    }
}
