using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DradaVio.FwdSvc2.StandardFilters;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
  /// <summary>
  /// Filter settings dialog: a property grid over the editable wrapper (EditObject). Config is the
  /// XML settings class the filter reads, converted through the wrapper's type converter. OK keeps
  /// the dialog open while the wrapper reports an error.
  /// </summary>
  class FilterConfigForm<EditObject, ConfigObject> : Form where EditObject : class, new()
  {
    protected readonly PropertyGrid _grid = new PropertyGrid();
    protected EditObject _edit = new EditObject();

    public FilterConfigForm()
    {
      var ok = new Button { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(216, 277) };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(297, 277) };
      ok.Click += OnOKClick;
      _grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _grid.Location = new Point(12, 12);
      _grid.Size = new Size(360, 255);
      _grid.ToolbarVisible = false;
      _grid.PropertyValueChanged += (s, e) => OnConfigChanged();
      AcceptButton = ok;
      CancelButton = cancel;
      ClientSize = new Size(384, 312);
      Controls.AddRange(new Control[] { _grid, ok, cancel });
      MinimizeBox = false;
      MaximizeBox = false;
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Filter Configuration";
    }

    public ConfigObject Config
    {
      get { return (ConfigObject)TypeDescriptor.GetConverter(typeof(EditObject)).ConvertTo(_edit, typeof(ConfigObject)); }
      set
      {
        _edit = (EditObject)TypeDescriptor.GetConverter(typeof(EditObject)).ConvertFrom(value);
        OnConfigChanged();
        _grid.SelectedObject = _edit;
      }
    }

    protected virtual void OnConfigChanged()
    {
    }

    private void OnOKClick(object sender, EventArgs e)
    {
      // As a click on OK does first: Mono's grid commits the text in edit when the mouse is
      // pressed elsewhere, and OK by Enter has no such press.
      var press = Message.Create(((Control)sender).Handle, 0x201 /* WM_LBUTTONDOWN */, IntPtr.Zero, IntPtr.Zero);
      Application.FilterMessage(ref press);
      string error = ((IDataErrorInfo)_edit).Error;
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

  class ChangeCountForm : FilterConfigForm<FilterChangeCountConfig, changeCount>
  {
  }

  class ItemCountForm : FilterConfigForm<FilterItemCountConfig, itemCount>
  {
  }

  class ModifiedOnlyForm : FilterConfigForm<FilterModifiedOnlyConfig, modifiedOnly>
  {
  }

  class StillExistsForm : FilterConfigForm<FilterStillExistsConfig, stillExists>
  {
  }

  /// <summary>
  /// Also shows what the expression makes of TestValue in TestOutputValue.
  /// </summary>
  class ReNameForm : FilterConfigForm<FilterReNameConfig, reName>
  {
    protected override void OnConfigChanged()
    {
      string error = ((IDataErrorInfo)_edit).Error;
      _edit.TestOutputValue = string.IsNullOrEmpty(error)
        ? new Regex(_edit.Match, RegexOptions.Singleline).Replace(_edit.TestValue ?? string.Empty, _edit.Replace ?? string.Empty)
        : error;
      _grid.Refresh();
    }
  }
}
