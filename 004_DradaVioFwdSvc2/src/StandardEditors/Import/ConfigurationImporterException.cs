using System;

namespace DradaVio.FwdSvc2.StandardEditors.Import {
    /// <summary>
    /// Исключения импортера конфигурации.
    /// </summary>
    public sealed class ConfigurationImporterException : Exception {
        /// <summary>
        /// Номер папки, вызван выброс данного исключения.
        /// </summary>
        public readonly int FolderNo;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="message">Текст сообщения об ошибке.</param>
        /// <param name="folderNo">Номер папки, в которой обнаружилась причина ошибки.</param>
        /// <param name="ex">Исключение, вызвавшее данное исключение.</param>
        public ConfigurationImporterException(string message, int folderNo, Exception ex)
            : base(message, ex) {
            FolderNo = folderNo;
        }
    }
}
