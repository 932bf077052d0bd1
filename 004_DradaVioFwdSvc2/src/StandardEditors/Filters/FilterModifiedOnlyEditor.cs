/*
 * Lets a property grid edit a modifiedOnly filter configuration by showing ModifiedOnlyForm as a
 * modal dialog and writing the result back into the XML element.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using DradaVio.FwdSvc2.StandardFilters;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
	class FilterModifiedOnlyEditor : FilterConfigEditorBase<modifiedOnly>
	{
		public override bool Edit(string typeName, ref XmlElement configElement, ITypeDescriptorContext context, System.IServiceProvider provider)
		{
			bool success = false;
			var svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			using (var f = new ModifiedOnlyForm())
			{
				f.Config = Deserialize(configElement);

				// Only OK replaces configElement and returns true. Any other result leaves the
				// caller's element as it was and returns false.
				if (DialogResult.OK == svc.ShowDialog(f))
				{
					configElement = Serialize(f.Config);
					success = true;
				}
			}

			return success;
		}
	}
}
