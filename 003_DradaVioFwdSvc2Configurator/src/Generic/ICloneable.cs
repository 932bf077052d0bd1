using System;

namespace DradaVio.FwdSvc2.Configurator.Generic
{
	/// <summary>
	/// Allows clone an object (make a deep copy).
	/// </summary>
	public interface ICloneable<T>
	{
		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		/// <returns>The deep copy of this object</returns>
		T Clone();
	}
}
