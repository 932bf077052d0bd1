/*
 * Gives a BindingList whose items each report their own errors, and merges those errors into one
 * text for the whole list. With no items, Error is ErrorNoItemsString. Otherwise each item's
 * non-empty Error is appended under a heading built from ErrorItemFormatString and the item's
 * one-based position, and trailing line breaks are cut. Per-column errors are always null, and
 * Clone builds a copy of the list from each item's clone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.Configurator.Generic
{
    public abstract class ListWithDataErrorInfo<T> : BindingList<T>, ICloneable<ListWithDataErrorInfo<T>>, IDataErrorInfo
        where T : class, IDataErrorInfo, ICloneable<T>, new()
    {
        #region Protected Members

        protected abstract string ErrorItemFormatString { get; }
        #endregion

        #region Constructor and Destructor

        public ListWithDataErrorInfo(IList<T> collection)
            : base(collection)
        { }

        public ListWithDataErrorInfo() : base() { }

        #endregion

        #region Public Members

        public void AddRange(IEnumerable<T> range)
        {
            if (range != null)
            {
                foreach (T t in range)
                    Add(t);
            }
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Null by default, so an empty list reports no error unless a subclass overrides this.
        /// </summary>
        protected virtual string ErrorNoItemsString
        {
            get { return null; }
        }

        [Browsable(false)]
        string IDataErrorInfo.Error
        {
            get
            {
                string ret;
                if (Count == 0)
                    ret = ErrorNoItemsString;
                else
                {
                    StringBuilder errSb = new StringBuilder();
                    for (int u = 0; u < Count; ++u)
                    {
                        IDataErrorInfo t = this[u];
                        if (t != null)
                        {
                            string s = t.Error;
                            if (!string.IsNullOrEmpty(s))
                            {
                                string fsi = ErrorItemFormatString;
                                // If the format string is null or empty, an item's error is
                                // appended without a heading line.
                                if (!string.IsNullOrEmpty(fsi))
                                    errSb.AppendLine(string.Format(ErrorItemFormatString, u + 1));
                                errSb.AppendLine(s);
                            }
                        }
                    }

                    // Example: with the format "Filter {0}" and only the second item reporting
                    // "X", the text is "Filter 2", a line break, then "X"; with no item errors the
                    // result is null.
                    ret = errSb.Length == 0 ?
                        null :
                        errSb.ToString().TrimEnd(new char[] { '\n', '\r' });
                }
                return ret;
            }
        }

        [Browsable(false)]
        string IDataErrorInfo.this[string columnName]
        {
            get { return null; }
        }

        #endregion

        #region ICloneable<ListWithDataErrorInfo<T>> Members

        public ListWithDataErrorInfo<T> Clone()
        {
            // CreateInstance with nonPublic set to true needs a parameterless constructor on the
            // concrete subclass, which may be non-public; the copy holds each item's Clone result,
            // not the original items.
            ListWithDataErrorInfo<T> clone = (ListWithDataErrorInfo<T>)
                Activator.CreateInstance(GetType(), true);

            foreach (T t in this)
                clone.Add(t.Clone());

            return clone;
        }

        #endregion
    }
}
