/*
 * Holds a set of weekdays for the configurator's property grid. Its converter expands the set into
 * one checkbox per day, named by the full localized day name and listed from the current UI
 * culture's first day of the week. ToString gives the compact form: the abbreviated names of the
 * selected days in that same order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Text;
using DradaVio.FwdSvc2.Configurator.Generic;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    [TypeConverter(typeof (DayOfWeekCollectionTypeConverter))]
    [Editor(typeof (UITypeEditor), typeof (UITypeEditor))]
    internal sealed class DayOfWeekCollection : BindingList<DayOfWeek>
    {
        public DayOfWeekCollection(IList<DayOfWeek> collection) : base(collection)
        {
        }

        public DayOfWeekCollection()
        {
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DayOfWeek dayOfWeek in DayOfWeekCollectionTypeConverter.GetDaysOfWeekSortedToCulture())
                if (Contains(dayOfWeek))
                    sb.AppendFormat("{0},", CultureInfo.CurrentUICulture.DateTimeFormat.GetAbbreviatedDayName(dayOfWeek));
            // Each name is followed by a comma and the last comma is trimmed, so Monday and Friday
            // in an English culture give "Mon,Fri"; an empty collection gives an empty string.
            return sb.ToString().TrimEnd(',');
        }

        internal class DayOfWeekCollectionTypeConverter : ExpandableListTypeConverter
        {
            protected override Array GetValueList(Type itemType)
            {
                return GetDaysOfWeekSortedToCulture();
            }

            public static Array GetDaysOfWeekSortedToCulture()
            {
                DayOfWeek firstDay = CultureInfo.CurrentUICulture.DateTimeFormat.FirstDayOfWeek;
                DayOfWeek[] daysOfWeek = (DayOfWeek[]) Enum.GetValues(typeof (DayOfWeek));
                // Rotates the Sunday-first enum order left one step at a time until it starts on
                // the culture's first day; with Monday first, one pass gives Monday through
                // Saturday, then Sunday.
                while (daysOfWeek[0] != firstDay)
                {
                    DayOfWeek[] temp = new DayOfWeek[daysOfWeek.Length];
                    Array.ConstrainedCopy(daysOfWeek, 1, temp, 0, daysOfWeek.Length - 1);
                    temp[temp.Length - 1] = daysOfWeek[0];
                    daysOfWeek = temp;
                }
                return daysOfWeek;
            }

            protected override object GetDisplayedValue(object o)
            {
                return CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName((DayOfWeek) o);
            }
        }
    }
}
