/*
 * Starts fwdsvc2.exe in console mode through ServiceRun in each test and reaches its controller
 * over a tcp client channel, either by URL or through ServiceController.Instance. The tests cover
 * saving and rereading the configuration, restarting watchers from the file on disk, path checks,
 * metadata and log entries, mail templates and test mails. They also check that exceptions thrown
 * in the service reach the client with their own types.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Threading;
using System.Xml;
using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Log;
using DradaVio.FwdSvc2.Config.Xml;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// A client calls the controller of a running fwdsvc2.exe -console over a tcp channel, as the
	/// configurator does.
	/// </summary>
	public class RemotingTests
	{
		/// <summary>
		/// Assembly-qualified name of the mail notification, used for metadata and for the test
		/// mails.
		/// </summary>
		private const string MailType = "DradaVio.FwdSvc2.StandardNotifications.MailNotification, StandardNotifications";

		/// <summary>
		/// {0} is the watched folder, {1} the log folder and {2} the log prefix; the renaming
		/// filter's settings show whether filter elements come back unchanged.
		/// </summary>
		private const string Config = @"<?xml version=""1.0"" encoding=""utf-8""?>
<fwdsvc xmlns=""http://mirazo.com/fwdsvc2/ServiceConfig.xsd"">
  <watchedItems>
    <watchedItem label=""Inbox"" path=""{0}"">
      <notifyFilter>fileName</notifyFilter>
      <notifications>
        <notification type=""DradaVio.FwdSvc2.StandardNotifications.LogNotification, StandardNotifications"">
          <log xmlns=""http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd"" enabled=""true"" logFolder=""{1}"" logPrefix=""{2}"" />
          <filters>
            <filter type=""DradaVio.FwdSvc2.StandardFilters.FilterReName, StandardFilters"">
              <reName xmlns=""http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd"" match=""%5Ea"" replace=""b"" />
            </filter>
          </filters>
        </notification>
      </notifications>
    </watchedItem>
  </watchedItems>
</fwdsvc>";

		/// <summary>
		/// A client channel is registered once per process, and only when none named tcp exists,
		/// since a second registration under the same name would throw.
		/// </summary>
		static RemotingTests()
		{
			if (ChannelServices.GetChannel("tcp") == null)
			{
				ChannelServices.RegisterChannel(new TcpClientChannel(), false);
			}
		}

		private static IServiceController Connect(ServiceRun run)
		{
			// Activator.GetObject only builds a proxy for the URL; the service is first contacted
			// by a call on it.
			return (IServiceController)Activator.GetObject(typeof(IServiceController), run.Url);
		}

		private static string NewConfig(string watched, string logs, string prefix)
		{
			return string.Format(Config, watched, logs, prefix);
		}

		[Fact]
		public void ConfigurationIsSavedAndReloadedThroughServiceControllerInstance()
		{
			string watched = ServiceRun.NewFolder();
			// The configurator's way: a well-known client entry for IServiceController.
			using (var run = new ServiceRun(null, true))
			{
				// The instance is a transparent proxy, so its calls cross the channel to the
				// running service.
				IServiceController controller = ServiceController.Instance;
				Assert.True(RemotingServices.IsTransparentProxy(controller));

				fwdsvc config;
				controller.GetServiceConfiguration(out config);
				// Started without a config, the service has no watched items; either null or an
				// empty array is accepted.
				Assert.True(config.watchedItems == null || config.watchedItems.Length == 0);

				var serializer = new System.Xml.Serialization.XmlSerializer(typeof(fwdsvc));
				config = (fwdsvc)serializer.Deserialize(new StringReader(NewConfig(watched, watched, "saved")));
				controller.SetServiceConfiguration(config);
				// The service has written config.xml in its folder by the time the call returns.
				Assert.Contains("logPrefix=\"saved\"", File.ReadAllText(Path.Combine(run.Folder, "config.xml")));

				controller.GetServiceConfiguration(out config);
				notification n = config.watchedItems.Single().notifications.notification.Single();
				Assert.Equal("saved", n.Any.GetAttribute("logPrefix"));
				filter f = n.filters.filter.Single();
				Assert.Equal("DradaVio.FwdSvc2.StandardFilters.FilterReName, StandardFilters", f.type);
				Assert.Equal("reName", f.Any.LocalName);
				// The filter's settings come back as the same element, with the match text exactly
				// as written.
				Assert.Equal("%5Ea", f.Any.GetAttribute("match"));
			}
		}

		[Fact]
		public void StartedWatchersUseTheConfigurationOnDisk()
		{
			string watched = ServiceRun.NewFolder();
			string logs = ServiceRun.NewFolder();
			using (var run = new ServiceRun(NewConfig(watched, logs, "first")))
			{
				IServiceController controller = Connect(run);
				Assert.True(controller.IsWatching);
				controller.StopWatchers();
				Assert.False(controller.IsWatching);
				// The file is rewritten while the watchers are stopped, bypassing the controller;
				// StartWatchers must read this file, not the configuration loaded at startup.
				File.WriteAllText(Path.Combine(run.Folder, "config.xml"), NewConfig(watched, logs, "second"));
				controller.StartWatchers();
				Assert.True(controller.IsWatching);
				// Splitting on Started thread gives three parts once the text occurs twice: once
				// from the first start and once after the restart.
				Assert.True(SpinWait.SpinUntil(() => run.Output.Split(new[] { "Started thread" }, StringSplitOptions.None).Length == 3, 10000), run.Output);
				File.WriteAllText(Path.Combine(watched, "a.txt"), "x");
				Thread.Sleep(1500);
				// Log file names begin with the prefix, so the first six characters show which
				// configuration logged the event; only second may appear.
				Assert.Equal(new[] { "second" }, Directory.GetFiles(logs).Select(l => Path.GetFileName(l).Substring(0, 6)));
			}
		}

		[Fact]
		public void PathChecksMetadataAndLogEntries()
		{
			using (var run = new ServiceRun(null))
			{
				IServiceController controller = Connect(run);
				var provider = (IServiceMetadataProvider)controller;
				// The timestamp is taken between two short sleeps, so startup entries fall before
				// it and entries from the calls below fall after.
				Assert.True(run.WaitFor("Press enter to stop.", 1000));
				Thread.Sleep(20);
				DateTime after = DateTime.Now;
				Thread.Sleep(20);

				Assert.True(controller.IsPathAccessable(run.Folder));
				Assert.False(controller.IsPathAccessable(Path.Combine(run.Folder, "missing")));

				ServiceMetadata metadata = provider.GetServiceMetadata();
				Assert.Equal(Environment.MachineName, metadata.ServiceMachineName);
				Assert.Equal(Environment.UserName, metadata.ServiceAccount);
				Assert.Null(provider.RegistrationInfo);
				Assert.True(provider.IsEventLogEnabled);

				LogEntry[] entries = provider.GetLogEntries(after);
				// The failed check on the missing folder is logged as a warning, and only entries
				// newer than the timestamp come back.
				Assert.Contains(entries, e => e.Msg.StartsWith("Path check failed for") && e.EntryType == EventLogEntryType.Warning);
				Assert.All(entries, e => Assert.True(e.TimeStamp > after));
				Assert.DoesNotContain(entries, e => e.Msg == "Remoting configured.");
			}
		}

		[Fact]
		public void MailMetadataListsTheTemplates()
		{
			using (var run = new ServiceRun(null))
			{
				IServiceController controller = Connect(run);
				var metadata = (string[])controller.GetNotificationMetadata(MailType);
				// The array holds the template folder, then the machine name, then the template
				// file names in any order.
				Assert.Equal(Path.Combine(run.Folder, "Notification"), metadata[0]);
				Assert.Equal(Environment.MachineName, metadata[1]);
				Assert.Equal(new[] { "SampleMailBody.xslt", "SampleMailSubject.xslt" }, metadata.Skip(2).OrderBy(s => s));

				Assert.Throws<TypeLoadException>(() => controller.GetNotificationMetadata("DradaVio.FwdSvc2.StandardNotifications.NoSuchNotification, StandardNotifications"));
			}
		}

		[Fact]
		public void ValidationSendsATestMailOrReturnsTheError()
		{
			using (var smtp = new SmtpServer())
			using (var run = new ServiceRun(null))
			{
				IServiceController controller = Connect(run);
				controller.ValidateNotification(Mail("127.0.0.1:" + smtp.Port));
				Thread.Sleep(500);
				Assert.Contains("Subject: Test message from Folder Watchdog Service 2.", smtp.Received);
				Assert.Contains("To: admin@example.org", smtp.Received);

				// The .invalid domain never resolves, so the send fails and the SocketException
				// reaches the client.
				Assert.Throws<SocketException>(() => controller.ValidateNotification(Mail("nosuchhost.invalid")));
			}
		}

		[Fact]
		public void AConfigurationThatCannotBeWrittenReturnsTheError()
		{
			using (var run = new ServiceRun(null))
			{
				// A folder in the config file's place cannot be opened for writing, even by root.
				Directory.CreateDirectory(Path.Combine(run.Folder, "config.xml"));
				IServiceController controller = Connect(run);
				fwdsvc config;
				controller.GetServiceConfiguration(out config);
				// Writing over a directory fails, and the client sees the
				// UnauthorizedAccessException.
				Assert.Throws<UnauthorizedAccessException>(() => controller.SetServiceConfiguration(config));
			}
		}

		private static notification Mail(string smtpHost)
		{
			var doc = new XmlDocument();
			// The mail root is prefixed with its namespace while from and to carry none, just as
			// the mail config above resets their xmlns.
			doc.LoadXml("<m:mail xmlns:m=\"http://mirazo.com/fwdsvc2/NotificationConfigMail.xsd\" smtpHost=\"" + smtpHost +
				"\" subjectXslFileName=\"SampleMailSubject.xslt\" bodyXslFileName=\"SampleMailBody.xslt\">" +
				"<from address=\"fwdsvc@example.org\" /><to address=\"admin@example.org\" /></m:mail>");
			return new notification { type = MailType, Any = doc.DocumentElement };
		}
	}
}
