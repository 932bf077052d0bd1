using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
    /// <summary>
    /// Specifies information about a single object that the user selected
    ///  from an Object Picker dialog box.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct DS_SELECTION
    {
        public IntPtr pwzName;

        public IntPtr pwzADsPath;

        public IntPtr pwzClass;

        public IntPtr pwzUPN;

        public IntPtr pvarFetchedAttributes;

        [MarshalAs(UnmanagedType.U4)]
        public DSOP_SCOPE_TYPE flScopeType;
    }
}
