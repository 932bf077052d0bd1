/*
 * Default value given as text, converted to the given type.
 */
using System;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.Configurator.Attribute
{
  public class DDD : DefaultValueAttribute
  {
    public DDD(Type type, string value)
      : base(type, value)
    {
    }
  }
}
