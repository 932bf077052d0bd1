/*
 * Edits a stillExists filter's XML configuration in a modal StillExistsForm, following the same
 * steps as the item-count editor.
 */
namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
    using System;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Xml;
    using DradaVio.FwdSvc2.CommonRuntime.Generic;
    using DradaVio.FwdSvc2.StandardFilters;

    internal class FilterStillExistsEditor : FilterConfigEditorBase<stillExists>
    {
        public override bool Edit(string typeName, ref XmlElement configElement, System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider)
        {
            var rc = false;
            var edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            using (var frm = new StillExistsForm()) {
                frm.Config = Deserialize(configElement);
                if (edSvc.ShowDialog(frm) == DialogResult.OK) {
                    // The caller receives the new configuration only through this ref
                    // reassignment. Returning true tells the caller that configElement was
                    // replaced.
                    configElement = Serialize(frm.Config);
                    rc = true;
                }
            }
            return rc;
        }
    }
}
