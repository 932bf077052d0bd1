/*
 * Holds one schedule interval for the configurator's grid: a begin and end time of day, an
 * optional period, and lists of weekdays and days of the month, with a change notice on each set.
 * GetError reports every broken rule, one per line. IntervalTypeConverter maps it to and from the
 * xml interval element, which stores each time as a DateTime with the same tick count as the
 * TimeSpan and lists days as enum names and invariant-culture numbers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Text;
using DradaVio.FwdSvc2.Configurator.Attribute;
using DisplayInListEditorAttribute = DradaVio.FwdSvc2.CommonRuntime.Gui.DisplayInListEditorAttribute;
using DradaVio.FwdSvc2.Configurator.Generic;
using Xml = DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// A time span of a schedule: from Begin to End, split into periods of Period (none when
    /// zero), on the checked days of the week and of the month (every day when none is checked).
    /// </summary>
    [TypeConverter(typeof(IntervalTypeConverter))]
    internal sealed class Interval : Base, ICloneable<Interval>
    {
        private TimeSpan _begin = TimeSpan.Zero;
        /// <summary>
        /// By default an interval covers a whole day, 00:00:00 to 23:59:59, with no period.
        /// </summary>
        private TimeSpan _end = new TimeSpan(23, 59, 59);
        private TimeSpan _period = TimeSpan.Zero;
        private DayOfWeekCollection _daysOfWeek = new DayOfWeekCollection();
        private DayOfMonthCollection _daysOfMonth = new DayOfMonthCollection();

        [DisplayInListEditor]
        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.Begin)]
        [LDescription(SR.Description.Begin)]
        [Editor(typeof(TimeSpanEditor), typeof(UITypeEditor))]
        public TimeSpan Begin
        {
            get { return _begin; }
            set { _begin = value; NotifyPropertyChange("Begin"); }
        }

        [DisplayInListEditor]
        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.End)]
        [LDescription(SR.Description.End)]
        [Editor(typeof(TimeSpanEditor), typeof(UITypeEditor))]
        public TimeSpan End
        {
            get { return _end; }
            set { _end = value; NotifyPropertyChange("End"); }
        }

        [DisplayInListEditor]
        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.Period)]
        [LDescription(SR.Description.Period)]
        [Editor(typeof(TimeSpanEditor), typeof(UITypeEditor))]
        public TimeSpan Period
        {
            get { return _period; }
            set { _period = value; NotifyPropertyChange("Period"); }
        }

        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.DaysOfWeek)]
        [LDescription(SR.Description.DaysOfWeek)]
        public DayOfWeekCollection DaysOfWeek
        {
            get { return _daysOfWeek; }
            set { _daysOfWeek = value; NotifyPropertyChange("DaysOfWeek"); }
        }

        [LCategory(SR.CategoryName.Main)]
        [LDisplayName(SR.DisplayName.DaysOfMonth)]
        [LDescription(SR.Description.DaysOfMonth)]
        public DayOfMonthCollection DaysOfMonth
        {
            get { return _daysOfMonth; }
            set { _daysOfMonth = value; NotifyPropertyChange("DaysOfMonth"); }
        }

        /// <summary>
        /// Begin and End are times of day, End after Begin; a period must fit between them.
        /// </summary>
        protected override string GetError()
        {
            StringBuilder sb = new StringBuilder();
            // Begin must lie in [0, 1 day); for example, 1.02:00:00 has Days 1 and is rejected.
            if (_begin < TimeSpan.Zero || _begin.Days > 0)
                sb.AppendLine(SR.GetString(SR.DataError.Begin));
            // End must come after Begin and stay under a day, so an interval never crosses
            // midnight; an End equal to Begin is an error.
            if (_end <= _begin || _end.Days > 0)
                sb.AppendLine(SR.GetString(SR.DataError.End));
            // A period longer than the span is an error; 08:00 to 10:00 allows periods up to
            // 02:00, and zero means none.
            if (_period < TimeSpan.Zero || _period > _end - _begin)
                sb.AppendLine(SR.GetString(SR.DataError.Period));
            // Each error ends with a line break, so trimming removes only the last one and gives
            // an empty string when nothing was appended.
            return sb.ToString().TrimEnd('\r', '\n');
        }

        public Interval Clone()
        {
            Interval clone = new Interval();
            clone._begin = _begin;
            clone._end = _end;
            clone._period = _period;
            // The day lists are copied into new collections, so the clone can be edited without
            // changing this interval.
            clone._daysOfWeek = new DayOfWeekCollection(new List<DayOfWeek>(_daysOfWeek));
            clone._daysOfMonth = new DayOfMonthCollection(new List<int>(_daysOfMonth));
            return clone;
        }

        public override string ToString()
        {
            // Shown in TimeSpan's default format, for example 08:00:00-17:00:00.
            return string.Format("{0}-{1}", _begin, _end);
        }

        internal sealed class IntervalTypeConverter : TypeConverterBaseT<Interval, Xml.interval>
        {
            protected override Xml.interval InternalConvert(Interval source)
            {
                Xml.interval interval = new Xml.interval();
                // A TimeSpan of 08:30 holds the ticks of 8.5 hours, so new DateTime(ticks) is
                // 08:30 on DateTime's first day, and reading it back takes TimeOfDay; a negative
                // TimeSpan makes the DateTime constructor throw.
                interval.begin = new DateTime(source.Begin.Ticks);
                interval.end = new DateTime(source.End.Ticks);
                // A zero period is left out of the xml through periodSpecified, and a missing
                // period reads back as zero.
                interval.periodSpecified = source.Period != TimeSpan.Zero;
                if (interval.periodSpecified)
                    interval.period = new DateTime(source.Period.Ticks);
                if (source.DaysOfWeek.Count > 0)
                {
                    List<Xml.dayOfWeek> days = new List<Xml.dayOfWeek>();
                    foreach (DayOfWeek day in source.DaysOfWeek)
                        days.Add((Xml.dayOfWeek)Enum.Parse(typeof(Xml.dayOfWeek), day.ToString()));
                    interval.daysOfWeek = days.ToArray();
                }
                if (source.DaysOfMonth.Count > 0)
                {
                    List<string> days = new List<string>();
                    foreach (int day in source.DaysOfMonth)
                        days.Add(day.ToString(CultureInfo.InvariantCulture));
                    interval.daysOfMonth = days.ToArray();
                }
                return interval;
            }

            protected override Interval InternalConvert(Xml.interval source)
            {
                Interval interval = new Interval();
                // TimeOfDay drops the date part, so any stored date is ignored and the value stays
                // under a day.
                interval._begin = source.begin.TimeOfDay;
                interval._end = source.end.TimeOfDay;
                interval._period = source.periodSpecified ? source.period.TimeOfDay : TimeSpan.Zero;
                if (source.daysOfWeek != null)
                    foreach (Xml.dayOfWeek day in source.daysOfWeek)
                        interval._daysOfWeek.Add((DayOfWeek)Enum.Parse(typeof(DayOfWeek), day.ToString()));
                // Loading adds to the new instance's empty collections directly, bypassing the
                // setters and their change notices.
                if (source.daysOfMonth != null)
                    foreach (string day in source.daysOfMonth)
                        interval._daysOfMonth.Add(int.Parse(day, CultureInfo.InvariantCulture));
                return interval;
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
            {
                // Lets the grid expand an interval row into its own properties.
                return TypeDescriptor.GetProperties(value, attributes);
            }
        }
    }
}
