/*
 * Converts between a local enum, a remote enum and display strings through the TypeConverter
 * mechanism. At construction it reflects over the local enum's public static fields to build a
 * two-way map between each value and its display text. Enum-to-enum conversions go to two abstract
 * InternalConvert overloads that subclasses implement, and other cases fall back to EnumConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using DradaVio.FwdSvc2.Configurator.Attribute;
using System.Reflection;

namespace DradaVio.FwdSvc2.Configurator.Generic {
	/// <summary>
	/// Base class for all enum types converts A<->B
	/// </summary>
	/// <typeparam name="LocalEnum">Local enum type (config namespace)</typeparam>
	/// <typeparam name="RemoteEnum">Remote enum type (xml serialization namespace)</typeparam>
	internal abstract class EnumTypeConverterBaseT<LocalEnum, RemoteEnum> : EnumConverter {
		private Dictionary<String, LocalEnum> _fromString;
		private Dictionary<LocalEnum, String> _toString;
		private volatile Object _lock = new Object();

		public EnumTypeConverterBaseT(Type type) : base(type) {
			Initialize();
		}

		/// <summary>
		/// Initializes internal values
		/// </summary>
		private void Initialize() {
			// Called from the constructor while both maps are still null, so each instance fills
			// its maps once.
			if (_fromString == null && _toString == null) {
				lock (_lock) {
					_fromString = new Dictionary<String, LocalEnum>();
					_toString = new Dictionary<LocalEnum, String>();
					foreach (FieldInfo info in typeof(LocalEnum).GetFields(BindingFlags.Static | BindingFlags.Public)) {
						if (info.Name != null) {
							String renderName = info.Name;
							// The field name is replaced only when exactly one attribute is
							// present: a field Foo carrying one whose DisplayName is "Bar" gets
							// the key "Bar", and with none it stays "Foo".
							LDisplayNameAttribute[] renderAttrs = (LDisplayNameAttribute[])info.GetCustomAttributes(typeof(LDisplayNameAttribute), false);
							if (renderAttrs != null && renderAttrs.Length == 1) {
								renderName = renderAttrs[0].DisplayName;
							}
							LocalEnum localEnum = (LocalEnum)info.GetValue(null);
							// Add throws ArgumentException if two fields share a display text or
							// an enum value, so both must be unique across the enum.
							_fromString.Add(renderName, localEnum);
							_toString.Add(localEnum, renderName);
						}
					}
				}
			}
		}

		public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			// Both enum types are accepted directly, and other source types such as string are
			// left to EnumConverter.
			Boolean result = sourceType == typeof(RemoteEnum) || sourceType == typeof(LocalEnum);
			if (!result) {
				result = base.CanConvertFrom(context, sourceType);
			}
			return result;
		}

		public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			Boolean result = destinationType == typeof(RemoteEnum) || destinationType == typeof(LocalEnum);
			if (!result) {
				result = base.CanConvertTo(context, destinationType);
			}
			return result;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			// An enum value becomes the other enum type, while a string is looked up by display
			// text and throws KeyNotFoundException when it is unknown.
			if (value is RemoteEnum) {
				return InternalConvert((RemoteEnum)value);
			} else if (value is LocalEnum) {
				return InternalConvert((LocalEnum)value);
			} else if (value is String) {
				return _fromString[(String)value];
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			// A string target is served from the display-text map, so the value must be a
			// LocalEnum here, and a null value yields null for any destination.
			if (destinationType == typeof(String)) {
				if (value == null) {
					return null;
				}
				return _toString[(LocalEnum)value];
			}
			if (value == null) {
				return null;
			}
			// A value already of the target type is returned unchanged; otherwise it is taken as
			// the other enum and converted.
			if (destinationType == typeof(RemoteEnum)) {
				if (!(value is RemoteEnum)) {
					return InternalConvert((LocalEnum)value);
				}
				return value;
			} else if (destinationType == typeof(LocalEnum)) {
				if (!(value is LocalEnum)) {
					return InternalConvert((RemoteEnum)value);
				}
				return value;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override Boolean IsValid(ITypeDescriptorContext context, object value) {
			return value is RemoteEnum || value is LocalEnum || base.IsValid(context, value);
		}

		/// <summary>
		/// Converts enum of any type to enum type of destination type
		/// </summary>
		/// <param name="source">source enum instance</param>
		/// <returns>destination enum instance</returns>
		protected abstract LocalEnum InternalConvert(RemoteEnum source);
		/// <summary>
		/// Converts enum of any type to enum type of destination type
		/// </summary>
		/// <param name="source">source enum instance</param>
		/// <returns>destination enum instance</returns>
		protected abstract RemoteEnum InternalConvert(LocalEnum source);
	}
}
