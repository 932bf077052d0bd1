using System;
using System.Runtime.InteropServices;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
	/// <summary>
	/// Sequential Unicode layout so the string field marshals as a wide character pointer in the
	/// order the native picker structure expects.
	/// </summary>
	[StructLayout (LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct DSOP_INIT_INFO
	{
		/// <summary>
		/// Must be set to the marshalled size of this struct before the structure is passed to
		/// native code.
		/// </summary>
		public int cbSize; // sizeof(DSOP_INIT_INFO)

		public string pwzTargetComputer; // target computer name.

		public int cDsScopeInfos; // count of scope init info array entries.

		/// <summary>
		/// An unsafe pointer, so the scope array must stay pinned or in unmanaged memory while the
		/// picker uses it; the project needs unsafe compilation enabled.
		/// </summary>
		public unsafe DSOP_SCOPE_INIT_INFO* aDsScopeInfos; // array of scope init info structs.

		public DSOP_FLAG flOptions; // bit flags describing options.

		/// <summary>
		/// Must match the number of entries in the array that apwzAttributeNames points to; zero
		/// fetches no extra attributes.
		/// </summary>
		public int cAttributesToFetch; // count of element array apwzAttributeNames.

		public IntPtr apwzAttributeNames;  // array of attribute names to fetch for selected objects
	}
}
