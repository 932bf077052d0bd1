/*
 * Provides a base list for data binding that reports its items' validation errors as one combined
 * error. It also deep-copies itself by cloning each item into a new instance of its runtime type,
 * compares lists item by item in order, and creates new items with default values filled in.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System;

namespace DradaVio.FwdSvc2.CommonRuntime.Gui
{
    public abstract class ListWithDataErrorInfo<T> : BindingList<T>, ICloneable<ListWithDataErrorInfo<T>>, IDataErrorInfo, IEquatable<ListWithDataErrorInfo<T>>, ICloneable
        where T : class, IDataErrorInfo, ICloneable<T>, new()
    {
        protected ListWithDataErrorInfo(IList<T> collection)
            : base(collection)
        {
        }
        
        protected ListWithDataErrorInfo()
        {
        }
        
        /// <summary>
        /// A null range is ignored; otherwise items are added one at a time, so list-change
        /// notifications fire per item.
        /// </summary>
        public void AddRange(IEnumerable<T> range)
        {
            if (range != null)
            {
            foreach (T item in range) Add(item);
            }
        }

        /// <summary>
        /// Returning null means an empty list reports no error unless a subclass overrides this.
        /// </summary>
        protected virtual string ErrorNoItemsString { get { return null; }}
        protected abstract string ErrorItemFormatString {get;}

        public ListWithDataErrorInfo<T> Clone()
        {
            // The non-public flag lets this reach the protected parameterless constructor, so
            // every subclass needs a parameterless constructor.
            ListWithDataErrorInfo<T> result =
                (ListWithDataErrorInfo<T>)Activator.CreateInstance(GetType(), true);
            // Items are cloned, so the copy and the source share no item instances.
            foreach (T item in this) result.Add(item.Clone());
            return result;
        }

        #region IDataErrorInfo

        [Browsable(false)]
        string IDataErrorInfo.Error
        {
            get
            {
                string result;
                if (Count == 0)
                    result = ErrorNoItemsString;
                else
                {
                    StringBuilder builder = new StringBuilder();
                    for (int i = 0; i < Count; ++i)
                    {
                        IDataErrorInfo item = this[i];
                        if (item != null)
                        {
                            string itemError = item.Error;
                            if (!string.IsNullOrEmpty(itemError))
                            {
                                string formatString = ErrorItemFormatString;
                                if (!string.IsNullOrEmpty(formatString))
                                  builder.AppendLine(string.Format(ErrorItemFormatString, i + 1));
                                builder.AppendLine(itemError);
                            }
                        }
                    }
                    // Removes the line break left by the last AppendLine; null when no item
                    // reported an error.
                    result = builder.Length > 0 ?
                        builder.ToString().TrimEnd('\n', '\r') :
                        null;
                }
                return result;
            }
        }

        [Browsable(false)]
        string IDataErrorInfo.this[string columnName]
        {
            // Column-level errors are always null; only the list-wide Error combines item errors.
            get { return null; }
        }

        public bool Equals(ListWithDataErrorInfo<T> other)
        {
            bool result = other != null && Count == other.Count;
            if (result)
            {
                for (int i = 0; i < Count; ++i)
                if (!Equals(base[i], other[i]))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj is ListWithDataErrorInfo<T> && Equals((ListWithDataErrorInfo<T>) obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        /// <summary>
        /// The item gets its defaults before Add, so listeners of the add notification see a
        /// populated item.
        /// </summary>
        protected override object AddNewCore()
        {
            T newItem = new T();
            EditableBase.PopulateDefaults(newItem);
            Add(newItem);
            return newItem;
        }
    }
}
