/*
 * Category attribute whose displayed name comes from passing the category string to SR.GetString
 * as a lookup key.
 */
using System;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.Configurator.Attribute {
	internal sealed class LCategoryAttribute : CategoryAttribute {
		public LCategoryAttribute(string category) : base(category) { }

		protected override string GetLocalizedString(string value) {
			return SR.GetString(value);
		}
	}
}
