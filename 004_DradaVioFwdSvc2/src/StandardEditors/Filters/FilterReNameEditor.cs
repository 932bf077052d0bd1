/*
 * Editor for reName filter settings, following the same flow as the change-count editor. The
 * element is deserialized into a ReNameForm and shown through the provider's editor service. Only
 * when the dialog closes with OK is the element replaced with a newly serialized one and true
 * returned.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.StandardFilters;
using System.Xml;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
  class FilterReNameEditor : FilterConfigEditorBase<reName>
  {
    #region IFilterConfigEditor Members
    public override bool Edit(string typeName, ref XmlElement configElement, ITypeDescriptorContext context, IServiceProvider provider)
    {
      bool result = false;
      var edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      using (var form = new ReNameForm())
      {
        form.Config = Deserialize(configElement);
        if (edSvc.ShowDialog(form) == DialogResult.OK)
        {
          configElement = Serialize(form.Config);
          result = true;
        }
      }
      return result;
    }
    #endregion
  }
}
