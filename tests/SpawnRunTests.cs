using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// The service runs a Spawn notification's module with the trace file of the events.
	/// </summary>
	public class SpawnRunTests
	{
		private const string Config = @"<?xml version=""1.0"" encoding=""utf-8""?>
<fwdsvc xmlns=""http://mirazo.com/fwdsvc2/ServiceConfig.xsd"">
  <watchedItems>
    <watchedItem label=""Spool"" path=""{0}"">
      <notifyFilter>fileName</notifyFilter>
      <notifications>
        <notification type=""DradaVio.FwdSvc2.StandardNotifications.SpawnNotification, StandardNotifications"">
          <spawn xmlns=""http://mirazo.com/fwdsvc2/NotificationConfigSpawn.xsd"" enabled=""true"" module=""{1}/talkative.sh"" spawnInterval=""00:00:01"" />
        </notification>
        <notification type=""DradaVio.FwdSvc2.StandardNotifications.SpawnNotification, StandardNotifications"">
          <spawn xmlns=""http://mirazo.com/fwdsvc2/NotificationConfigSpawn.xsd"" enabled=""true"" module=""{1}/missing.sh"" spawnInterval=""00:00:01"" />
        </notification>
      </notifications>
    </watchedItem>
  </watchedItems>
</fwdsvc>";

		[Fact]
		public void ModulesRunEachInterval()
		{
			string watched = ServiceRun.NewFolder();
			string modules = ServiceRun.NewFolder();
			string received = Path.Combine(modules, "received.txt");
			// More output than a pipe holds, then the trace file's lines.
			string module = Path.Combine(modules, "talkative.sh");
			File.WriteAllText(module, "#!/bin/sh\nhead -c 300000 /dev/zero | tr '\\0' x\ncat \"$1\" >> " + received + "\n");
			Process.Start("chmod", "+x " + module).WaitForExit();
			using (var run = new ServiceRun(string.Format(Config, watched, modules)))
			{
				Assert.True(run.WaitFor("Started thread", 10000), run.Output);
				File.WriteAllText(Path.Combine(watched, "first.txt"), "one");
				Assert.True(Received(received, Path.Combine(watched, "first.txt")), run.Output);
				File.WriteAllText(Path.Combine(watched, "second.txt"), "two");
				Assert.True(Received(received, Path.Combine(watched, "second.txt")), run.Output);
				string output = run.Stop();
				Assert.DoesNotContain("unhandled exception", output);
				Assert.Equal(0, run.ExitCode);
				// The missing module is reported each time, and its timer goes on.
				Assert.Equal(2, output.Split('\n').Count(l => l.Contains("Error spawning " + modules + "/missing.sh")));
			}
		}

		/// <summary>
		/// Waits up to five seconds, while the service runs, for the module to have received the
		/// file's event.
		/// </summary>
		private static bool Received(string received, string file)
		{
			for (int i = 0; i < 50; i++, Thread.Sleep(100))
				if (File.Exists(received) && File.ReadAllText(received).Contains("\tCreated\t" + file + "\t"))
					return true;
			return false;
		}
	}
}
