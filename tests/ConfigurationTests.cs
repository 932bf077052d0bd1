/*
 * Feeds config.xml text through Configuration and checks the watched items it builds. It covers
 * item validity, the error for an unknown filter type, and the converter's way back to the
 * serializable fwdsvc tree.
 */
using System.ComponentModel;
using System.IO;
using System.Text;
using DradaVio.FwdSvc2.Config.Xml;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	/// <summary>
	/// Loading config.xml into watched items and converting them back.
	/// </summary>
	public class ConfigurationTests
	{
		/// <summary>
		/// Wraps the item markup in a root element in the service config namespace and hands
		/// Configuration a UTF-8 stream, so each test writes only the watchedItems part.
		/// </summary>
		private static Configuration Load(string items)
		{
			string xml = "<fwdsvc xmlns=\"http://mirazo.com/fwdsvc2/ServiceConfig.xsd\">" + items + "</fwdsvc>";
			return new Configuration(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
		}

		[Fact]
		public void NoItemsGiveAnEmptyConfiguration()
		{
			// A root without watchedItems and an empty watchedItems element must both give zero
			// items.
			Assert.Empty(Load("").Items);
			Assert.Empty(Load("<watchedItems />").Items);
		}

		[Fact]
		public void AnItemWithoutAnExistingFolderIsInvalid()
		{
			Configuration config = Load("<watchedItems><watchedItem label=\"gone\" path=\"/no/such/folder\" /><watchedItem label=\"none\" /></watchedItems>");
			Assert.Equal(2, config.Items.Count);
			Assert.False(config.Items[0].IsValid);
			Assert.False(config.Items[1].IsValid);
			// The temp folder exists wherever the tests run, so it serves as the valid
			// counterpart.
			Assert.True(Load("<watchedItems><watchedItem path=\"" + Path.GetTempPath() + "\" /></watchedItems>").Items[0].IsValid);
		}

		[Fact]
		public void AnUnknownFilterTypeIsNamed()
		{
			// ThrowsAny accepts any exception type; only the message naming the missing type is
			// fixed.
			var ex = Assert.ThrowsAny<System.Exception>(() => Load("<watchedItems><watchedItem path=\"" + Path.GetTempPath() + "\"><filters>" +
				"<filter type=\"DradaVio.FwdSvc2.StandardFilters.NoSuchFilter, StandardFilters\" /></filters></watchedItem></watchedItems>"));
			Assert.Contains("DradaVio.FwdSvc2.StandardFilters.NoSuchFilter", ex.Message);
		}

		[Fact]
		public void ItemsConvertBackToTheirStoredForm()
		{
			string folder = Path.GetTempPath();
			Configuration config = Load("<watchedItems><watchedItem label=\"L\" path=\"" + folder + "\" recursive=\"true\">" +
				"<notifyFilter>fileName</notifyFilter><notifyFilter>size</notifyFilter>" +
				"<masks><mask action=\"exclude\" mode=\"Regex\" value=\"^tmp\" /><mask value=\"*.txt\" /></masks>" +
				"<notifications><notification type=\"DradaVio.FwdSvc2.StandardNotifications.LogNotification, StandardNotifications\">" +
				"<log xmlns=\"http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd\" enabled=\"true\" logFolder=\"/x\" keepDays=\"3\" /></notification></notifications>" +
				"</watchedItem></watchedItems>");
			// The converter found for the Configuration instance turns it back into the fwdsvc
			// object that XmlSerializer reads and writes.
			var stored = (fwdsvc)TypeDescriptor.GetConverter(config).ConvertFrom(config);
			watchedItem item = Assert.Single(stored.watchedItems);
			Assert.Equal("L", item.label);
			Assert.Equal(folder, item.path);
			Assert.True(item.recursive);
			Assert.Equal(new[] { notifyFilter.fileName, notifyFilter.size }, item.notifyFilter);
			Assert.Equal(action.exclude, item.masks.mask[0].action);
			Assert.Equal(actionType.Regex, item.masks.mask[0].mode);
			Assert.Equal("^tmp", item.masks.mask[0].value);
			// The second mask had no mode attribute, so it comes back as Wildcard.
			Assert.Equal(actionType.Wildcard, item.masks.mask[1].mode);
			notification n = Assert.Single(item.notifications.notification);
			Assert.Equal("DradaVio.FwdSvc2.StandardNotifications.LogNotification, StandardNotifications", n.type);
			// The notification's own settings stay a raw XML element, so its attributes are read
			// as strings.
			Assert.Equal("3", n.Any.GetAttribute("keepDays"));
		}
	}
}
