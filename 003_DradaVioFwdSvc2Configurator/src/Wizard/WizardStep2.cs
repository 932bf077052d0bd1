/*
 * Provides the second wizard page, where check boxes bound through bsChanges to the Changes object
 * of the current entry choose which changes raise notifications, next to the lock-monitor flag and
 * a recovery wait of 0 to 10000 ms in steps of 100. The Next button follows the error text
 * reported by that Changes object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DradaVio.FwdSvc2.Configurator.Config;

namespace DradaVio.FwdSvc2.Configurator.Wizard
{
    /// <summary>
    /// Collects watcher parameters
    /// </summary>
    public partial class WizardStep2: WizardStepControl
    {
        #region Properties...
        #endregion
        #region Construction and disposition...
        /// <summary>
        /// Initializes the class instance
        /// </summary>
        public WizardStep2()
        {
            // Provide localized headers & sub-headers
            _headerNew = "Wizard_HeaderStep2New";
            _headerEdit = "Wizard_HeaderStep2Edit";
            _subHeaderNew = "Wizard_SubHeaderStep2New";
            _subHeaderEdit = "Wizard_SubHeaderStep2Edit";

            InitializeComponent();
        }
        #endregion
        #region Event handlers...
        /// <summary>
        /// Raises when this control gets shown
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            cbFileName.Focus();
            ValidateButtonState();
        }

        private void bsChanges_CurrentChanged(object sender, EventArgs e)
        {
            ValidateButtonState();
        }
        #endregion
        #region Public interface...
        #endregion
        #region Data...
        private void ValidateButtonState()
        {
            // Next is enabled only while the Changes object's IDataErrorInfo.Error is null or
            // empty, so bsChanges.Current must be a non-null object implementing that interface
            // when this runs.
            InvokeButtonStateChanged(new WizardButtonsEventArgs(
                // Back button state
                true,
                // Next button state
                string.IsNullOrEmpty(((IDataErrorInfo)bsChanges.Current).Error),
                // Finish button state
                null)
                );
        }
        #endregion
        #region Implementation...
        #endregion
        #region Auxillary functions...
        /// <summary>
        /// Handles edits to a flag of the same object, while bsChanges_CurrentChanged covers a
        /// different object becoming current.
        /// </summary>
        private void bsChanges_CurrentItemChanged(object sender, EventArgs e)
        {
            ValidateButtonState();
        }
        #endregion
    }
}
