using System;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.StandardFilters;

namespace DradaVio.FwdSvc2.StandardEditors.Filters {
    internal sealed class FDCMaskModeTypeConverter : EnumTypeConverterBaseT<FDCMaskMode, actionType> {
        public FDCMaskModeTypeConverter(Type type)
            : base(type) {}

        protected override actionType InternalConvert(FDCMaskMode source) {
            switch (source) {
                case FDCMaskMode.Wildcard:
                    return actionType.wildcard;

                case FDCMaskMode.Regex:
                    return actionType.regex;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override FDCMaskMode InternalConvert(actionType source) {
            switch (source) {
                case actionType.regex:
                    return FDCMaskMode.Regex;

                case actionType.wildcard:
                    return FDCMaskMode.Wildcard;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
