/*
 * Holds the editable settings of a modified-only filter: two independent thresholds, Less and
 * Greater, each with an enabled flag, an integer value and a ModifiedUnit. Property setters raise
 * a change notification only when the stored value actually differs. The nested type converter,
 * attached by the TypeConverter attribute, turns the object into the filter's modifiedOnly data
 * and back. It writes the Less threshold as timeStamp.to and the Greater threshold as
 * timeStamp.from, and leaves unit mapping to the converter registered on ModifiedUnit.
 */
using System;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.CommonRuntime.Gui;
using DradaVio.FwdSvc2.StandardFilters;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
	[TypeConverter(typeof(FilterModifiedOnlyConfigTypeConverter))]
	public class FilterModifiedOnlyConfig : EditableBase, ICloneable, DradaVio.FwdSvc2.CommonRuntime.Gui.ICloneable<FilterModifiedOnlyConfig>
	{
		bool _enabledLess;
		bool _enabledGreater;

		int _valLess;
		int _valGreater;

		ModifiedUnit _unitLess;
		ModifiedUnit _unitGreater;

		object ICloneable.Clone()
		{
			return Clone();
		}

		public FilterModifiedOnlyConfig Clone()
		{
			// The constructor runs before the initializer, so these direct field copies overwrite
			// whatever it set. Because the fields are written directly, the copy raises no change
			// notifications.
			return new FilterModifiedOnlyConfig
			{
				_enabledLess = _enabledLess,
				_valLess = _valLess,
				_unitLess = _unitLess,

				_enabledGreater = _enabledGreater,
				_valGreater = _valGreater,
				_unitGreater = _unitGreater,
			};
		}

		public FilterModifiedOnlyConfig()
		{
			// Runs before any object initializer, so values assigned by Clone or by a caller's
			// initializer win over it.
			PopulateDefaults(this);
		}

		[DefaultValue(false)]
		public bool EnabledLess
		{
			get { return _enabledLess;}
			set
			{
				// Assigning the current value is a no-op, so NotifyPropertyChange fires only on a
				// real change. The same pattern holds in every setter below.
				if (value != _enabledLess)
				{
					_enabledLess = value;
					NotifyPropertyChange("EnabledLess");
				}
			}
		}

		[DefaultValue(1)]
		public int ValueLess
		{
			get { return _valLess; }
			set
			{
				if (value != _valLess)
				{
					_valLess = value;
					NotifyPropertyChange("ValueLess");
				}
			}
		}

		[DefaultValue(ModifiedUnit.Minute)]
		public ModifiedUnit UnitLess
		{
			get { return _unitLess; }
			set
			{
				if (value != _unitLess)
				{
					_unitLess = value;
					NotifyPropertyChange("UnitLess");
				}
			}
		}

		[DefaultValue(false)]
		public bool EnabledGreater
		{
			get { return _enabledGreater; }
			set
			{
				if (value != _enabledGreater)
				{
					_enabledGreater = value;
					NotifyPropertyChange("EnabledGreater");
				}
			}
		}

		[DefaultValue(1)]
		public int ValueGreater
		{
			get { return _valGreater;}
			set
			{
				if (value != _valGreater)
				{
					_valGreater = value;
					NotifyPropertyChange("ValueGreater");
				}
			}
		}

		[DefaultValue(ModifiedUnit.Minute)]
		public ModifiedUnit UnitGreater
		{
			get { return _unitGreater; }
			set
			{
				if (value != _unitGreater)
				{
					_unitGreater = value;
					NotifyPropertyChange("UnitGreater");
				}
			}
		}

		private class FilterModifiedOnlyConfigTypeConverter : TypeConverterBaseT<FilterModifiedOnlyConfig, modifiedOnly>
		{
			protected override modifiedOnly InternalConvert(FilterModifiedOnlyConfig source)
			{
				var tmp = new modifiedOnly();
				tmp.timeStamp = new modifiedOnlyParams();

				// TypeDescriptor resolves the TypeConverter attribute on ModifiedUnit, so this
				// returns ModifiedUnitTypeConverter and the unit mapping stays in one place.
				var tc = TypeDescriptor.GetConverter(typeof(ModifiedUnit));

				// A disabled threshold leaves its side of timeStamp unassigned. For example,
				// EnabledLess true with ValueLess 5 and UnitLess Hour gives to = {value 5, unit
				// hour}, while from is untouched if EnabledGreater is false.
				if (source.EnabledLess)
				{
					tmp.timeStamp.to = new interval();
					tmp.timeStamp.to.value = source.ValueLess;
					tmp.timeStamp.to.unit = (unit)tc.ConvertTo(source.UnitLess, typeof(unit));
				}

				if (source.EnabledGreater)
				{
					tmp.timeStamp.from = new interval();
					tmp.timeStamp.from.value = source.ValueGreater;
					tmp.timeStamp.from.unit = (unit)tc.ConvertTo(source.UnitGreater, typeof(unit));
				}

				return tmp;
			}

			protected override FilterModifiedOnlyConfig InternalConvert(modifiedOnly config)
			{
				var tmp = new FilterModifiedOnlyConfig();

				var tc = TypeDescriptor.GetConverter(typeof(ModifiedUnit));

				// A null config or a null timeStamp yields the fresh instance with constructor
				// defaults and both thresholds disabled. A side that is present turns its
				// threshold on.
				if ((null != config) && (null != config.timeStamp))
				{
					if (null != config.timeStamp.from)
					{
						tmp.EnabledGreater = true;
						tmp.ValueGreater = config.timeStamp.from.value;
						tmp.UnitGreater = (ModifiedUnit)tc.ConvertTo(config.timeStamp.from.unit, typeof(ModifiedUnit));
					}

					if (null != config.timeStamp.to)
					{
						tmp.EnabledLess = true;
						tmp.ValueLess = config.timeStamp.to.value;
						tmp.UnitLess = (ModifiedUnit)tc.ConvertTo(config.timeStamp.to.unit, typeof(ModifiedUnit));
					}
				}

				return tmp;
			}
		}

	}
}
