/*
 * Translates the configurator's MaskMode values to and from the XML serialization actionType
 * values, pairing Wildcard with Wildcard and Regex with Regex. The generic base converter calls
 * these two overrides whenever a value crosses between the two enum types.
 */
using System;
using DradaVio.FwdSvc2.Configurator.Generic;
using DradaVio.FwdSvc2.Config;

namespace DradaVio.FwdSvc2.Configurator.Config {
	/// <summary>
	/// Represents type converter of enums
	/// </summary>
	internal sealed class MaskModeTypeConverter : EnumTypeConverterBaseT<MaskMode, DradaVio.FwdSvc2.Config.Xml.actionType> {
		public MaskModeTypeConverter(Type type) : base(type) { }

		protected override DradaVio.FwdSvc2.Config.Xml.actionType InternalConvert(MaskMode source) {
			switch(source) {
				case MaskMode.Wildcard:
					return DradaVio.FwdSvc2.Config.Xml.actionType.Wildcard;
				case MaskMode.Regex:
					return DradaVio.FwdSvc2.Config.Xml.actionType.Regex;
				// Any other value, such as an undefined integer cast to MaskMode, has no
				// counterpart and throws ArgumentOutOfRangeException.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		protected override MaskMode InternalConvert(DradaVio.FwdSvc2.Config.Xml.actionType source) {
			switch(source) {
				case DradaVio.FwdSvc2.Config.Xml.actionType.Regex:
					return MaskMode.Regex;
				case DradaVio.FwdSvc2.Config.Xml.actionType.Wildcard:
					return MaskMode.Wildcard;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
