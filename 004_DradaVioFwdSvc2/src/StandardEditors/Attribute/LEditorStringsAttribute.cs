/*
 * Attribute carrying an editor's caption, list label and property grid label, either as literal
 * text or as keys. Each getter checks the flag fixed at construction. When the flag is set, the
 * getter passes the stored value through SR.GetString on every read; otherwise it returns the
 * value unchanged.
 */
using System;

namespace DradaVio.FwdSvc2.StandardEditors.Attribute
{
  public sealed class LEditorStringsAttribute : System.Attribute
  {
    private readonly string _caption;
    private readonly bool _isResourceIds;
    private readonly string _listLabel;
    private readonly string _propertyGridLabel;

    public LEditorStringsAttribute(string caption, string listLabel, string propertyGridLabel, bool isResourceIds)
    {
      this._isResourceIds = isResourceIds;
      this._caption = caption;
      this._listLabel = listLabel;
      this._propertyGridLabel = propertyGridLabel;
    }
    public LEditorStringsAttribute(string caption, string listLabel, string propertyGridLabel)
      : this(caption, listLabel, propertyGridLabel, false)
    { }
    /// <summary>
    /// The caption-only overloads leave both labels null, so ListLabel and PropertyGridLabel return
    /// null unless the flag sends that null on to SR.GetString.
    /// </summary>
    public LEditorStringsAttribute(string caption, bool isResourceIds)
      : this(caption, null, null, isResourceIds)
    { }
    public LEditorStringsAttribute(string caption)
      : this(caption, null, null)
    { }

    public string Caption
    {
      get
      {
        if (_isResourceIds)
          return SR.GetString(_caption);
        return _caption;
      }
    }
    public string ListLabel
    {
      get
      {
        if (_isResourceIds)
          return SR.GetString(_listLabel);
        return _listLabel;
      }
    }
    public string PropertyGridLabel
    {
      get
      {
        if (_isResourceIds)
          return SR.GetString(_propertyGridLabel);
        return _propertyGridLabel;
      }
    }
  }
}
