using System;
using System.Runtime.InteropServices;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
    /// <summary>
    /// Defines flags that control the filtering behavior
    ///  of the Object Picker dialog box for objects in a Windows native or mixed mode domain.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DSOP_UPLEVEL_FILTER
    {
        /// <summary>
        /// Display objects that are available in both a Windows native mode domain
        ///  and a Windows mixed mode domain. This flag is the same as
        ///  Active Directory Users and Computers flags that display a Show users and Show contacts option.
        /// </summary>
        public DSOP_UPLEVEL_FILTER_FLAGS flBothModes;

        /// <summary>
        /// Display objects that are available only in a Windows mixed mode domain
        ///  This flag is the same as the Active Directory Users and Computers flags that
        ///  display a Show user accounts option.
        /// </summary>
        public DSOP_UPLEVEL_FILTER_FLAGS flMixedModeOnly;

        /// <summary>
        /// Display objects that are available only in a Windows native mode domain.
        /// This flag is the same as the Active Directory Users and Computers flags that
        ///  display a Show contacts and Show users options.
        /// </summary>
        public DSOP_UPLEVEL_FILTER_FLAGS flNativeModeOnly;
    }
}
