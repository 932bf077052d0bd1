using System.Configuration;

namespace DradaVio.FwdSvc2.Configurator
{
    /// <summary>
    /// The configurator's own section (fwdsvc2configurator) in its .config file: the filters and
    /// notifications the user can choose from.
    /// </summary>
    public sealed class FwdSvc2ConfigurationSection : ConfigurationSection
    {
        public const string SectionName = "fwdsvc2configurator";

        /// <summary>
        /// The section, or null when the .config file has none.
        /// </summary>
        public static FwdSvc2ConfigurationSection GetSection
        {
            get { return ConfigurationManager.GetSection(SectionName) as FwdSvc2ConfigurationSection; }
        }

        [ConfigurationProperty("filters")]
        public FilterConfigurationElementCollection Filters
        {
            get { return (FilterConfigurationElementCollection)this["filters"]; }
        }

        [ConfigurationProperty("notifications")]
        public NotificationConfigurationElementCollection Notifications
        {
            get { return (NotificationConfigurationElementCollection)this["notifications"]; }
        }
    }

    /// <summary>
    /// One filter the user can choose: its type ("Type, Assembly") and, optionally, the ids of its
    /// display name and description in the configurator's resources.
    /// </summary>
    public sealed class FilterConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("type", IsRequired = true, IsKey = true)]
        public string Type
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }

        [ConfigurationProperty("displayNameStringId")]
        public string DisplayNameStringId
        {
            get { return (string)this["displayNameStringId"]; }
            set { this["displayNameStringId"] = value; }
        }

        [ConfigurationProperty("descriptionStringId")]
        public string DescriptionStringId
        {
            get { return (string)this["descriptionStringId"]; }
            set { this["descriptionStringId"] = value; }
        }
    }

    /// <summary>
    /// One notification the user can choose: its type ("Type, Assembly").
    /// </summary>
    public sealed class NotificationConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("type", IsRequired = true, IsKey = true)]
        public string Type
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }
    }

    /// <summary>
    /// The filter elements, keyed by type.
    /// </summary>
    [ConfigurationCollection(typeof(FilterConfigurationElement), CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public sealed class FilterConfigurationElementCollection : ConfigurationElementCollection
    {
        protected override string ElementName
        {
            get { return "filter"; }
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new FilterConfigurationElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((FilterConfigurationElement)element).Type;
        }
    }
}
