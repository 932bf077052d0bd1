namespace DradaVio.FwdSvc2.Filter {
    using CommonRuntime.Filter;
    using CommonRuntime.Notification;
    using CommonRuntime.Util;
    using Config.Xml;

    /// <summary>This filter is just a stub.</summary>
    public sealed class FilterCreatedOnly : IFilter {
        /// <summary>
        /// Leaves the entry list unchanged.
        /// </summary>
        public void Process(NotificationEntryList entries) { /*empty*/ }
    }
}
