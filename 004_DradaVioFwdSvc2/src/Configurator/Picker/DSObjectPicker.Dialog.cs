using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
	/// <summary>
	/// Object picker dialog: the part that runs the Windows directory object picker (objsel.dll).
	/// </summary>
	public partial class DSObjectPicker
	{
		/// <summary>
		/// CLSID_DsObjectPicker; creating it is the CoCreateInstance of the picker.
		/// </summary>
		[ComImport]
		[Guid("17D6CCD8-3B7B-11D2-B9E0-00C04FD8DBF7")]
		private class DSObjectPickerClass
		{
		}

		/// <summary>
		/// Shows the picker and reads the selection from CFSTR_DSOP_DS_SELECTION_LIST. Where the
		/// picker cannot be had (no COM, no directory) the user gets a message and no selection.
		/// </summary>
		protected override unsafe bool RunDialog(IntPtr hwndOwner)
		{
			try
			{
				if (_instance == null)
				{
					_instance = (IDSObjectPicker)new DSObjectPickerClass();
					_mustInit = true;
				}
				if (_mustInit)
				{
					// The options set since go to the scope entry's unmanaged memory, whose address
					// does not move.
					*_initInfo.aDsScopeInfos = _scopeInitInfo;
					_instance.Initialize(ref _initInfo);
					_mustInit = false;
				}

				System.Runtime.InteropServices.ComTypes.IDataObject dataObject = null;
				_instance.InvokeDialog(hwndOwner, ref dataObject);
				if (dataObject == null)
				{
					return false; // cancelled
				}

				var format = new FORMATETC
				{
					cfFormat = ClipboardFormatId,
					ptd = IntPtr.Zero,
					dwAspect = DVASPECT.DVASPECT_CONTENT,
					lindex = -1,
					tymed = TYMED.TYMED_HGLOBAL
				};
				STGMEDIUM medium;
				dataObject.GetData(ref format, out medium);
				try
				{
					var list = (DS_SELECTION_LIST*)GlobalLock(medium.unionmember);
					try
					{
						_selection = new ObjectInfo[list->cItems];
						DS_SELECTION* items = &list->aDsSelection;
						for (int i = 0; i < _selection.Length; i++)
						{
							_selection[i] = new ObjectInfo(items[i]);
						}
					}
					finally
					{
						GlobalUnlock(medium.unionmember);
					}
				}
				finally
				{
					ReleaseStgMedium(ref medium);
				}
				return _selection.Length > 0;
			}
			catch (Exception x)
			{
				MessageBox.Show("The directory object picker could not be shown:" + Environment.NewLine + x.Message, "Object Picker", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
	}
}
