/*
 * Formats one fixed renamed-file entry with log line templates and checks the field each token
 * yields, that plain text passes through, and that unknown, unclosed or empty tokens throw
 * FormatException.
 */
using System;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// The tokens of the log line templates.
	/// </summary>
	public class LogFormatterTests
	{
		private static readonly NotificationEntry Entry = new NotificationEntry
		{
			Action = CommonRuntime.Notification.Action.Renamed,
			Name = "new.txt",
			OldName = "old.txt",
			Path = "/data/in",
			Label = "Inbox",
			FileSize = 42,
			TimeStamp = new DateTime(2026, 3, 4, 5, 6, 7)
		};

		[Fact]
		public void EveryTokenTakesItsField()
		{
			// Dashed and underscored token names both occur; the date comes out as yyyy-MM-dd and
			// the time as HH:mm:ss.
			Assert.Equal("2026-03-04\t05:06:07\tInbox\t/data/in\tnew.txt\told.txt",
				LogFormatter.Format("{date}\t{time}\t{x-label}\t{x-path}\t{c-uri-stem}\t{s-uri-stem}", Entry));
			// c_uri joins the path and new name, s_uri the path and old name; bytes is the file
			// size, 42.
			Assert.Equal("Renamed /data/in/new.txt 42 /data/in/old.txt",
				LogFormatter.Format("{x_change_type} {c_uri} {bytes} {s_uri}", Entry));
			Assert.Equal("plain text", LogFormatter.Format("plain text", Entry));
		}

		[Fact]
		public void UnknownTokensAndOpenBracesAreRefused()
		{
			Assert.Throws<FormatException>(() => LogFormatter.Format("{nope}", Entry));
			Assert.Throws<FormatException>(() => LogFormatter.Format("{date", Entry));
			Assert.Throws<FormatException>(() => LogFormatter.Format("{}", Entry));
		}
	}
}
