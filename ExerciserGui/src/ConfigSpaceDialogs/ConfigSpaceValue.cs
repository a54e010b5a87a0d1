/*
 * Declares what a config-space value control exposes: dword offset and position mask, owning
 * capability, an enable flag, a refresh call and three change events.
 */
using System;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs
{
    public interface ConfigSpaceValue
    {
        void updateValue();
        long DWOffset { set; get; }
        long DWPosMask { set; get; }
        ConfigSpaceCapability CSCapability { set; get; }
        bool EnabledAllowed { set; get; }

        // define events with EventHandlers (delegates)
        event EventHandler NewValueWritten;
        event EventHandler NewMaskWritten;
        event EventHandler ValueMaskUpdated;
    }
}
