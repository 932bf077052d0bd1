/*
 * Checks each standard filter as the service builds it: a config filter element carrying the type
 * name, plus an optional settings element, goes through FilterList.CreateFilterList. Process edits
 * the given list in place, so each assertion reads the same list after the call. Several tests
 * reuse one filter across calls because it keeps entries between batches. Timed cases sleep, then
 * process an empty list so that held entries can come out.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using Xml = DradaVio.FwdSvc2.Config.Xml;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// The standard filters as the service creates them from their config elements.
	/// </summary>
	public class StandardFiltersTests
	{
		/// <summary>
		/// The settings string is a format whose {0} placeholder receives the namespace attribute;
		/// null adds no settings element, so the filter's defaults are tested.
		/// </summary>
		private static IFilter Create(string type, string settings)
		{
			var filter = new Xml.filter { type = "DradaVio.FwdSvc2.StandardFilters." + type + ", StandardFilters" };
			if (settings != null)
			{
				var doc = new XmlDocument();
				doc.LoadXml(string.Format(settings, "xmlns=\"http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd\""));
				filter.Any = doc.DocumentElement;
			}
			// Only one filter is configured, so index 0 is the one just built.
			return FilterList.CreateFilterList(new Xml.filters { filter = new[] { filter } })[0];
		}

		private static NotificationEntryList Batch(string folder, params string[] names)
		{
			// Every entry is a Created action in one folder; tests add other actions by hand.
			return new NotificationEntryList(names.Select(n => new NotificationEntry { Action = Action.Created, Name = n, Path = folder }));
		}

		private static string[] Names(NotificationEntryList list)
		{
			return list.Select(e => e.Name).ToArray();
		}

		[Fact]
		public void ChangeCountPassesOnlyCountEventsWithinTheTimeFrame()
		{
			// With count 3 and a one-second frame, a and b (2 events) are held, and c makes 3, so
			// all three come out together.
			IFilter filter = Create("FilterChangeCount", "<changeCount {0} count=\"3\" timeFrame=\"00:00:01\" />");
			NotificationEntryList batch = Batch("/tmp", "a", "b");
			filter.Process(batch);
			Assert.Empty(batch);
			batch = Batch("/tmp", "c");
			filter.Process(batch);
			Assert.Equal(new[] { "a", "b", "c" }, Names(batch));

			batch = Batch("/tmp", "d", "e");
			filter.Process(batch);
			// The 2.1-second sleep outlasts the frame, so the following empty call lets d and e
			// expire; f alone is then 1 of 3 and is held.
			Thread.Sleep(2100);
			filter.Process(batch = new NotificationEntryList());
			batch = Batch("/tmp", "f");
			filter.Process(batch);
			Assert.Empty(batch);
			((System.IDisposable)filter).Dispose();
			((System.IDisposable)Create("FilterChangeCount", null)).Dispose();
		}

		[Fact]
		public void ItemCountPassesCreatedItemsFromTheThreshold()
		{
			string folder = ServiceRun.NewFolder();
			File.WriteAllText(Path.Combine(folder, "a"), "");
			File.WriteAllText(Path.Combine(folder, "b"), "");
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			File.WriteAllText(Path.Combine(folder, "sub", "c"), "");
			NotificationEntryList batch = Batch(folder, "a", "b");
			batch.Add(new NotificationEntry { Action = Action.Changed, Name = "a", Path = folder });
			// The folder holds files a and b and folder sub; counting files only gives 2, under 3,
			// so every entry, the Changed one too, is removed.
			Create("FilterItemCount", "<itemCount {0} count=\"3\" includeFiles=\"true\" />").Process(batch);
			Assert.Empty(batch);
			// Adding the folder sub makes 3, reaching the threshold.
			Create("FilterItemCount", "<itemCount {0} count=\"3\" includeFiles=\"true\" includeFolder=\"true\" />").Process(batch = Batch(folder, "a"));
			Assert.Single(batch);
			// Recursion adds sub/c, again making 3.
			Create("FilterItemCount", "<itemCount {0} count=\"3\" includeFiles=\"true\" recursive=\"true\" />").Process(batch = Batch(folder, "a"));
			Assert.Single(batch);
			// Folders only counts just sub, 1 under 2.
			Create("FilterItemCount", "<itemCount {0} count=\"2\" includeFolder=\"true\" />").Process(batch = Batch(folder, "a"));
			Assert.Empty(batch);
			// An item removed before the filter runs is counted in its folder.
			Create("FilterItemCount", "<itemCount {0} count=\"2\" includeFiles=\"true\" />").Process(batch = Batch(folder, "a", "removed"));
			Assert.Equal(new[] { "a", "removed" }, Names(batch));
		}

		[Fact]
		public void ReNameReplacesByTheUnescapedRegexOnCreatedChangedAndRenamed()
		{
			NotificationEntryList batch = Batch("/tmp", "a.txt", "b.txt.bak");
			batch.Add(new NotificationEntry { Action = Action.Changed, Name = "c.txt", Path = "/tmp" });
			batch.Add(new NotificationEntry { Action = Action.Deleted, Name = "d.txt", Path = "/tmp" });
			// The match is percent-escaped and reads \.txt$ once unescaped, so b.txt.bak keeps its
			// name and the Deleted d.txt is not renamed.
			Create("FilterReName", "<reName {0} match=\"%5C.txt%24\" replace=\".log\" />").Process(batch);
			Assert.Equal(new[] { "a.log", "b.txt.bak", "c.log", "d.txt" }, Names(batch));
			Create("FilterReName", null).Process(batch = Batch("/tmp", "a.txt"));
			Assert.Equal(new[] { "a.txt" }, Names(batch));
		}

		[Fact]
		public void DownloadCompletedHoldsEverythingUntilEveryMaskWasHit()
		{
			// x.part hits the wildcard mask, but done fails ^done\d$, so the first batch is held
			// until done1 hits the second mask.
			IFilter filter = Create("FilterDownloadCompleted", "<downloadCompleted {0}><mask mode=\"wildcard\" value=\"*.part\" /><mask mode=\"regex\" value=\"^done\\d$\" /></downloadCompleted>");
			NotificationEntryList batch = Batch("/tmp", "x.part", "done");
			filter.Process(batch);
			Assert.Empty(batch);
			filter.Process(batch = Batch("/tmp", "y.txt", "done1"));
			Assert.Equal(new[] { "x.part", "done", "y.txt", "done1" }, Names(batch));
			// After the release, z.part hits only the first mask and is held again.
			filter.Process(batch = Batch("/tmp", "z.part"));
			Assert.Empty(batch);
			Create("FilterDownloadCompleted", null).Process(batch = Batch("/tmp", "z.part"));
			Assert.Equal(new[] { "z.part" }, Names(batch));
		}

		[Fact]
		public void StillExistsPassesFilesThatOutliveTheTtl()
		{
			string folder = ServiceRun.NewFolder();
			File.WriteAllText(Path.Combine(folder, "kept"), "");
			// With a zero TTL, kept may pass in either call, so both lists are joined; the missing
			// gone and the Deleted old never appear.
			IFilter now = Create("FilterStillExists", "<stillExists {0}><ttl value=\"0\" unit=\"minute\" /></stillExists>");
			NotificationEntryList batch = Batch(folder, "kept", "gone");
			batch.Add(new NotificationEntry { Action = Action.Deleted, Name = "old", Path = folder });
			now.Process(batch);
			Thread.Sleep(500);
			NotificationEntryList later = new NotificationEntryList();
			now.Process(later);
			Assert.Equal(new[] { "kept" }, Names(batch).Concat(Names(later)).ToArray());

			// A one-minute TTL cannot elapse in half a second, so nothing passes.
			IFilter minute = Create("FilterStillExists", "<stillExists {0}><ttl value=\"1\" unit=\"minute\" /></stillExists>");
			minute.Process(batch = Batch(folder, "kept"));
			Thread.Sleep(500);
			minute.Process(later = new NotificationEntryList());
			Assert.Empty(batch.Concat(later));
			((System.IDisposable)minute).Dispose();

			// Without a TTL element, the filter behaves like the zero TTL above.
			IFilter noTtl = Create("FilterStillExists", null);
			noTtl.Process(batch = Batch(folder, "kept"));
			Thread.Sleep(500);
			noTtl.Process(later = new NotificationEntryList());
			Assert.Equal(new[] { "kept" }, Names(batch).Concat(Names(later)).ToArray());
			((System.IDisposable)noTtl).Dispose();
		}
	}
}
