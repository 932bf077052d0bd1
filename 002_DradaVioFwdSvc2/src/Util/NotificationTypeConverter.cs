/*
 * Turns the runtime notification list back into the xml notifications element. Each entry goes to
 * the converter TypeDescriptor finds for its own type, so each notification kind decides its own
 * stored form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.Config.Xml;
using DradaVio.FwdSvc2.Notification;

namespace DradaVio.FwdSvc2.Util
{
    /// <summary>
    /// Converts a notification list into its stored form, each notification through its own
    /// converter.
    /// </summary>
    internal sealed class NotificationTypeConverter : ConfigTypeConverterBase<NotificationList, notifications>
    {
        protected internal override notifications ConvertToConfig(NotificationList source)
        {
            List<notification> list = new List<notification>();
            // Order is kept, and an empty list gives an empty array rather than null.
            foreach (INotification item in source)
            {
                list.Add((notification)TypeDescriptor.GetConverter(item).ConvertFrom(item));
            }
            notifications result = new notifications();
            result.notification = list.ToArray();
            return result;
        }
    }
}
