/*
 * Holds the watched items of the service's configuration with the error reporting of
 * ListWithDataErrorInfo, and converts the whole list to and from the root Xml.fwdsvc record,
 * turning each item into its saved form and back through ConvertArray.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DradaVio.FwdSvc2.Configurator.Generic;
using Xml = DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// The watched items of the service's configuration; converts to and from its stored form.
    /// </summary>
    [TypeConverter(typeof(WatchedItemCollectionTypeConverter))]
    internal sealed class WatchedItemCollection : ListWithDataErrorInfo<WatchedItem>
    {
        public WatchedItemCollection() {}

        public WatchedItemCollection(IList<WatchedItem> list) : base(list) {}

        protected override string ErrorItemFormatString
        {
            // Resource text given to the base list as the format for the error of an invalid
            // watched item.
            get { return SR.GetString("DataError_InvalidWatchedItem"); }
        }

        internal sealed class WatchedItemCollectionTypeConverter : TypeConverterBaseT<WatchedItemCollection, Xml.fwdsvc>
        {
            protected override Xml.fwdsvc InternalConvert(WatchedItemCollection source)
            {
                Xml.fwdsvc config = new Xml.fwdsvc();
                config.watchedItems = ConvertArray<WatchedItem, Xml.watchedItem>(source);
                return config;
            }

            protected override WatchedItemCollection InternalConvert(Xml.fwdsvc source)
            {
                WatchedItemCollection collection = new WatchedItemCollection();
                // A record without watchedItems loads as an empty collection instead of failing.
                if (source.watchedItems != null)
                    collection.AddRange(ConvertArray<Xml.watchedItem, WatchedItem>(source.watchedItems));
                return collection;
            }
        }
    }
}
