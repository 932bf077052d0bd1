using System;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.StandardFilters;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
	sealed class ModifiedUnitTypeConverter : EnumTypeConverterBaseT<ModifiedUnit, unit>
	{
		public ModifiedUnitTypeConverter(Type type) : base(type) { }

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
}
