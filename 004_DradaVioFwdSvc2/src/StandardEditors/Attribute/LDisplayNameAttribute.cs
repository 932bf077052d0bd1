using System;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.StandardEditors.Attribute
{
  /// <summary>
  /// Display name whose constructor argument is a resource key, translated through SR on first
  /// read; a missing key shows as itself. Also put on enum fields, which the enum converters read.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public sealed class LDisplayNameAttribute : DisplayNameAttribute
  {
    private bool replaced = false;

    public LDisplayNameAttribute(string displayName)
      : base(displayName)
    { }

    public override string DisplayName
    {
      get
      {
        if (!replaced)
        {
          replaced = true;
          DisplayNameValue = SR.GetString(base.DisplayName) ?? base.DisplayName;
        }
        return base.DisplayName;
      }
    }
  }
}
