using System;
using System.Collections.Generic;
using System.Text;
using DradaVio.FwdSvc2.Config;
using System.ComponentModel;
using DradaVio.FwdSvc2.Configurator.Generic;
using DradaVio.FwdSvc2.Configurator;
using Xml = DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    [TypeConverter(typeof(NotificationCollection.NotificationCollectionTypeConverter))]
    class NotificationCollection : ListWithDataErrorInfo<Notification>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:NotificationCollection"/> class that contains
        /// elements copied from the specified collection and has sufficient capacity
        /// to accommodate the number of elements copied.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="collection"/> parameter is <b>null</b>.</exception>
        public NotificationCollection(IList<Notification> collection)
            : base(collection)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:NotificationCollection"/> class
        /// that is empty and has the default initial capacity.
        /// </summary>
        public NotificationCollection()
        { }

        protected override string ErrorNoItemsString
        {
            get { return SR.GetString("DataError_NoNotifications"); }
        }

        protected override string ErrorItemFormatString
        {
            get { return SR.GetString("DataError_InvalidNotification"); }
        }

        /// <summary>
        /// Converts between the editor list and the serialized notifications element, one item at a
        /// time through each Notification's own converter.
        /// </summary>
        internal sealed class NotificationCollectionTypeConverter : TypeConverterBaseT<NotificationCollection, Xml.notifications>
        {
            protected override Xml.notifications InternalConvert(NotificationCollection source)
            {
                Xml.notifications result;
                // An empty list yields null rather than an element with an empty array, so no
                // notifications element is written at all.
                if (source.Count > 0)
                {
                    result = new Xml.notifications();
                    List<Xml.notification> list = new List<Xml.notification>();
                    foreach (Notification item in source)
                    {
                        TypeConverter converter = TypeDescriptor.GetConverter(item);
                        Xml.notification notification = (Xml.notification)converter.ConvertFrom(item);
                        list.Add(notification);
                    }
                    result.notification = list.ToArray();
                }
                else
                {
                    result = null;
                }
                return result;
            }

            /// <summary>
            /// Never returns null: a missing element, a missing array or an empty array all give an
            /// empty collection.
            /// </summary>
            protected override NotificationCollection InternalConvert(Xml.notifications source)
            {
                NotificationCollection result = new NotificationCollection();
                if (source != null && source.notification != null && source.notification.Length > 0)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof(Notification));
                    foreach (Xml.notification item in source.notification)
                    {
                        Notification newValue = (Notification)converter.ConvertFrom(item);
                        // Items the converter cannot turn into a Notification come back as null
                        // and are dropped silently, so the result can be shorter than the source
                        // array.
                        if (newValue != null)
                        {
                            result.Add(newValue);
                        }
                    }
                }
                return result;
            }
        }
    }
}
