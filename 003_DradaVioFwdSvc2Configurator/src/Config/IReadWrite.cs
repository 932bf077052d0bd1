using System.ComponentModel;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// Declares signature of read/write interface
    /// applied to PropertyDescriptorCollection
    /// </summary>
    public interface IReadWrite
    {
        /// <summary>
        /// PropertyDescriptor collection where the management is needed
        /// </summary>
        PropertyDescriptorCollection Properties { get; set; }

        #region Exposed event...
        /// <summary>
        /// Performs management of provided properties collection
        /// </summary>
        event System.EventHandler<ReadWriteEventArgs> ReadOnlyManagement;
        #endregion

        #region Read-only property used by event handler...
        /// <summary>
        /// Flag telling to disallow writes to provided collection
        /// </summary>
        bool ReadOnly { get; }
        #endregion
    }
}
