using AgtPCIE;
using AgtSession;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;
namespace Agilent.BRARENIA.SPT.PCIExpress.Communication
{
    /// <summary>
    /// Shares the base class name, so callers reach ConnectSession through inheritance.
    /// </summary>
    public class CreateCOMObjects : Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects
    {
        /// <summary>
        /// This returns the AgtPCIEExerciser interface of the connected test session.
        /// </summary>
        /// <returns>AgtPCIEExerciser - a COM class of type AgtPCIEExerciser</returns>
        public static AgtPCIEExerciser GetExerciser()
        {
            AgtPCIEExerciser exerciser = null; //this COM object communicates with the PCI-Express plug-in
            // The string passed to GetInterfaceByName must match the interface name the session
            // exposes. A cast failure throws InvalidCastException rather than returning null.
            exerciser = (AgtPCIEExerciser)((IAgtTestSession)ConnectSession()).GetInterfaceByName("AgtPCIEExerciser");
            return exerciser;
        }
    }
}
