/*
 * Converts a list of T for a property grid: ConvertTo turns the list into a count text, and
 * GetProperties builds one descriptor per index through the virtual GetItemPropertyDescriptor, so
 * a derived converter can return its own ListItemPropertyDescriptor subclass. Each descriptor
 * reads and writes the list element at its fixed index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.Configurator.Generic {
	/// <summary>
	/// Shows a list in a property grid as its item count, with one editable child row per item;
	/// the same as ArrayTypeConverterBase, over IList&lt;T&gt;.
	/// </summary>
	internal class ListTypeConverterBaseT<T> : CollectionConverter {
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(string) && value is IList<T>) {
				var list = (IList<T>)value;
				// With three items the grid shows "3". An empty list shows the localized "None"
				// text instead of "0". Other destination types, and values that are not an
				// IList<T>, go to CollectionConverter.
				return list.Count == 0 ? SR.GetString("None") : list.Count.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes) {
			// Descriptors cover the indexes as of this call: a list of 3 yields rows [0], [1] and
			// [2].
			var list = (IList<T>)value;
			var properties = new List<PropertyDescriptor>();
			for(int i = 0; i < list.Count; i++) {
				properties.Add(GetItemPropertyDescriptor(i));
			}
			return new PropertyDescriptorCollection(properties.ToArray());
		}

		protected virtual ListItemPropertyDescriptor GetItemPropertyDescriptor(int index) {
			return new ListItemPropertyDescriptor(index);
		}

		protected class ListItemPropertyDescriptor : SimplePropertyDescriptor {
			protected readonly int _index;

			/// <summary>
			/// The display name is the index in brackets, e.g. "[2]". The property type is T, so
			/// the grid treats each row as a value of T.
			/// </summary>
			public ListItemPropertyDescriptor(int index) : base(typeof(IList<T>), "[" + index + "]", typeof(T), null) {
				_index = index;
			}

			public override object GetValue(object component) {
				return ((IList<T>)component)[_index];
			}

			/// <summary>
			/// The value is cast to T and stored at the same index, replacing the element.
			/// </summary>
			public override void SetValue(object component, object value) {
				((IList<T>)component)[_index] = (T)value;
			}
		}
	}
}
