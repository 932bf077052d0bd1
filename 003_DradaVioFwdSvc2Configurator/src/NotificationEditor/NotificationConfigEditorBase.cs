/*
 * Base for notification config editors that pair a form with an XML-serializable settings type: it
 * answers only for one type name, turns the form's settings into an XmlElement for a validator
 * service, and reads an element back into a settings object.
 */
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using System.Text;
using DradaVio.FwdSvc2.Configurator.Config;

namespace DradaVio.FwdSvc2.Configurator.NotificationEditor
{
	public abstract class NotificationConfigEditorBase<EditForm, EditObject> : INotificationConfigEditor
			where EditForm : Form, INotificationConfigEditorForm<EditObject>, new()
			where EditObject : new()
	{
		private readonly static XmlSerializer _xs = new XmlSerializer(typeof (EditObject));
		private INotificationConfigValidatorService _validatorService;
		private EditForm _editorForm;

		public bool EditSupported(string typeName)
		{
			// Exact, case-sensitive match; the name lookups below return null for any other name.
			return typeName == SupportedTypeName;
		}

		private void OnValidatingConfig(object sender, CancelEventArgs e)
		{
			if (_validatorService != null)
			{
				XmlElement config = Serialize(_editorForm.Config);
				// Cancel is set before Validate, so if Validate throws the event is left
				// cancelled; it is cleared only after Validate returns.
				e.Cancel = true;
				_validatorService.Validate(config);
				e.Cancel = false;
			}
		}

		public string GetDescription(string typeName)
		{
			if (typeName == SupportedTypeName)
				return SR.GetString(DescriptionStringId);

			return null;
		}

		public string GetDisplayName(string typeName)
		{
			if (typeName == SupportedTypeName)
				return SR.GetString(DisplayNameStringId);

			return null;
		}

		private static XmlElement Serialize(EditObject config)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				_xs.Serialize(ms, config);
				// Rewind after writing, or Load would start at the end of the stream and find no
				// XML.
				ms.Position = 0;
				XmlDocument doc = new XmlDocument();
				doc.Load(ms);
				return doc.DocumentElement;
			}
		}

		private static EditObject Deserialize(XmlElement configElement)
		{
			// With no element, reference types get a new EditObject and value types get their
			// default.
			if (configElement != null)
				using (XmlNodeReader reader = new XmlNodeReader(configElement))
					return (EditObject) _xs.Deserialize(reader);
			else
				return default(EditObject) == null ? new EditObject() : default(EditObject);
		}

		protected abstract string DescriptionStringId { get; }
		protected abstract string DisplayNameStringId { get; }
		protected abstract string SupportedTypeName { get; }
	}
}
