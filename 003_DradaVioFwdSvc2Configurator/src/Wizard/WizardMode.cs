namespace DradaVio.FwdSvc2.Configurator.Wizard
{
    /// <summary>
    /// Selects wizard mode to be used
    /// </summary>
    public enum WizardMode
    {
        /// <summary>
        /// No watcher entry is passed. Create a new one...
        /// </summary>
        New,
        /// <summary>
        /// A watcher entry is passed. Edit it...
        /// </summary>
        Edit
    }
}
