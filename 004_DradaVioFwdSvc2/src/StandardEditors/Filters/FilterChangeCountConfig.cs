/*
 * Editable counterpart of the changeCount filter settings, which hold a count and a time frame.
 * The private type converter maps between this class and changeCount in both directions, and Clone
 * copies the two values into a new instance. The property setters raise a change notification
 * through EditableBase only when the new value differs from the current one.
 */
using System;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Gui;
using DradaVio.FwdSvc2.StandardFilters;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.StandardEditors.Attribute;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
  [TypeConverter(typeof(FilterChangeCountConfigTypeConverter))]
  public class FilterChangeCountConfig : EditableBase, ICloneable, ICloneable<FilterChangeCountConfig>
  {
    private class FilterChangeCountConfigTypeConverter : TypeConverterBaseT<FilterChangeCountConfig, changeCount>
    {
      protected override changeCount InternalConvert(FilterChangeCountConfig source)
      {
        return new changeCount
        {
          count = source._count,
          timeFrame = source.TimeFrame,
        };
      }
      /// <summary>
      /// A null config yields an instance holding only the constructor's populated defaults.
      /// Otherwise only the time of day of timeFrame is kept, placed on today's date: a stored
      /// 01:30:00 read today becomes today at 01:30:00, whatever date was saved.
      /// </summary>
      protected override FilterChangeCountConfig InternalConvert(changeCount config)
      {
        var cfg = new FilterChangeCountConfig();
        if (config != null)
        {
          cfg._count = config.count;
          var dt = DateTime.Now.Date;
          cfg._timeFrame = new DateTime(dt.Year, dt.Month, dt.Day, config.timeFrame.Hour, config.timeFrame.Minute, config.timeFrame.Second, config.timeFrame.Millisecond);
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

    #region Implementation of ICloneable<out FilterChangeCountConfig>
    /// <summary>
    /// Assigns the fields directly, so the copy is built without firing change notifications.
    /// </summary>
    public FilterChangeCountConfig Clone()
    {
      return new FilterChangeCountConfig
      {
        _count = _count,
        _timeFrame = _timeFrame,
      };
    }
    #endregion
  
    public FilterChangeCountConfig()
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
        if (value != _count)
        {
          _count = value;
          NotifyPropertyChange("Count");
        }
      }
    }

    private DateTime _timeFrame;
    public DateTime TimeFrame
    {
      get
      {
        return _timeFrame;
      }
      set
      {
        if (value != _timeFrame)
        {
          _timeFrame = value;
          NotifyPropertyChange("TimeFrame");
        }
      }
    }
  }
}
