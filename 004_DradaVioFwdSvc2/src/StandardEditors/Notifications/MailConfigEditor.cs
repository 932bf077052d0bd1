/*
 * Pairs MailForm with MailConfig; all editing comes from NotificationConfigEditorBase.
 */
using System.Xml.Serialization;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications {
	sealed class MailConfigEditor
		: NotificationConfigEditorBase<MailForm, MailConfig>
	{
	}
}
