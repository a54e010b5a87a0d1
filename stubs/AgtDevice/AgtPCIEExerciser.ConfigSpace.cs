// Part of the exerciser device stand-in (see ExerciserClass.cs): the configuration space of each port,
// a value and a write mask per dword (byte offsets 0x0..0xffc), and the base-address decoders. A port
// powers up with a small endpoint configuration space (header, power management, MSI and PCI Express
// capabilities, advanced error reporting, virtual channel, serial number and power budgeting extended
// capabilities) and all write masks 0; changes raise ConfigSpaceChanged / DecoderChanged.

namespace AgtPCIE
{
    public partial interface IAgtPCIEExerciser
    {
        int ConfigSpaceRead(int port, int offset);
        int ConfigSpaceMaskRead(int port, int offset);
        void ConfigSpaceWrite(int port, int offset, int value, int mask);
        // decoder properties: Enable 0/1, Size = address bits of the window (2^n bytes),
        // Location 0 = 32 bit memory, 1 = 64 bit memory, 2 = I/O, Prefetchable 0/1
        int DecoderGet(int port, EPCIEDec decoder, EPCIEDecProp prop);
        void DecoderSet(int port, EPCIEDec decoder, EPCIEDecProp prop, int val);
    }

    public partial class AgtPCIEExerciserClass
    {
        // byte offset, value: the dwords a port powers up with; all others are 0
        private static readonly uint[] POWER_ON_CONFIG_SPACE = {
            0x004, 0x00100000,  // status: capabilities list
            0x034, 0x00000040,  // capabilities pointer
            0x03C, 0x00000100,  // interrupt pin INTA
            0x040, 0x00035001,  // power management (version 3), next 0x50
            0x050, 0x00807005,  // MSI, 64 bit capable, next 0x70
            0x070, 0x00010010,  // PCI Express capability version 1, endpoint, last
            0x074, 0x00000001,  // device capabilities: max payload 256 bytes
            0x07C, 0x00000081,  // link capabilities: 2.5 GT/s, x8
            0x080, 0x00810000,  // link status: 2.5 GT/s, x8
            0x100, 0x14010001,  // advanced error reporting, next 0x140
            0x140, 0x18010002,  // virtual channel, next 0x180
            0x154, 0x800000FF,  // VC0 resource control: enabled, TC0-7 mapped
            0x180, 0x19010003,  // device serial number, next 0x190
            0x190, 0x00010004,  // power budgeting, last
        };

        private int CfgKey(int offset)
        {
            if (offset < 0 || offset > 0xFFC || offset % 4 != 0)
                throw new System.Runtime.InteropServices.COMException("Invalid config space offset", unchecked((int)0x80070057));
            return offset / 4;
        }

        public int ConfigSpaceRead(int port, int offset)
        {
            int dw = CfgKey(offset);
            lock (sync)
            {
                int v;
                if (registers.TryGetValue(port + "/CfgData/" + dw + "/0", out v))
                    return v;
            }
            for (int i = 0; i < POWER_ON_CONFIG_SPACE.Length; i += 2)
                if (POWER_ON_CONFIG_SPACE[i] == offset)
                    return (int)POWER_ON_CONFIG_SPACE[i + 1];
            return 0;
        }

        public int ConfigSpaceMaskRead(int port, int offset) { return Get(port, "CfgMask", CfgKey(offset), 0); }

        // the configuration space may change while the exerciser runs (a host writes it at any time)
        public void ConfigSpaceWrite(int port, int offset, int value, int mask)
        {
            int dw = CfgKey(offset);
            if (ConfigSpaceRead(port, offset) == value && ConfigSpaceMaskRead(port, offset) == mask)
                return;
            lock (sync)
            {
                registers[port + "/CfgData/" + dw + "/0"] = value;
                registers[port + "/CfgMask/" + dw + "/0"] = mask;
            }
            configSpaceChanged.Raise(port, offset, value, mask, 0);
        }

        public int DecoderGet(int port, EPCIEDec decoder, EPCIEDecProp prop) { return Get(port, "Dec", (int)decoder, (int)prop); }

        public void DecoderSet(int port, EPCIEDec decoder, EPCIEDecProp prop, int val)
        {
            Set(port, "Dec", (int)decoder, (int)prop, val);
            decoderChanged.Raise(port, decoder, prop, val, 0);
        }
    }
}
