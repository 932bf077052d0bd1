/*
 * Runs the service with one watched item whose mail notification, limited by a filter to created
 * files, sends to a local SMTP server. The test writes ten files, then checks the received
 * message's subject and one table row per file in the base64-decoded body.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// The service mails file events, formatted by the default XSLT templates, to a real SMTP
	/// server (aiosmtpd) on a free loopback port.
	/// </summary>
	public class MailNotificationRunTests
	{
		/// <summary>
		/// {0} takes the watched folder and {1} the SMTP port; with a three-second sendInterval,
		/// the ten events can go out in one mail.
		/// </summary>
		private const string Config = @"<?xml version=""1.0"" encoding=""utf-8""?>
<fwdsvc xmlns=""http://mirazo.com/fwdsvc2/ServiceConfig.xsd"">
  <watchedItems>
    <watchedItem label=""Outbox"" path=""{0}"">
      <notifications>
        <notification type=""DradaVio.FwdSvc2.StandardNotifications.MailNotification, StandardNotifications"">
          <mail xmlns=""http://mirazo.com/fwdsvc2/NotificationConfigMail.xsd"" smtpHost=""127.0.0.1:{1}"" sendInterval=""00:00:03""
                subjectXslFileName=""SampleMailSubject.xslt"" bodyXslFileName=""SampleMailBody.xslt"">
            <from xmlns="""" address=""fwdsvc@localhost"" />
            <to xmlns="""" address=""admin@localhost"" />
          </mail>
          <filters>
            <filter type=""DradaVio.FwdSvc2.StandardFilters.FilterCreatedOnly, StandardFilters"" />
          </filters>
        </notification>
      </notifications>
    </watchedItem>
  </watchedItems>
</fwdsvc>";

		[Fact]
		public void CreatedFilesArriveByMail()
		{
			using (var smtp = new SmtpServer())
			{
				string watched = ServiceRun.NewFolder();
				using (var run = new ServiceRun(string.Format(Config, watched, smtp.Port)))
				{
					Assert.True(run.WaitFor("Started thread", 10000), run.Output);
					// Ten rows: one HTML line would pass the SMTP line limit of 1000 characters.
					for (int i = 0; i < 10; i++)
						File.WriteAllText(Path.Combine(watched, "report" + i + ".txt"), "one");
					Assert.True(run.WaitFor("Notification is sent: Count=10", 10000), run.Output);
				}
				// The wait ends at the service's log line; the pause gives the SMTP server time to
				// record the message.
				Thread.Sleep(500);
				string mail = smtp.Received;
				// The body is the base64 block after the first blank line, up to the END MESSAGE
				// marker in the captured text.
				string body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Match(mail, @"\n\n([A-Za-z0-9+/=\n]+)-+ END MESSAGE").Groups[1].Value));
				Assert.Contains("Subject: Folder Watchdog Service 2: 10 event(s) in Outbox", mail);
				for (int i = 0; i < 10; i++)
					Assert.Contains("<td>Created</td><td>report" + i + ".txt</td>", body);
				// Only created files pass the filter, so no Changed row may appear.
				Assert.DoesNotContain("<td>Changed</td>", body);
			}
		}
	}
}
