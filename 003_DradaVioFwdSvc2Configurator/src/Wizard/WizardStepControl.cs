using System;
using System.ComponentModel;
using System.Windows.Forms;

using DradaVio.FwdSvc2.Configurator.Config;

namespace DradaVio.FwdSvc2.Configurator.Wizard
{
    /// <summary>
    /// Base of the wizard steps: binds its controls through bindingSource to the watched item the
    /// wizard edits, reports the buttons it wants through ButtonStateChanged, and names in
    /// _errorSource the control that failed validation.
    /// </summary>
    public class WizardStepControl : UserControl
    {
        #region Fields...
        /// <summary>
        /// Resource keys of the header lines for each mode; the steps set them before
        /// InitializeComponent.
        /// </summary>
        protected string _headerNew;
        protected string _headerEdit;
        protected string _subHeaderNew;
        protected string _subHeaderEdit;

        /// <summary>
        /// The control the wizard focuses when the step fails validation.
        /// </summary>
        protected Control _errorSource;

        protected BindingSource bindingSource;
        protected ErrorProvider errorProvider;

        private IContainer _baseComponents;
        private WizardMode _mode;
        #endregion

        #region Construction and disposition...
        public WizardStepControl()
        {
            _baseComponents = new Container();
            bindingSource = new ItemBindingSource(_baseComponents);
            // An item from the start, so the steps' bindings and nested binding sources (DataMember
            // Changes, Masks) resolve before the wizard hands over the item it edits.
            DataSource = new WatchedItem();
            errorProvider = new ErrorProvider(_baseComponents);
            errorProvider.ContainerControl = this;
            Size = new System.Drawing.Size(496, 250);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _baseComponents != null)
            {
                _baseComponents.Dispose();
                _baseComponents = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public interface...
        public event EventHandler<WizardButtonsEventArgs> ButtonStateChanged;

        public WizardMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public string Header
        {
            get { return SR.GetString(_mode == WizardMode.New ? _headerNew : _headerEdit); }
        }

        public string SubHeader
        {
            get { return SR.GetString(_mode == WizardMode.New ? _subHeaderNew : _subHeaderEdit); }
        }

        /// <summary>
        /// The watched item the step's controls are bound to; held in a one-item BindingList,
        /// which reports the item's property changes as CurrentItemChanged.
        /// </summary>
        public object DataSource
        {
            set { bindingSource.DataSource = new BindingList<WatchedItem>(new WatchedItem[] { (WatchedItem)value }); }
        }

        /// <summary>
        /// Runs the step's Validating handlers; on failure focuses the control they named.
        /// </summary>
        public bool ValidateStep()
        {
            _errorSource = null;
            bool valid = ValidateChildren(ValidationConstraints.Enabled);
            if (!valid && _errorSource != null)
            {
                _errorSource.Focus();
            }
            return valid;
        }
        #endregion

        #region Implementation...
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected void InvokeButtonStateChanged(WizardButtonsEventArgs e)
        {
            EventHandler<WizardButtonsEventArgs> handler = ButtonStateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
