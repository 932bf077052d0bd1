using System;
using System.Text;

namespace DradaVio.FwdSvc2.StandardEditors
{
    /// <summary>
    /// Строковые ресурсы.
    /// </summary>
    static class SR
    {
        /// <summary>
        /// Возвращает строковый ресурс.
        /// </summary>
        /// <param name="name">Имя строкового ресурса.</param>
        public static string GetString(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            var result = Properties.Resources.ResourceManager.GetString(name);
            if (string.IsNullOrEmpty(result) && BaseRM != null)
                result = BaseRM.GetString(name);

            return result;
        }

        private static System.Resources.ResourceManager BaseRM
        {
            get
            {
                if (s_baseRM == null)
                {
                    System.Reflection.Assembly asmFwdSvc2Configurator = null;
                    var domain = AppDomain.CurrentDomain;
                    foreach (var asm in domain.GetAssemblies())
                    {
                        if (string.Compare(asm.GetName().Name, "fwdsvc2configurator", true) == 0)
                        {
                            asmFwdSvc2Configurator = asm;
                            break;
                        }
                    }

                    // Ищем ресурсы из fwdsvc2configurator.
                    if (asmFwdSvc2Configurator != null)
                        foreach (var tp in asmFwdSvc2Configurator.GetTypes())
                        {
                            if (tp.Name == "Resources")
                                s_baseRM = (System.Resources.ResourceManager)tp.GetProperty(typeof(System.Resources.ResourceManager).Name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null, null);
                        }
                }

                return s_baseRM;
            }
        }
        private static System.Resources.ResourceManager s_baseRM;

        /// <summary>
        /// Название категорий.
        /// </summary>
        public static class CategoryName
        {
            /// <summary>
            /// Main
            /// </summary>
            public const string Main = "CategoryName_Main";
        }

        /// <summary>
        /// Ошибки данных.
        /// </summary>
        public static class DataError
        {
            /// <summary>
            /// Invalid mask...
            /// </summary>
            public const string InvalidMask = "DataError_InvalidMask";

            /// <summary>
            /// Invalid mask value.
            /// </summary>
            public const string InvalidMaskValue = "DataError_InvalidMaskValue";

            /// <summary>
            /// Invalid regular expression.
            /// </summary>
            public const string InvalidMaskValueRegex = "DataError_InvalidMaskValueRegex";

            /// <summary>
            /// Invalid wildcard.
            /// </summary>
            public const string InvalidMaskValueWildcard = "DataError_InvalidMaskValueWildcard";
        }

        /// <summary>
        /// Описания свойств.
        /// </summary>
        public static class Description
        {
            /// <summary>
            /// Имя ...
            /// </summary>
            public const string Mask = "Description_Mask";

            /// <summary>
            /// Укажите ...
            /// </summary>
            public const string LogFolderBrowseDialog = "Description_LogFolderBrowseDialog";
        }

        /// <summary>
        /// Отображаемые имена свойств.
        /// </summary>
        public static class DisplayName
        {
            /// <summary>
            /// Маска
            /// </summary>
            public const string Mask = "DisplayName_Mask";
        }

        /// <summary>
        /// Режимы маски.
        /// </summary>
        public static class FDCMaskMode
        {
            /// <summary>
            /// Выражение регулярной стравнения.
            /// </summary>
            public const string Regex = "MaskMode_Regex";

            /// <summary>
            /// Пользовательская маска.
            /// </summary>
            public const string Wildcard = "MaskMode_Wildcard";
        }

        /// <summary>
        /// Маска.
        /// </summary>
        public static class Mask
        {
            /// <summary>
            /// Режим
            /// </summary>
            public const string Mode = "Mask_Mode";

            /// <summary>
            /// Режим маски.
            /// </summary>
            public const string ModeDescription = "Mask_Mode_Description";

            /// <summary>
            /// Значение
            /// </summary>
            public const string Value = "Mask_Value";

            /// <summary>
            /// Значение маски.
            /// </summary>
            public const string ValueDescription = "Mask_Value_Description";
        }

        /// <summary>
        /// Единицы измерения времени прошествия изменения.
        /// </summary>
        public static class ModifiedUnit
        {
            /// <summary>
            /// Минута
            /// </summary>
            public const string Minute = "ModifiedUnit_Minute";

            /// <summary>
            /// Час
            /// </summary>
            public const string Hour = "ModifiedUnit_Hour";

            /// <summary>
            /// Сутки
            /// </summary>
            public const string Day = "ModifiedUnit_Day";
        }

        /// <summary>
        /// Редакторы типа уведомлений.
        /// </summary>
        public static class NotificationEditorDescription
        {
            /// <summary>
            /// Ведение журнала.
            /// </summary>
            public const string Log = "NotificationEditorDescription_Log";
            /// <summary>
            /// Отправка почтового сообщения.
            /// </summary>
            public const string Mail = "NotificationEditorDescription_Mail";
        }
        /// <summary>
        /// Названия редакторов типов уведомлений.
        /// </summary>
        public static class NotificationEditorDisplayName
        {
            /// <summary>
            /// Ведение журнала
            /// </summary>
            public const string Log = "NotificationEditorDisplayName_Log";
            /// <summary>
            /// Отправка почтового
            /// </summary>
            public const string Mail = "NotificationEditorDisplayName_Mail";
        }
    }
}
