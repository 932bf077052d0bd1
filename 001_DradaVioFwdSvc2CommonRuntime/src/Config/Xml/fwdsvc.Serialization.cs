/*
 * The schema classes travel over remoting, and XmlElement is not serializable: filter and
 * notification carry their settings element as its XML text instead.
 */
namespace DradaVio.FwdSvc2.Config.Xml {
    using System;
    using System.Runtime.Serialization;
    using System.Xml;

    public partial class filter : ISerializable {
        /// <summary>
        /// Declaring the deserialization constructor removes the implicit default one, and
        /// XmlSerializer needs a public parameterless constructor.
        /// </summary>
        public filter() {
        }

        /// <summary>
        /// Reads back the keys GetObjectData wrote; a null "any" restores a null Any.
        /// </summary>
        protected filter(SerializationInfo info, StreamingContext context) {
            type = info.GetString("type");
            Any = ToElement(info.GetString("any"));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("type", type);
            info.AddValue("any", Any == null ? null : Any.OuterXml);
        }

        /// <summary>
        /// Parses the text into an element of a new XmlDocument. Null passes through as null, and
        /// malformed text makes LoadXml throw.
        /// </summary>
        internal static XmlElement ToElement(string xml) {
            if (xml == null) {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }
    }

    public partial class notification : ISerializable {
        public notification() {
        }

        protected notification(SerializationInfo info, StreamingContext context) {
            type = info.GetString("type");
            Any = filter.ToElement(info.GetString("any"));
            // The nested filters object is stored as a value, so the formatter serializes it along
            // with its filter items.
            filters = (filters)info.GetValue("filters", typeof(filters));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("type", type);
            info.AddValue("any", Any == null ? null : Any.OuterXml);
            info.AddValue("filters", filters);
        }
    }
}
