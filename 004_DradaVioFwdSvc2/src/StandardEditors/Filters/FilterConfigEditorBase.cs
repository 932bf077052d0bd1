/*
 * Generic base for filter settings editors that turns a settings object of type T into an XML
 * element and back. Subclasses implement Edit, calling Deserialize before showing a form and
 * Serialize after it. One XmlSerializer<T> is shared per closed type T.
 */
using DradaVio.FwdSvc2.CommonRuntime.Util;
using System;
using System.Drawing.Design;
using System.IO;
using System.Xml;

namespace DradaVio.FwdSvc2.StandardEditors.Filters
{
  abstract class FilterConfigEditorBase<T> : UITypeEditor, DradaVio.FwdSvc2.CommonRuntime.Filter.IFilterConfigEditor where T : class, new()
  {
    private static readonly XmlSerializer<T> _xs = new XmlSerializer<T>();

    /// <summary>
    /// Never returns null: a null element, or any exception while reading it, yields a fresh new
    /// T().
    /// </summary>
    internal static T Deserialize(XmlElement configElement)
    {
      T config = null;
      if (configElement != null)
      {
        try
        {
          using (XmlNodeReader r = new XmlNodeReader(configElement))
          {
            config = (T)_xs.Deserialize(r);
          }
        }
        catch (Exception)
        { }
      }
      return config ?? new T();
    }
    internal static XmlElement Serialize(T config)
    {
      XmlElement configElement;
      using (MemoryStream mem = new MemoryStream())
      {
        _xs.Serialize(mem, config);
        // Rewinds the stream so XmlDocument.Load reads the serialized output from its start. The
        // returned root belongs to a new document.
        mem.Position = 0;
        var doc = new XmlDocument();
        doc.Load(mem);
        configElement = doc.DocumentElement;
      }
      return configElement;
    }

    #region IFilterConfigEditor Members
    public abstract bool Edit(string typeName, ref System.Xml.XmlElement configElement, System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider);
    #endregion
  }
}
