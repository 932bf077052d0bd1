namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
    using System;
    using System.ComponentModel;
    using DradaVio.FwdSvc2.CommonRuntime.Gui;
    using DradaVio.FwdSvc2.CommonRuntime.Generic;
    using DradaVio.FwdSvc2.StandardFilters;

    /// <summary>
    /// Конфигурация настроек фильтра "FilterStillExists"
    /// </summary>
    /// <seealso cref="T:DradaVio.FwdSvc2.CommonRuntime.Gui.EditableBase" />
    /// <seealso cref="T:DradaVio.FwdSvc2.CommonRuntime.Gui.ICloneable{DradaVio.FwdSvc2.StandardEditors.Filters.FilterStillExistsConfig}" />
    [TypeConverter(typeof(FilterStillExistsConfig.FilterStillExistsConfigTypeConverter))]
    public class FilterStillExistsConfig : EditableBase, ICloneable, CommonRuntime.Gui.ICloneable<FilterStillExistsConfig>
    {
        private int _val;
        private ModifiedUnit _unit;

        /// <summary>
        /// Создаёт объект-копию
        /// </summary>
        object ICloneable.Clone()
            => Clone();

        /// <summary>
        /// Создаёт объект-копию
        /// </summary>
        public FilterStillExistsConfig Clone()
        {
            var rc = new FilterStillExistsConfig() {
                _val = _val,
                _unit = _unit,
            };
            return rc;
        }

        /// <summary>
        /// Создаёт объект
        /// </summary>
        public FilterStillExistsConfig()
            => PopulateDefaults(this);

        /// <summary>
        /// Получает или задаёт промежуток времени, по истечении которого, неуспешная информация об коллекции считается устаревшей
        /// </summary>
        /// <remarks>
        /// Если после неуспешной попытки получения информации об коллекции прошло не больше времени, чем в параметре <see cref="Unit"/>, то считается что ожидается, что
        /// коллекция успешно проявится. Но если коллекция не проявляется раньше, чем истечёт указанный интервал времени, у коллекции не появится фильтр <apidoc op="frwCol::collectionFilters::stillExists"/>.
        /// </remarks>
        [DefaultValue(1)]
        public int Value {
            get => _val;
            set {
                if (value != _val) {
                    _val = value;
                    NotifyPropertyChange(nameof(Value));
                }
            }
        }

        /// <summary>
        /// Получает или задаёт единицу измерения времени
        /// </summary>
        [DefaultValue(ModifiedUnit.Minute)]
        public ModifiedUnit Unit {
            get => _unit;
            set {
                if (value != _unit) {
                    _unit = value;
                    NotifyPropertyChange(nameof(Unit));
                }
            }
        }


        /// <summary>
        /// Конвертер типов для преобразования между <see cref="FilterStillExistsConfig"/> и <see cref="stillExists"/>
        /// </summary>
        private class FilterStillExistsConfigTypeConverter : CommonRuntime.Generic.TypeConverterBaseT<FilterStillExistsConfig, stillExists>
        {
            /// <summary>
            /// Преобразует конфигурацию в исходном типе в конфигурацию в целевом типе
            /// </summary>
            protected override stillExists InternalConvert(FilterStillExistsConfig source)
            {
                var rc = new stillExists() {
                    ttl = new interval() {
                        value = source.Value,
                        unit = (unit)TypeDescriptor.GetConverter(typeof(ModifiedUnit)).ConvertTo(source.Unit, typeof(unit)),
                    }
                };
                return rc;
            }

            /// <summary>
            /// Преобразует конфигурацию в целевом типе в конфигурацию в исходном типе
            /// </summary>
            protected override FilterStillExistsConfig InternalConvert(stillExists config)
            {
                var rc = new FilterStillExistsConfig();
                if (config?.ttl != null) {
                    rc.Value = config.ttl.value;
                    rc.Unit = (ModifiedUnit)TypeDescriptor.GetConverter(typeof(ModifiedUnit)).ConvertTo(config.ttl.unit, typeof(ModifiedUnit));
                }
                return rc;
            }
        }
    }
}
