using System;
using System.ComponentModel;
using System.Xml;

namespace DradaVio.FwdSvc2.CommonRuntime.Notification
{
	/// <summary>
	/// Edits the settings element of a notification; the configurator finds it through the
	/// notification type's [Editor] attribute. The provider supplies IWindowsFormsEditorService
	/// and, where the service can test the settings, INotificationConfigValidatorService.
	/// </summary>
	public interface INotificationConfigEditor
	{
		/// <returns>true when the user accepted a changed element.</returns>
		bool Edit(string typeName, ref XmlElement configElement, ITypeDescriptorContext context, IServiceProvider provider);
	}

	/// <summary>
	/// Tests notification settings in the service (for mail, sends a test mail); throws when they
	/// fail.
	/// </summary>
	public interface INotificationConfigValidatorService
	{
		void Validate(XmlElement configElement);
	}
}
