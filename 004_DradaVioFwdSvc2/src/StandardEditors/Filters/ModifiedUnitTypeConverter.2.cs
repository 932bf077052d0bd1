using System;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
    /// <summary>
    /// Преобразователь типа для единиц измерения времени прошествия изменения.
    /// </summary>
    public class ModifiedUnitTypeConverter : EnumLConverter
    {
        /// <summary>
        /// Конструктор с 1 параметром.
        /// </summary>
        public ModifiedUnitTypeConverter(Type type)
            : base(type)
        { }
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
