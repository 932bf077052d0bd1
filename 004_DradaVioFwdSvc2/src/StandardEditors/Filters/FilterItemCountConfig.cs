/*
 * Editable counterpart of the itemCount filter settings: a count, plus flags for including files,
 * including folders, recursing and starting from the root. Its private type converter maps between
 * this class and itemCount, and Clone copies all five values. Each property raises a change
 * notification through EditableBase when its value changes.
 */
using System;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Gui;
using DradaVio.FwdSvc2.StandardFilters;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.StandardEditors.Attribute;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
  [TypeConverter(typeof(FilterItemCountConfigTypeConverter))]
  public class FilterItemCountConfig : EditableBase, ICloneable, ICloneable<FilterItemCountConfig>
  {
    /// <summary>
    /// The field names and XML member names differ: _files maps to includeFiles and _folders to
    /// includeFolder. Any rename must change both directions of the converter together.
    /// </summary>
    private class FilterItemCountConfigTypeConverter : TypeConverterBaseT<FilterItemCountConfig, itemCount>
    {
      protected override itemCount InternalConvert(FilterItemCountConfig source)
      {
        return new itemCount
        {
          count = source._count,
          includeFiles = source._files,
          includeFolder = source._folders,
          recursive = source._recursive,
          fromRoot = source._fromRoot
        };
      }
      /// <summary>
      /// A null config returns an instance holding just the constructor's populated defaults;
      /// otherwise all five members overwrite them.
      /// </summary>
      protected override FilterItemCountConfig InternalConvert(itemCount config)
      {
        var cfg = new FilterItemCountConfig();
        if (config != null)
        {
          cfg._count = config.count;
          cfg._files = config.includeFiles;
          cfg._folders = config.includeFolder;
          cfg._recursive = config.recursive;
          cfg._fromRoot = config.fromRoot;
        }
        return cfg;
      }
    }

    #region ICloneable Members
    object ICloneable.Clone()
    {
      return Clone();
    }
    #endregion
    
    #region Implementation of ICloneable<out FilterItemCountConfig>
    /// <summary>
    /// Copies the fields directly, so building the clone raises no change notifications.
    /// </summary>
    public FilterItemCountConfig Clone()
    {
      return new FilterItemCountConfig
      {
        _count = _count,
        _folders = _folders,
        _files = _files,
        _recursive = _recursive,
        _fromRoot = _fromRoot
      };
    }
    #endregion
  
    /// <summary>
    /// Defaults are populated before any converter or Clone overwrites the fields.
    /// </summary>
    public FilterItemCountConfig()
    {
      PopulateDefaults(this);
    }

    private long _count;
    public long Count 
    {
      get
      {
        return _count;
      }
      set
      {
        // The string passed to NotifyPropertyChange is the property's own name, so renaming the
        // property means changing it here too.
        if (value != _count)
        {
          _count = value;
          NotifyPropertyChange("Count");
        }
      }
    }

    private bool _folders;
    public bool Folders
    {
      get
      {
        return _folders;
      }
      set
      {
        if (value != _folders)
        {
          _folders = value;
          NotifyPropertyChange("Folders");
        }
      }
    }

    private bool _files;
    public bool Files
    {
      get
      {
        return _files;
      }
      set
      {
        if (value != _files)
        {
          _files = value;
          NotifyPropertyChange("Files");
        }
      }
    }

    private bool _recursive;
    public bool Recursive
    {
      get
      {
        return _recursive;
      }
      set
      {
        if (value != _recursive)
        {
          _recursive = value;
          NotifyPropertyChange("Recursive");
        }
      }
    }

    private bool _fromRoot;
    public bool FromRoot
    {
      get
      {
        return _fromRoot;
      }
      set
      {
        if (value != _fromRoot)
        {
          _fromRoot = value;
          NotifyPropertyChange("FromRoot");
        }
      }
    }
  }
}
