using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.Configurator
{
    /// <summary>
    /// A BindingSource that raises CurrentItemChanged when the current item reports a property
    /// change or the list changes. .NET's BindingSource does so itself; Mono's (6.8) never raises
    /// CurrentItemChanged, and the wizard steps enable their buttons and the list editor its OK
    /// button from that event.
    /// </summary>
    public class ItemBindingSource : BindingSource
    {
        private bool _raised;

        public ItemBindingSource()
        {
        }

        public ItemBindingSource(IContainer container)
            : base(container)
        {
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            _raised = false;
            base.OnListChanged(e);
            bool current = e.ListChangedType != ListChangedType.ItemChanged || e.NewIndex == Position;
            if (!_raised && current && e.ListChangedType != ListChangedType.PropertyDescriptorAdded &&
                e.ListChangedType != ListChangedType.PropertyDescriptorChanged && e.ListChangedType != ListChangedType.PropertyDescriptorDeleted)
            {
                OnCurrentItemChanged(EventArgs.Empty);
            }
        }

        protected override void OnCurrentItemChanged(EventArgs e)
        {
            _raised = true;
            base.OnCurrentItemChanged(e);
        }
    }
}
