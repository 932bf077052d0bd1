using System;
using System.ComponentModel;
using System.Xml;

namespace DradaVio.FwdSvc2.CommonRuntime.Filter
{
	/// <summary>
	/// Edits the settings element of a filter; the configurator finds it through the filter type's
	/// [Editor] attribute. The provider supplies IWindowsFormsEditorService.
	/// </summary>
	public interface IFilterConfigEditor
	{
		/// <returns>true when the user accepted a changed element.</returns>
		bool Edit(string typeName, ref XmlElement configElement, ITypeDescriptorContext context, IServiceProvider provider);
	}
}
