/*
 * Holds the list of watched items and converts it to and from the XML-serializable fwdsvc type.
 * Loading deserializes a stream into fwdsvc and builds a WatchedItem from each of its entries.
 * Saving goes the other way: the type converter registered on the class builds the fwdsvc, which
 * is then serialized. Both directions create a new XmlSerializer for fwdsvc.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using DradaVio.FwdSvc2.Config;
using DradaVio.FwdSvc2.Config.Xml;
using DradaVio.FwdSvc2.CommonRuntime.Util;

namespace DradaVio.FwdSvc2
{
    [TypeConverter(typeof(Configuration.ConfigurationTypeConverter))]
    sealed class Configuration
    {
        public readonly List<WatchedItem> Items;

        public Configuration()
        {
            Items = new List<WatchedItem>();
        }

        public Configuration(fwdsvc config)
            : this()
        {
            // A missing watchedItems element leaves Items empty instead of throwing.
            if (config.watchedItems != null)
            {
                foreach (watchedItem item in config.watchedItems)
                {
                    Items.Add(new WatchedItem(item));
                }
            }
        }

        public Configuration(Stream configStream)
            : this((fwdsvc)GetXmlSerializerForConfig().Deserialize(configStream))
        { }

        public void SaveConfiguration(Stream configStream)
        {
            // TypeDescriptor finds ConfigurationTypeConverter through the class attribute, and its
            // ConvertToConfig builds the fwdsvc.
            var config = (fwdsvc)TypeDescriptor.GetConverter(this).ConvertFrom(this);
            GetXmlSerializerForConfig().Serialize(configStream, config);
        }

        internal static XmlSerializer GetXmlSerializerForConfig()
        {
            return new XmlSerializer(typeof(fwdsvc));
        }

        sealed internal class ConfigurationTypeConverter : ConfigTypeConverterBase<Configuration, fwdsvc>
        {
            protected internal override fwdsvc ConvertToConfig(Configuration configuration)
            {
                fwdsvc xmlconfig = new fwdsvc();
                ConvertList(configuration.Items, out xmlconfig.watchedItems);
                return xmlconfig;
            }
        }
    }
}
