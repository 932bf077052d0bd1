/*
 * The property grid's converters and editors for the watched item's parts: the type-name rows of
 * filters and notifications, their settings elements (edited by the editor the plug-in type names
 * in its [Editor] attribute, loaded by name at run time), times of day, and the list editors.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.Configurator.Generic;

namespace DradaVio.FwdSvc2.Configurator.Config
{
	/// <summary>
	/// Offers the display names of the plug-ins in the configurator's .config section.
	/// </summary>
	internal abstract class ProcessorDisplayNameConverter<A> : StringConverter where A : CommonRuntime.EventProcessorBaseAttribute
	{
		protected abstract EventProcessorFactoryBase<A> Factory { get; }

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Factory.AllDisplayNames);
		}
	}

	/// <summary>
	/// Shows a settings element as "(none)" or "click to edit".
	/// </summary>
	internal sealed class ConfigElementConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
				return SR.GetString(value == null ? SR.None : SR.ClickToEdit);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Opens the editor named by the [Editor] attribute of the filter's or notification's type.
	/// Without that editor (its assembly is missing) the row cannot be edited.
	/// </summary>
	internal sealed class ConfigElementEditor : UITypeEditor
	{
		static object CreateEditor(ITypeDescriptorContext context, out string typeName)
		{
			typeName = null;
			if (context != null && context.Instance is Filter)
				typeName = ((Filter)context.Instance).Type;
			else if (context != null && context.Instance is Notification)
				typeName = ((Notification)context.Instance).Type;
			Type type = string.IsNullOrEmpty(typeName) ? null : Type.GetType(typeName, false);
			if (type == null)
				return null;
			EditorAttribute editor = (EditorAttribute)TypeDescriptor.GetAttributes(type)[typeof(EditorAttribute)];
			Type editorType = editor == null ? null : Type.GetType(editor.EditorTypeName, false);
			return editorType == null ? null : Activator.CreateInstance(editorType);
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			string typeName;
			object editor = CreateEditor(context, out typeName);
			return editor is IFilterConfigEditor || editor is INotificationConfigEditor ?
				UITypeEditorEditStyle.Modal : UITypeEditorEditStyle.None;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			string typeName;
			object editor = CreateEditor(context, out typeName);
			XmlElement element = (XmlElement)value;
			if (editor is IFilterConfigEditor)
			{
				if (((IFilterConfigEditor)editor).Edit(typeName, ref element, context, provider))
					return element;
			}
			else if (editor is INotificationConfigEditor)
			{
				NotificationValidator validator = new NotificationValidator(provider, (Notification)context.Instance);
				if (((INotificationConfigEditor)editor).Edit(typeName, ref element, context, validator))
					return element;
			}
			return value;
		}

		/// <summary>
		/// Hands the editor the grid's services plus a validator that has the service test the
		/// settings being edited.
		/// </summary>
		sealed class NotificationValidator : IServiceProvider, CommonRuntime.Notification.INotificationConfigValidatorService
		{
			readonly IServiceProvider _provider;
			readonly Notification _notification;

			public NotificationValidator(IServiceProvider provider, Notification notification)
			{
				_provider = provider;
				_notification = notification;
			}

			public object GetService(Type serviceType)
			{
				if (serviceType == typeof(CommonRuntime.Notification.INotificationConfigValidatorService))
					return this;
				return _provider == null ? null : _provider.GetService(serviceType);
			}

			public void Validate(XmlElement configElement)
			{
				Notification notification = _notification.Clone();
				notification.NotificationConfig = configElement;
				Manager.ValidateParams p = new Manager.ValidateParams(notification);
				Manager.Instance.CallControllerWithProgress(SR.GetString("Progress_Validate"), Manager.Instance.ValidateNotificationWorker, p);
				if (p.Exception != null)
					throw p.Exception;
			}
		}
	}

	/// <summary>
	/// Edits a time of day in a drop-down TimeSpanEditControl.
	/// </summary>
	internal sealed class TimeSpanEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (service == null)
				return value;
			using (TimeSpanEditControl control = new TimeSpanEditControl())
			{
				control.Value = (TimeSpan)value;
				service.DropDownControl(control);
				return control.DialogResult == DialogResult.Cancel ? value : control.Value;
			}
		}
	}

	/// <summary>
	/// Edits a list in the list editor dialog; OK gives the edited copy, Cancel keeps the list.
	/// </summary>
	internal abstract class ListEditor<T> : UITypeEditor where T : class, IDataErrorInfo, ICloneable<T>, new()
	{
		protected abstract string CaptionId { get; }

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (service == null)
				return value;
			using (ListEditorFormBase<T> form = new ListEditorFormBase<T>(SR.GetString(CaptionId), null, null))
			{
				form.List = (ListWithDataErrorInfo<T>)value;
				if (service.ShowDialog(form) == DialogResult.OK)
					return form.List;
			}
			return value;
		}
	}

	internal sealed class MaskCollectionEditor : ListEditor<Mask>
	{
		protected override string CaptionId { get { return SR.ListEditor.MaskItems; } }
	}

	internal sealed class FilterCollectionEditor : ListEditor<Filter>
	{
		protected override string CaptionId { get { return SR.ListEditor.FilterItems; } }
	}

	internal sealed class IntervalCollectionEditor : ListEditor<Interval>
	{
		protected override string CaptionId { get { return SR.ListEditor.IntervalItems; } }
	}

	internal sealed class NotificationCollectionEditor : ListEditor<Notification>
	{
		protected override string CaptionId { get { return "ListEditor_NotificationItems"; } }
	}
}
