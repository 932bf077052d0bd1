using System.Windows.Forms;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Gui;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {
	/// <summary>
	/// Форма, редактирующая конфигурацию типа уведомления.
	/// </summary>
	/// <typeparam name="EditObject">
	/// Тип редактируемого объекта конфигурации типа уведомления.
	/// </typeparam>
	public
	interface INotificationConfigEditorForm<EditObject>
		where EditObject : class, new()
	{
		/// <summary>
		/// Конфигурация типа уведомления.
		/// </summary>
		EditObject Config { get; set; }
		/// <summary>
		/// Событие возникает при проверке конфигурации.
		/// </summary>
		event System.ComponentModel.CancelEventHandler ValidatingConfig;
	}
}
