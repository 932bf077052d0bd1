/*
 * Type converter that shows an array of ArrayItemType in a property grid. The collapsed row shows
 * the element count. Expanding it lists one property descriptor per element, named by its index,
 * and each descriptor reads and writes that array slot in place. Subclasses can override
 * GetItemPropertyDescriptor to supply their own per-element descriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace DradaVio.FwdSvc2.Configurator.Generic {
	internal class ArrayTypeConverterBase<ArrayItemType> : ArrayConverter {
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(string)) {
				var arr = (ArrayItemType[])value;
				// The display text is only the length, so a three-element array shows "3"; other
				// destination types fall back to ArrayConverter.
				return arr.Length.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes) {
			var arr = (ArrayItemType[])value;
			var properties = new List<PropertyDescriptor>();
			for(int i = 0; i < arr.Length; i++) {
				var simplePropertyDescriptor = GetItemPropertyDescriptor(i);
				properties.Add(simplePropertyDescriptor);
			}
			var propertyDescriptorCollection = new PropertyDescriptorCollection(properties.ToArray());
			return propertyDescriptorCollection;
		}

		protected virtual ArrayItemPropertyDescriptor GetItemPropertyDescriptor(int index) {
			return new ArrayItemPropertyDescriptor(index);
		}

		protected class ArrayItemPropertyDescriptor : SimplePropertyDescriptor {
			protected readonly int _index;

			/// <summary>
			/// The name is the bracketed index, so index 2 becomes "[2]". The component type is the
			/// array type, which is why GetValue and SetValue cast the component to
			/// ArrayItemType[].
			/// </summary>
			public ArrayItemPropertyDescriptor(int index) : base(typeof(ArrayItemType[]), "[" + index + "]", typeof(ArrayItemType), null) {
				_index = index;
			}

			public override object GetValue(object component) {
				var arr = (ArrayItemType[])component;
				return arr[_index];
			}

			public override void SetValue(object component, object value) {
				var arr = (ArrayItemType[])component;
				arr[_index] = (ArrayItemType)value;
			}
		}
	}
}
