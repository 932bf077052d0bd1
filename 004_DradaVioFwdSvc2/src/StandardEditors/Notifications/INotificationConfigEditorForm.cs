using System.Windows.Forms;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Gui;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {
	public
	interface INotificationConfigEditorForm<EditObject>
		where EditObject : class, new()
	{
		EditObject Config { get; set; }
		event System.ComponentModel.CancelEventHandler ValidatingConfig;
	}
}
