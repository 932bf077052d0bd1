using System;
using System.ComponentModel;

namespace DradaVio.FwdSvc2.Configurator.Attribute
{
    /// <summary>
    /// Display name whose constructor argument is a resource key, translated through SR on first
    /// read; a key with no resource is shown as it is. Also allowed on enum fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Event)]
    internal sealed class LDisplayNameAttribute : DisplayNameAttribute
    {
        private bool replaced = false;

        public LDisplayNameAttribute(string displayName)
            : base(displayName)
        { }

        public override string DisplayName
        {
            get
            {
                if (!replaced)
                {
                    replaced = true;
                    DisplayNameValue = SR.GetString(base.DisplayName) ?? base.DisplayName;
                }
                return base.DisplayName;
            }
        }
    }
}
