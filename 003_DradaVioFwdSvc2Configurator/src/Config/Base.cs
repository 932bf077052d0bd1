/*
 * Shared base for configuration objects that raises change notifications for property grids and
 * bindings, and gathers validation text. Derived classes report their own errors by overriding
 * GetError, which is what IDataErrorInfo.Error returns. They can call GetErrorFromProperties to
 * add the errors of nested properties. Setters raise PropertyChanged through either
 * NotifyPropertyChange overload, and both overloads do nothing while no handler is attached.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using DradaVio.FwdSvc2.Configurator.Attribute;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    internal abstract class Base : INotifyPropertyChanged, IDataErrorInfo
    {
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { this._propertyChanged += value; }
            remove { this._propertyChanged -= value; }
        }

        /// <summary>
        /// Appends one line for each non-empty Error of a public, non-indexed property of o that
        /// carries exactly one LDisplayNameAttribute and whose declared type implements
        /// IDataErrorInfo. A null value is replaced by a new default instance of that type, so an
        /// unset nested section still reports what its empty state lacks; that type needs a public
        /// parameterless constructor.
        /// </summary>
        protected static void GetErrorFromProperties(StringBuilder sb, object o)
        {
            PropertyInfo[] propsInfo = o.GetType().GetProperties();

            foreach (PropertyInfo propInfo in propsInfo)
            {
                if (propInfo.GetIndexParameters().Length != 0)
                    continue;

                LDisplayNameAttribute[] atts =
                    (LDisplayNameAttribute[]) propInfo.GetCustomAttributes(typeof(LDisplayNameAttribute), false);

                if (atts.Length != 1)
                    continue;

                Type t = propInfo.PropertyType;

                if (!typeof(IDataErrorInfo).IsAssignableFrom(t))
                    continue;

                IDataErrorInfo ie =
                    (IDataErrorInfo) propInfo.GetValue(o, null);

                if (ie == null)
                    ie = (IDataErrorInfo) Activator.CreateInstance(t);

                string error = ie.Error;

                if (!String.IsNullOrEmpty(error))
                    sb.AppendLine(error);
            }
        }

        protected internal event PropertyChangedEventHandler _propertyChanged;

        [Browsable(false)]
        string IDataErrorInfo.Error
        {
            get { return GetError(); }
        }

        [Browsable(false)]
        string IDataErrorInfo.this[string columnName]
        {
            // No per-property errors are reported; all validation text comes through Error.
            get { return null; }
        }

        protected virtual string GetError()
        {
            return String.Empty;
        }

        protected internal void NotifyPropertyChange()
        {
            PropertyChangedEventHandler propertyChangedEventHandler = this._propertyChanged;
            if (propertyChangedEventHandler == null)
                return;
            // Takes the property name from the calling method, so a setter named set_Port yields
            // Port. A call from anything other than a setter raises nothing, so this overload must
            // be called directly inside the setter.
            string name = new StackTrace().GetFrame(1).GetMethod().Name;
            if (!name.StartsWith("set_"))
                return;
            string propertyName = name.Substring(4);
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
            propertyChangedEventHandler(this, e);
        }

        protected internal void NotifyPropertyChange(string propertyName)
        {
            PropertyChangedEventHandler propertyChangedEventHandler = this._propertyChanged;
            if (propertyChangedEventHandler == null)
                return;
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
            propertyChangedEventHandler(this, e);
        }

        protected internal Base()
        {
        }
    }
}
