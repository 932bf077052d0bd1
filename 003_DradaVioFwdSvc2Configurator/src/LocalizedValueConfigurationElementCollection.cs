/*
 * Basic-map configuration collection of LocalizedValueConfigurationElement entries, keyed by each
 * element's Culture value, so lookups and merges match entries by culture rather than by position.
 */
using System.Configuration;

namespace DradaVio.FwdSvc2.Configurator {
	[ConfigurationCollection(typeof(LocalizedValueConfigurationElement), CollectionType=ConfigurationElementCollectionType.BasicMap)]
	public sealed class LocalizedValueConfigurationElementCollection : ConfigurationElementCollection {

		protected override ConfigurationElement CreateNewElement() {
			return new LocalizedValueConfigurationElement();
		}

		protected override object GetElementKey(ConfigurationElement element) {
			var elem = (LocalizedValueConfigurationElement)element;
			return elem.Culture;
		}
	}
}
