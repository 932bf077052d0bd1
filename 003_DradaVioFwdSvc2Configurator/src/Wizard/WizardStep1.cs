/*
 * Provides the first wizard page, where the folder to watch, the subfolder flag and an optional
 * label are bound to the Path, Recursive and Label properties of the shared bindingSource,
 * updating on each property change. Loading the page and every change to the current item re-send
 * the button state, and leaving the folder box rejects empty or inaccessible paths.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using DradaVio.FwdSvc2.Configurator.Config;

namespace DradaVio.FwdSvc2.Configurator.Wizard
{
    /// <summary>
    /// Collects watcher parameters
    /// </summary>
	public partial class WizardStep1: WizardStepControl
	{
		#region Properties...
        #endregion
        #region Construction and disposition...
        /// <summary>
        /// Initializes the class instance
        /// </summary>
        public WizardStep1()
        {
            // Provide localized headers & sub-headers
            _headerNew = "Wizard_HeaderStep1New";
            _headerEdit = "Wizard_HeaderStep1Edit";
            _subHeaderNew = "Wizard_SubHeaderStep1New";
            _subHeaderEdit = "Wizard_SubHeaderStep1Edit";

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
            tbFolder.Focus();
            ValidateButtonState();
        }

        private void OnClickBrowse(object sender, EventArgs e)
        {
            try
            {
                // Seeds the dialog with whatever is typed; if assigning that text throws, the
                // catch resets it to an empty path so the dialog still opens.
                folderBrowserDialog.SelectedPath = tbFolder.Text;
            }
            catch
            {
                folderBrowserDialog.SelectedPath = string.Empty;
            }
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                tbFolder.Text = folderBrowserDialog.SelectedPath;
            }

            // Runs whether or not the dialog was confirmed and only fills an empty label: for
            // C:\Data\Incoming it takes Incoming, while a root such as C:\ yields an empty name
            // and leaves the label blank.
            if (string.IsNullOrEmpty(tbLabel.Text))
            {
                tbLabel.Text = Path.GetFileName(tbFolder.Text);
            }
        }

        private void OnBindingSourceChanged(object sender, EventArgs e)
        {
            ValidateButtonState();
        }
        #endregion
        #region Public interface...
        #endregion
        #region Data...
        private void ValidateButtonState()
        {
            // Back is always disabled on the first page and Next is enabled only for a non-empty
            // folder text; accessibility is checked in tbFolder_Validating, not here.
            InvokeButtonStateChanged(new WizardButtonsEventArgs(
                // Back button state
                false,
                // Next button state
                !string.IsNullOrEmpty(tbFolder.Text),
                // Finish button state
                null)
                );
        }
        #endregion
        #region Implementation...
        #endregion
        #region Auxillary functions...
        private void tbFolder_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(tbFolder.Text))
            {
                errorProvider.SetError(tbFolder, "Can't be empty");
                // Cancelling the Validating event keeps focus in the folder box until the path
                // passes.
                e.Cancel = true;
            }
            else if (!Manager.Instance.IsPathAccessable(tbFolder.Text))
            {
                errorProvider.SetError(
                    tbFolder,
                    "This path is not accessible.\nPlease check access rights for account the service runs under");
                e.Cancel = true;
            }
            else
            {
                errorProvider.SetError(tbFolder, string.Empty);
            }
            
            if (e.Cancel)
            {
                // Records the folder box in the base-class field whenever either check fails.
                _errorSource = tbFolder;
            }
        }
        #endregion
    }
}
