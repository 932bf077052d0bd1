using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
    /// <summary>
    /// Represents a collection of objects that the user selects from the Object Picker dialog box.
    /// </summary>
    /// <remarks>
    /// If the DSOP_FLAG_MULTISELECT flag of the DSOP_INIT_INFO structure
    ///  is not specified, this structure will contain a single DS_SELECTION array element.
    /// </remarks>
    [StructLayout(LayoutKind.Explicit)]
    internal struct DS_SELECTION_LIST
    {
        /// <summary>
        /// The number of DS_SELECTION array elements in aDsSelection.
        /// </summary>
        [FieldOffset(0)]
        public uint cItems;

        /// <summary>
        /// The number of DS_SELECTION array elements in pvarFetchedAttributes.
        /// </summary>
        [FieldOffset(4)]
        public uint cFetchedAttributes;

        /// <summary>
        /// An array of DS_SELECTION objects, in which each element represents an object that the user selected.
        /// </summary>
        [FieldOffset(8)]
        public DS_SELECTION aDsSelection;
    }
}
