/*
 * An ordered list of masks that inherits per-item error reporting from ListWithDataErrorInfo. Its
 * nested converter maps the list to and from the config type downloadCompleted, which holds a mask
 * array, and delegates each element to the FDCMask converter. The same converter exposes every
 * item to a property grid as an indexed property, so each mask can be edited in place.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.CommonRuntime.Gui;
using DradaVio.FwdSvc2.StandardFilters;

namespace DradaVio.FwdSvc2.StandardEditors.Filters {
    [TypeConverter(typeof (FDCMaskCollectionTypeConverter))]
    [XmlRoot("downloadCompleted", Namespace = "http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    public class FDCMaskCollection : ListWithDataErrorInfo<FDCMask> {
        public FDCMaskCollection() {}
        public FDCMaskCollection(IList<FDCMask> masks) : base(masks) {}

        /// <summary>
        /// Localized text the base list supplies when an item reports an error.
        /// </summary>
        protected override string ErrorItemFormatString {
            get { return SR.GetString("DataError_InvalidMask"); }
        }

        private sealed class FDCMaskCollectionTypeConverter : TypeConverterBaseT<FDCMaskCollection, downloadCompleted> {
            /// <summary>
            /// An empty list converts to a null config rather than an empty array. The reverse
            /// conversion turns null back into an empty list, so an empty list still round-trips.
            /// </summary>
            protected override downloadCompleted InternalConvert(FDCMaskCollection source) {
                downloadCompleted config = null;

                if (source.Count > 0) {
                    TypeConverter maskConverter = TypeDescriptor.GetConverter(typeof (FDCMask));

                    config = new downloadCompleted();
                    config.mask = new mask[source.Count];

                    for (int i = 0; i < source.Count; i++) {
                        // ConvertFrom with an FDCMask produces a mask through FDCMask's nested
                        // converter.
                        config.mask[i] = (mask)maskConverter.ConvertFrom(source[i]);
                    }
                }

                return config;
            }

            /// <summary>
            /// Never returns null; a null config or a null mask array gives an empty list. Null
            /// results from item conversion are dropped, so the list can hold fewer items than the
            /// array.
            /// </summary>
            protected override FDCMaskCollection InternalConvert(downloadCompleted config) {
                var destination = new FDCMaskCollection();

                if (config != null && config.mask != null) {
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof (FDCMask));

                    foreach (mask m in config.mask) {
                        FDCMask c = (FDCMask)converter.ConvertFrom(m);
                        if (c != null) {
                            destination.Add(c);
                        }
                    }
                }

                return destination;
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
                return true;
            }

            /// <summary>
            /// Builds one descriptor per index from Count at the time of the call. For example,
            /// three masks give properties named "[0]", "[1]" and "[2]".
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes) {
                var f = (FDCMaskCollection)value;

                var propertyDescriptors = new List<FDCMaskCollectionItemPropertyDescriptor>();
                for (int i = 0; i < f.Count; i++) {
                    var propertyDescriptor = new FDCMaskCollectionItemPropertyDescriptor(i);
                    propertyDescriptors.Add(propertyDescriptor);
                }

                var collection = new PropertyDescriptorCollection(propertyDescriptors.ToArray());
                return collection;
            }

            private sealed class FDCMaskCollectionItemPropertyDescriptor : SimplePropertyDescriptor {
                private readonly int _index;

                /// <summary>
                /// The property name keeps the zero-based index, while DisplayName shows it
                /// one-based, so index 0 appears as "#1".
                /// </summary>
                public FDCMaskCollectionItemPropertyDescriptor(int index) : base(typeof (FDCMaskCollection), "[" + index + "]", typeof (FDCMask), null) {
                    _index = index;
                }

                public override string DisplayName {
                    get { return string.Format("{0} #{1}", SR.GetString("DisplayName_Mask"), _index + 1); }
                }

                public override string Description {
                    get { return SR.GetString("Description_Mask"); }
                }

                public override object GetValue(object component) {
                    var list = (FDCMaskCollection)component;
                    return list[_index];
                }

                /// <summary>
                /// Replaces the list element at the stored index with the edited mask.
                /// </summary>
                public override void SetValue(object component, object value) {
                    var list = (FDCMaskCollection)component;
                    list[_index] = (FDCMask)value;
                }
            }
        }
    }
}
