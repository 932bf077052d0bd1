/*
 * Starts the real service in console mode through ServiceRun with generated config XML, makes real
 * file changes in temporary folders, and checks the LogNotification's file along with the
 * process's output and exit code. Each test waits for the "Started thread" line before touching
 * files. Leaving the using block presses Enter and removes the run's folder.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// The service in console mode writes file events through its masks to a Log notification.
	/// </summary>
	public class ServiceLogRunTests
	{
		/// <summary>
		/// {0} is the watched folder and {1} the log folder; the test expects c.dat, which fails
		/// the *.txt include, and tmp1.txt, which the ^tmp exclude catches, both to stay out of the
		/// log.
		/// </summary>
		private const string Config = @"<?xml version=""1.0"" encoding=""utf-8""?>
<fwdsvc xmlns=""http://mirazo.com/fwdsvc2/ServiceConfig.xsd"">
  <watchedItems>
    <watchedItem label=""Inbox"" path=""{0}"">
      <notifyFilter>fileName</notifyFilter>
      <notifyFilter>lastWrite</notifyFilter>
      <masks>
        <mask action=""include"" mode=""Wildcard"" value=""*.txt"" />
        <mask action=""exclude"" mode=""Regex"" value=""^tmp"" />
      </masks>
      <notifications>
        <notification type=""DradaVio.FwdSvc2.StandardNotifications.LogNotification, StandardNotifications"">
          <log xmlns=""http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd"" enabled=""true"" logFolder=""{1}"" logPrefix=""events"" />
        </notification>
      </notifications>
    </watchedItem>
  </watchedItems>
</fwdsvc>";

		[Fact]
		public void FileEventsThroughMasksReachTheLogFile()
		{
			string watched = ServiceRun.NewFolder();
			string logs = ServiceRun.NewFolder();
			using (var run = new ServiceRun(string.Format(Config, watched, logs)))
			{
				Assert.True(run.WaitFor("Started thread", 10000), run.Output);
				File.WriteAllText(Path.Combine(watched, "a.txt"), "one");
				Thread.Sleep(400);
				// A libc rename, so the log shows renamed lines with the new name and then the old
				// one, rather than a delete and a create.
				ServiceRun.Rename(Path.Combine(watched, "a.txt"), Path.Combine(watched, "b.txt"));
				Thread.Sleep(400);
				ServiceRun.Rename(Path.Combine(watched, "b.txt"), Path.Combine(watched, "b.dat"));
				File.WriteAllText(Path.Combine(watched, "c.dat"), "excluded by the wildcard");
				File.WriteAllText(Path.Combine(watched, "tmp1.txt"), "excluded by the regex");
				File.WriteAllText(Path.Combine(watched, "d.txt"), "deleted");
				Thread.Sleep(400);
				File.Delete(Path.Combine(watched, "d.txt"));
				// Leaves time for the last events to reach the log file before Stop.
				Thread.Sleep(1500);
				run.Stop();
			}
			string[] files = Directory.GetFiles(logs, "events*.log");
			Assert.Single(files);
			// The file name is the logPrefix followed by eight digits.
			Assert.Matches(@"events\d{8}\.log$", files[0]);
			string[] lines = File.ReadAllLines(files[0]);
			// Each event line ends with the action, label, watched folder and name, separated by
			// tabs.
			string prefix = "\tInbox\t" + watched + "\t";
			Assert.Contains(lines, l => l.EndsWith("\tcreated" + prefix + "a.txt"));
			Assert.Contains(lines, l => l.EndsWith("\trenamed" + prefix + "b.txt\ta.txt"));
			Assert.Contains(lines, l => l.EndsWith("\trenamed" + prefix + "b.dat\tb.txt"));
			Assert.Contains(lines, l => l.EndsWith("\tdeleted" + prefix + "d.txt"));
			Assert.DoesNotContain(lines, l => l.Contains("c.dat") || l.Contains("tmp1.txt"));
			Assert.Matches(@"^\d{4}-\d\d-\d\d\t\d\d:\d\d:\d\d\t", lines.Last());
		}

		[Fact]
		public void StopWhileFilesArriveEndsCleanly()
		{
			string logs = ServiceRun.NewFolder();
			string[] watched = Enumerable.Range(0, 12).Select(i => ServiceRun.NewFolder()).ToArray();
			string items = string.Concat(watched.Select((w, i) => string.Format(
				"<watchedItem label=\"Item{0}\" path=\"{1}\"><notifyFilter>fileName</notifyFilter><notifyFilter>lastWrite</notifyFilter><notifications>" +
				"<notification type=\"DradaVio.FwdSvc2.StandardNotifications.LogNotification, StandardNotifications\">" +
				"<log xmlns=\"http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd\" enabled=\"true\" logFolder=\"{2}\" logPrefix=\"item{0}_\" />" +
				"</notification></notifications></watchedItem>", i, w, logs)));
			using (var run = new ServiceRun("<fwdsvc xmlns=\"http://mirazo.com/fwdsvc2/ServiceConfig.xsd\"><watchedItems>" + items + "</watchedItems></fwdsvc>"))
			{
				Assert.True(run.WaitFor("Started thread", 10000), run.Output);
				// Twelve items and a file in each every 10 ms keep the log timers busy while they stop.
				var writer = new Thread(() =>
				{
					// 300 rounds 10 ms apart take about three seconds, so files are still arriving
					// in all twelve folders when Stop is called after 1.5 seconds.
					for (int n = 0; n < 300; n++, Thread.Sleep(10))
						foreach (string folder in watched)
							File.WriteAllText(Path.Combine(folder, n + ".txt"), "x");
				});
				writer.Start();
				Thread.Sleep(1500);
				// Stop comes before Join, so the writer keeps writing into the watched folders
				// while the service shuts down.
				string output = run.Stop();
				writer.Join();
				Assert.DoesNotContain("unhandled exception", output);
				Assert.Equal(0, run.ExitCode);
			}
		}

		[Fact]
		public void LogFolderTroubleLeavesTheServiceRunning()
		{
			string watched = ServiceRun.NewFolder();
			string logs = ServiceRun.NewFolder();
			// Named like a log file but without a date, and a dated one older than keepDays.
			File.WriteAllText(Path.Combine(logs, "events2024abcd.log"), "kept");
			File.WriteAllText(Path.Combine(logs, "events20000101.log"), "removed");
			// keepDays is added to the shared Config by text replacement, so the logPrefix
			// attribute must stay exactly as it is written there.
			string config = string.Format(Config, watched, logs).Replace("logPrefix=\"events\"", "logPrefix=\"events\" keepDays=\"7\"");
			using (var run = new ServiceRun(config))
			{
				Assert.True(run.WaitFor("Started thread", 10000), run.Output);
				Assert.True(run.WaitFor("Old log file removed", 5000), run.Output);
				Assert.True(File.Exists(Path.Combine(logs, "events2024abcd.log")));
				// The log folder goes away while events arrive, and comes back.
				Directory.Delete(logs, true);
				// This create happens while the log folder is gone; only the later create is
				// asserted.
				File.WriteAllText(Path.Combine(watched, "lost.txt"), "one");
				Thread.Sleep(1500);
				Directory.CreateDirectory(logs);
				File.WriteAllText(Path.Combine(watched, "later.txt"), "two");
				Thread.Sleep(2000);
				string output = run.Stop();
				Assert.DoesNotContain("unhandled exception", output);
				Assert.Equal(0, run.ExitCode);
			}
			// The recreated folder holds exactly one log file, and it contains the later.txt line.
			Assert.Contains(File.ReadAllLines(Directory.GetFiles(logs, "events*.log").Single()), l => l.EndsWith("\tcreated\tInbox\t" + watched + "\tlater.txt"));
		}

		[Fact]
		public void WithoutConfigFileNoFolderIsWatched()
		{
			// A null config writes no config.xml into the run's folder, so the service reports
			// that nothing is watched.
			using (var run = new ServiceRun(null))
			{
				Assert.True(run.WaitFor("No folders to be watched are configured", 5000), run.Output);
			}
		}
	}
}
