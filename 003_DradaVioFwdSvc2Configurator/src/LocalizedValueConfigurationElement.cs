/*
 * Maps a configuration element with an optional culture attribute and a required value attribute
 * onto two string properties that read and write through the base element's indexer.
 */
using System.Configuration;

namespace DradaVio.FwdSvc2.Configurator
{
    public sealed class LocalizedValueConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("culture")]
        public string Culture
        {
            get { return (string)this["culture"]; }
            set { this["culture"] = value; }
        }

        [ConfigurationProperty("value", IsRequired = true)]
        public string Value
        {
            get { return (string)this["value"]; }
            set { this["value"] = value; }
        }
    }
}
