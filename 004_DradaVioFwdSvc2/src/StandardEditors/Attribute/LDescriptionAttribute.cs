/*
 * Description whose constructor argument is a resource key, looked up through SR on the first
 * read; when SR returns null, the key itself stays as the description.
 */
using System.ComponentModel;

namespace DradaVio.FwdSvc2.StandardEditors.Attribute
{
  public sealed class LDescriptionAttribute : DescriptionAttribute
  {
    private bool replaced = false;

    public LDescriptionAttribute(string description)
      : base(description)
    { }

    public override string Description
    {
      get
      {
        if (!replaced)
        {
          // Set before the lookup, so each instance looks up its key only once.
          replaced = true;
          DescriptionValue = SR.GetString(base.Description) ?? base.Description;
        }
        return base.Description;
      }
    }
  }
}
