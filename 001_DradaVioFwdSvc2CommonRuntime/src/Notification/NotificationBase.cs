/*
 * Holds an optional list of filters and runs them in order over a batch of entries in Process,
 * then disposes any of them that are IDisposable. Active calls StartNotifying or StopNotifying
 * only when the value actually changes.
 */
using System;
using System.Collections.Generic;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;

namespace DradaVio.FwdSvc2.CommonRuntime.Notification
{
    public abstract class NotificationBase : INotification, IDisposable
    {
        protected readonly FilterList Filters;
        protected bool _active;

        protected abstract void StartNotifying();
        protected abstract void StopNotifying();

        protected NotificationBase()
        {
        }
        
        protected NotificationBase(IEnumerable<IFilter> filters)
        {
            // A null filter sequence leaves Filters null, and Process and Dispose then skip
            // filtering.
            if (filters != null)
                this.Filters = new FilterList(filters);
        }

        #region INotification Members

        public virtual void Process(NotificationEntryList entries)
        {
            if (Filters != null)
            {
                foreach (IFilter filter in Filters)
                {
                    // Each filter changes the same entries list in place, so later filters see
                    // what earlier ones removed.
                    filter.Process(entries);
                }
            }
        }

        public bool Active
        {
            get { return _active; }
            set 
            {
                if (_active != value)
                {
                    if (value)
                        StartNotifying();
                    else
                        StopNotifying();
                    
                    // The flag is stored only after the hook returns, so if StartNotifying or
                    // StopNotifying throws, Active keeps its old value.
                    _active = value;
                }
            }
        }

        public virtual void Validate()
        {
            throw new NotImplementedException();
        }

        public virtual object GetMetadata()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Disposes the filters that hold timers or other resources.
        /// </summary>
        public virtual void Dispose()
        {
            if (Filters != null)
            {
                foreach (IFilter filter in Filters)
                {
                    IDisposable disposable = filter as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
        }
    }
}
