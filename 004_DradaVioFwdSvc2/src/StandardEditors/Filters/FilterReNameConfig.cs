/*
 * Editable counterpart of the reName filter settings: a regular expression to match and its
 * replacement, plus a sample input and output for trying them. Only Match and Replace pass through
 * the type converter and Clone; the test values are neither converted nor cloned. GetError reports
 * an empty or invalid pattern or a failing replacement.
 */
using System;
using System.ComponentModel;
using DradaVio.FwdSvc2.CommonRuntime.Gui;
using DradaVio.FwdSvc2.StandardFilters;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.StandardEditors.Attribute;
using System.Text.RegularExpressions;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
  [TypeConverter(typeof(FilterReNameTypeConverter))]
  public class FilterReNameConfig : EditableBase, ICloneable, ICloneable<FilterReNameConfig>
  {
    private class FilterReNameTypeConverter : TypeConverterBaseT<FilterReNameConfig, reName>
    {
      /// <summary>
      /// Both strings are percent-escaped for storage; for example, a b\d becomes a%20b%5Cd. A null
      /// replacement is stored as an empty string.
      /// </summary>
      protected override reName InternalConvert(FilterReNameConfig source)
      {
        return new reName
        {
          match = Uri.EscapeDataString(source._match),
          replace = Uri.EscapeDataString(source._replace ?? String.Empty),
        };
      }
      /// <summary>
      /// A null config or a missing match keeps the defaults. Otherwise the values go through the
      /// property setters, so each one raises a change notification.
      /// </summary>
      protected override FilterReNameConfig InternalConvert(reName config)
      {
        var cfg = new FilterReNameConfig();
        if ((config != null)&&(config.match != null))
        {
          cfg.Match = Uri.UnescapeDataString(config.match);
          cfg.Replace = Uri.UnescapeDataString(config.replace ?? String.Empty);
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
    
    #region Implementation of ICloneable<out FilterReNameConfig>
    /// <summary>
    /// The test values are not copied; the clone keeps what its own constructor populated.
    /// </summary>
    public FilterReNameConfig Clone()
    {
      return new FilterReNameConfig
        {
          _match = Match,
          _replace = Replace,
      };
    }
    #endregion
    
    public FilterReNameConfig()
    {
      PopulateDefaults(this);
    }

    private string _match;
    [DefaultValue(null)]
    public string Match
    {
      get
      {
        return _match;
      }
      // Unlike the count settings, these setters notify on every assignment, even when the value
      // is unchanged.
      set
      {
        _match = value;
        NotifyPropertyChange("Match");
      }
    }

    private string _replace;
    [DefaultValue("")]
    public string Replace
    {
      get
      {
        return _replace;
      }
      set
      {
        _replace = value;
        NotifyPropertyChange("Replace");
      }
    }

    private string _testValue;
    [DefaultValue(@"\folder1\folder2\filename.ext")]
    public string TestValue
    {
      get
      {
        return _testValue;
      }
      set
      {
        _testValue = value;
        NotifyPropertyChange("TestValue");
      }
    }

    private string _testOutputValue;
    public string TestOutputValue
    {
      get
      {
        return _testOutputValue;
      }
      set
      {
        _testOutputValue = value;
        NotifyPropertyChange("TestOutputValue");
      }
    }

    #region Override GetError and GetWarning
    /// <summary>
    /// An empty string means no error. For example, an empty Match gives the empty-match message,
    /// and "[" fails to compile, raising ArgumentException and the invalid-pattern message.
    /// </summary>
    protected override string GetError()
    {
      String res = "";
      if (String.IsNullOrEmpty(_match))
      {
        res = "'Match' cannot be empty";
      }
      else
      {
        try
        {
          var re = new Regex(_match, RegexOptions.Singleline);
          if (re == null)
          {
            throw new ArgumentException("Regular Expression Engine failure");
          }
        }
        catch(ArgumentException)
        {
          res = "'Match' contains invalid search Regular Expression";
        }
      }
      // The replacement is checked only once the pattern compiles and only if it is non-empty, by
      // running it against a fixed sample sentence. Any exception sets the replace message.
      if ((String.IsNullOrEmpty(res)) && (!String.IsNullOrEmpty(_replace)))
      {
        try
        {
          var re = new Regex(_match, RegexOptions.Singleline);
          re.Replace("Mary had a little ponny", _replace);
        }
        catch(Exception)
        {
          res += "'Replace' contains invalid replacement Regular Expression";
        }
      }
      return res;
    }
    #endregion
  }
}
