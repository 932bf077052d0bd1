using System;
using System.IO;
using System.Xml;

namespace DradaVio.FwdSvc2.CommonRuntime.Util
{
	/// <summary>
	/// Xml serializer of a type given at run time.
	/// </summary>
	public class XmlSerializer : System.Xml.Serialization.XmlSerializer
	{
		public XmlSerializer(Type type) : base(type)
		{
		}
	}

	/// <summary>
	/// Typed xml serializer.
	/// </summary>
	public class XmlSerializer<T> : XmlSerializer
	{
		public XmlSerializer() : base(typeof(T))
		{
		}

		public new T Deserialize(XmlReader reader)
		{
			return (T)base.Deserialize(reader);
		}

		public new T Deserialize(Stream stream)
		{
			return (T)base.Deserialize(stream);
		}

		public void Serialize(Stream stream, T value)
		{
			base.Serialize(stream, value);
		}
	}
}
