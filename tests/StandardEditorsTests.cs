/*
 * Round-trips the standard filter and notification settings through their editor classes. A stored
 * XML element is read into the editor's config object, checked and changed as a form would, and
 * serialized back. The result is then read with the service's XML classes or built into a live
 * filter or notification. Validation rules are checked through IDataErrorInfo. The mail tests set
 * the static ServiceController.Instance and reset it to null in finally. The last test runs the
 * service on what the editors wrote.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.StandardEditors.Filters;
using DradaVio.FwdSvc2.StandardEditors.Notifications;
using DradaVio.FwdSvc2.StandardFilters;
using Xunit;
using Xml = DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// The editors' settings as the editors handle them: the stored element read into what the
	/// form shows, and written back in the form the service's notifications and filters read.
	/// </summary>
	public class StandardEditorsTests
	{
		/// <summary>
		/// Filled in as {0} of each filter template, so the element carries the namespace that the
		/// filters' XML classes are read in.
		/// </summary>
		private const string FiltersNs = "xmlns=\"http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd\"";

		/// <summary>
		/// Parses a fragment and returns its root element, which stays owned by its XmlDocument.
		/// </summary>
		private static XmlElement Element(string xml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement;
		}

		/// <summary>
		/// Reads an element with the service-side XML class T, which is how the service sees what
		/// an editor saved.
		/// </summary>
		private static T Read<T>(XmlElement element)
		{
			return new XmlSerializer<T>().Deserialize(new XmlNodeReader(element));
		}

		/// <summary>
		/// A filter editor with its form: the element, the XML class, the wrapper in the form's
		/// grid (changed there), and back.
		/// </summary>
		private static XmlElement EditFilter<TEdit, TXml>(string xml, Action<TEdit> change) where TXml : class, new()
		{
			// The TypeConverter registered on TEdit turns the deserialized TXml into the grid
			// wrapper and back again. The change runs in between, so the returned element shows
			// only what the wrapper kept and wrote.
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(TEdit));
			var config = (TEdit)converter.ConvertFrom(FilterConfigEditorBase<TXml>.Deserialize(Element(string.Format(xml, FiltersNs))));
			change(config);
			return FilterConfigEditorBase<TXml>.Serialize((TXml)converter.ConvertTo(config, typeof(TXml)));
		}

		/// <summary>
		/// The filter as the service creates it from its type and element.
		/// </summary>
		private static IFilter CreateFilter(string type, XmlElement settings)
		{
			// The type name is completed with the StandardFilters namespace and assembly, and the
			// element becomes the filter's Any content. CreateFilterList then builds a
			// single-entry list, and the first filter is returned.
			var filter = new Xml.filter { type = "DradaVio.FwdSvc2.StandardFilters." + type + ", StandardFilters", Any = settings };
			return FilterList.CreateFilterList(new Xml.filters { filter = new[] { filter } })[0];
		}

		[Fact]
		public void ChangeCountEditorKeepsCountAndTimeFrame()
		{
			// timeFrame is held as a DateTime in both classes, so only its time of day is
			// compared; changing Count must not disturb it.
			XmlElement saved = EditFilter<FilterChangeCountConfig, changeCount>("<changeCount {0} count=\"5\" timeFrame=\"00:10:00\" />", c =>
			{
				Assert.Equal(5, c.Count);
				Assert.Equal(TimeSpan.FromMinutes(10), c.TimeFrame.TimeOfDay);
				c.Count = 7;
			});
			changeCount read = Read<changeCount>(saved);
			Assert.Equal(7, read.count);
			Assert.Equal(TimeSpan.FromMinutes(10), read.timeFrame.TimeOfDay);
			((IDisposable)CreateFilter("FilterChangeCount", saved)).Dispose();
		}

		[Fact]
		public void ItemCountEditorKeepsItsSwitches()
		{
			XmlElement saved = EditFilter<FilterItemCountConfig, itemCount>("<itemCount {0} count=\"3\" includeFiles=\"true\" recursive=\"true\" />", c =>
			{
				// Only includeFiles and recursive are set, so the other switches read false;
				// turning Folders on must come back as includeFolder.
				Assert.True(c.Files && c.Recursive && !c.Folders && !c.FromRoot);
				c.Folders = true;
			});
			itemCount read = Read<itemCount>(saved);
			Assert.True(read.includeFiles && read.includeFolder && read.recursive && !read.fromRoot);
			Assert.Equal(3, read.count);
			Assert.NotNull(CreateFilter("FilterItemCount", saved));
		}

		[Fact]
		public void ModifiedOnlyEditorWritesOnlyTheEnabledBounds()
		{
			XmlElement saved = EditFilter<FilterModifiedOnlyConfig, modifiedOnly>("<modifiedOnly {0}><timeStamp><from value=\"2\" unit=\"hour\" /></timeStamp></modifiedOnly>", c =>
			{
				// Only the from bound is stored, so the greater side is enabled with a value of 2
				// hours and the less side is off.
				Assert.True(c.EnabledGreater);
				Assert.Equal(2, c.ValueGreater);
				Assert.Equal(ModifiedUnit.Hour, c.UnitGreater);
				Assert.False(c.EnabledLess);
				c.EnabledGreater = false;
				c.EnabledLess = true;
				c.ValueLess = 3;
				c.UnitLess = ModifiedUnit.Day;
			});
			modifiedOnly read = Read<modifiedOnly>(saved);
			// Disabling a bound drops it from the written element, so from is null while to holds
			// the new value and unit.
			Assert.Null(read.timeStamp.from);
			Assert.Equal(3, read.timeStamp.to.value);
			Assert.Equal(unit.day, read.timeStamp.to.unit);
			Assert.NotNull(CreateFilter("FilterModifiedOnly", saved));
		}

		[Fact]
		public void StillExistsEditorKeepsValueAndUnit()
		{
			XmlElement saved = EditFilter<FilterStillExistsConfig, stillExists>("<stillExists {0}><ttl value=\"4\" unit=\"day\" /></stillExists>", c =>
			{
				Assert.Equal(4, c.Value);
				Assert.Equal(ModifiedUnit.Day, c.Unit);
				c.Unit = ModifiedUnit.Minute;
			});
			stillExists read = Read<stillExists>(saved);
			Assert.Equal(4, read.ttl.value);
			Assert.Equal(unit.minute, read.ttl.unit);
			Assert.NotNull(CreateFilter("FilterStillExists", saved));
		}

		[Fact]
		public void ReNameEditorShowsTheExpressionAndStoresItEscaped()
		{
			// Match and replace are stored URI-escaped and shown unescaped; the saved match is the
			// escaped form of the edited expression.
			XmlElement saved = EditFilter<FilterReNameConfig, reName>("<reName {0} match=\"%5E(.*)%5C.tmp%24\" replace=\"%241.txt\" />", c =>
			{
				Assert.Equal(@"^(.*)\.tmp$", c.Match);
				Assert.Equal("$1.txt", c.Replace);
				c.Match = @"^(.*)\.part$";
			});
			Assert.Equal(Uri.EscapeDataString(@"^(.*)\.part$"), saved.GetAttribute("match"));
			// The built filter rewrites the entry's name: movie.part matches ^(.*)\.part$, and the
			// unchanged replacement $1.txt gives movie.txt.
			var entries = new NotificationEntryList { new NotificationEntry { Action = CommonRuntime.Notification.Action.Created, Name = "movie.part" } };
			CreateFilter("FilterReName", saved).Process(entries);
			Assert.Equal("movie.txt", entries[0].Name);
		}

		[Fact]
		public void ReNameRulesNeedAValidMatchExpression()
		{
			// A new config has an empty Match, which Error reports. An unparsable pattern is
			// reported next, and a valid pair leaves Error as an empty string.
			IDataErrorInfo config = new FilterReNameConfig();
			Assert.Contains("'Match' cannot be empty", config.Error);
			((FilterReNameConfig)config).Match = "([";
			Assert.Contains("invalid search Regular Expression", config.Error);
			((FilterReNameConfig)config).Match = "^a(.*)";
			((FilterReNameConfig)config).Replace = "b$1";
			Assert.Equal("", config.Error);
		}

		[Fact]
		public void DownloadCompletedEditorWritesMasksTheFilterReads()
		{
			// The first mask has no mode and reads as Wildcard. AddNew appends a mask that is
			// written as a wildcard *.* after the two stored ones.
			XmlElement stored = Element(string.Format("<downloadCompleted {0}><mask value=\"*.part\" /><mask mode=\"regex\" value=\"^~\" /></downloadCompleted>", FiltersNs));
			FDCMaskCollection masks = FilterConfigEditorBase<FDCMaskCollection>.Deserialize(stored);
			Assert.Equal("Wildcard=*.part", masks[0].ToString());
			Assert.Equal("Regex=^~", masks[1].ToString());
			masks.AddNew();
			XmlElement saved = FilterConfigEditorBase<FDCMaskCollection>.Serialize(masks);
			mask[] read = Read<downloadCompleted>(saved).mask;
			Assert.Equal(new[] { actionType.wildcard, actionType.regex, actionType.wildcard }, Array.ConvertAll(read, m => m.mode));
			Assert.Equal(new[] { "*.part", "^~", "*.*" }, Array.ConvertAll(read, m => m.value));
			Assert.NotNull(CreateFilter("FilterDownloadCompleted", saved));
		}

		[Fact]
		public void MaskRulesFollowTheMode()
		{
			var mask = new FDCMask();
			IDataErrorInfo error = mask;
			// A new mask has no error; in Wildcard mode the value is checked against file name
			// characters, and an empty value is rejected.
			Assert.True(string.IsNullOrEmpty(error.Error));
			mask.Value = "a|b?.txt";
			Assert.Equal("The mask value contains characters that are not allowed in a file name.", error.Error);
			mask.Value = "";
			Assert.Equal("The mask value cannot be empty.", error.Error);
			mask.Mode = FDCMaskMode.Regex;
			// The same value is accepted in Regex mode, where only a failing parse is an error.
			mask.Value = "a|b?.txt";
			Assert.True(string.IsNullOrEmpty(error.Error));
			mask.Value = "([";
			Assert.Equal("The mask value is not a valid regular expression.", error.Error);
			IDataErrorInfo list = new FDCMaskCollection { new FDCMask(), mask };
			// The collection reports an invalid mask by its 1-based position, so the second entry
			// is Mask #2, followed by a newline and that mask's own message.
			Assert.Equal("Mask #2 is invalid:" + Environment.NewLine + "The mask value is not a valid regular expression.", list.Error);
		}

		[Fact]
		public void LogEditorShowsTheStoredLogAndWritesItBack()
		{
			LogConfig config = NotificationConfigEditorBase<LogForm, LogConfig>.Deserialize(Element(
				"<log xmlns=\"http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd\" enabled=\"true\" logFolder=\"/var/log/x\" keepDays=\"7\"><created>{date} {c-uri}</created></log>"));
			// keepDays turns cleanup on, a missing logPrefix reads as fwdsvc, and the created
			// template is shown as it was stored.
			Assert.True(config.Enabled && config.CleanupEnabled);
			Assert.Equal(7, config.KeepDays);
			Assert.Equal("fwdsvc", config.LogFileNamePrefix);
			Assert.Equal("{date} {c-uri}", config.Created);
			config.LogFileNameSuffix = ".txt";
			Xml.log read = Read<Xml.log>(NotificationConfigEditorBase<LogForm, LogConfig>.Serialize(config));
			Assert.True(read.enabled);
			Assert.Equal("/var/log/x", read.logFolder);
			Assert.Equal(7, read.keepDays);
			Assert.Equal(".txt", read.logSuffix);
			Assert.Equal("{date} {c-uri}", read.created);
			// changed was never set, so it is written back equal to Xml.log's own default.
			Assert.Equal(new Xml.log().changed, read.changed);
		}

		[Fact]
		public void LogNoEventEditorWritesItsMessageInTheServiceNamespace()
		{
			// A null element gives the editor's defaults. The saved element uses the service's
			// logNoEvent namespace and the default message, which LogFormatter.Format must accept
			// with an empty entry.
			LogNoEventConfig config = NotificationConfigEditorBase<LogNoEventForm, LogNoEventConfig>.Deserialize(null);
			config.LogFolder = "/var/log/x";
			XmlElement saved = NotificationConfigEditorBase<LogNoEventForm, LogNoEventConfig>.Serialize(config);
			Assert.Equal("http://mirazo.com/fwdsvc2/NotificationConfigLogNoEvent.xsd", saved.NamespaceURI);
			Xml.logNoEvent read = Read<Xml.logNoEvent>(saved);
			Assert.Equal("/var/log/x", read.logFolder);
			Assert.Equal("{date}\t{time}\tNo changes\t{x-label}\t{x-path}", read.message);
			LogFormatter.Format(read.message, new NotificationEntry());
		}

		[Fact]
		public void SpawnEditorShowsTheStoredSettingsAndWritesThemBack()
		{
			SpawnConfig config = NotificationConfigEditorBase<SpawnForm, SpawnConfig>.Deserialize(Element(
				"<spawn xmlns=\"http://mirazo.com/fwdsvc2/NotificationConfigSpawn.xsd\" enabled=\"true\" module=\"/bin/true\" traceFolder=\"/tmp\" spawnInterval=\"00:02:30\" allowManyInstances=\"false\" />"));
			Assert.True(config.Enabled);
			Assert.False(config.AllowManyInstances);
			// The spawnInterval text is parsed into a TimeSpan, so 00:02:30 gives 150 seconds, and
			// it is written back as hours, minutes and seconds.
			Assert.Equal(TimeSpan.FromSeconds(150), config.SpawnInterval);
			config.SpawnInterval = TimeSpan.FromHours(1);
			Xml.spawn read = Read<Xml.spawn>(NotificationConfigEditorBase<SpawnForm, SpawnConfig>.Serialize(config));
			Assert.Equal("/bin/true", read.module);
			Assert.Equal("/tmp", read.traceFolder);
			Assert.Equal("01:00:00", read.spawnInterval);
			Assert.False(read.allowManyInstances);
			// A new SpawnConfig writes %TEMP% as its trace folder and one minute as its interval,
			// and it allows many instances.
			Xml.spawn defaults = Read<Xml.spawn>(NotificationConfigEditorBase<SpawnForm, SpawnConfig>.Serialize(new SpawnConfig()));
			Assert.Equal("%TEMP%", defaults.traceFolder);
			Assert.Equal("00:01:00", defaults.spawnInterval);
			Assert.True(defaults.allowManyInstances);
		}

		[Fact]
		public void MailEditorShowsTheStoredMailAndWritesItBack()
		{
			// The static ServiceController.Instance and the thread culture, fixed to en-US here,
			// are both restored in finally.
			ServiceController.Instance = new Controller();
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			try
			{
				MailConfig config = NotificationConfigEditorBase<MailForm, MailConfig>.Deserialize(Element(
					"<mail xmlns=\"http://mirazo.com/fwdsvc2/NotificationConfigMail.xsd\" smtpHost=\"127.0.0.1:2525\" sendInterval=\"00:00:30\" subjectXslFileName=\"s.xslt\" bodyXslFileName=\"b.xslt\">" +
					"<from xmlns=\"\" address=\"svc@example.org\" name=\"Svc\" /><to xmlns=\"\" address=\"ops@example.org\" /></mail>"));
				// From joins the display name and address; smtpHost is split at the colon into a
				// host name and a decimal port.
				Assert.Equal("\"Svc\" <svc@example.org>", config.From);
				Assert.Equal("ops@example.org", Assert.Single(config.To).Address);
				Assert.Equal("127.0.0.1", config.SmtpHostName);
				Assert.Equal(2525m, config.SmtpHostPort);
				Assert.Equal(TimeSpan.FromSeconds(30), config.SendInterval);
				// An unparsable From throws, and the next assignment still succeeds.
				Assert.Throws<FormatException>(() => config.From = "Svc at example.org");
				config.From = "Service <service@example.org>";
				config.SendInterval = TimeSpan.FromMinutes(5);
				Xml.mail read = Read<Xml.mail>(NotificationConfigEditorBase<MailForm, MailConfig>.Serialize(config));
				// Written back, name and address are separate attributes again, host and port are
				// joined, and the interval is hh:mm:ss text.
				Assert.Equal("service@example.org", read.from.address);
				Assert.Equal("Service", read.from.name);
				Assert.Equal("ops@example.org", Assert.Single(read.to).address);
				Assert.Equal("127.0.0.1:2525", read.smtpHost);
				Assert.Equal("00:05:00", read.sendInterval);
				Assert.Equal("b.xslt", read.bodyXslFileName);

				// Without an element, the defaults come from the machine name, port 25 and the
				// current user name.
				MailConfig fresh = NotificationConfigEditorBase<MailForm, MailConfig>.Deserialize(null);
				Assert.Equal(Environment.MachineName, fresh.SmtpHost);
				Assert.Equal(25m, fresh.SmtpHostPort);
				Assert.Equal(Environment.UserName, fresh.FromMailAddress.User);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				ServiceController.Instance = null;
			}
		}

		[Fact]
		public void MailEditorSavesThePasswordProtectedAndTheServiceLogsOnWithIt()
		{
			ServiceController.Instance = new Controller();
			try
			{
				MailConfig config = NotificationConfigEditorBase<MailForm, MailConfig>.Deserialize(Element(
					"<mail xmlns=\"http://mirazo.com/fwdsvc2/NotificationConfigMail.xsd\" smtpHost=\"127.0.0.1:2525\" sendInterval=\"00:01:00\" subjectXslFileName=\"SampleMailSubject.xslt\" bodyXslFileName=\"SampleMailBody.xslt\" user=\"mailer\" password=\"old secret\">" +
					"<from xmlns=\"\" address=\"svc@example.org\" /><to xmlns=\"\" address=\"ops@example.org\" /></mail>"));
				// The stored password is read as plain text; after the change, the saved element
				// contains no trace of either value.
				Assert.Equal("old secret", config.Password);
				config.Password = "new secret";
				XmlElement saved = NotificationConfigEditorBase<MailForm, MailConfig>.Serialize(config);
				Assert.DoesNotContain("secret", saved.OuterXml);

				// The service's notification built from the saved element; its converter writes back
				// the credentials it logs on with.
				INotification notification = DradaVio.FwdSvc2.Notification.NotificationFactory.CreateNotification(
					new Xml.notification { type = "DradaVio.FwdSvc2.StandardNotifications.MailNotification, StandardNotifications", Any = saved });
				// The raw password attribute written by the service's notification holds none of
				// the text, yet Unprotect on it must yield the edited value.
				var written = (Xml.notification)TypeDescriptor.GetConverter(notification).ConvertTo(notification, typeof(Xml.notification));
				Xml.mail read = Read<Xml.mail>(written.Any);
				Assert.Equal("mailer", read.user);
				Assert.DoesNotContain("secret", read.password);
				Assert.Equal("new secret", PasswordProtection.Unprotect(read.password));
			}
			finally
			{
				ServiceController.Instance = null;
			}
		}

		[Fact]
		public void TheServiceRunsWhatTheEditorsSaved()
		{
			// Editor defaults, with only Enabled and LogFolder set, and a reName made through
			// EditFilter are pasted into the notification element, with the filter list after the
			// log settings.
			string watched = ServiceRun.NewFolder();
			string logs = ServiceRun.NewFolder();
			LogConfig log = NotificationConfigEditorBase<LogForm, LogConfig>.Deserialize(null);
			log.Enabled = true;
			log.LogFolder = logs;
			XmlElement reName = EditFilter<FilterReNameConfig, reName>("<reName {0} />", c => { c.Match = @"\.tmp$"; c.Replace = ".done"; });
			string config = "<fwdsvc xmlns=\"http://mirazo.com/fwdsvc2/ServiceConfig.xsd\"><watchedItems><watchedItem label=\"In\" path=\"" + watched + "\"><notifications>" +
				"<notification type=\"DradaVio.FwdSvc2.StandardNotifications.LogNotification, StandardNotifications\">" +
				NotificationConfigEditorBase<LogForm, LogConfig>.Serialize(log).OuterXml +
				"<filters><filter type=\"DradaVio.FwdSvc2.StandardFilters.FilterReName, StandardFilters\">" + reName.OuterXml + "</filter></filters>" +
				"</notification></notifications></watchedItem></watchedItems></fwdsvc>";
			using (var run = new ServiceRun(config))
			{
				Assert.True(run.WaitFor("Started thread", 10000), run.Output);
				File.WriteAllText(Path.Combine(watched, "a.tmp"), "one");
				Thread.Sleep(1500);
				run.Stop();
			}
			// The log file takes the default fwdsvc prefix; a.tmp is logged as a.done because the
			// filter replaced its \.tmp$ match with .done before logging.
			string[] files = Directory.GetFiles(logs, "fwdsvc*.log");
			Assert.Contains("\tcreated\tIn\t" + watched + "\ta.done", File.ReadAllText(Assert.Single(files)));
		}
	}
}
