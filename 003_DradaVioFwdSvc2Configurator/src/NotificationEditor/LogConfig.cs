/*
 * Holds the notification log settings that XmlSerializer reads and writes as a "log" element. The
 * element's attributes hold the enabled flag, the file name prefix and suffix, the folder and the
 * keep-days count. Its child elements hold one line template per change kind. The constructor
 * fills each public property from its DefaultValueAttribute by reflection, so a new instance
 * already carries the defaults before any XML is read. KeepDays and CleanupEnabled share state:
 * assigning KeepDays recomputes the cleanup flag, and the flag itself is never serialized.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Reflection;

namespace DradaVio.FwdSvc2.Configurator.NotificationEditor
{
    [DataObject]
    [XmlRoot("log", Namespace = "http://mirazo.com/fwdsvc2/NotificationConfigLog.xsd")]
    public sealed class LogConfig
    {
        #region Instance Fields

        private string _created;
        private string _deleted;
        private string _renamed;
        private string _changed;
        private bool _enabled;
        private string _logFileNamePrefix;
        private string _logFileNameSuffix;
        private string _logFolder;
        private int _keepDays;
        private bool _cleanupEnabled;

        #endregion

        #region Ctor

        public LogConfig()
        {
            // Values go through the property setters, so the default KeepDays of 0 also sets
            // _cleanupEnabled to false. LogFolder has no DefaultValue and stays null.
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                DefaultValueAttribute[] attrs = (DefaultValueAttribute[])pi.GetCustomAttributes(typeof(DefaultValueAttribute), false);
                // Only properties that carry exactly one DefaultValueAttribute are set. Passing
                // false means only attributes declared on this class's properties count.
                if (attrs.Length == 1)
                {
                    pi.SetValue(this, attrs[0].Value, null);
                }
            }
        }

        #endregion

        #region Properties

        #region Changed

        /// <summary>
        /// DefaultValue also makes XmlSerializer leave this element out when the value equals the
        /// default template, so only edited templates appear in the file.
        /// </summary>
        [XmlElement("changed")]
        [DefaultValue("{date}\t{time}\tchanged\t{x-label}\t{x-path}\t{c-uri-stem}")]
        public string Changed
        {
            get { return _changed; }
            set { _changed = value; }
        }

        #endregion

        #region Created

        [XmlElement("created")]
        [DefaultValue("{date}\t{time}\tcreated\t{x-label}\t{x-path}\t{c-uri-stem}")]
        public string Created
        {
            get { return _created; }
            set { _created = value; }
        }

        #endregion

        #region Deleted

        [XmlElement("deleted")]
        [DefaultValue("{date}\t{time}\tdeleted\t{x-label}\t{x-path}\t{c-uri-stem}")]    
        public string Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }

        #endregion

        #region Renamed

        /// <summary>
        /// Unlike the other three templates, this one ends with an extra {s-uri-stem} field after
        /// {c-uri-stem}.
        /// </summary>
        [XmlElement("renamed")]
        [DefaultValue("{date}\t{time}\trenamed\t{x-label}\t{x-path}\t{c-uri-stem}\t{s-uri-stem}")]
        public string Renamed
        {
            get { return _renamed; }
            set { _renamed = value; }
        }

        #endregion

        #region Enabled

        [XmlAttribute("enabled")]
        [DefaultValue(false)]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        #endregion

        #region LogFileNameSuffix

        [XmlAttribute("logSuffix")]
        [DefaultValue(".log")]
        public string LogFileNameSuffix
        {
            get { return _logFileNameSuffix; }
            set { _logFileNameSuffix = value; }
        }

        #endregion

        #region LogFileNamePrefix

        [XmlAttribute("logPrefix")]
        [DefaultValue("fwdsvc")]
        public string LogFileNamePrefix
        {
            get { return _logFileNamePrefix; }
            set { _logFileNamePrefix = value; }
        }

        #endregion

        #region LogFolder

        /// <summary>
        /// With no default, the serializer writes no logFolder attribute until a folder is
        /// assigned, because a null attribute is omitted.
        /// </summary>
        [XmlAttribute("logFolder")]
        public string LogFolder
        {
            get { return _logFolder; }
            set { _logFolder = value; }
        }

        #endregion

        #region KeepDays

        [XmlAttribute("keepDays")]
        [DefaultValue(0)]
        public int KeepDays
        {
            get { return _keepDays; }
            set 
            { 
                _keepDays = value;
                // Any nonzero value, including a negative one, turns cleanup on, and 0 turns it
                // off. For example, KeepDays = 7 gives CleanupEnabled true. XmlSerializer assigns
                // keepDays through this setter, so a loaded instance gets its flag from the file.
                _cleanupEnabled = (value != 0);
            }
        }

        #endregion

        #region CleanupEnabled

        /// <summary>
        /// The flag is not stored, and setting it directly leaves KeepDays unchanged. The two can
        /// therefore disagree until KeepDays is assigned again, and after a reload only KeepDays
        /// decides the flag.
        /// </summary>
        [XmlIgnore]
        public bool CleanupEnabled
        {
            get { return _cleanupEnabled; }
            set { _cleanupEnabled = value; }
        }

        #endregion


        #endregion
    }
}
