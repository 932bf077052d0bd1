/*
 * Provides the third wizard page, where a list editor bound to the Masks property of the shared
 * bindingSource does all editing; the page wires no handlers, so it never re-sends the button
 * state itself.
 */
using DradaVio.FwdSvc2.Configurator.Config;

namespace DradaVio.FwdSvc2.Configurator.Wizard
{
    /// <summary>
    /// Collects watcher parameters
    /// </summary>
	public partial class WizardStep3: WizardStepControl
	{
		#region Properties...
		#endregion
		#region Construction and disposition...
        /// <summary>
        /// Initializes the class instance
        /// </summary>
        public WizardStep3()
		{
			// Header keys for new and edit modes, set before InitializeComponent as on the other
			// pages.
			_headerNew = "Wizard_HeaderStep3New";
			_headerEdit = "Wizard_HeaderStep3Edit";
			_subHeaderNew = "Wizard_SubHeaderStep3New";
			_subHeaderEdit = "Wizard_SubHeaderStep3Edit";

			InitializeComponent();
		}
		#endregion
		#region Event handlers...
		#endregion
		#region Public interface...
		#endregion
		#region Data...
		#endregion
		#region Implementation...
		#endregion
		#region Auxillary functions...
		#endregion
	}
}
