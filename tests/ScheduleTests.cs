/*
 * Checks how a schedule maps a moment to a ulong. Windows are tried in order, and the first that
 * matches gives its index in the high 32 bits and its count of whole periods since its begin in
 * the low 32. A moment outside every window gives uint.MaxValue, and a disabled or missing
 * schedule gives ulong.MaxValue.
 */
using System;
using Xml = DradaVio.FwdSvc2.Config.Xml;
using Xunit;
using WatchSchedule = DradaVio.FwdSvc2.Schedule.Schedule;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// The period a watched item's schedule gives for a moment: (interval index &lt;&lt; 32) | period.
	/// </summary>
	public class ScheduleTests
	{
		private static Xml.interval Interval(string begin, string end, string period, params Xml.dayOfWeek[] days)
		{
			// No days leaves daysOfWeek null, which the Friday cases show as every day; a null
			// period leaves periodSpecified false and gives period 0.
			var interval = new Xml.interval { begin = DateTime.Parse(begin), end = DateTime.Parse(end), daysOfWeek = days.Length > 0 ? days : null };
			if (period != null)
			{
				interval.period = DateTime.Parse(period);
				interval.periodSpecified = true;
			}
			return interval;
		}

		private static DateTime Friday(string time)
		{
			return DateTime.Parse("2026-12-18 " + time);
		}

		[Fact]
		public void WindowsGivePeriodsAndTheirIndex()
		{
			var schedule = new WatchSchedule(new Xml.schedule
			{
				enabled = true,
				interval = new[]
				{
					Interval("08:00:00", "12:00:00", "01:00:00", Xml.dayOfWeek.Monday),
					Interval("08:00:00", "17:00:00", "00:15:00"),
					Interval("18:00:00", "19:00:00", null)
				}
			});
			Assert.Equal(2UL, schedule.GetInterval(DateTime.Parse("2026-12-14 10:30:00")));
			// Friday skips the Monday window: 10:30 is 150 minutes past 08:00, which is ten
			// 15-minute periods; 17:00 gives 36, so the end is inclusive.
			Assert.Equal((1UL << 32) | 10, schedule.GetInterval(Friday("10:30:00")));
			Assert.Equal((1UL << 32) | 36, schedule.GetInterval(Friday("17:00:00")));
			Assert.Equal(2UL << 32, schedule.GetInterval(Friday("18:59:59")));
			Assert.Equal((ulong)uint.MaxValue, schedule.GetInterval(Friday("07:59:59")));
			Assert.Equal((ulong)uint.MaxValue, schedule.GetInterval(Friday("17:00:01")));
		}

		[Fact]
		public void DisabledOrMissingScheduleHasNoPeriods()
		{
			var disabled = new WatchSchedule(new Xml.schedule { enabled = false, interval = new[] { Interval("00:00:00", "23:59:59", "00:00:01") } });
			Assert.Equal(ulong.MaxValue, disabled.GetInterval(Friday("10:00:00")));
			Assert.Equal(ulong.MaxValue, new WatchSchedule(null).GetInterval(Friday("10:00:00")));
			// An enabled schedule with no intervals is rejected when it is built.
			Assert.Throws<ArgumentException>(() => new WatchSchedule(new Xml.schedule { enabled = true }));
		}
	}
}
