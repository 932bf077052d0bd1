/*
 * Maps the editor-side ModifiedUnit enum to the filter's unit enum and back, one case per unit.
 * The TypeConverter attribute on ModifiedUnit makes TypeDescriptor.GetConverter return this
 * converter, and FilterModifiedOnlyConfig relies on it in both directions. Each ModifiedUnit
 * member carries a localized display name for the editing UI.
 */
using System;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.StandardFilters;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
	/// <summary>
	/// Преобразователь типа для единиц измерения времени прошествия изменения.
	/// </summary>
	sealed class ModifiedUnitTypeConverter : EnumTypeConverterBaseT<ModifiedUnit, unit>
	{
		/// <summary>
		/// Конструктор с 1 параметром.
		/// </summary>
		public ModifiedUnitTypeConverter(Type type) : base(type) { }

		/// <summary>
		/// Minute, Hour and Day map to minute, hour and day. A value outside the three, such as
		/// (ModifiedUnit)7, falls through to the throw.
		/// </summary>
		protected override unit InternalConvert(ModifiedUnit source)
		{
			switch (source)
			{
				case ModifiedUnit.Minute:
					return unit.minute;
				case ModifiedUnit.Hour:
					return unit.hour;
				case ModifiedUnit.Day:
					return unit.day;
			}

			throw new ArgumentOutOfRangeException();
		}

		/// <summary>
		/// This is the inverse of the method above, so converting a unit one way and back returns
		/// the starting member.
		/// </summary>
		protected override ModifiedUnit InternalConvert(unit source)
		{
			switch (source)
			{
				case unit.minute:
					return ModifiedUnit.Minute;
				case unit.hour:
					return ModifiedUnit.Hour;
				case unit.day:
					return ModifiedUnit.Day;
			}

			throw new ArgumentOutOfRangeException();
		}
	}

    /// <summary>
    /// Единицы измерения времени прошествия изменения.
    /// </summary>
    [TypeConverter(typeof(ModifiedUnitTypeConverter))]
    public enum ModifiedUnit
    {
        /// <summary>
        /// Минута.
        /// </summary>
        [Attribute.LDisplayNameAttribute(StandardEditors.SR.ModifiedUnit.Minute)]
        Minute,

        /// <summary>
        /// Час.
        /// </summary>
        [Attribute.LDisplayNameAttribute(StandardEditors.SR.ModifiedUnit.Hour)]
        Hour,

        /// <summary>
        /// Сутки.
        /// </summary>
        [Attribute.LDisplayNameAttribute(StandardEditors.SR.ModifiedUnit.Day)]
        Day
    }
}
