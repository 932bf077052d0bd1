/*
 * Collects the resource key names for the configurator's user-facing text and turns a key into its
 * localized string through the project's generated Resources.ResourceManager. The constants hold
 * key names, not text: callers pass one to GetString. The top-level keys and each nested static
 * class group keys by use: category names, data errors, descriptions, display names, editor labels
 * and mask labels. In each nested group the values are prefixed with the group name, so members
 * with the same name in different groups stay distinct keys. For example, DataError.Begin is
 * "DataError_Begin" and Description.Begin is "Description_Begin". Each value must match an entry
 * in the resource file, or the lookup yields null.
 */
namespace DradaVio.FwdSvc2.Configurator
{
    /// <summary>
    /// Holds only constants and one static method, all used through the class name.
    /// </summary>
    internal sealed class SR
    {
        /// <summary>
        /// These five top-level keys carry no prefix, so each value is the same as its member name.
        /// </summary>
        public const string None = "None";
        public const string Enabled = "Enabled";
        public const string Disabled = "Disabled";
        public const string ClickToEdit = "ClickToEdit";
        public const string FileDialogFilter = "FileDialogFilter";

        /// <summary>
        /// Returns null for a null or empty name. Otherwise it asks ResourceManager for the string
        /// in the current UI culture, with the usual neutral-culture fallback, and gets null if no
        /// resource has that key.
        /// </summary>
        public static string GetString(string name)
        {
            // ResourceManager.GetString throws on a null name, so this check makes both null and
            // empty names yield null instead of an exception.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return Properties.Resources.ResourceManager.GetString(name);
        }

        #region Nested Types

        /// <summary>
        /// Four category keys, each with the prefix "CategoryName_".
        /// </summary>
        public static class CategoryName
        {
            public const string Main = "CategoryName_Main";
            public const string Filtering = "CategoryName_Filtering";
            public const string Action = "CategoryName_Action";
            public const string Optional = "CategoryName_Optional";
        }

        /// <summary>
        /// Keys for data error messages about paths, changes, notifications, filters, masks and
        /// interval bounds. The last three share member names with Description and DisplayName but
        /// are separate keys because of the prefix.
        /// </summary>
        public static class DataError
        {
            public const string Path = "DataError_Path";
            public const string Changes = "DataError_Changes";
            public const string NoNotifications = "DataError_NoNotifications";
            public const string InvalidNotification = "DataError_InvalidNotification";
            public const string NotificationType = "DataError_NotificationType";
            public const string NotificationConfig = "DataError_NotificationConfig";
            public const string InvalidFilter = "DataError_InvalidFilter";
            public const string FilterType = "DataError_FilterType";
            public const string InvalidMask = "DataError_InvalidMask";
            public const string InvalidMaskValue = "DataError_InvalidMaskValue";
            /// <summary>
            /// The Regex and Wildcard variants match the names of the two members of MaskMode
            /// below.
            /// </summary>
            public const string InvalidMaskValueRegex = "DataError_InvalidMaskValueRegex";
            public const string InvalidMaskValueWildcard = "DataError_InvalidMaskValueWildcard";

            public const string InvalidInterval = "DataError_InvalidInterval";

            public const string Begin = "DataError_Begin";
            public const string End = "DataError_End";
            public const string Period = "DataError_Period";

        }

        /// <summary>
        /// Most members here have a counterpart with the same name in DisplayName whose value
        /// differs only by prefix. FolderBrowseDialog and LogFolderBrowseDialog are the two that
        /// have no counterpart there.
        /// </summary>
        public static class Description
        {
            public const string Recursive = "Description_Recursive";
            public const string Label = "Description_Label";
            public const string Path = "Description_Path";
            public const string FileName = "Description_FileName";
            public const string DirectoryName = "Description_DirectoryName";
            public const string Size = "Description_Size";
            public const string Attributes = "Description_Attributes";
            public const string CreationTime = "Description_CreationTime";
            public const string LastAccess = "Description_LastAccess";
            public const string LastWrite = "Description_LastWrite";
            public const string Security = "Description_Security";

            public const string Changes = "Description_Changes";

            public const string Masks = "Description_Masks";
            public const string Mask = "Description_Mask";

            public const string Filters = "Description_Filters";
            public const string Filter = "Description_Filter";

            public const string Notifications = "Description_Notifications";
            public const string Notification = "Description_Notification";

            public const string FolderBrowseDialog = "Description_FolderBrowseDialog";
            /// <summary>
            /// These names contain Description and DisplayName themselves. The resulting keys, such
            /// as "Description_FilterDisplayName", differ from DisplayName.FilterDisplayName, which
            /// is "DisplayName_FilterDisplayName".
            /// </summary>
            public const string FilterDescription = "Description_FilterDescription";
            public const string FilterDisplayName = "Description_FilterDisplayName";

            public const string NotificationDescription = "Description_NotificationDescription";
            public const string NotificationDisplayName = "Description_NotificationDisplayName";
            public const string NotificationConfig = "Description_NotificationConfig";

            public const string LogFolderBrowseDialog = "Description_LogFolderBrowseDialog";

            /// <summary>
            /// The schedule keys run from the schedule itself through its enabled flag and
            /// intervals down to each interval's begin, end, period, days of week and days of
            /// month. DisplayName repeats them in the same order.
            /// </summary>
            public const string Schedule = "Description_Schedule";
            public const string ScheduleEnabled = "Description_ScheduleEnabled";
            public const string ScheduleIntervals = "Description_ScheduleIntervals";
            public const string Interval = "Description_Interval";
            public const string Begin = "Description_Begin";
            public const string End = "Description_End";
            public const string Period = "Description_Period";
            public const string DaysOfWeek = "Description_DaysOfWeek";
            public const string DaysOfMonth = "Description_DaysOfMonth";
        }

        /// <summary>
        /// Covers every Description member except the two folder-browse dialog keys, listed in a
        /// different order. Adding a property that needs both texts means adding a key to both
        /// classes and to the resource file.
        /// </summary>
        public static class DisplayName
        {
            public const string FilterDescription = "DisplayName_FilterDescription";
            public const string FilterDisplayName = "DisplayName_FilterDisplayName";
            public const string Recursive = "DisplayName_Recursive";
            public const string Path = "DisplayName_Path";
            public const string Label = "DisplayName_Label";
            public const string FileName = "DisplayName_FileName";
            public const string DirectoryName = "DisplayName_DirectoryName";
            public const string Size = "DisplayName_Size";
            public const string Attributes = "DisplayName_Attributes";
            public const string CreationTime = "DisplayName_CreationTime";
            public const string LastAccess = "DisplayName_LastAccess";
            public const string LastWrite = "DisplayName_LastWrite";
            public const string Security = "DisplayName_Security";
            
            public const string Changes = "DisplayName_Changes";

            public const string Masks = "DisplayName_Masks";
            public const string Mask = "DisplayName_Mask";

            public const string Filters = "DisplayName_Filters";
            public const string Filter = "DisplayName_Filter";

            public const string Notifications = "DisplayName_Notifications";
            public const string Notification = "DisplayName_Notification";

            public const string NotificationDescription = "DisplayName_NotificationDescription";
            public const string NotificationDisplayName = "DisplayName_NotificationDisplayName";
            public const string NotificationConfig = "DisplayName_NotificationConfig";

            public const string Schedule = "DisplayName_Schedule";
            public const string ScheduleEnabled = "DisplayName_ScheduleEnabled";
            public const string ScheduleIntervals = "DisplayName_ScheduleIntervals";
            public const string Interval = "DisplayName_Interval";
            public const string Begin = "DisplayName_Begin";
            public const string End = "DisplayName_End";
            public const string Period = "DisplayName_Period";
            public const string DaysOfWeek = "DisplayName_DaysOfWeek";
            public const string DaysOfMonth = "DisplayName_DaysOfMonth";
        }

        /// <summary>
        /// FilterEditorDescription and FilterEditorDisplayName below form a pair with the same two
        /// members, Log and Mail, differing only in prefix.
        /// </summary>
        public static class FilterEditorDescription
        {
            public const string Log = "FilterEditorDescription_Log";
            public const string Mail = "FilterEditorDescription_Mail";
        }

        public static class FilterEditorDisplayName
        {
            public const string Log = "FilterEditorDisplayName_Log";
            public const string Mail = "FilterEditorDisplayName_Mail";
        }

        /// <summary>
        /// Three keys with the prefix "ListEditor_", one per item kind: filters, masks and
        /// intervals.
        /// </summary>
        public static class ListEditor
        {
            public const string FilterItems = "ListEditor_FilterItems";
            public const string MaskItems = "ListEditor_MaskItems";
            public const string IntervalItems = "ListEditor_IntervalItems";
        }

        /// <summary>
        /// Here the description keys carry "Description" as a suffix, for example
        /// "Mask_Action_Description", rather than using the Description_ prefix found in the
        /// Description group.
        /// </summary>
        public static class Mask
        {
            public const string Action = "Mask_Action";
            public const string Mode = "Mask_Mode";
            public const string Value = "Mask_Value";

            public const string ActionDescription = "Mask_Action_Description";
            public const string ModeDescription = "Mask_Mode_Description";
            public const string ValueDescription = "Mask_Value_Description";
        }

        /// <summary>
        /// Inside SR this nested class shadows any outer type named MaskAction. Code in SR that
        /// needs the enum converted by MaskActionConverter must therefore qualify it.
        /// </summary>
        public static class MaskAction
        {
            public const string Include = "MaskAction_Include";
            public const string Exclude = "MaskAction_Exclude";
        }

        /// <summary>
        /// Two keys, "MaskMode_Wildcard" and "MaskMode_Regex", whose names match the Wildcard and
        /// Regex variants of DataError.InvalidMaskValue.
        /// </summary>
        public static class MaskMode
        {
            public const string Wildcard = "MaskMode_Wildcard";
            public const string Regex = "MaskMode_Regex";
        }
        #endregion
    }
}
