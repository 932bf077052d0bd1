using System;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
    /// <summary>
    /// Фильтр пользователей для Windows NT 4.0 и Windows 2000.
    /// </summary>
    [Flags]
    public enum DSOP_DOWNLEVEL_FILTER_FLAGS : uint
    {
        /// <summary>
        /// Пользователи, не включенные в группу DS_NT5_REPLICATION.
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_USERS = 0x80000001,

        /// <summary>
        /// Локальные группы безопасности, не включенные в группу DS_NT5_REPLICATION.
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS = 0x80000002,

        /// <summary>
        /// Глобальные группы безопасности, не включенные в группу DS_NT5_REPLICATION.
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS = 0x80000004,

        /// <summary>
        /// Учетные записи, не включенные в группу DS_NT5_REPLICATION.
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_COMPUTERS = 0x80000008,

        /// <summary>
        /// Группа "World".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_WORLD = 0x80000010,

        /// <summary>
        /// Группа "Authenticated User".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_AUTHENTICATED_USER = 0x80000020,

        /// <summary>
        /// Группа "Anonymous Logon".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_ANONYMOUS = 0x80000040,

        /// <summary>
        /// Группа "Batch".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_BATCH = 0x80000080,

        /// <summary>
        /// Группа "Creator Owner".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_CREATOR_OWNER = 0x80000100,

        /// <summary>
        /// Группа "Creator Group".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_CREATOR_GROUP = 0x80000200,

        /// <summary>
        /// Группа "Dialup".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_DIALUP = 0x80000400,

        /// <summary>
        /// Группа "Interactive".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_INTERACTIVE = 0x80000800,

        /// <summary>
        /// Группа "Network".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_NETWORK = 0x80001000,

        /// <summary>
        /// Группа "Service".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_SERVICE = 0x80002000,

        /// <summary>
        /// Группа "System".
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_SYSTEM = 0x80004000,

        /// <summary>
        /// Не показывать встренные группы.
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_EXCLUDE_BUILTIN_GROUPS = 0x80008000,

        /// <summary>
        /// Not described in documentation.
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_TERMINAL_SERVER = 0x80010000,

        /// <summary>
        /// Not described in documentation.
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_ALL_WELLKNOWN_SIDS = 0x80020000,

        /// <summary>
        /// Not described in documentation.
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_LOCAL_SERVICE = 0x80040000,

        /// <summary>
        /// Not described in documentation.
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_NETWORK_SERVICE = 0x80080000,

        /// <summary>
        /// Not described in documentation.
        /// </summary>
        DSOP_DOWNLEVEL_FILTER_REMOTE_LOGON = 0x80100000,
    }
}
