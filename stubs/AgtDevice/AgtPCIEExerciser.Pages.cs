// Stand-in part for the exerciser device interface: the traffic-class to virtual-channel
// mapping the TC/VC mapping page reads and writes. Values are kept per port and traffic class
// (default VC 0) in the same register table as the other Set/Get pairs of this stand-in.
namespace AgtPCIE
{
    public partial interface IAgtPCIEExerciser
    {
        void TCVCMappingSet(int porthandle, int tc, int vc);
        int TCVCMappingGet(int porthandle, int tc);
    }

    public partial class AgtPCIEExerciserClass
    {
        public void TCVCMappingSet(int porthandle, int tc, int vc) { Set(porthandle, "TCVCMapping", tc, 0, vc); }
        public int TCVCMappingGet(int porthandle, int tc) { return Get(porthandle, "TCVCMapping", tc, 0); }
    }
}
