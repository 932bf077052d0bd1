using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
  /// <summary>
  /// Edits the masks of the "download completed" filter: the list, + and - buttons, and a
  /// property grid for the selected mask. OK keeps the dialog open while a mask has an error.
  /// </summary>
  class DownloadCompletedForm : Form
  {
    private readonly ListBox _list = new ListBox();
    private readonly PropertyGrid _grid = new PropertyGrid();
    private FDCMaskCollection _config = new FDCMaskCollection();

    public DownloadCompletedForm()
    {
      var add = new Button { Text = "+", Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(348, 12), Size = new Size(24, 23) };
      var remove = new Button { Text = "-", Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(348, 41), Size = new Size(24, 23) };
      var ok = new Button { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(216, 297) };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(297, 297) };
      add.Click += (s, e) => { _list.SelectedItem = _config.AddNew(); };
      remove.Click += (s, e) => { if (_list.SelectedItem != null) _config.Remove((FDCMask)_list.SelectedItem); };
      ok.Click += OnOKClick;
      _list.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _list.Location = new Point(12, 12);
      _list.Size = new Size(330, 108);
      _list.SelectedIndexChanged += (s, e) => { _grid.SelectedObject = _list.SelectedItem; };
      _grid.PropertyValueChanged += (s, e) =>
      {
        // Mono's list box keeps the old text of a changed item; listing the masks anew shows it.
        int index = _list.SelectedIndex;
        _config.ResetBindings();
        _list.SelectedIndex = index;
      };
      _grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _grid.Location = new Point(12, 126);
      _grid.Size = new Size(360, 161);
      _grid.ToolbarVisible = false;
      AcceptButton = ok;
      CancelButton = cancel;
      ClientSize = new Size(384, 332);
      Controls.AddRange(new Control[] { _list, add, remove, _grid, ok, cancel });
      MinimizeBox = false;
      MaximizeBox = false;
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Download Completed Filter Configuration";
    }

    public FDCMaskCollection Config
    {
      get { return _config; }
      set
      {
        _config = value;
        _list.DataSource = _config;
      }
    }

    private void OnOKClick(object sender, EventArgs e)
    {
      // As a click on OK does first: Mono's grid commits the text in edit when the mouse is
      // pressed elsewhere, and OK by Enter has no such press.
      var press = Message.Create(((Control)sender).Handle, 0x201 /* WM_LBUTTONDOWN */, IntPtr.Zero, IntPtr.Zero);
      Application.FilterMessage(ref press);
      string error = ((IDataErrorInfo)_config).Error;
      if (!string.IsNullOrEmpty(error))
      {
        MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        DialogResult = DialogResult.None;
      }
      else
      {
        DialogResult = DialogResult.OK; // not on the button: Mono closes a dialog as soon as a button sets one
      }
    }
  }
}
