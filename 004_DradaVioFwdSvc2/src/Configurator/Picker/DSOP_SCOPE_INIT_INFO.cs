using System;
using System.Runtime.InteropServices;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
    /// <summary>
    /// Represents the options for a scope that appears in the Look in
    ///  or Locations... lists on the Object Picker dialog box.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DSOP_SCOPE_INIT_INFO
    {
        /// <summary>
        /// The size, in bytes, of this structure.
        /// </summary>
        public int cbSize;

        /// <summary>
        /// Defines the scope type.
        /// </summary>
        public DSOP_SCOPE_TYPE flType;

        /// <summary>
        /// Represents the scope behavior.
        /// </summary>
        public DSOP_SCOPE_FLAG flScope;

        /// <summary>
        /// Specifies a filter to limit the set of objects displayed within this scope.
        /// </summary>
        public DSOP_FILTER_FLAGS FilterFlags;

        /// <summary>
        /// Unmanaged pointer.
        /// </summary>
        public IntPtr pwzDcName;
        
        /// <summary>
        /// Unmanaged pointer.
        /// </summary>
        public IntPtr pwzADZPath;

        /// <summary>
        /// The value must be 0
        /// </summary>
        public IntPtr hr;
    }
}
