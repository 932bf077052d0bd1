/*
 * Treats the constructor's text as a key and, on the first read of Description, replaces the
 * stored description with SR.GetString of that key.
 */
using System;
using System.ComponentModel;
using System.Text;

namespace DradaVio.FwdSvc2.Configurator.Attribute
{
    internal sealed class LDescriptionAttribute : DescriptionAttribute
    {
        private bool replaced = false;

        public LDescriptionAttribute(string description)
            : base(description)
        { }

        public override string Description
        {
            get
            {
                // The flag makes the swap happen only once, so later reads return the stored
                // result without passing it through SR.GetString again.
                if (!replaced)
                {
                    replaced = true;
                    DescriptionValue = SR.GetString(base.Description);
                }
                return base.Description;
            }
        }
    }
}
