using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.DirectoryServices;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.Configurator.Picker {
	public partial class DSObjectPicker : CommonDialog {
		/// <summary>
		/// Name of clipboard data format
		/// </summary>
		private const String CFSTR_DSOP_DS_SELECTION_LIST = "CFSTR_DSOP_DS_SELECTION_LIST";

		/// <summary>
		/// Clipboard data format id
		/// </summary>
		private static readonly Int16 ClipboardFormatId = (Int16)RegisterClipboardFormat(CFSTR_DSOP_DS_SELECTION_LIST);

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Shows that DSOP_INIT_INFO struct is invalid
		/// </summary>
		private Boolean _mustInit;

		/// <summary>
		/// Initialization information
		/// </summary>
		private DSOP_INIT_INFO _initInfo;

		/// <summary>
		/// COM object instance
		/// </summary>
		private IDSObjectPicker _instance;

		/// <summary>
		/// Initialization information for scope
		/// </summary>
		private DSOP_SCOPE_INIT_INFO _scopeInitInfo;

		/// <summary>
		/// Selected items
		/// </summary>
		private ObjectInfo[] _selection;

		#region Native functions

		/// <summary>
		/// Registers a new clipboard format. This format can then be used as a valid clipboard format.
		/// </summary>
		/// <param name="lpszFormat">Real name of clipboard format</param>
		/// <returns>registered format id</returns>
		[DllImport("User32.Dll", CharSet = CharSet.Ansi)]
		private extern static int RegisterClipboardFormat(String lpszFormat);

		/// <summary>
		/// Locks a global memory object and returns a pointer to the first byte of the object's memory block
		/// </summary>
		[DllImport("kernel32.Dll")]
		private extern static IntPtr GlobalLock(IntPtr hMem);

		/// <summary>
		/// Unlocks a global memory object
		/// </summary>
		[DllImport("kernel32.dll")]
		private extern static Int32 GlobalUnlock(IntPtr hMem);

		/// <summary>
		/// Clears the specified storage medium, and if pUnkForRelease is null, calls the appropriate release function.
		/// </summary>
		[DllImport("ole32.dll", PreserveSig = false)]
		private extern static void ReleaseStgMedium(
			ref System.Runtime.InteropServices.ComTypes.STGMEDIUM medium);

		#endregion

		/// <summary>
		/// COM Interop interface of constructed object
		/// </summary>
		[ComImport]
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		[Guid("0C87E64E-3B7A-11D2-B9E0-00C04FD8DBF7")]
		private interface IDSObjectPicker {
			void Initialize([In] ref DSOP_INIT_INFO InitInfo);
			void InvokeDialog(
				[In] IntPtr hwndParent,
				ref System.Runtime.InteropServices.ComTypes.IDataObject ppdoSelection);
		}

		public DSObjectPicker(IContainer container) : this() {
			container.Add(this);
		}

		public DSObjectPicker() {
			// Required designer initialization
			InitializeComponent();
			// Second initialization
			InitCOMData();
		}

		/// <summary>
		/// Second initialization
		/// </summary>
		private unsafe void InitCOMData() {
			// Flags the init struct as not yet handed to the COM picker; every option setter
			// raises it again.
			_mustInit = true;

			// cbSize has to match the marshalled struct size, or the native picker cannot check
			// the layout it receives.
			_initInfo.cbSize = Marshal.SizeOf(_initInfo);
			_initInfo.pwzTargetComputer = "";
			// Exactly one scope entry; aDsScopeInfos is pointed at a copy of _scopeInitInfo at the
			// end of this method.
			_initInfo.cDsScopeInfos = 1;
			_initInfo.cAttributesToFetch = 0;
			_initInfo.apwzAttributeNames = IntPtr.Zero;
			// Lets a target computer be used without first checking whether it is a domain
			// controller.
			_initInfo.flOptions = DSOP_FLAG.DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK;

			_scopeInitInfo.cbSize = Marshal.SizeOf(_scopeInitInfo);
			_scopeInitInfo.pwzADZPath = IntPtr.Zero;
			_scopeInitInfo.pwzDcName = IntPtr.Zero;
			_scopeInitInfo.hr = IntPtr.Zero;
			// Default scope is the local computer plus the joined domain, with users-only filters,
			// until a caller changes it.
			_scopeInitInfo.flType = DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_TARGET_COMPUTER |
				DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN;
			_scopeInitInfo.flScope = DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_STARTING_SCOPE;
			_scopeInitInfo.FilterFlags.flDownlevel = DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_USERS;
			_scopeInitInfo.FilterFlags.Uplevel.flBothModes = DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS;
			_scopeInitInfo.FilterFlags.Uplevel.flMixedModeOnly = DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS;
			_scopeInitInfo.FilterFlags.Uplevel.flNativeModeOnly = DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS;

			// Points the single scope entry at a copy of this instance's scope struct in unmanaged
			// memory, which the garbage collector does not move: allocated once, freed at Dispose.
			if (this._initInfo.aDsScopeInfos == null) {
				this._initInfo.aDsScopeInfos = (DSOP_SCOPE_INIT_INFO*)Marshal.AllocHGlobal(Marshal.SizeOf(this._scopeInitInfo));
			}
			*this._initInfo.aDsScopeInfos = this._scopeInitInfo;
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Resets all options to their default values
		/// </summary>
		public override void Reset() {
			// Rebuilds every default, so all earlier property changes are lost.
			InitCOMData();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override unsafe void Dispose(Boolean disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			if (disposing) {
				// Drops the COM picker reference so its runtime wrapper can be released.
				_instance = null;
			}
			if (_initInfo.aDsScopeInfos != null) {
				Marshal.FreeHGlobal((IntPtr)_initInfo.aDsScopeInfos);
				_initInfo.aDsScopeInfos = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Options that controls UI of this class
		/// </summary>
		public DSOP_FLAG Options {
			get {
				return _initInfo.flOptions;
			}
			set {
				// Each setter sets _mustInit so the changed option is sent to the picker before it
				// shows the dialog again.
				this._mustInit = true;
				_initInfo.flOptions = value;
			}
		}

		/// <summary>
		/// Name of remote computer
		/// </summary>
		public string TargetComputer {
			get {
				return _initInfo.pwzTargetComputer;
			}
			set {
				this._mustInit = true;
				_initInfo.pwzTargetComputer = value;
			}
		}

		/// <summary>
		/// Filter flags for windows version > 5.0
		/// </summary>
		public DSOP_UPLEVEL_FILTER_FLAGS UplevelFilter {
			get {
				return _scopeInitInfo.FilterFlags.Uplevel.flBothModes;
			}
			set {
				this._mustInit = true;
				// The same flags go to both-modes, mixed-only and native-only, so the filter does
				// not depend on the domain mode; the getter reads only flBothModes.
				_scopeInitInfo.FilterFlags.Uplevel.flBothModes = value;
				_scopeInitInfo.FilterFlags.Uplevel.flMixedModeOnly = value;
				_scopeInitInfo.FilterFlags.Uplevel.flNativeModeOnly = value;
			}
		}

		/// <summary>
		/// Filter flags for windows version less or equal than 5.0
		/// </summary>
		public DSOP_DOWNLEVEL_FILTER_FLAGS DownlevelFilter {
			get {
				return _scopeInitInfo.FilterFlags.flDownlevel;
			}
			set {
				this._mustInit = true;
				_scopeInitInfo.FilterFlags.flDownlevel = value;
			}
		}

		/// <summary>
		/// Scope locations
		/// </summary>
		public DSOP_SCOPE_TYPE ScopeType {
			get {
				return _scopeInitInfo.flType;
			}
			set {
				this._mustInit = true;
				_scopeInitInfo.flType = value;
			}
		}

		/// <summary>
		/// Scope controls
		/// </summary>
		public DSOP_SCOPE_FLAG Scope {
			get {
				return _scopeInitInfo.flScope;
			}
			set {
				this._mustInit = true;
				_scopeInitInfo.flScope = value;
			}
		}

		/// <summary>
		/// Selected items
		/// </summary>
		public ObjectInfo[] SelectedItems {
			get {
				return _selection;
			}
		}

		/// <summary>
		/// Shows users and groups
		/// </summary>
		/// <param name="parent">handle to dialog's parent</param>
		/// <returns>selected object if any selected else null</returns>
		public static ObjectInfo SelectAccount(IWin32Window parent) {
			DSObjectPicker picker = new DSObjectPicker();
			// |= keeps the default starting-scope flag and adds users and groups as the default
			// filter.
			picker.Scope |=
				DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS |
				DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS;
			// ORed into the default users filter, so users stay selectable.
			picker.UplevelFilter |=
				DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS |
				DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_WELL_KNOWN_PRINCIPALS |
				DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_DL |
				DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_SE;
			picker.DownlevelFilter |=
				DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_USERS |
				DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS |
				DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS |
				DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_ALL_WELLKNOWN_SIDS;

			ObjectInfo info;
			if (picker.ShowDialog(parent) == DialogResult.OK) {
				// Only the first selected object is returned, even if the dialog returned more.
				info = picker.SelectedItems[0];
			} else {
				info = null;
			}
			return info;
		}

		/// <summary>
		/// Shows users
		/// </summary>
		/// <param name="parent">handle to dialog's parent</param>
		/// <returns>selected object if any selected else null</returns>
		public static ObjectInfo SelectUser(IWin32Window parent) {
			DSObjectPicker picker = new DSObjectPicker();
			picker.Scope |=
				DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS;
			picker.UplevelFilter |=
				DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS;
			picker.DownlevelFilter |=
				DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_USERS;

			ObjectInfo info;
			if (picker.ShowDialog(parent) == DialogResult.OK) {
				// Only the first selected object is returned.
				info = picker.SelectedItems[0];
			} else {
				info = null;
			}
			return info;
		}

		/// <summary>
		/// Show computers
		/// </summary>
		/// <param name="parent">handle to dialog's parent</param>
		/// <returns>selected object if any selected else null</returns>
		public static ObjectInfo SelectComputer(IWin32Window parent) {
			DSObjectPicker picker = new DSObjectPicker();
			// A workgroup machine has no joined domain to search, so only the workgroup scope is
			// offered.
			if (DSObjectPicker.IsWorkgroupMode) {
				picker.ScopeType = DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_WORKGROUP;
			} else {
				picker.ScopeType = DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN |
					DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN;
			}
			// Asks for WinNT provider paths in the results and sets computers as the default
			// filter.
			picker.Scope |= DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_WANT_PROVIDER_WINNT |
				DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_COMPUTERS;
			// Plain assignment replaces the default users filter, so only computers are listed.
			picker.UplevelFilter = DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_COMPUTERS;
			picker.DownlevelFilter = DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_COMPUTERS;

			ObjectInfo info;
			if (picker.ShowDialog(parent) == DialogResult.OK) {
				info = picker.SelectedItems[0];
			} else {
				info = null;
			}

			return info;
		}

		/// <summary>
		/// Shows contacts
		/// </summary>
		/// <param name="parent">handle to dialog's parent</param>
		/// <returns>selected object if any selected else null</returns>
		public static ObjectInfo SelectContact(IWin32Window parent) {
			DSObjectPicker picker = new DSObjectPicker();
			picker.ScopeType = DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN |
				DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_GLOBAL_CATALOG;
			// Assignment, not |=, also clears the default starting-scope flag.
			picker.Scope = DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_CONTACTS;
			picker.UplevelFilter = DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_CONTACTS;
			// Downlevel scopes get only the built-in group exclusion, not a contact filter.
			picker.DownlevelFilter = DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_EXCLUDE_BUILTIN_GROUPS;

			ObjectInfo info;
			if (picker.ShowDialog(parent) == DialogResult.OK) {
				info = picker.SelectedItems[0];
			} else {
				info = null;
			}

			return info;
		}

		/// <summary>
		/// Shows that machine is used in workgroup or domain mode
		/// </summary>
		private static Boolean IsWorkgroupMode {
			get {
				Boolean workgroup;
				try {
					// A null path binds to the machine's default directory entry; an empty name or
					// any exception counts as workgroup mode.
					using (DirectoryEntry entry = new DirectoryEntry((String)null)) {
						workgroup = String.IsNullOrEmpty(entry.Name);
					}
				} catch {
					workgroup = true;
				}

				return workgroup;
			}
		}
	}

	/// <summary>
	/// Information about selected object
	/// </summary>
	public class ObjectInfo {
		/// <summary>
		/// ADSI path name
		/// </summary>
		public readonly String ADsPath;
		/// <summary>
		/// Object class
		/// </summary>
		public readonly String Class;
		/// <summary>
		/// Object name
		/// </summary>
		public readonly String Name;
		/// <summary>
		/// Principal name
		/// </summary>
		public readonly String UPN;
		/// <summary>
		/// Scope mask flags
		/// </summary>
		public readonly DSOP_SCOPE_TYPE flScopeType;

		internal ObjectInfo(DS_SELECTION unmanaged) {
			// PtrToStringUni returns null for a zero pointer, so any of these fields, such as UPN,
			// can be null.
			Name = Marshal.PtrToStringUni(unmanaged.pwzName);
			ADsPath = Marshal.PtrToStringUni(unmanaged.pwzADsPath);
			Class = Marshal.PtrToStringUni(unmanaged.pwzClass);
			UPN = Marshal.PtrToStringUni(unmanaged.pwzUPN);
			flScopeType = unmanaged.flScopeType;
		}
	}
}
