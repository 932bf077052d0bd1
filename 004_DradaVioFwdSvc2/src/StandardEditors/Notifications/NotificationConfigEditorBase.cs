/*
 * Generic bridge between a stored XML config element and an editing form: Edit deserializes the
 * element, shows the form through the Windows Forms editor service, and on OK serializes the
 * form's config back into the ref argument. The serializer is static per pair of type arguments;
 * the validator and form fields hold values only during one Edit call, for OnValidatingConfig.
 */
using System;
using System.Windows.Forms;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using System.Xml;
using System.IO;
using DradaVio.FwdSvc2.CommonRuntime;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {
	public
	abstract
	class NotificationConfigEditorBase<EditForm, EditObject>
		: INotificationConfigEditor
		where EditForm : Form, INotificationConfigEditorForm<EditObject>, new()
		where EditObject : class, new()
	{
		private	static readonly XmlSerializer<EditObject> _xs = new XmlSerializer<EditObject>();
		private	INotificationConfigValidatorService	_validatorService;
		private	EditForm							_editorForm;

		#region INotificationConfigEditor Members
		public bool Edit(string typeName, ref XmlElement configElement, ITypeDescriptorContext context, IServiceProvider provider) {
			bool result = false;
			var edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// May be null; OnValidatingConfig then leaves the event uncancelled.
			_validatorService = (INotificationConfigValidatorService)provider.GetService(typeof(INotificationConfigValidatorService));
			using(_editorForm = new EditForm()) {
				_editorForm.Config = Deserialize(configElement);
				_editorForm.ValidatingConfig += OnValidatingConfig;
				// On any result but OK, configElement is left unchanged and Edit returns false.
				if (edSvc.ShowDialog(_editorForm) == DialogResult.OK) {
					configElement = Serialize(_editorForm.Config);
					result = true;
				}
				_editorForm.ValidatingConfig -= OnValidatingConfig;
			}
			_editorForm = null;
			return result;
		}

		private void OnValidatingConfig(object sender, System.ComponentModel.CancelEventArgs e) {
			if (_validatorService != null) {
				var xmlElem = Serialize(_editorForm.Config);
				// Cancel is set before Validate and cleared after, so if Validate throws, the
				// event is left cancelled.
				e.Cancel = true;
				_validatorService.Validate(xmlElem);
				e.Cancel = false;
			}
		}

		internal
		static XmlElement Serialize(EditObject config) {
			XmlElement configElement;
			using(var stm = new MemoryStream()) {
				_xs.Serialize(stm, config);
				// Rewinds past the just-written bytes so Load reads from the start.
				stm.Position = 0;
				var doc = new XmlDocument();
				doc.Load(stm);
				configElement = doc.DocumentElement;
			}
			return configElement;
		}

		internal
		static EditObject Deserialize(XmlElement configElement) {
			EditObject config = null;
			if (configElement != null) {
				try {
					using(var xmlReader = new XmlNodeReader(configElement)) {
						config = _xs.Deserialize(xmlReader);
					}
				}
				catch(Exception) {
				}
			}
			// A null element or any failure to deserialize yields a fresh EditObject, so the form
			// never gets a null Config.
			return config ?? new EditObject();
		}
		#endregion
	}
}
