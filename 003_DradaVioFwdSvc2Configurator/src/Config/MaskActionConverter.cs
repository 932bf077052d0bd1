/*
 * Converts between the configurator's MaskAction enum and the XML-bound action enum in both
 * directions, by overriding the two conversion hooks of EnumTypeConverterBaseT. Each direction
 * maps Include and Exclude one-to-one. Any other value throws ArgumentOutOfRangeException, so a
 * member added to either enum needs a case in both switches.
 */
using System;
using DradaVio.FwdSvc2.Config.Xml;
using DradaVio.FwdSvc2.Configurator.Generic;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    internal sealed class MaskActionConverter : EnumTypeConverterBaseT<MaskAction, action>
    {
        #region Ctor

        public MaskActionConverter(Type type)
            : base(type)
        {
        }

        #endregion

        #region EnumTypeConverterBaseT<MaskAction,action> Members

        protected override MaskAction InternalConvert(action source)
        {
            switch (source)
            {
                case action.include:
                    return MaskAction.Include;

                case action.exclude:
                    return MaskAction.Exclude;

                default:
                    // Reached only by values outside the two named members, such as an integer
                    // cast to action.
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override action InternalConvert(MaskAction source)
        {
            switch (source)
            {
                case MaskAction.Include:
                    return action.include;

                case MaskAction.Exclude:
                    return action.exclude;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
