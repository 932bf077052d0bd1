/*
 * Builds the runtime form of one watched folder from its xml element. It copies the plain
 * settings, turns the notify-filter names into one NotifyFilters flag set, and builds masks,
 * filters, notifications and schedule through their own factories and constructors. The nested
 * converter turns a built item back into the xml element, asking TypeDescriptor for each part's
 * converter. All fields are readonly, so a changed configuration needs a new item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.Config.Xml;
using DradaVio.FwdSvc2.Notification;

namespace DradaVio.FwdSvc2.Config
{
    /// <summary>
    /// One watched folder as the service runs it: what to watch, which names pass, the item's
    /// filters, its notifications and its schedule.
    /// </summary>
    [TypeConverter(typeof(WatchedItem.WatchedItemTypeConverter))]
    internal sealed class WatchedItem
    {
        public readonly string Label;
        public readonly string DirectoryPath;
        public readonly bool Recursive;
        public readonly watchMode Mode;
        public readonly bool LockMonitor;
        public readonly int RecoveryInterval;
        public readonly NotifyFilters NotifyFilter;
        public readonly Mask.Masks Masks;
        public readonly FilterList Filters;
        public readonly NotificationList Notifications;
        public readonly Schedule.Schedule Schedule;

        public WatchedItem(watchedItem item)
        {
            Label = item.label;
            DirectoryPath = item.path;
            Recursive = item.recursive;
            Mode = item.mode;
            LockMonitor = item.lockMonitor;
            RecoveryInterval = item.recoveryInterval;
            // An absent or empty list falls back to file name, directory name and last write
            // changes.
            if (item.notifyFilter == null || item.notifyFilter.Length == 0)
            {
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
            }
            else
            {
                foreach (notifyFilter filter in item.notifyFilter)
                {
                    // Each xml name is parsed case-insensitively as a NotifyFilters member and
                    // OR-ed in, and a name with no such member makes Enum.Parse throw; for
                    // example, the names FileName and Size give FileName | Size.
                    NotifyFilter |= (NotifyFilters)Enum.Parse(typeof(NotifyFilters), filter.ToString(), true);
                }
            }
            // No masks means every name passes.
            if (item.masks != null && item.masks.mask != null && item.masks.mask.Length > 0)
            {
                // Otherwise Masks stays null, and the converter below then writes no masks
                // element.
                Masks = new Mask.Masks(item.masks);
            }
            Filters = FilterList.CreateFilterList(item.filters);
            // A null notifications element or list leaves this list empty but never null, so
            // ConvertToConfig can pass it on without a check.
            Notifications = new NotificationList();
            if (item.notifications != null && item.notifications.notification != null)
            {
                foreach (notification n in item.notifications.notification)
                {
                    Notifications.Add(NotificationFactory.CreateNotification(n));
                }
            }
            Schedule = new Schedule.Schedule(item.schedule);
        }

        /// <summary>
        /// An item can be watched when its folder exists.
        /// </summary>
        public bool IsValid
        {
            // Checks the disk on every read, so the answer changes as the folder appears or
            // vanishes.
            get { return !string.IsNullOrEmpty(DirectoryPath) && Directory.Exists(DirectoryPath); }
        }

        internal sealed class WatchedItemTypeConverter : ConfigTypeConverterBase<WatchedItem, watchedItem>
        {
            protected internal override watchedItem ConvertToConfig(WatchedItem source)
            {
                watchedItem item = new watchedItem();
                item.label = source.Label;
                item.path = source.DirectoryPath;
                item.recursive = source.Recursive;
                item.mode = source.Mode;
                item.lockMonitor = source.LockMonitor;
                item.recoveryInterval = source.RecoveryInterval;
                List<notifyFilter> filters = new List<notifyFilter>();
                // Keeps each xml name whose NotifyFilters flag is fully set in the item, reversing
                // the constructor's parsing.
                foreach (notifyFilter filter in Enum.GetValues(typeof(notifyFilter)))
                {
                    NotifyFilters flag = (NotifyFilters)Enum.Parse(typeof(NotifyFilters), filter.ToString(), true);
                    if ((source.NotifyFilter & flag) == flag)
                    {
                        filters.Add(filter);
                    }
                }
                item.notifyFilter = filters.ToArray();
                if (source.Masks != null)
                {
                    item.masks = (masks)TypeDescriptor.GetConverter(source.Masks).ConvertFrom(source.Masks);
                }
                if (source.Filters != null)
                {
                    item.filters = (filters)TypeDescriptor.GetConverter(source.Filters).ConvertFrom(source.Filters);
                }
                // The constructor always sets Notifications and Schedule, so neither needs a null
                // check here.
                item.notifications = (notifications)TypeDescriptor.GetConverter(source.Notifications).ConvertFrom(source.Notifications);
                item.schedule = (schedule)TypeDescriptor.GetConverter(source.Schedule).ConvertFrom(source.Schedule);
                return item;
            }
        }
    }
}
