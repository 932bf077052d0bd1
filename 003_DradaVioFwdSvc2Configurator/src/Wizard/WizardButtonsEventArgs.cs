using System;

namespace DradaVio.FwdSvc2.Configurator.Wizard
{
    /// <summary>
    /// The wizard buttons a step wants enabled; null leaves a button as it is.
    /// </summary>
    public class WizardButtonsEventArgs : EventArgs
    {
        private readonly bool? _back;
        private readonly bool? _next;
        private readonly bool? _finish;

        public WizardButtonsEventArgs(bool? back, bool? next, bool? finish)
        {
            _back = back;
            _next = next;
            _finish = finish;
        }

        public bool? Back
        {
            get { return _back; }
        }

        public bool? Next
        {
            get { return _next; }
        }

        public bool? Finish
        {
            get { return _finish; }
        }
    }
}
