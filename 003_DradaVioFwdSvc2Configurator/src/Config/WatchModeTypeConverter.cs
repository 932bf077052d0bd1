/*
 * Maps the watch mode one to one between the editor's WatchMode and the saved Xml.watchMode, Event
 * to Event and NoEvent to NoEvent, in both directions.
 */
using System;
using DradaVio.FwdSvc2.Configurator.Generic;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// Maps the watch mode between the editor form (WatchMode) and the saved XML form (watchMode).
    /// </summary>
    internal sealed class WatchModeTypeConverter : EnumTypeConverterBaseT<WatchMode, DradaVio.FwdSvc2.Config.Xml.watchMode>
    {
        public WatchModeTypeConverter(Type type)
            : base(type)
        {
        }

        protected override WatchMode InternalConvert(DradaVio.FwdSvc2.Config.Xml.watchMode source)
        {
            switch (source)
            {
                case DradaVio.FwdSvc2.Config.Xml.watchMode.Event:
                    return WatchMode.Event;
                case DradaVio.FwdSvc2.Config.Xml.watchMode.NoEvent:
                    return WatchMode.NoEvent;
                // Any value other than the two named members throws ArgumentOutOfRangeException
                // rather than falling back to a mode.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override DradaVio.FwdSvc2.Config.Xml.watchMode InternalConvert(WatchMode source)
        {
            switch (source)
            {
                case WatchMode.Event:
                    return DradaVio.FwdSvc2.Config.Xml.watchMode.Event;
                case WatchMode.NoEvent:
                    return DradaVio.FwdSvc2.Config.Xml.watchMode.NoEvent;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
