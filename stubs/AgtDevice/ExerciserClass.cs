// Stand-in for the exerciser device of one session (AgtPCIE.AgtPCIEExerciser): it keeps per port what the
// program writes (registers, line memories, data and single-packet memories) and the state its actions
// change (link, run, send), and raises the device's events. No traffic passes it, so counters, checker and
// compare results stay as the last clear left them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AgtSession;

namespace AgtPCIE
{
    public partial class AgtPCIEExerciserClass : AgtPCIEExerciser
    {
        private const int LANES = 8;
        private const int PAGE = 4096;

        private class PortState
        {
            public readonly Dictionary<string, List<byte[]>> lines = new Dictionary<string, List<byte[]>>();
            public readonly Dictionary<int, byte[]> dataMem = new Dictionary<int, byte[]>();
            public byte[] siReqMem = new byte[0];
            public byte[] siCompMem = new byte[0];
            public bool running, rxErrorRunning;
            public int linkState, linkWidth;
            public int protFirst, protAccu;
            public int triggerFirst, triggerViolated;
            public int cmpAddr, cmpExp, cmpReal, cmpError;
        }

        private readonly object sync = new object();
        private readonly Dictionary<int, PortState> ports = new Dictionary<int, PortState>();
        // (port, family, key, sub-key) -> value; unset registers read their power-up value (powerUp, else 0)
        private readonly Dictionary<string, int> registers = new Dictionary<string, int>();

        private readonly DeviceEvent statusChanged = new DeviceEvent();
        private readonly DeviceEvent exerciserStatusChanged = new DeviceEvent();
        private readonly DeviceEvent exerciserChanged = new DeviceEvent();
        private readonly DeviceEvent configSpaceChanged = new DeviceEvent();
        private readonly DeviceEvent decoderChanged = new DeviceEvent();
        private readonly DeviceEvent protErrChanged = new DeviceEvent();

        public event _IAgtPCIEExerciserEvents_StatusChangedEventHandler StatusChanged { add { statusChanged.Add(value); } remove { statusChanged.Remove(value); } }
        public event IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler ExerciserStatusChanged { add { exerciserStatusChanged.Add(value); } remove { exerciserStatusChanged.Remove(value); } }
        public event IAgtPCIEExerciserEvents_ExerciserChangedEventHandler ExerciserChanged { add { exerciserChanged.Add(value); } remove { exerciserChanged.Remove(value); } }
        public event IAgtPCIEExerciserEvents_ConfigSpaceChangedEventHandler ConfigSpaceChanged { add { configSpaceChanged.Add(value); } remove { configSpaceChanged.Remove(value); } }
        public event IAgtPCIEExerciserEvents_DecoderChangedEventHandler DecoderChanged { add { decoderChanged.Add(value); } remove { decoderChanged.Remove(value); } }
        public event IAgtPCIEExerciserEvents_ProtErrInternalGUIStatusChangedEventHandler ProtErrInternalGUIStatusChanged { add { protErrChanged.Add(value); } remove { protErrChanged.Remove(value); } }

        #region state helpers
        private PortState Port(int port)
        {
            lock (sync)
            {
                PortState p;
                if (!ports.TryGetValue(port, out p))
                {
                    p = new PortState();
                    ports[port] = p;
                }
                return p;
            }
        }

        // power-up values of the registers that may not read 0: the replay and update timer
        // periods (in units of 8 symbol times; the GUI accepts 8 and more symbol times)
        private static readonly Dictionary<string, int> powerUp = new Dictionary<string, int>
        {
            { "DllPhy/" + (int)EPCIEDllPhy.EPCIE_DLL_RESEND_PERIOD + "/0", 32 },
            { "DllPhy/" + (int)EPCIEDllPhy.EPCIE_DLL_UPDATE_PERIOD + "/0", 625 },
        };

        private int Get(int port, string family, int key, int sub)
        {
            lock (sync)
            {
                int v;
                if (!registers.TryGetValue(port + "/" + family + "/" + key + "/" + sub, out v))
                    powerUp.TryGetValue(family + "/" + key + "/" + sub, out v);
                return v;
            }
        }

        private void Set(int port, string family, int key, int sub, int val)
        {
            CheckNotRunning(port);
            lock (sync)
                registers[port + "/" + family + "/" + key + "/" + sub] = val;
        }

        // the device refuses to change its setup while the exerciser runs
        private void CheckNotRunning(int port)
        {
            if (Port(port).running)
                throw new COMException("Exerciser is running", (int)EPCIEExerciserErrors.EXERCISER_ERROR_RUNNING);
        }

        private List<byte[]> Lines(int port, string memory, int channel)
        {
            lock (sync)
            {
                PortState p = Port(port);
                List<byte[]> l;
                if (!p.lines.TryGetValue(memory + channel, out l))
                {
                    l = new List<byte[]>();
                    p.lines[memory + channel] = l;
                }
                return l;
            }
        }

        private void LineInsert(int port, string memory, int channel, int line, int size, Array data)
        {
            CheckNotRunning(port);
            byte[] record = new byte[size];
            Array.Copy(data, record, size);
            List<byte[]> l = Lines(port, memory, channel);
            lock (sync)
                l.Insert(Math.Min(Math.Max(line, 0), l.Count), record);
        }

        private void LineRead(int port, string memory, int channel, int line, ref int size, out Array data)
        {
            List<byte[]> l = Lines(port, memory, channel);
            lock (sync)
            {
                if (line < 0 || line >= l.Count)
                    throw new COMException("No such line", unchecked((int)0x80070057));
                data = (byte[])l[line].Clone();
                size = l[line].Length;
            }
        }

        // deleting a line past the end is a no-op (callers clear from the count down to 0)
        private void LineDelete(int port, string memory, int channel, int line)
        {
            CheckNotRunning(port);
            List<byte[]> l = Lines(port, memory, channel);
            lock (sync)
                if (line >= 0 && line < l.Count)
                    l.RemoveAt(line);
        }

        private int LineCount(int port, string memory, int channel)
        {
            List<byte[]> l = Lines(port, memory, channel);
            lock (sync)
                return l.Count;
        }

        private int ChannelState(int port, EPCIEHwChannel ch)
        {
            return Port(port).running && Get(port, "BlockGen", (int)ch, (int)EPCIEBlockGen.EPCIEBlockGenEnable) != 0
                ? (int)EPCIEHWChannelStateVal.epcieHWChannelRunning : (int)EPCIEHWChannelStateVal.epcieHWChannelIdle;
        }

        private int PackedChannelStates(int port)
        {
            return ChannelState(port, EPCIEHwChannel.PCIE_HW_CHANNEL_A)
                | ChannelState(port, EPCIEHwChannel.PCIE_HW_CHANNEL_B) << 2
                | ChannelState(port, EPCIEHwChannel.PCIE_HW_CHANNEL_C) << 4;
        }

        private int ProtErrMask(int port)
        {
            int mask = 0;
            foreach (EPCIEProtRule rule in Enum.GetValues(typeof(EPCIEProtRule)))
                if (Get(port, "ProtErrMask", (int)rule, 0) != 0)
                    mask |= 1 << (int)rule;
            return mask;
        }
        #endregion

        #region actions
        public void LinkUp(int port)
        {
            PortState p = Port(port);
            p.linkState = 2;
            p.linkWidth = LANES;
            exerciserStatusChanged.Raise(port, EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_DataLinkStateChanged, p.linkState);
            exerciserStatusChanged.Raise(port, EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_LinkWidthDetected, p.linkWidth);
            exerciserStatusChanged.Raise(port, EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_HardwareStatusChanged, PackedChannelStates(port));
        }

        public void Run(int port)
        {
            Port(port).running = true;
            RaiseRunState(port);
        }

        public void Stop(int port)
        {
            Port(port).running = false;
            RaiseRunState(port);
        }

        private void RaiseRunState(int port)
        {
            exerciserStatusChanged.Raise(port, EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_DataGeneratorStateChanged, ExerciserStatusRead(port, EPCIEExerciserStatus.EPCIEExerciser_DataGeneratorState));
            exerciserStatusChanged.Raise(port, EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_MemoryCompareStateChanged, ExerciserStatusRead(port, EPCIEExerciserStatus.EPCIEExerciser_MemoryCompareState));
            exerciserStatusChanged.Raise(port, EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_HardwareStatusChanged, PackedChannelStates(port));
        }

        public void PatternRun(int port) { }
        public void PatternStop(int port) { }
        public void RxErrorStart(int port) { Port(port).rxErrorRunning = true; }
        public void RxErrorStop(int port) { Port(port).rxErrorRunning = false; }

        public void ExerciserStatusReset(int port)
        {
            PortState p = Port(port);
            p.cmpAddr = p.cmpExp = p.cmpReal = p.cmpError = 0;
        }

        // the single packet goes out and, with no partner on the link, its request comes back as the completion
        public void SiSend(int port)
        {
            PortState p = Port(port);
            foreach (EPCIESi prop in Enum.GetValues(typeof(EPCIESi)))
                lock (sync)
                    registers[port + "/SiComp/" + (int)prop + "/0"] = Get(port, "SiReq", (int)prop, 0);
            lock (sync)
            {
                registers[port + "/SiComp/" + (int)EPCIESi.epciesiCompReqId + "/0"] = Get(port, "SiReq", (int)EPCIESi.epciesiReqId, 0);
                registers[port + "/SiComp/" + (int)EPCIESi.epciesiCompTag + "/0"] = Get(port, "SiReq", (int)EPCIESi.epciesiReqTag, 0);
                registers[port + "/SiComp/" + (int)EPCIESi.epciesiCompByteCount + "/0"] = Get(port, "SiReq", (int)EPCIESi.epciesiLen, 0) * 4;
                registers[port + "/SiComp/" + (int)EPCIESi.epciesiCompStatus + "/0"] = 0;
                p.siCompMem = (byte[])p.siReqMem.Clone();
            }
            exerciserStatusChanged.Raise(port, EPCIEExerciserStatusEvent.PCIE_EXERCISER_STATUS_EVENT_SEND_IMMEDIATE_PENDINGCHANGED, 1);
            exerciserStatusChanged.Raise(port, EPCIEExerciserStatusEvent.PCIE_EXERCISER_STATUS_EVENT_SEND_IMMEDIATE_COMPLETION, 1);
        }
        #endregion

        #region registers
        public int ExerciserGet(int port, EPCIEExerciser prop) { return Get(port, "Exerciser", (int)prop, 0); }
        public void ExerciserSet(int port, EPCIEExerciser prop, int val)
        {
            Set(port, "Exerciser", (int)prop, 0, val);
            exerciserChanged.Raise(port, prop, val);
        }
        public int BlockGenGet(int port, EPCIEHwChannel ch, EPCIEBlockGen prop) { return Get(port, "BlockGen", (int)ch, (int)prop); }
        public void BlockGenSet(int port, EPCIEHwChannel ch, EPCIEBlockGen prop, int val) { Set(port, "BlockGen", (int)ch, (int)prop, val); }
        public void ReqBehGenSet(int port, EPCIEHwChannel ch, EPCIEReqBehGen prop, int val) { Set(port, "ReqBehGen", (int)ch, (int)prop, val); }
        public void CompBehGenSet(int port, EPCIECompQueue q, EPCIECompBehGen prop, int val) { Set(port, "CompBehGen", (int)q, (int)prop, val); }
        public int SiReqGet(int port, EPCIESi prop) { return Get(port, "SiReq", (int)prop, 0); }
        public void SiReqSet(int port, EPCIESi prop, int val) { Set(port, "SiReq", (int)prop, 0, val); }
        public int SiCompGet(int port, EPCIESi prop) { return Get(port, "SiComp", (int)prop, 0); }
        public int HWChannelRead(int port, EPCIEHwChannel ch, EPCIEHwChannelProp prop) { return Get(port, "HWChannel", (int)ch, (int)prop); }
        public void HWChannelWrite(int port, EPCIEHwChannel ch, EPCIEHwChannelProp prop, int val) { Set(port, "HWChannel", (int)ch, (int)prop, val); }
        public int DllPhyGet(int port, EPCIEDllPhy prop) { return Get(port, "DllPhy", (int)prop, 0); }
        public void DllPhySet(int port, EPCIEDllPhy prop, int val) { Set(port, "DllPhy", (int)prop, 0, val); }
        public int LaneSkewRead(int port, int lane) { return Get(port, "LaneSkew", lane, 0); }
        public void LaneSkewWrite(int port, int lane, int val) { Set(port, "LaneSkew", lane, 0, val); }
        public int RxErrorGet(int port, EPCIERxError prop) { return Get(port, "RxError", (int)prop, 0); }
        public void RxErrorSet(int port, EPCIERxError prop, int val) { Set(port, "RxError", (int)prop, 0, val); }
        public int PatternValueRead(int port, int pattern, EPCIEPattern prop) { return Get(port, "PatternValue", pattern, (int)prop); }
        public void PatternValueWrite(int port, int pattern, EPCIEPattern prop, int val) { Set(port, "PatternValue", pattern, (int)prop, val); }
        public int PatternMaskRead(int port, int pattern, EPCIEPattern prop) { return Get(port, "PatternMask", pattern, (int)prop); }
        public void PatternMaskWrite(int port, int pattern, EPCIEPattern prop, int val) { Set(port, "PatternMask", pattern, (int)prop, val); }
        public int TriggerOutGet(int port, EPCIETriggerOut prop) { return Get(port, "TriggerOut", (int)prop, 0); }
        public void TriggerOutSet(int port, EPCIETriggerOut prop, int val) { Set(port, "TriggerOut", (int)prop, 0, val); }
        #endregion

        #region line memories
        public int BlockLineCountGet(int port, EPCIEHwChannel ch) { return LineCount(port, "Block", (int)ch); }
        public void BlockLineInsert(int port, EPCIEHwChannel ch, int line, int size, ref Array data) { LineInsert(port, "Block", (int)ch, line, size, data); }
        public void BlockLineRead(int port, EPCIEHwChannel ch, int line, ref int size, out Array data) { LineRead(port, "Block", (int)ch, line, ref size, out data); }
        public void BlockLineDelete(int port, EPCIEHwChannel ch, int line) { LineDelete(port, "Block", (int)ch, line); }

        // a block line is a list of 5-byte records: property (1 byte), value (4 bytes, little endian)
        public int BlockGet(int port, EPCIEHwChannel ch, int line, EPCIEBlock prop)
        {
            int size = 0;
            Array data;
            LineRead(port, "Block", (int)ch, line, ref size, out data);
            byte[] b = (byte[])data;
            for (int i = 0; i + 5 <= size; i += 5)
                if (b[i] == (byte)prop)
                    return BitConverter.ToInt32(b, i + 1);
            return 0;
        }

        public int ReqBehLineCountGet(int port, EPCIEHwChannel ch) { return LineCount(port, "ReqBeh", (int)ch); }
        public void ReqBehLineInsert(int port, EPCIEHwChannel ch, int line, int size, ref Array data) { LineInsert(port, "ReqBeh", (int)ch, line, size, data); }
        public void ReqBehLineRead(int port, EPCIEHwChannel ch, int line, ref int size, out Array data) { LineRead(port, "ReqBeh", (int)ch, line, ref size, out data); }
        public void ReqBehLineDelete(int port, EPCIEHwChannel ch, int line) { LineDelete(port, "ReqBeh", (int)ch, line); }

        public int CompBehLineCountGet(int port, EPCIECompQueue q) { return LineCount(port, "CompBeh", (int)q); }
        public void CompBehLineInsert(int port, EPCIECompQueue q, int line, int size, ref Array data) { LineInsert(port, "CompBeh", (int)q, line, size, data); }
        public void CompBehLineRead(int port, EPCIECompQueue q, int line, ref int size, out Array data) { LineRead(port, "CompBeh", (int)q, line, ref size, out data); }
        public void CompBehLineDelete(int port, EPCIECompQueue q, int line) { LineDelete(port, "CompBeh", (int)q, line); }
        #endregion

        #region byte memories
        public void SiReqMemSet(int port, int lengthBytes, ref Array data)
        {
            CheckNotRunning(port);
            byte[] b = new byte[lengthBytes];
            Array.Copy(data, b, Math.Min(lengthBytes, data.Length));
            Port(port).siReqMem = b;
        }

        public void SiCompMemGet(int port, int lengthBytes, ref int size, out Array data)
        {
            byte[] comp = Port(port).siCompMem;
            byte[] b = new byte[lengthBytes];
            Array.Copy(comp, b, Math.Min(lengthBytes, comp.Length));
            data = b;
            size = lengthBytes;
        }

        public void DataMemRead(int port, int addr, int lengthBytes, ref int size, out Array data)
        {
            CheckNotRunning(port);
            PortState p = Port(port);
            byte[] b = new byte[lengthBytes];
            lock (sync)
                for (int i = 0; i < lengthBytes; i++)
                {
                    byte[] page;
                    if (p.dataMem.TryGetValue((addr + i) / PAGE, out page))
                        b[i] = page[(addr + i) % PAGE];
                }
            data = b;
            size = lengthBytes;
        }

        public void DataMemWrite(int port, int addr, int lengthBytes, ref Array data)
        {
            CheckNotRunning(port);
            PortState p = Port(port);
            byte[] b = (byte[])data;
            lock (sync)
                for (int i = 0; i < lengthBytes; i++)
                {
                    byte[] page;
                    if (!p.dataMem.TryGetValue((addr + i) / PAGE, out page))
                    {
                        page = new byte[PAGE];
                        p.dataMem[(addr + i) / PAGE] = page;
                    }
                    page[(addr + i) % PAGE] = b[i];
                }
        }
        #endregion

        #region status
        public int ExerciserStatusRead(int port, EPCIEExerciserStatus prop)
        {
            PortState p = Port(port);
            switch (prop)
            {
                case EPCIEExerciserStatus.EXERCISER_DATA_COMPARE_ADDR: return p.cmpAddr;
                case EPCIEExerciserStatus.EXERCISER_DATA_COMPARE_EXP_DATA: return p.cmpExp;
                case EPCIEExerciserStatus.EXERCISER_DATA_COMPARE_REAL_DATA: return p.cmpReal;
                case EPCIEExerciserStatus.EXERCISER_DATA_COMPARE_ERROR_OCCURED: return p.cmpError;
                case EPCIEExerciserStatus.EPCIEExerciserStatus_HardwareStatus: return ChannelState(port, EPCIEHwChannel.PCIE_HW_CHANNEL_A);
                case EPCIEExerciserStatus.EPCIEExerciserStatus_HardwareStatusB: return ChannelState(port, EPCIEHwChannel.PCIE_HW_CHANNEL_B);
                case EPCIEExerciserStatus.EPCIEExerciserStatus_HardwareStatusC: return ChannelState(port, EPCIEHwChannel.PCIE_HW_CHANNEL_C);
                case EPCIEExerciserStatus.EPCIEExerciser_DataGeneratorState: return p.running ? 1 : 0;
                case EPCIEExerciserStatus.EPCIEExerciser_MemoryCompareState:
                    return p.running && ExerciserGet(port, EPCIEExerciser.EXERCISER_DATA_COMPARE_ENABLE) != 0 ? 1 : 0;
                default: return 0;   // outstanding requests, polarity inversions: nothing on the link
            }
        }

        public int DataLinkStateRead(int port) { return Port(port).linkState; }
        public int LinkWidthStatusRead(int port) { return Port(port).linkWidth; }

        public void HWChannelStatusSnapshot(int port) { }

        public void HWChannelStatusArrayRead(int port, EPCIEHwChannel ch, ref int size, ref Array data)
        {
            data = new byte[0];
            size = 0;
        }

        public void PerformanceCounterStatusSnapshot(int port) { }
        public void PerformanceCounterStatusReset(int port) { }
        public int PerformanceCounterStatusRead(int port, int index, EPCIEPerformanceCounterStatus prop, int hi) { return 0; }
        #endregion

        #region protocol checker and trigger out
        public string ProtocolErrorStringGet(int port, EPCIEProtRule rule)
        {
            return rule.ToString().Substring(14);
        }

        public int ProtocolErrorMaskGet(int port, EPCIEProtRule rule) { return Get(port, "ProtErrMask", (int)rule, 0); }

        public void ProtocolErrorMaskSet(int port, EPCIEProtRule rule, int val)
        {
            Set(port, "ProtErrMask", (int)rule, 0, val);
            PortState p = Port(port);
            protErrChanged.Raise(port, p.protFirst, p.protAccu, ProtErrMask(port));
        }

        public int ProtocolErrorAccuRead(int port, EPCIEProtRule rule) { return (Port(port).protAccu >> (int)rule) & 1; }
        public int ProtocolErrorFirstRead(int port, EPCIEProtRule rule) { return (Port(port).protFirst >> (int)rule) & 1; }

        public void ProtocolErrorStatusClear(int port)
        {
            PortState p = Port(port);
            p.protFirst = p.protAccu = 0;
            protErrChanged.Raise(port, p.protFirst, p.protAccu, ProtErrMask(port));
        }

        public int TriggerOutStatusRead(int port, int part)
        {
            PortState p = Port(port);
            return part == (int)EPCIETriggerOutStatusPart.EPCIETriggerOutStatusFirstViolatedEvent ? p.triggerFirst : p.triggerViolated;
        }

        public void TriggerOutStatusClear(int port)
        {
            PortState p = Port(port);
            p.triggerFirst = p.triggerViolated = 0;
        }
        #endregion
    }
}
