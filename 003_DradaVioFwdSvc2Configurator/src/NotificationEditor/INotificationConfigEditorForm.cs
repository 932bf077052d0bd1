using System.ComponentModel;

namespace DradaVio.FwdSvc2.Configurator.NotificationEditor
{
	/// <summary>
	/// Notification configuration editor form interface.
	/// </summary>
	/// <typeparam name="EditObject">
	/// Configuration object.
	/// </typeparam>
	public interface INotificationConfigEditorForm<EditObject>
		where EditObject: new()
	{
		/// <summary>
		/// Gets or sets the configuration object.
		/// </summary>
		EditObject Config
		{
			// EditObject must have a parameterless constructor, so an editor can create a fresh
			// configuration object.
			get; set;
		}

		event CancelEventHandler ValidatingConfig;
	}
}
