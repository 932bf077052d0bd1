/*
 * Builds Masks from serializable mask elements and checks which names IsOk passes. Wildcards must
 * match the whole name, ignoring case, while regular expressions may match anywhere. An exclude
 * match wins over an include, and exclude masks alone pass every other name.
 */
using DradaVio.FwdSvc2.Config.Mask;
using Xml = DradaVio.FwdSvc2.Config.Xml;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// Which names a watched item's masks let through.
	/// </summary>
	public class MasksTests
	{
		private static Masks Create(params Xml.mask[] masks)
		{
			return new Masks(new Xml.masks { mask = masks });
		}

		private static Xml.mask Mask(Xml.action action, Xml.actionType mode, string value)
		{
			return new Xml.mask { action = action, mode = mode, value = value };
		}

		[Fact]
		public void WildcardIncludeTakesOnlyMatchingNames()
		{
			// ? takes exactly one character, so report12.doc fails; *.txt must end the name, so
			// a.txt.bak fails.
			Masks masks = Create(Mask(Xml.action.include, Xml.actionType.Wildcard, "*.txt"), Mask(Xml.action.include, Xml.actionType.Wildcard, "report?.doc"));
			Assert.True(masks.IsOk("a.txt"));
			Assert.True(masks.IsOk("A.TXT"));
			Assert.True(masks.IsOk("report1.doc"));
			Assert.False(masks.IsOk("report12.doc"));
			Assert.False(masks.IsOk("a.txt.bak"));
			// *.* still matches a name with no dot, such as README.
			Assert.True(Create(Mask(Xml.action.include, Xml.actionType.Wildcard, "*.*")).IsOk("README"));
		}

		[Fact]
		public void ExcludeWinsOverIncludeAndAloneLetsTheRestThrough()
		{
			Masks masks = Create(Mask(Xml.action.include, Xml.actionType.Wildcard, "*.txt"), Mask(Xml.action.exclude, Xml.actionType.Regex, "^tmp"));
			Assert.True(masks.IsOk("notes.txt"));
			Assert.False(masks.IsOk("tmp1.txt"));
			Assert.False(masks.IsOk("tmp1.dat"));
			// With no include mask, any name that is not excluded passes.
			Masks excludeOnly = Create(Mask(Xml.action.exclude, Xml.actionType.Wildcard, "*.bak"));
			Assert.True(excludeOnly.IsOk("a.txt"));
			Assert.False(excludeOnly.IsOk("a.bak"));
		}

		[Fact]
		public void RegexMatchesAnywhereInTheName()
		{
			Masks masks = Create(Mask(Xml.action.include, Xml.actionType.Regex, @"\d{4}"));
			Assert.True(masks.IsOk("log2026.txt"));
			Assert.False(masks.IsOk("log.txt"));
		}
	}
}
