/*
 * Describes a daily time window, optionally limited to certain weekdays and days of the month and
 * optionally split into equal periods, built from an interval configuration element. GetPeriod
 * reports which period of the window a moment falls in, or uint.MaxValue when it is outside. The
 * nested converter rebuilds the configuration element, undoing the end-of-second adjustment made
 * in the constructor.
 */
namespace DradaVio.FwdSvc2.Schedule {
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Config.Xml;

    [TypeConverter(typeof(IntervalTypeConverter))]
    internal sealed class Interval {
        private readonly TimeSpan _begin;
        private readonly TimeSpan _end;
        private readonly TimeSpan? _period;
        private readonly List<DayOfWeek> _daysOfWeek;
        private readonly List<int> _daysOfMonth;

        public Interval(DradaVio.FwdSvc2.Config.Xml.interval interval) {
            // Only the time of day of the configured values is used; their date parts are ignored.
            _begin = interval.begin.TimeOfDay;
            // Extends the end by 999 ms so the whole last second counts: end 17:00:00 becomes
            // 17:00:00.999, and 17:00:00.5 still falls inside.
            _end = TimeSpan.FromMilliseconds(interval.end.TimeOfDay.TotalMilliseconds+999);
            // Without a period the whole window is one period, number 0.
            if(!interval.periodSpecified) {
                _period=null;
            } else {
                _period = interval.period.TimeOfDay;
            }

            if(interval.daysOfWeek==null || interval.daysOfWeek.Length==0) {
                _daysOfWeek=null;
            } else {
                _daysOfWeek=new List<DayOfWeek>();
                foreach(Config.Xml.dayOfWeek dow in interval.daysOfWeek) {
                    // Maps the configuration enum to System.DayOfWeek by member name; duplicates
                    // are dropped and the list is sorted afterwards.
                    DayOfWeek d = (DayOfWeek)Enum.Parse(typeof(DayOfWeek),dow.ToString());
                    if(_daysOfWeek.IndexOf(d)==-1) {
                        _daysOfWeek.Add(d);
                    }
                }
                _daysOfWeek.Sort();
            }
            
            if(interval.daysOfMonth==null || interval.daysOfMonth.Length==0) {
                _daysOfMonth=null;
            } else {
                _daysOfMonth = new List<int>();
                int d;
                foreach(string dayOfMonth in interval.daysOfMonth) {
                    // Entries that are not integers from 1 to 31 are skipped without error, and
                    // duplicates are kept. If all are skipped the list stays empty but not null,
                    // so no day matches.
                    if(int.TryParse(dayOfMonth,out d) && d>0 && d<32) {
                        _daysOfMonth.Add(d);
                    }
                }
            }
        }

        /// <summary>Calculate current period.</summary>
        internal uint GetPeriod(DateTime dateTime) {
            uint retVal;
            TimeSpan time = dateTime.TimeOfDay;
            // Both bounds are inclusive. A window whose begin is later than its end, such as 22:00
            // to 06:00, matches no time.
            if(time<_begin || time>_end) {
                retVal = uint.MaxValue;
            } else  if(_daysOfWeek!=null && _daysOfWeek.IndexOf(dateTime.DayOfWeek)==-1) {
                retVal = uint.MaxValue;
            } else if(_daysOfMonth!=null && _daysOfMonth.IndexOf(dateTime.Day)==-1) {
                retVal = uint.MaxValue;
            } else {
                if(_period.HasValue) {
                    TimeSpan ts = time-_begin;
                    // Zero-based period number counted from begin: begin 08:00, period 00:15 and
                    // time 08:40 give 40 / 15 = 2. The difference is never negative here, so the
                    // cast keeps its value.
                    retVal=(uint)(ts.Ticks/_period.Value.Ticks);
                } else {
                    retVal=0;
                }
            }
            return retVal;
        }

        /// <summary>Provides conversion from interval objects to interval configuration data.</summary>
        internal sealed class IntervalTypeConverter : ConfigTypeConverterBase<Interval,Config.Xml.interval> {
            /// <summary>Converts the specified interval object to interval configuration object.</summary>
            /// <param name="source">Source object.</param>
            /// <returns>Interval configuration object.</returns>
            protected internal override Config.Xml.interval ConvertToConfig(Interval source) {
                Config.Xml.interval i = new Config.Xml.interval();
                
                // The TimeSpan ticks become a DateTime on the first day of the calendar, which
                // suits the time-only reading in the constructor.
                i.begin = new DateTime(source._begin.Ticks);
                // Removes the 999 ms added in the constructor, restoring the configured end.
                i.end = new DateTime(source._end.Ticks).AddMilliseconds(-999);
                i.periodSpecified=(source._period.HasValue);
                if(i.periodSpecified)
                    i.period=new DateTime(source._period.Value.Ticks);
                
                if(source._daysOfWeek!=null) {
                    i.daysOfWeek = new dayOfWeek[source._daysOfWeek.Count];
                    for(int j=0;j<source._daysOfWeek.Count;j++) {
                        // Names map back one to one, in sorted order and without duplicates.
                        i.daysOfWeek[j]=(dayOfWeek)Enum.Parse(typeof(dayOfWeek),source._daysOfWeek[j].ToString());
                    }
                }

                if(source._daysOfMonth!=null) {
                    i.daysOfMonth = new string[source._daysOfMonth.Count];
                    for(int j = 0;j<source._daysOfMonth.Count;j++) {
                        // Written as two digits, so day 5 becomes 05, which int.TryParse in the
                        // constructor reads back.
                        i.daysOfMonth[j]=source._daysOfMonth[j].ToString("00");
                    }
                }

                return i;
            }
        }
    }
}
