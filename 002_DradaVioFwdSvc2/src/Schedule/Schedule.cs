/*
 * Builds a schedule from its XML configuration by copying the enabled flag and wrapping each
 * configured interval. GetInterval returns the first matching interval's period, with that
 * interval's index packed into the upper 32 bits. The nested converter turns a Schedule back into
 * its XML form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Schedule
{
    [TypeConverter(typeof (Schedule.ScheduleTypeConverter))]
    internal sealed class Schedule
    {
        private readonly bool _enabled;
        private readonly List<Interval> _intervals;

        public Schedule(Config.Xml.schedule schedule)
        {
            // With a null config, _enabled stays false and _intervals stays null, and GetInterval
            // then returns ulong.MaxValue without touching the list.
            if (schedule != null)
            {
                this._enabled = schedule.enabled;
                // An enabled or disabled schedule must still list at least one interval, otherwise
                // an ArgumentException is thrown.
                if (schedule.interval == null || schedule.interval.Length < 1)
                    throw new ArgumentException("<schedule> tag must contain at least one <interval>.");
                this._intervals = new List<Interval>();
                foreach (Config.Xml.interval interval in schedule.interval)
                    this._intervals.Add(new Interval(interval));
            }
        }
        
        public ulong GetInterval(DateTime dateTime)
        {
            ulong output = ulong.MaxValue;
            if (this._enabled)
            {
                for (int index = 0; index < _intervals.Count; index++)
                {
                    Interval interval = _intervals[index];
                    output = interval.GetPeriod(dateTime);
                    // When the schedule is enabled but no interval matches, the loop ends holding
                    // the last uint.MaxValue, with zero in the upper half.
                    if (output != uint.MaxValue)
                    {
                        // Example: interval 2 with period 300 gives (2 << 32) | 300 = 8589934892.
                        output |= (ulong) index << 32;
                        break;
                    }
                }
            }
            return output;
        }

        internal sealed class ScheduleTypeConverter : ConfigTypeConverterBase<Schedule, Config.Xml.schedule>
        {
            protected internal override DradaVio.FwdSvc2.Config.Xml.schedule ConvertToConfig(Schedule source)
            {
                DradaVio.FwdSvc2.Config.Xml.schedule schedule;
                // A null source or an empty interval list produces a null config element.
                if (source == null || source._intervals == null || source._intervals.Count == 0)
                    schedule = null;
                else
                {
                    schedule = new DradaVio.FwdSvc2.Config.Xml.schedule();
                    schedule.enabled = source._enabled;
                    ConvertList<Interval, Config.Xml.interval>(source._intervals, out schedule.interval);
                }
                return schedule;
            }
        }
    }
}
