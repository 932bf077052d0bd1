/*
 * Defines the configuration collection of notification entries, read from elements named
 * notification into a basic map whose entries are keyed by their Type value.
 */
using System;
using System.Configuration;

namespace DradaVio.FwdSvc2.Configurator
{
    // Define the typed collection for the notifications
    [ConfigurationCollection(typeof(NotificationConfigurationElement), CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public sealed class NotificationConfigurationElementCollection : ConfigurationElementCollection
    {
	    protected override string ElementName
	    {
		    get { return "notification"; }
	    }

	    public override ConfigurationElementCollectionType CollectionType
	    {
		    get { return ConfigurationElementCollectionType.BasicMap; }
	    }

	    public NotificationConfigurationElement this[int index]
        {
            get { return (NotificationConfigurationElement)BaseGet(index); }
        }

	    protected override ConfigurationElement CreateNewElement()
        {
            // The configuration system calls this for each notification element it reads.
            return new NotificationConfigurationElement();
        }

	    protected override object GetElementKey( ConfigurationElement element )
        {
            // Entries with the same Type share one key.
            NotificationConfigurationElement e = element as NotificationConfigurationElement;
	        return e.Type;
        }

	    public void Add( NotificationConfigurationElement notification )
        {
            BaseAdd( notification, false );
        }
    }
}
