using System;
using System.Configuration;
using System.Xml.Serialization;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.Filter;

namespace DradaVio.FwdSvc2.Notification
{
    static class NotificationFactory
    {
        /// <summary>
        /// Requires a public parameterless constructor on the named type.
        /// </summary>
        internal static INotification CreateNotification(string notificationType)
        {
            Type realType = GetTypeFromName(notificationType);
            return (INotification)Activator.CreateInstance(realType);
        }

        /// <summary>
        /// The target type must have a constructor taking (XmlElement, IFilter[]). A null filter
        /// list becomes a null array.
        /// </summary>
        internal static INotification CreateNotification(
            Config.Xml.notification notification)
        {
            // Create type instance via reflection
            Type realType = GetTypeFromName(notification.type);

            FilterList filters = FilterList.CreateFilterList(notification.filters);
            IFilter[] filtersArray = filters == null ? null : filters.ToArray();

            try
            {
                return (INotification)Activator.CreateInstance(
                    realType, notification.Any, filtersArray);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                // Reflection produces internal exception details,
                // i.e. call stack of the constructor and TargetInvocationException class,
                // both of them are annoying. Let's throw the inner exception 
                //  i.e. the root cause
                throw ex.InnerException;
            }
        }

        private static Type GetTypeFromName(string typeName)
        {
            TypeNameConverter converter = new TypeNameConverter();
            // Mono's converter gives null for a type it cannot load, where .NET's throws.
            return (Type)converter.ConvertFrom(typeName) ?? Type.GetType(typeName, true);
        }
    }
}
