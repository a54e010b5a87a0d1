// Stand-in for the device's control interface (AgtPCIE.AgtPCIEControl): FPGA identification and the
// software packages (licences) of a port. No package is installed and every install is refused.
using System.Runtime.InteropServices;

namespace AgtPCIE
{
    public class AgtPCIEControlClass : AgtPCIEControl
    {
        private const int FPGA_TYPE = 1;
        // bits 8..23 release, bits 0..7 build
        private const int FPGA_VERSION = (1 << 8) | 0;

        public int FPGAInfoGet(int port, int fpga, EPCIEFPGAInfo info)
        {
            return info == EPCIEFPGAInfo.epcieFPGAInfoType ? FPGA_TYPE : FPGA_VERSION;
        }

        public int SWPackageCheck(int port, string package)
        {
            return 0;
        }

        public void SWPackageInstall(int port, string package, string license)
        {
            throw new COMException("Software package " + package + " cannot be installed", unchecked((int)0x80004005));
        }
    }
}
