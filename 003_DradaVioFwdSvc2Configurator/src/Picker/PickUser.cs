using System;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Runtime.InteropServices;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
	#region AD definitions

	/// <summary>
	/// Uint base type because every value has the top bit set, which would overflow a signed int.
	/// </summary>
	[Flags]
	public enum DSOP_DOWNLEVEL_FILTER_FLAGS : uint
	{
		/// <summary>
		/// Each value keeps the high bit, marking these as downlevel filter flags; combining them
		/// with OR keeps that bit.
		/// </summary>
		DSOP_DOWNLEVEL_FILTER_USERS = 0x80000001,
		DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS = 0x80000002,
		DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS = 0x80000004,
		DSOP_DOWNLEVEL_FILTER_COMPUTERS = 0x80000008,
		DSOP_DOWNLEVEL_FILTER_WORLD = 0x80000010,
		DSOP_DOWNLEVEL_FILTER_AUTHENTICATED_USER = 0x80000020,
		DSOP_DOWNLEVEL_FILTER_ANONYMOUS = 0x80000040,
		DSOP_DOWNLEVEL_FILTER_BATCH = 0x80000080,
		DSOP_DOWNLEVEL_FILTER_CREATOR_OWNER = 0x80000100,
		DSOP_DOWNLEVEL_FILTER_CREATOR_GROUP = 0x80000200,
		DSOP_DOWNLEVEL_FILTER_DIALUP = 0x80000400,
		DSOP_DOWNLEVEL_FILTER_INTERACTIVE = 0x80000800,
		DSOP_DOWNLEVEL_FILTER_NETWORK = 0x80001000,
		DSOP_DOWNLEVEL_FILTER_SERVICE = 0x80002000,
		DSOP_DOWNLEVEL_FILTER_SYSTEM = 0x80004000,
		DSOP_DOWNLEVEL_FILTER_EXCLUDE_BUILTIN_GROUPS = 0x80008000,
		DSOP_DOWNLEVEL_FILTER_TERMINAL_SERVER = 0x80010000,
		DSOP_DOWNLEVEL_FILTER_ALL_WELLKNOWN_SIDS = 0x80020000,
		DSOP_DOWNLEVEL_FILTER_LOCAL_SERVICE = 0x80040000,
		DSOP_DOWNLEVEL_FILTER_NETWORK_SERVICE = 0x80080000,
		DSOP_DOWNLEVEL_FILTER_REMOTE_LOGON = 0x80100000
	}

	[Flags]
	public enum DSOP_FLAG
	{
		DSOP_FLAG_MULTISELECT = 0x00000001,
		DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK = 0x00000002
	}

	internal struct DSOP_UPLEVEL_FILTER
	{
		public DSOP_UPLEVEL_FILTER_FLAGS flBothModes;
		public DSOP_UPLEVEL_FILTER_FLAGS flMixedModeOnly;
		public DSOP_UPLEVEL_FILTER_FLAGS flNativeModeOnly;
	}

	internal struct DSOP_FILTER_FLAGS
	{
		public DSOP_UPLEVEL_FILTER Uplevel;
		public DSOP_DOWNLEVEL_FILTER_FLAGS flDownlevel;
	}

	internal struct DSOP_SCOPE_INIT_INFO
	{
		/// <summary>
		/// Must be set to the marshalled size of this struct for each array entry.
		/// </summary>
		public int cbSize;  // sizeof(DSOP_SCOPE_INIT_INFO)

		public DSOP_SCOPE_TYPE flType;

		public DSOP_SCOPE_FLAG flScope;

		public DSOP_FILTER_FLAGS FilterFlags;

		public IntPtr pwzDcName; // optional, only used for mixed domain and non domain joined mode.

		public IntPtr pwzADZPath;  // optional, only used for downlevel scopes, where path not constructable.

		public IntPtr hr;
	}

	/// <summary>
	/// Sequential, as the Win32 struct: the pointer fields take the process's pointer size, so the
	/// layout is right in 32- and 64-bit processes.
	/// </summary>
	[StructLayout (LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct DS_SELECTION
	{
		public IntPtr pwzName;

		public IntPtr pwzADsPath;

		public IntPtr pwzClass;

		public IntPtr pwzUPN;

		public IntPtr pvarFetchedAttributes;

		/// <summary>
		/// Marshalled as a 4-byte unsigned value directly after the five pointer fields.
		/// </summary>
		[MarshalAs (UnmanagedType.U4)]
		public DSOP_SCOPE_TYPE flScopeType;
	}

	/// <summary>
	/// The selection entries start at offset 8, after the two counts, in 32- and 64-bit processes.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	internal struct DS_SELECTION_LIST
	{
		[FieldOffset (0)]
		public uint cItems;

		[FieldOffset (4)]
		public uint cFetchedAttributes;

		/// <summary>
		/// Only the first entry is declared; later entries follow it in native memory and must be
		/// read by offsetting from here, up to cItems.
		/// </summary>
		[FieldOffset (8)]
		public DS_SELECTION aDsSelection;
	}

	#endregion
}
