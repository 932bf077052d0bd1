/*
 * Models one include-or-exclude filter rule whose pattern is a wildcard or a regular expression,
 * and validates the pattern according to that mode. Property setters raise change notifications,
 * GetError reports whether the pattern is usable, and ToString builds a one-line summary. The
 * nested converter maps the rule to and from the XML mask element, translating both enums through
 * their registered type converters.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DradaVio.FwdSvc2.Configurator.Attribute;
using DisplayInListEditorAttribute = DradaVio.FwdSvc2.CommonRuntime.Gui.DisplayInListEditorAttribute;
using DradaVio.FwdSvc2.Configurator.Generic;
using Xml = DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// Represents filter mask.
    /// </summary>
    [TypeConverter(typeof(MaskTypeConverter))]
    internal sealed class Mask : Base, ICloneable<Mask>
    {
        /// <summary>
        /// Holds the characters a wildcard pattern may not contain; filled once by the static
        /// constructor before any instance exists.
        /// </summary>
        private static readonly char[] _invalidWildcardChars;
        /// <summary>
        /// The characters Windows forbids in file names (Path.GetInvalidFileNameChars on Windows;
        /// on Linux it lists only NUL and '/').
        /// </summary>
        private static readonly char[] _invalidFileNameChars =
            "\"<>|:*?\\/".ToCharArray().Concat(Enumerable.Range(0, 32).Select(i => (char)i)).ToArray();
        private MaskAction _action;
        private MaskMode _mode;
        private string _value;

        static Mask()
        {
            // The array is two shorter than the invalid file-name list because the loop drops
            // exactly '*' and '?', which remain legal as wildcards.
            _invalidWildcardChars = new char[_invalidFileNameChars.Length - 2];
            var index = 0;
            foreach (var ch in _invalidFileNameChars)
            {
                switch (ch)
                {
                    case '*':
                    case '?':
                        break;

                    default:
                        _invalidWildcardChars[index++] = ch;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets action type.
        /// </summary>
        [LCategory("CategoryName_Main")]
        [LDescription("Mask_Action_Description")]
        [DefaultValue(MaskAction.Include)]
        [DisplayInListEditor]
        [LDisplayName("Mask_Action")]
        public MaskAction Action
        {
            get { return _action; }
            set
            {
                // Notifies only on a real change, so assigning the current value again raises no
                // event.
                if (_action != value)
                {
                    _action = value;
                    NotifyPropertyChange();
                }
            }
        }

        /// <summary>
        /// Gets or sets mode.
        /// </summary>
        [DefaultValue(MaskMode.Wildcard)]
        [DisplayInListEditor]
        [LDisplayName("Mask_Mode")]
        [LDescription("Mask_Mode_Description")]
        [LCategory("CategoryName_Main")]
        public MaskMode Mode
        {
            get { return _mode; }
            set
            {
                if (_mode != value)
                {
                    _mode = value;
                    NotifyPropertyChange();
                }
            }
        }

        /// <summary>
        /// Gets or sets mask value.
        /// </summary>
        [LCategory("CategoryName_Main")]
        [LDisplayName("Mask_Value")]
        [LDescription("Mask_Value_Description")]
        [DefaultValue("*.*")]
        public string Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    NotifyPropertyChange();
                }
            }
        }

        #region ICloneable<Mask> Members

        /// <inheritdoc/>
        public Mask Clone()
        {
            // Copies the fields directly rather than through the setters, so the clone starts
            // without raising any change notification.
            var clone = new Mask();
            clone._action = _action;
            clone._mode = _mode;
            clone._value = _value;

            return clone;
        }

        #endregion

        /// <inheritdoc/>
        protected override string GetError()
        {
            string error;
            // Runs first, so a null or empty pattern reports this error in either mode.
            if (string.IsNullOrEmpty(_value))
            {
                error = SR.GetString("DataError_InvalidMaskValue");
            }
            else if (_mode == MaskMode.Regex)
            {
                try
                {
                    // The constructor parses the pattern and throws ArgumentException on bad
                    // syntax, which is the only purpose of this call.
                    new Regex(_value, RegexOptions.None);
                    error = null;
                }
                catch (ArgumentException)
                {
                    error = SR.GetString("DataError_InvalidMaskValueRegex");
                }
            }
            else if (_value.IndexOfAny(_invalidWildcardChars) != -1)
            {
                error = SR.GetString("DataError_InvalidMaskValueWildcard");
            }
            else
            {
                // Returning null means the pattern is valid in its current mode.
                error = null;
            }
            return error;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Uses the registered converters so the enum names match how they are shown elsewhere;
            // with plain enum names the result reads like "Include Wildcard=*.txt".
            var actionString = TypeDescriptor.GetConverter(typeof(MaskAction)).ConvertToString(_action);
            var modeString = TypeDescriptor.GetConverter(typeof(MaskMode)).ConvertToString(_mode);
            return string.Format("{0} {1}={2}", actionString, modeString, _value);
        }

        /// <summary>
        /// Type converter for <see cref="Mask"/>.
        /// </summary>
        private sealed class MaskTypeConverter : TypeConverterBaseT<Mask, Xml.mask>
        {
            /// <inheritdoc/>
            protected override Xml.mask InternalConvert(Mask source)
            {
                var xml = new Xml.mask();
                xml.value = source.Value;
                // Relies on each enum's converter accepting its own value and returning the
                // matching XML enum; the mode is stored in the XML actionType field.
                xml.action = (Xml.action)TypeDescriptor.GetConverter(typeof(MaskAction)).ConvertFrom(source.Action);
                xml.mode = (Xml.actionType)TypeDescriptor.GetConverter(typeof(MaskMode)).ConvertFrom(source.Mode);

                return xml;
            }

            /// <inheritdoc/>
            protected override Mask InternalConvert(Xml.mask source)
            {
                Mask clrObject = null;
                // A missing XML element yields null instead of a default rule.
                if (source != null)
                {
                    clrObject = new Mask();
                    // Assigns through the properties, so the new object raises change
                    // notifications as each field is set.
                    clrObject.Value = source.value;
                    clrObject.Action = (MaskAction)TypeDescriptor.GetConverter(typeof(MaskAction)).ConvertFrom(source.action);
                    clrObject.Mode = (MaskMode)TypeDescriptor.GetConverter(typeof(MaskMode)).ConvertFrom(source.mode);
                }
                return clrObject;
            }
        }
    }
}
