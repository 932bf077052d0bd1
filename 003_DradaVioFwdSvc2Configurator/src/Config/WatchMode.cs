using System.ComponentModel;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// Represents directory monitoring mode
    /// </summary>
    [TypeConverter(typeof(WatchModeTypeConverter))]
    public enum WatchMode
    {
        /// <summary>
        /// Indicates that monitor must rely on event notifications
        /// </summary>
        Event,
        /// <summary>
        /// Indicates that monitor shall enumerate all files each
        /// time to figure out what changes and how. To be used for
        /// corporate environment shared folders accessed via
        /// Google-like search engines, which don't raise the required
        /// events regardless of tons of applications opening them
        /// </summary>
        NoEvent
    }
}
