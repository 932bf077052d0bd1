/*
 * A file mask pairs a mode (wildcard or regular expression) with a pattern string. It can be
 * edited in a property grid, raises change notifications and reports its own validation error. The
 * nested converter maps it to and from the XML config type mask. The static constructor builds the
 * wildcard-invalid character set once from the file-name-invalid set. GetError then checks the
 * pattern against that set in wildcard mode, or compiles it in regex mode.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.CommonRuntime.Gui;
using DradaVio.FwdSvc2.StandardEditors.Attribute;
using DradaVio.FwdSvc2.StandardFilters;

namespace DradaVio.FwdSvc2.StandardEditors.Filters {
    [XmlType("mask", Namespace = "http://mirazo.com/fwdsvc2/StandardFiltersConfig.xsd")]
    [TypeConverter(typeof (FDCMaskTypeConverter))]
    public sealed class FDCMask : EditableBase, ICloneable, ICloneable<FDCMask> {
        private static readonly char[] _invalidWildcardChars;

        // The Windows set: on Mono, Path.GetInvalidFileNameChars gives only NUL and '/'.
        private static readonly char[] _invalidFileNameChars = "\"<>|:*?\\/\0\x01\x02\x03\x04\x05\x06\x07\b\t\n\x0b\f\r\x0e\x0f\x10\x11\x12\x13\x14\x15\x16\x17\x18\x19\x1a\x1b\x1c\x1d\x1e\x1f".ToCharArray();

        /// <summary>
        /// Copies every file-name-invalid character except '*' and '?', which are legal in
        /// wildcards. The array is sized Length - 2 because each of those two characters appears
        /// exactly once in the source set, so an N-character set yields N - 2 entries and no slot
        /// is left unfilled.
        /// </summary>
        static FDCMask() {
            _invalidWildcardChars = new char[_invalidFileNameChars.Length - 2];
            int index = 0;
            foreach (char ch in _invalidFileNameChars) {
                switch (ch) {
                    case '*':
                    case '?':
                        continue;

                    default:
                        _invalidWildcardChars[index++] = ch;
                        break;
                }
            }
        }

        private FDCMaskMode _mode;
        private string _value;

        /// <summary>
        /// _value is assigned after PopulateDefaults, so a new mask always starts with the pattern
        /// "*.*", whatever that call sets.
        /// </summary>
        public FDCMask() {
            PopulateDefaults(this);
            _value = "*.*"; // not a DefaultValue: the serializer would leave it out, and the filter needs it
        }

        [XmlAttribute("mode")]
        [LDisplayName("Mask_Mode")]
        [LDescription("Mask_Mode_Description")]
        [DisplayInListEditor]
        [DefaultValue(FDCMaskMode.Wildcard)]
        [LCategory("CategoryName_Main")]
        public FDCMaskMode Mode {
            get { return _mode; }
            // Notifies only on a real change, so assigning the current mode again raises no event.
            set {
                if (_mode != value) {
                    _mode = value;
                    NotifyPropertyChange("Mode");
                }
            }
        }

        [LCategory("CategoryName_Main")]
        [LDisplayName("Mask_Value")]
        [LDescription("Mask_Value_Description")]
        [XmlAttribute("value")]
        public string Value {
            get { return _value; }
            set {
                // String != compares contents, so assigning an equal string raises no
                // notification.
                if (_value != value) {
                    _value = value;
                    NotifyPropertyChange("Value");
                }
            }
        }

        #region ICloneable<FDCMask> Members

        object ICloneable.Clone() {
            return Clone();
        }

        /// <summary>
        /// Writes the fields directly rather than through the setters, so the copy raises no change
        /// notifications. The constructor's "*.*" default is overwritten here.
        /// </summary>
        public FDCMask Clone() {
            var instance = new FDCMask();
            instance._mode = _mode;
            instance._value = _value;
            return instance;
        }

        #endregion

        /// <summary>
        /// Returns null when the mask is valid, otherwise a localized message. For example, regex
        /// "[a-" fails to compile and gives the regex error. Wildcard "*.txt" passes, while
        /// wildcard "a/b" fails because '/' is in the invalid set.
        /// </summary>
        protected override string GetError() {
            if (string.IsNullOrEmpty(_value)) {
                return SR.GetString("DataError_InvalidMaskValue");
            }

            if (_mode == FDCMaskMode.Regex) {
                try {
                    // The Regex instance exists only to test that the pattern parses; an invalid
                    // pattern throws ArgumentException.
                    new Regex(_value);
                    return null;
                }
                catch (System.ArgumentException) {
                    return SR.GetString("DataError_InvalidMaskValueRegex");
                }
            }
            else {
                return (_value.IndexOfAny(_invalidWildcardChars) == -1) ? null : SR.GetString("DataError_InvalidMaskValueWildcard");
            }
        }

        public override string ToString() {
            // The mode text comes from the converter registered on FDCMaskMode, so the result
            // looks like "<mode text>=*.*".
            var mode = TypeDescriptor.GetConverter(typeof (FDCMaskMode)).ConvertToString(_mode);
            return string.Format("{0}={1}", mode, _value);
        }

        private sealed class FDCMaskTypeConverter : TypeConverterBaseT<FDCMask, mask> {
            protected override mask InternalConvert(FDCMask source) {
                var config = new mask();
                config.value = source.Value;
                // Resolves to FDCMaskModeTypeConverter through the attribute on the enum and turns
                // the editor mode into the config's actionType.
                config.mode = (actionType)TypeDescriptor.GetConverter(typeof (FDCMaskMode)).ConvertFrom(source.Mode);
                return config;
            }

            /// <summary>
            /// A null config yields null rather than a default mask; the collection converter skips
            /// such nulls.
            /// </summary>
            protected override FDCMask InternalConvert(mask config) {
                FDCMask source = null;
                if (config != null) {
                    source = new FDCMask();
                    source.Value = config.value;
                    source.Mode = (FDCMaskMode)TypeDescriptor.GetConverter(typeof (FDCMaskMode)).ConvertFrom(config.mode);
                }

                return source;
            }
        }
    }
}
