/*
 * List of notifications whose conversion to configuration is handled by NotificationTypeConverter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.Util;

namespace DradaVio.FwdSvc2.Notification
{
    [TypeConverter(typeof (NotificationTypeConverter))]
    public sealed class NotificationList : List<INotification>
    {
    }
}
