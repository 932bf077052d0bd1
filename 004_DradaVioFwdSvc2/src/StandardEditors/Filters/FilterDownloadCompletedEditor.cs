/*
 * Edits the download-completed filter's mask list in a modal dialog and writes the result back as
 * an XML element.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using DradaVio.FwdSvc2.StandardFilters;

namespace DradaVio.FwdSvc2.StandardEditors.Filters {
    internal class FilterDownloadCompletedEditor : FilterConfigEditorBase<FDCMaskCollection> {
        /// <summary>
        /// Deserializes the element into a mask list and shows DownloadCompletedForm through the
        /// editor service. Only on OK does it replace configElement through the ref parameter and
        /// return true; otherwise the element is left unchanged and false is returned. The using
        /// block disposes the form either way.
        /// </summary>
        public override bool Edit(string typeName, ref XmlElement configElement, ITypeDescriptorContext context, System.IServiceProvider provider) {
            bool res = false;
            var edSvc = (IWindowsFormsEditorService)provider.GetService(typeof (IWindowsFormsEditorService));
            using (var form = new DownloadCompletedForm()) {
                form.Config = Deserialize(configElement);
                if (edSvc.ShowDialog(form) == DialogResult.OK) {
                    configElement = Serialize(form.Config);
                    res = true;
                }
            }

            return res;
        }
    }
}
