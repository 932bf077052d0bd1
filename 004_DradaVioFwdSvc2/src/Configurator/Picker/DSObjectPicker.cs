/*
 * Wraps the Windows directory object picker COM dialog as a WinForms CommonDialog for choosing
 * users, groups, computers or contacts. Construction and Reset fill a DSOP_INIT_INFO and one scope
 * entry with user-only defaults, and put the scope entry in unmanaged memory that Dispose frees.
 * Public properties edit these structures and set _mustInit. The static Select helpers adjust the
 * filters, show the dialog and return the first selected ObjectInfo, or null when the result is
 * not OK. ObjectInfo copies the strings of one native selection record into managed fields.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.DirectoryServices;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
	/// <summary>
	/// Object picker dialog.
	/// </summary>
	public partial class DSObjectPicker : CommonDialog
	{
		#region Interop

		private const string CFSTR_DSOP_DS_SELECTION_LIST = "CFSTR_DSOP_DS_SELECTION_LIST";
		[DllImport("User32.Dll", CharSet=CharSet.Ansi)]
		private static extern int RegisterClipboardFormat(string lpszFormat);
		// Read when the dialog runs, not at type load: user32 exists only on Windows.
		static short ClipboardFormatId { get { return (short)RegisterClipboardFormat(CFSTR_DSOP_DS_SELECTION_LIST); } }

		[DllImport("kernel32.Dll")]
		private static extern IntPtr GlobalLock(IntPtr hMem);
		[DllImport("kernel32.dll")]
		private static extern int GlobalUnlock(IntPtr hMem);
		/// <summary>
		/// PreserveSig=false turns a failing HRESULT into a thrown exception instead of a return
		/// value.
		/// </summary>
		[DllImport("ole32.dll", PreserveSig=false)]
		private static extern void ReleaseStgMedium(ref System.Runtime.InteropServices.ComTypes.STGMEDIUM medium);
		/// <summary>
		/// An IUnknown-based COM interface is called through its vtable, so Initialize and
		/// InvokeDialog must stay in this order.
		/// </summary>
		[ComImport]
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		[Guid("0C87E64E-3B7A-11D2-B9E0-00C04FD8DBF7")]
		interface IDSObjectPicker
		{
			void Initialize([In] ref DSOP_INIT_INFO InitInfo);
			void InvokeDialog
			(
				[In] IntPtr hwndParent,
				ref System.Runtime.InteropServices.ComTypes.IDataObject ppdoSelection
			);
		}
		#endregion

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Registers the picker with the container so it is disposed together with it.
		/// </summary>
		public DSObjectPicker(IContainer container)
			: this()
		{
			container.Add(this);
		}

		public DSObjectPicker()
		{
			InitializeComponent();
			InitCOMData();
		}

		/// <summary>
		/// Restores the defaults: an empty target computer name, one scope entry whose starting
		/// scope is the target computer plus the joined uplevel domain, users as the only filter in
		/// every mode, and no extra attributes fetched.
		/// </summary>
		private unsafe void InitCOMData()
		{
			_mustInit = true;
			_initInfo.cbSize = Marshal.SizeOf(_initInfo);
			_initInfo.pwzTargetComputer = "";
			// Counts the entries at aDsScopeInfos; only one entry is allocated below, so this must
			// stay 1.
			_initInfo.cDsScopeInfos = 1;
			_initInfo.cAttributesToFetch = 0;
			_initInfo.apwzAttributeNames = IntPtr.Zero;
			_initInfo.flOptions = DSOP_FLAG.DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK;

			// The scope entry is built here as a managed struct and copied by value into the
			// unmanaged buffer at the end, so later edits to _scopeInitInfo reach the buffer only
			// when it is copied again.
			_scopeInitInfo.cbSize = Marshal.SizeOf(_scopeInitInfo);
			_scopeInitInfo.pwzADZPath = IntPtr.Zero;
			_scopeInitInfo.pwzDcName = IntPtr.Zero;
			_scopeInitInfo.hr = IntPtr.Zero;
			_scopeInitInfo.flType = DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_TARGET_COMPUTER | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN;
			_scopeInitInfo.flScope = DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_STARTING_SCOPE;
			_scopeInitInfo.FilterFlags.flDownlevel = DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_USERS;
			_scopeInitInfo.FilterFlags.Uplevel.flBothModes = DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS;
			_scopeInitInfo.FilterFlags.Uplevel.flMixedModeOnly = DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS;
			_scopeInitInfo.FilterFlags.Uplevel.flNativeModeOnly = DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS;

			// The scope entry lives in unmanaged memory, which the garbage collector does not move:
			// allocated once, freed at Dispose.
			if (_initInfo.aDsScopeInfos == null)
				_initInfo.aDsScopeInfos = (DSOP_SCOPE_INIT_INFO*)Marshal.AllocHGlobal(Marshal.SizeOf(_scopeInitInfo));
			*_initInfo.aDsScopeInfos = _scopeInitInfo;
		}

		private void InitializeComponent()
		{
			components = new Container();
		}

		/// <summary>
		/// The buffer pointer is already set, so Reset reuses the same buffer and only overwrites
		/// its contents with the defaults.
		/// </summary>
		public override void Reset()
		{
			InitCOMData();
		}

		protected override unsafe void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				_instance = null;
			}
			// Runs outside the disposing check, so the unmanaged buffer is also freed on the
			// finalizer path; nulling the pointer makes a second Dispose skip the free.
			if (_initInfo.aDsScopeInfos != null)
			{
				Marshal.FreeHGlobal((IntPtr)_initInfo.aDsScopeInfos);
				_initInfo.aDsScopeInfos = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Set to true by construction, by Reset and by every property setter.
		/// </summary>
		private bool _mustInit;
		private DSOP_INIT_INFO _initInfo;
		private IDSObjectPicker _instance;
		private DSOP_SCOPE_INIT_INFO _scopeInitInfo;
		private ObjectInfo[] _selection;
		public DSOP_FLAG Options
		{
			get { return _initInfo.flOptions; }
			set { _mustInit = true; _initInfo.flOptions = value; }
		}
		public string TargetComputer
		{
			get { return _initInfo.pwzTargetComputer; }
			set { _mustInit = true; _initInfo.pwzTargetComputer = value; }
		}
		/// <summary>
		/// The getter reads only the both-modes field, and the setter writes one value to all three
		/// modes. For example, SelectUser's |= reads flBothModes (DSOP_FILTER_USERS), ORs in the
		/// same flag and writes the result to the mixed and native fields as well.
		/// </summary>
		public DSOP_UPLEVEL_FILTER_FLAGS UplevelFilter
		{
			get { return _scopeInitInfo.FilterFlags.Uplevel.flBothModes; }
			set
			{
				_mustInit = true;
				_scopeInitInfo.FilterFlags.Uplevel.flBothModes = value;
				_scopeInitInfo.FilterFlags.Uplevel.flMixedModeOnly = value;
				_scopeInitInfo.FilterFlags.Uplevel.flNativeModeOnly = value;
			}
		}
		public DSOP_DOWNLEVEL_FILTER_FLAGS DownlevelFilter
		{
			get { return _scopeInitInfo.FilterFlags.flDownlevel; }
			set { _mustInit = true; _scopeInitInfo.FilterFlags.flDownlevel = value; }
		}
		public DSOP_SCOPE_TYPE ScopeType
		{
			get { return _scopeInitInfo.flType; }
			set { _mustInit = true; _scopeInitInfo.flType = value; }
		}
		public DSOP_SCOPE_FLAG Scope
		{
			get { return _scopeInitInfo.flScope; }
			set { _mustInit = true; _scopeInitInfo.flScope = value; }
		}
		public ObjectInfo[] SelectedItems
		{
			get { return _selection; }
		}

		/// <summary>
		/// Uses |= so the default users filter stays, and adds groups and well-known principals in
		/// both uplevel and downlevel scopes.
		/// </summary>
		public static ObjectInfo SelectAccount(IWin32Window parent)
		{
			var picker = new DSObjectPicker();
			picker.Scope |= DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS | DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS;
			picker.UplevelFilter |= DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_WELL_KNOWN_PRINCIPALS | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_DL | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_SE;
			picker.DownlevelFilter |= DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_USERS | DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS | DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS | DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_ALL_WELLKNOWN_SIDS;
			return (picker.ShowDialog(parent) == DialogResult.OK) ? picker.SelectedItems[0] : null;
		}

		public static ObjectInfo SelectUser(IWin32Window parent)
		{
			var picker = new DSObjectPicker();
			picker.Scope |= DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS;
			picker.UplevelFilter |= DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS;
			picker.DownlevelFilter |= DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_USERS;
			return (picker.ShowDialog(parent) == DialogResult.OK) ? picker.SelectedItems[0] : null;
		}

		/// <summary>
		/// Uses = for the scope type and both filters, which drops the default users filter so only
		/// computers are listed. A machine outside a domain gets the workgroup scope instead of the
		/// joined domains.
		/// </summary>
		public static ObjectInfo SelectComputer(IWin32Window parent)
		{
			var picker = new DSObjectPicker();
			if (IsWorkgroupMode)
			{
				picker.ScopeType = DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_WORKGROUP;
			}
			else
			{
				picker.ScopeType = DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN;
			}
			picker.Scope |= DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_WANT_PROVIDER_WINNT | DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_COMPUTERS;
			picker.UplevelFilter = DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_COMPUTERS;
			picker.DownlevelFilter = DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_COMPUTERS;
			return (picker.ShowDialog(parent) == DialogResult.OK) ? picker.SelectedItems[0] : null;
		}

		/// <summary>
		/// Even Scope is replaced with =, so the default starting-scope flag is dropped and only
		/// the contacts default filter remains.
		/// </summary>
		public static ObjectInfo SelectContact(IWin32Window parent)
		{
			var picker = new DSObjectPicker();
			picker.ScopeType = DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_GLOBAL_CATALOG;
			picker.Scope = DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_CONTACTS;
			picker.UplevelFilter = DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_CONTACTS;
			picker.DownlevelFilter = DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_EXCLUDE_BUILTIN_GROUPS;
			return (picker.ShowDialog(parent) == DialogResult.OK) ? picker.SelectedItems[0] : null;
		}

		/// <summary>
		/// Binds the default directory entry. An empty name, or any exception while binding, counts
		/// as workgroup mode.
		/// </summary>
		static bool IsWorkgroupMode
		{
			get
			{
				try
				{
					using (var rootDSE = new DirectoryEntry(null))
					{
						return String.IsNullOrEmpty(rootDSE.Name);
					}
				}
				catch { return true; }
			}
		}
	}

	public class ObjectInfo
	{
		public readonly string ADsPath, Class, Name, UPN;
		public readonly DSOP_SCOPE_TYPE flScopeType;
		/// <summary>
		/// Marshal.PtrToStringUni returns null for a zero pointer, so any string the native record
		/// leaves unset becomes null here.
		/// </summary>
		internal ObjectInfo(DS_SELECTION @unmanaged)
		{
			Name = Marshal.PtrToStringUni(@unmanaged.pwzName);
			ADsPath = Marshal.PtrToStringUni(@unmanaged.pwzADsPath);
			Class = Marshal.PtrToStringUni(@unmanaged.pwzClass);
			UPN = Marshal.PtrToStringUni(@unmanaged.pwzUPN);
			flScopeType = @unmanaged.flScopeType;
		}
	}
}
