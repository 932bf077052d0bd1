using System;
using System.Linq;

namespace DradaVio.FwdSvc2.Configurator.Picker
{
    /// <summary>
    /// Defines flags that control the behavior of the Object Picker dialog box.
    /// </summary>
    [Flags]
    public enum DSOP_FLAG : int
    {
        /// <summary>
        /// The user can select multiple objects in the scope and filter.
        /// </summary>
        DSOP_FLAG_MULTISELECT = 0x00000001,

        /// <summary>
        /// The user can select objects only from the user-designated target computer;
        ///  objects from the joined domain of the target computer cannot be selected.
        /// </summary>
        DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK = 0x00000002
    }
}
