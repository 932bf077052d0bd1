/*
 * Provides a DefaultValue attribute whose default is a new instance of the given type, created
 * with its parameterless constructor and returned by Value.
 */
using System;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.Configurator.Config
{
	/// <summary>
	/// Специальный атрибут DefaultValue
	/// Чтения не вызывает создания экземпляра, поэтому отсутствует оверхэд создания экзеппляра
	/// </summary>
	public sealed class TypedDefaultValueAttribute : DefaultValueAttribute
	{
		readonly object _defaultValue;

		public TypedDefaultValueAttribute( Type collectionType ) : base( System.Activator.CreateInstance( collectionType ) )
		{
			// Value returns this stored instance, so every read on this attribute yields the same
			// object.
			_defaultValue = System.Activator.CreateInstance( collectionType );
		}

		public override object Value
		{
			get { return _defaultValue; }
		}
	}
}
