/*
 * Category attribute whose text CategoryAttribute resolves on first read by passing the given name
 * through SR.GetString.
 */
using System.ComponentModel;

namespace DradaVio.FwdSvc2.StandardEditors.Attribute
{
  public sealed class LCategoryAttribute : CategoryAttribute
  {
    public LCategoryAttribute(string category)
      :base(category)
    {}

    protected override string GetLocalizedString(string value)
    {
      return SR.GetString(value);
    }
  }
}
