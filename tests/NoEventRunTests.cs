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
		public void PeriodsWithoutEventsAreLogged()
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
			// The time before the window opened had no events either.
			Assert.Single(lines("opening"));
		}

		[Fact]
		public void LogFolderTroubleLeavesTheWatchRunning()
		{
			if (DateTime.Now.AddSeconds(30).Date != DateTime.Now.Date)
			{
				Thread.Sleep(35000);
			}
			string logs = ServiceRun.NewFolder();
			// Named like a log file but without a date.
			File.WriteAllText(Path.Combine(logs, "quietXXXXXXXX.log"), "kept");
			string config = "<fwdsvc xmlns=\"http://mirazo.com/fwdsvc2/ServiceConfig.xsd\"><watchedItems>"
				+ string.Format(Item, "quiet", ServiceRun.NewFolder(), logs, "00:00:00", "period=\"00:00:01\"").Replace("logPrefix=", "keepDays=\"7\" logPrefix=")
				+ "</watchedItems></fwdsvc>";
			Func<string[]> logFiles = () => Directory.GetFiles(logs, "quiet*").Where(f => !f.Contains("XXXXXXXX")).ToArray();
			using (var run = new ServiceRun(config))
			{
				Assert.True(run.WaitFor("Log cleanup started", 10000), run.Output);
				Assert.True(run.WaitFor("Interval changed", 5000), run.Output);
				Thread.Sleep(1500);
				Assert.NotEmpty(logFiles());
				// The log folder goes away while periods end, and comes back; moved away at once, as
				// a recursive delete can meet a line just written.
				Directory.Move(logs, logs + "-gone");
				Thread.Sleep(2500);
				Directory.CreateDirectory(logs);
				Thread.Sleep(3000);
				string output = run.Stop();
				Assert.DoesNotContain("unhandled exception", output);
				Assert.Equal(0, run.ExitCode);
			}
			Assert.NotEmpty(logFiles());
		}
	}
}
