using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
    /// <summary>
    /// Specifies information about a single object that the user selected
    ///  from an Object Picker dialog box.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, CharSet=CharSet.Unicode)]
    internal struct DS_SELECTION
    {
        [FieldOffset(0)]
        public IntPtr pwzName;

        [FieldOffset(4)]
        public IntPtr pwzADsPath;

        [FieldOffset(8)]
        public IntPtr pwzClass;

        [FieldOffset(12)]
        public IntPtr pwzUPN;

        [FieldOffset(16)]
        public IntPtr pvarFetchedAttributes;

        [FieldOffset(20), MarshalAs(UnmanagedType.U4)]
        public DSOP_SCOPE_TYPE flScopeType;
    }
}
