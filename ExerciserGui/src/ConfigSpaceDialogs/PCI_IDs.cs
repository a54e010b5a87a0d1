/*
 * Gives the partial class PCI_IDs one private string constant that any of its members can use.
 */
using System;
using System.Windows.Forms;
using Agilent.BRARENIA.Protocol.PCI.PciExerciserSession;
using Agilent.BRARENIA.SPT.PCIExpress;
using Agilent.BRARENIA.SPT.PCIExpress.Protocol.Config;
using Agilent.BRARENIA.SPT.PCIExpress.Protocol.Data;
using SPTTools;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs
{
    public partial class PCI_IDs
    {
      /// <summary>
      /// Being const, this fixed text is a compile-time value copied into each place within the
      /// class that uses it.
      /// </summary>
      private const String UNKNOWN = "unknown ...";
    }
}
