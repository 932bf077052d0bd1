using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications
{
    /// <summary>
    /// Форма, редактирующая конфигурацию типа уведомления.
    /// </summary>
    /// <typeparam name="EditObject">
    /// Тип редактируемого объекта конфигурации типа уведомления.
    /// </typeparam>
    public interface INotificationConfigEditorForm<EditObject>
        where EditObject: new()
    {
        /// <summary>
        /// Событие возникает при проверке конфигурации.
        /// </summary>
        event CancelEventHandler ValidatingConfig;

        /// <summary>
        /// Конфигурация типа уведомления.
        /// </summary>
        EditObject Config { get; set; }
    }
}
