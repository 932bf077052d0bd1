using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// Watched items in NoEvent mode write a line when a schedule period ends without events.
	/// </summary>
	public class NoEventRunTests
	{
		private const string Item = @"
    <watchedItem label=""{0}"" path=""{1}"" mode=""NoEvent"">
      <notifications>
        <notification type=""DradaVio.FwdSvc2.StandardNotifications.LogNoEventNotification, StandardNotifications"">
          <logNoEvent xmlns=""http://mirazo.com/fwdsvc2/NotificationConfigLogNoEvent.xsd"" enabled=""true"" logFolder=""{2}"" logPrefix=""{0}"">
            <message>{{time}} no events in {{x-label}}</message>
          </logNoEvent>
        </notification>
      </notifications>
      <schedule enabled=""true""><interval begin=""{3}"" end=""23:59:59"" {4} /></schedule>
    </watchedItem>";

		[Fact]
		public void OnlySchedulePeriodsWithoutEventsAreLogged()
		{
			if (DateTime.Now.AddSeconds(30).Date != DateTime.Now.Date)
			{
				Thread.Sleep(35000);
			}
			string logs = ServiceRun.NewFolder();
			string quiet = ServiceRun.NewFolder(), busy = ServiceRun.NewFolder(), opening = ServiceRun.NewFolder();
			string opens = DateTime.Now.AddSeconds(8).ToString("HH:mm:ss");
			string config = "<fwdsvc xmlns=\"http://mirazo.com/fwdsvc2/ServiceConfig.xsd\"><watchedItems>"
				+ string.Format(Item, "quiet", quiet, logs, "00:00:00", "period=\"00:00:01\"")
				+ string.Format(Item, "busy", busy, logs, "00:00:00", "period=\"00:00:01\"")
				+ string.Format(Item, "opening", opening, logs, opens, "")
				+ "</watchedItems></fwdsvc>";
			using (var run = new ServiceRun(config))
			{
				Assert.True(run.WaitFor("Started thread", 10000), run.Output);
				for (int i = 0; i < 80; i++)
				{
					File.WriteAllText(Path.Combine(busy, "f.txt"), i.ToString());
					Thread.Sleep(100);
				}
				Assert.Contains("Interval changed: 4294967295 => 0", run.Output);
				run.Stop();
			}
			Func<string, string[]> lines = prefix => Directory.GetFiles(logs, prefix + "*").SelectMany(File.ReadAllLines).ToArray();
			Assert.True(lines("quiet").Length >= 6, string.Join("\n", lines("quiet")));
			Assert.All(lines("quiet"), l => Assert.EndsWith("no events in quiet", l));
			// Only the start, before the first write, may be a period without events.
			Assert.True(lines("busy").Length <= 1, string.Join("\n", lines("busy")));
			Assert.Empty(lines("opening"));
		}
	}
}
