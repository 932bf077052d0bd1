using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.CommonRuntime.Gui
{
	/// <summary>
	/// Editable base type
	/// </summary>
	public abstract class EditableBase : INotifyPropertyChanged, IDataErrorInfo
	{
		#region Helper Methods

		/// <summary>
		/// Gets the error from properties.
		/// </summary>
		/// <param name="sb">The errors holder</param>
		/// <param name="o">The instance of object to retrieve errors from</param>
		protected static void GetErrorFromProperties(StringBuilder sb, object o)
		{
			var propInfos = o.GetType().GetProperties();
			foreach (var propInfo in propInfos)
			{
				if (propInfo.GetIndexParameters().Length == 0)
				{
					var propAttrs = propInfo.GetCustomAttributes(typeof (DisplayNameAttribute), false);
					if (propAttrs.Length == 1)
					{
						var propType = propInfo.PropertyType;
						if (typeof (IDataErrorInfo).IsAssignableFrom(propType))
						{
							var errorInfo = (IDataErrorInfo) (propInfo.GetValue(o, null) ?? (propType.IsAbstract ? null : Activator.CreateInstance(propType)));
							var err = (errorInfo == null) ? null : errorInfo.Error;
							if (!string.IsNullOrEmpty(err))
							{
								sb.AppendLine(err);
							}
						}
					}
				}
			}
		}

		#endregion

		#region Explicit interface implementations

		#region Implementation of PropertyChanged event handler

		private PropertyChangedEventHandler _propertyChangedEventHandler;

		/// <summary>
		/// Notifies the property change.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		protected internal void NotifyPropertyChange(string propertyName)
		{
			var handler = _propertyChangedEventHandler;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>Occurs when a property value changes.</summary>
		protected internal event PropertyChangedEventHandler _propertyChanged
		{
			add
			{
				PropertyChangedEventHandler original = _propertyChangedEventHandler, comparand;
				do
				{
					comparand = original;
					var newValue = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
					original = Interlocked.CompareExchange(ref _propertyChangedEventHandler, newValue, comparand);
				} while (original != comparand);
			}
			remove
			{
				PropertyChangedEventHandler original = _propertyChangedEventHandler, comparand;
				do
				{
					comparand = original;
					var newValue = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
					original = Interlocked.CompareExchange(ref _propertyChangedEventHandler, newValue, comparand);
				} while (original != comparand);
			}
		}
		#endregion

		#region Implementation of INotifyPropertyChanged

		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
			add { _propertyChanged += value; }
			remove { _propertyChanged -= value; }
		}
		#endregion

		#region Implementation of IDataErrorInfo

		[Browsable(false)]
		string IDataErrorInfo.Error
		{
			get
			{
				return GetError();
			}
		}

		[Browsable(false)]
		string IDataErrorInfo.this[string columnName]
		{
			get
			{
				return null;
			}
		}
		#endregion
		#endregion

		#region Populate Defaults Implementations

		/// <summary>
		/// Populates the defaults.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public static void PopulateDefaults(object instance)
		{
			Type instanceType = instance.GetType();
			PropertyInfo[] propInfos = instanceType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
			foreach (PropertyInfo propInfo in propInfos)
			{
				if (propInfo.GetIndexParameters().Length == 0)
				{
					var fromAttrs = propInfo.GetCustomAttributes(false);
					if (fromAttrs != null)
					{
						foreach (object fromAttr in fromAttrs)
						{
							var defaultValue = fromAttr as DefaultValueAttribute;
							if ((defaultValue != null) && propInfo.CanWrite)
							{
								propInfo.SetValue(instance, defaultValue.Value, null);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Methods of Editable cases

		/// <summary>
		/// Gets the error.
		/// </summary>
		/// <returns>String containing error description if found</returns>
		protected virtual string GetError()
		{
			return string.Empty;
		}
		#endregion
	}

	/// <summary>
	/// Displays property in List Editor Field
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class DisplayInListEditorAttribute : Attribute
	{
		/// <summary>
		/// Display in editor
		/// </summary>
		public readonly bool DisplayInListEditor;

		/// <summary>
		/// By default display in List Editor
		/// </summary>
		public DisplayInListEditorAttribute()
		{
			DisplayInListEditor = true;
		}

		/// <summary>
		/// Displays the property in list editor
		/// </summary>
		/// <param name="displayInEditor">if set to <c>true</c> [display in editor].</param>
		public DisplayInListEditorAttribute(bool displayInEditor)
		{
			DisplayInListEditor = displayInEditor;
		}
	}
}
