using System;
using System.Runtime.InteropServices;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
    /// <summary>
    /// Defines flags that control the filtering behavior
    ///  of the Object Picker dialog box.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DSOP_FILTER_FLAGS
    {
        /// <summary>
        /// Display objects that are available in the scope type
        ///  that is designated by the Uplevel scope.
        /// </summary>
        public DSOP_UPLEVEL_FILTER Uplevel;

        /// <summary>
        /// Display objects that are available in the {@link DSOP_SCOPE_TYPE types}
        ///  ofDownlevel scopes.
        /// </summary>
        public DSOP_DOWNLEVEL_FILTER_FLAGS flDownlevel;
    }
}
