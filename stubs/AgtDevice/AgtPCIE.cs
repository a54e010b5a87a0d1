// Stand-in for the exerciser device's interop library (namespace AgtPCIE): its enums, event delegates and
// interfaces. The device itself is not here; AgtPCIEExerciserClass and AgtPCIEControlClass keep its state
// in memory (see ExerciserClass.cs, ResourceServer.cs).
using System;

namespace AgtPCIE
{
    // ---- enums (several spellings of one value share that value) ----
    public enum EPCIEHwChannel { PCIE_HW_CHANNEL_A = 0, PCIE_HW_CHANNEL_B = 1, PCIE_HW_CHANNEL_C = 2,
        Channel_A = 0, Channel_B = 1, Channel_C = 2, EPCIE_CHA = 0, EPCIE_CHB = 1, EPCIEHwChannel_A = 0, EPCIEHwChannel_B = 1 }
    public enum EPCIECompQueue { epcieCompQueue0 = 0, epcieCompQueue1 = 1, agtePCIECompQueue0 = 0, agtePCIECompQueue1 = 1 }
    // data source of a line, numbered as the GUI's TLPRequest reads it: single packet 0 single-packet
    // memory, 1 data memory, 2 data generator; block 1 data memory, 2 data generator, 3 discard. Each
    // member has the number of the data-source radio button the GUI sets it from.
    public enum EPCIESiValResource { EPCIESiValResourceSiMemory = 1, EPCIESiValResourceDiscard = 0, EPCIESiValResourceGen = 2,
        EPCIE_SIVALRES_NORMAL_BLOCK = 1, EPCIE_SIVALRES_SINGLE_BLOCK = 0, EPCIE_SIVAL_DATA_GEN = 2,
        epciesiValResourceSiMem = 0, epciesiValResourceInt = 1 }
    public enum EPCIEBlockValResource { EPCIEBlockValResourceDataMemory = 1, EPCIEBlockValResourceSiMemory = 3, EPCIEBlockValResourceGen = 2,
        EPCIE_BLOCKRES_NORMAL_BLOCK = 1, EPCIE_BLOCKRES_SINGLE_BLOCK = 3, EPCIE_BLOCKRES_DATAGEN = 2 }
    // serialised as one byte in line records: values must be distinct, 0..254
    public enum EPCIEBlock { epcieBlockFmt, epcieBlockTyp, epcieBlockTc, epcieBlockAttr, epcieBlockLen, epcieBlock1stDwBe,
        epcieBlockLastDwBe, epcieBlockMem32Addr, epcieBlockMem64AddrHi, epcieBlockMem64AddrLo, epcieBlockIoAddr, epcieBlockMsgCode,
        epcieBlockCfgBusNum, epcieBlockCfgDevNum, epcieBlockCfgFuncNum, epcieBlockCfgRegnum, epcieBlockCfgExtRegNum,
        epcieBlockCfgRsvd107, epcieBlockCfgRsvd111, epcieBlockCfgRsvd111n, epcieBlockRsvd007, epcieBlockRsvd013,
        epcieBlockRsvd017, epcieBlockRsvd023, epcieBlockIntAddr, epcieBlockRepeat, epcieBlockWaitRepeat,
        epcieBlockPatternTerm, epcieBlockResource }
    public enum EPCIEReqBeh { eBegUncRepeat, eBegUncGap, eBegUncPri, eBegUncLength, eBegUncEP, eBegUncAckTimer, eBegUncReplayTimer,
        eBegUncCompleteElip, eBegUncCompleteEop, eBegUncInvalidAddress, eBegUncInvalidChunk, eBegUncStartChunk,
        eBegUncStartChecksum, eBegUncStartSequence, eBegUncReplaceByNilStart, eBegUncReplaceByNilEnd, eBegUncReplaceByNilSequence }
    public enum EPCIECompBeh { PCIE_BEH_REPEAT, PCIE_BEH_DISCARD, PCIE_BEH_PRIORITY, PCIE_BEH_COMPSTATUS, PCIE_BEH_EP, PCIE_BEH_TD,
        PCIE_BEH_WRONG_TD, PCIE_BEH_WRONG_PYLD_SIZE, PCIE_BEH_RCB_COUNT, PCIE_BEH_NULLIFIED_TLP, PCIE_BEH_INCORRECT_LCRC,
        PCIE_BEH_INCORRECT_ECRC, PCIE_BEH_INCORRECT_DISP, PCIE_BEH_REPLACE_STP, PCIE_BEH_REPLACE_END, PCIE_BEH_REPLACE_SEQNO }
    public enum EPCIESi { epciesiFmt, epcieSiTyp, epciesiTc, epciesiAttr, epciesiTd, epciesiEp, epciesiLen, epciesi1stDwbe,
        epciesiLastDwbe, epciesiReqId, epciesiReqTag, epciesiMemAddr, epciesiMem64AddrHi, epciesiMem64AddrLo, epciesiIoAddr,
        epciesiMsgCode, epciesiBus, epciesiDev, epciesiFunc, epciesiRegnum, epciesiExtRegnum, epciesiCfgRsvd107,
        epciesiCfgRsvd111, epciesiRsvd007, epciesiRsvd013, epciesiRsvd017, epciesiRsvd023, epciesiResource, epciesiIntAddr,
        epciesiCompComplId, epciesiCompStatus, epciesiCompBcm, epciesiCompByteCount, epciesiCompReqId, epciesiCompTag,
        epciesiCompRsvd117, epciesiCompLowerAddr, eSingleReqUncAutoTag, eSingleReqUncTag, eSingleReqUncTD, eSingleReqUncEP,
        eSingleReqBehavior }
    // names are written to / parsed from setup XML (ToString / Enum.Parse): no aliases here
    public enum EPCIEPattern { eHeaderDword0, eHeaderDword1, eHeaderDword2, eHeaderDword3, ePayloadDword0, ePayloadDword1,
        ePayloadDword2, ePayloadDword3, eAddressing32bitFMT, eAddressing32bitType, eAddressing32bitReserved7, eAddressing32bitTC,
        eAddressing32bitReserved1, eAddressing32bitTLP_Digest, eAddressing32bitError_poisoned_flag, eAddressing32bitAttributes,
        eAddressing32bitReserved14, eAddressing32bitLength, eAddressing32bitLast_DW_BE, eAddressing32bitFirstDw_BE,
        eAddressing32bitReserved17, eMemory32bitAddress, eIo32bitAddress, eIo32bitReserved111, eMessageCode,
        eMsg64bitAddress_Hi, eMsg64bitAddress_Lo, eMsg64bitReserved151, eCfg32bitBus_number, eCfg32bitDevice_number,
        eCfg32bitFunction_number, eCfg32bitReserved107, eCfg32bitExt_Register_number, eCfg32bitRegister_number,
        eCfg32bitReserved111, eCompletionCompleter_ID, eCompletionCompletionStatus, eCompletionBCM, eCompletionByteCount,
        eCompletionCplRequestor_ID, eCompletionCompletionTag, eCompletionReserved117, eCompletionLower_address }
    public enum EPCIEBlockGen { EPCIEBlockGenEnable, EPCIEBlockGenFirstValidLineNumber, EPCIEBlockGenLastValidLineNumber, EPCIEBlockGenRepeat }
    public enum EPCIEReqBehGen { EPCIEReqBehGenFirstValidLineNumber, EPCIEReqBehGenLastValidLineNumber }
    public enum EPCIECompBehGen { agtePCIECompBeh_LOOP_CNTR, agtePCIECompBeh_LOOP_END }
    public enum EPCIEHwChannelProp { CD_PH, CD_PD, CD_NPH, CD_NPD, CD_CH, CD_CD }
    public enum EPCIEDllPhy { EPCIE_DLL_RESEND_PERIOD, EPCIE_DLL_UPDATE_PERIOD, EPCIE_DLL_REP_STP, EPCIE_DLL_REP_END,
        EPCIE_DLL_OFFSET_SEQNO, EPCIE_DLL_DELAY_COMP_QUEUE0, EPCIE_DLL_DELAY_COMP_QUEUE1 }
    public enum EPCIERxError { EPCIE_RXERR_SEQNR_T2TRIG, EPCIE_RXERR_SEQNR_N_TIMES }
    public enum EPCIEExerciser { EXERCISER_DATA_COMPARE_ENABLE, EPCIEExerciser_ActPatternTerms }
    public enum EPCIEExerciserStatus { EXERCISER_DATA_COMPARE_ADDR, EXERCISER_DATA_COMPARE_EXP_DATA, EXERCISER_DATA_COMPARE_REAL_DATA,
        EXERCISER_DATA_COMPARE_ERROR_OCCURED, EPCIEExerciserStatus_HardwareStatus, EPCIEExerciserStatus_HardwareStatusB,
        EPCIEExerciserStatus_HardwareStatusC, EPCIEExerciserStatus_OutstandingRequests, EPCIEExerciser_DetectedRxPolarityInversion,
        EPCIEExerciser_DataGeneratorState, EPCIEExerciser_MemoryCompareState }
    public enum EPCIEExerciserStatusEvent { epcieEventInitStatus, PCIE_EXERCISER_STATUS_EVENT_SEND_IMMEDIATE_COMPLETION,
        PCIE_EXERCISER_STATUS_EVENT_SEND_IMMEDIATE_PENDINGCHANGED, EPCIEExerciserStatusEventTriggerOut,
        EXERCISER_DATA_COMPARE_ERROR_OCCURED, EPCIEExerciserStatusEvent_DetectedRxPolarityInversion,
        EPCIEExerciserStatusEvent_LinkWidthDetected, EPCIEExerciserStatusEvent_DataLinkStateChanged,
        EPCIEExerciserStatusEvent_HardwareStatusChanged, EPCIEExerciserStatusEvent_MemoryCompareStateChanged,
        EPCIEExerciserStatusEvent_DataGeneratorStateChanged, EPCIEExerciserStatusEvent_ProtocolCheckerSparseMemoryOverflowChanged,
        EPCIEExerciserStatusEvent_ProtocolCheckerLastEntryExistsChanged,
        EPCIEExerciserStatusEvent_ProtocolCheckerTLPConstraintSparseMemoryOverflowChanged }
    public enum EPCIEExerciserInitStatus { epcieExerciserReady = 1 }
    // HRESULTs of the COMExceptions the device throws
    public enum EPCIEExerciserErrors { EXERCISER_ERROR_RUNNING = unchecked((int)0x80040211), EXERCISER_NO_REF_CLOCK = unchecked((int)0x8004020A) }
    // 2-bit state of a hardware channel (three of them packed in HardwareStatusChanged)
    public enum EPCIEHWChannelStateVal { epcieHWChannelIdle = 0, epcieHWChannelRunning = 1 }
    public enum EPCIEFPGAAddrs { epcieFPGA_A, epcieFPGA_B }
    public enum EPCIEFPGAInfo { epcieFPGAInfoType, epcieFPGAInfoVersion }
    public enum EPCIETriggerOut { EPCIETriggerOutProtocolError, EPCIETriggerOutPatternMatcher, EPCIETriggerOutDataCompareError }
    public enum EPCIETriggerOutStatusPart { EPCIETriggerOutStatusFirstViolatedEvent, EPCIETriggerOutStatusViolatedEvents }
    // the checker's rules: the GUI shows ToString().Substring(14) and uses the order as bit index (at most 32, no aliases)
    public enum EPCIEProtRule { EPCIEProtRule_MalformedTLP, EPCIEProtRule_UnsupportedRequest, EPCIEProtRule_UnexpectedCompletion,
        EPCIEProtRule_CompletionTimeout, EPCIEProtRule_ReceiverOverflow, EPCIEProtRule_FlowControlProtocol,
        EPCIEProtRule_DataLinkProtocol, EPCIEProtRule_BadTLP, EPCIEProtRule_BadDLLP, EPCIEProtRule_ReplayTimerTimeout,
        EPCIEProtRule_ReplayNumRollover, EPCIEProtRule_PoisonedTLP, EPCIEProtRule_ECRCError }
    public enum EPCIEPerformanceCounterStatus { epciePerfTLPCount, epciePerfDLLPCount, epciePerfPayloadBytes }
    public enum EPCIEDec { epcieDecBar0, epcieDecBar1, epcieDecBar2, epcieDecBar3, epcieDecBar4, epcieDecBar5, epcieDecExpRom }
    public enum EPCIEDecProp { epcieDecPropEnable, epcieDecPropSize, epcieDecPropLocation, epcieDecPropPrefetchable }

    // ---- event delegates ----
    public delegate void _IAgtPCIEExerciserEvents_StatusChangedEventHandler(int porthandle, EPCIEExerciserStatusEvent prop, int propvalue);
    public delegate void IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler(int porthandle, EPCIEExerciserStatusEvent prop, int val);
    public delegate void IAgtPCIEExerciserEvents_ExerciserChangedEventHandler(int porthandle, EPCIEExerciser prop, int status);
    public delegate void IAgtPCIEExerciserEvents_ConfigSpaceChangedEventHandler(int porthandle, int offset, int new_value, int new_mask, int lostEvents);
    public delegate void IAgtPCIEExerciserEvents_DecoderChangedEventHandler(int porthandle, EPCIEDec decoder, EPCIEDecProp setting, int new_value, int lostEvents);
    public delegate void IAgtPCIEExerciserEvents_ProtErrInternalGUIStatusChangedEventHandler(int porthandle, int firstError, int accuError, int mask);

    public interface IAgtPCIEExerciserEvents_Event
    {
        event IAgtPCIEExerciserEvents_DecoderChangedEventHandler DecoderChanged;
        event IAgtPCIEExerciserEvents_ConfigSpaceChangedEventHandler ConfigSpaceChanged;
        event IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler ExerciserStatusChanged;
        event IAgtPCIEExerciserEvents_ExerciserChangedEventHandler ExerciserChanged;
        event IAgtPCIEExerciserEvents_ProtErrInternalGUIStatusChangedEventHandler ProtErrInternalGUIStatusChanged;
    }

    public partial interface IAgtPCIEExerciser
    {
        void Run(int port); void Stop(int port); void LinkUp(int port);
        int ExerciserGet(int port, EPCIEExerciser prop); void ExerciserSet(int port, EPCIEExerciser prop, int val);
        int ExerciserStatusRead(int port, EPCIEExerciserStatus prop); void ExerciserStatusReset(int port);
        int DataLinkStateRead(int port); int LinkWidthStatusRead(int port);
        // block (request) memory per HW channel
        int BlockLineCountGet(int port, EPCIEHwChannel ch);
        void BlockLineInsert(int port, EPCIEHwChannel ch, int line, int size, ref Array data);
        void BlockLineRead(int port, EPCIEHwChannel ch, int line, ref int size, out Array data);
        void BlockLineDelete(int port, EPCIEHwChannel ch, int line);
        int BlockGet(int port, EPCIEHwChannel ch, int line, EPCIEBlock prop);
        int BlockGenGet(int port, EPCIEHwChannel ch, EPCIEBlockGen prop); void BlockGenSet(int port, EPCIEHwChannel ch, EPCIEBlockGen prop, int val);
        // request behaviour memory per HW channel
        int ReqBehLineCountGet(int port, EPCIEHwChannel ch);
        void ReqBehLineInsert(int port, EPCIEHwChannel ch, int line, int size, ref Array data);
        void ReqBehLineRead(int port, EPCIEHwChannel ch, int line, ref int size, out Array data);
        void ReqBehLineDelete(int port, EPCIEHwChannel ch, int line);
        void ReqBehGenSet(int port, EPCIEHwChannel ch, EPCIEReqBehGen prop, int val);
        // completion behaviour queues
        int CompBehLineCountGet(int port, EPCIECompQueue q);
        void CompBehLineInsert(int port, EPCIECompQueue q, int line, int size, ref Array data);
        void CompBehLineRead(int port, EPCIECompQueue q, int line, ref int size, out Array data);
        void CompBehLineDelete(int port, EPCIECompQueue q, int line);
        void CompBehGenSet(int port, EPCIECompQueue q, EPCIECompBehGen prop, int val);
        // send immediate (single packet)
        int SiReqGet(int port, EPCIESi prop); void SiReqSet(int port, EPCIESi prop, int val);
        void SiReqMemSet(int port, int lengthBytes, ref Array data);
        int SiCompGet(int port, EPCIESi prop);
        void SiCompMemGet(int port, int lengthBytes, ref int size, out Array data);
        void SiSend(int port);
        // data memory (byte addressed)
        void DataMemRead(int port, int addr, int lengthBytes, ref int size, out Array data);
        void DataMemWrite(int port, int addr, int lengthBytes, ref Array data);
        // pattern matcher
        int PatternValueRead(int port, int pattern, EPCIEPattern prop); void PatternValueWrite(int port, int pattern, EPCIEPattern prop, int val);
        int PatternMaskRead(int port, int pattern, EPCIEPattern prop); void PatternMaskWrite(int port, int pattern, EPCIEPattern prop, int val);
        void PatternRun(int port); void PatternStop(int port);
        // link / error injection
        int HWChannelRead(int port, EPCIEHwChannel ch, EPCIEHwChannelProp prop); void HWChannelWrite(int port, EPCIEHwChannel ch, EPCIEHwChannelProp prop, int val);
        void HWChannelStatusSnapshot(int port); void HWChannelStatusArrayRead(int port, EPCIEHwChannel ch, ref int size, ref Array data);
        int DllPhyGet(int port, EPCIEDllPhy prop); void DllPhySet(int port, EPCIEDllPhy prop, int val);
        int LaneSkewRead(int port, int lane); void LaneSkewWrite(int port, int lane, int val);
        int RxErrorGet(int port, EPCIERxError prop); void RxErrorSet(int port, EPCIERxError prop, int val);
        void RxErrorStart(int port); void RxErrorStop(int port);
        // protocol checker
        string ProtocolErrorStringGet(int port, EPCIEProtRule rule);
        int ProtocolErrorMaskGet(int port, EPCIEProtRule rule); void ProtocolErrorMaskSet(int port, EPCIEProtRule rule, int val);
        int ProtocolErrorAccuRead(int port, EPCIEProtRule rule); int ProtocolErrorFirstRead(int port, EPCIEProtRule rule);
        void ProtocolErrorStatusClear(int port);
        // trigger out
        int TriggerOutGet(int port, EPCIETriggerOut prop); void TriggerOutSet(int port, EPCIETriggerOut prop, int val);
        int TriggerOutStatusRead(int port, int part); void TriggerOutStatusClear(int port);
        // performance counters
        void PerformanceCounterStatusSnapshot(int port); void PerformanceCounterStatusReset(int port);
        int PerformanceCounterStatusRead(int port, int index, EPCIEPerformanceCounterStatus prop, int hi);
    }

    public partial interface AgtPCIEExerciser : IAgtPCIEExerciser, IAgtPCIEExerciserEvents_Event
    {
        event _IAgtPCIEExerciserEvents_StatusChangedEventHandler StatusChanged;
    }

    public interface AgtPCIEControl
    {
        int FPGAInfoGet(int port, int fpga, EPCIEFPGAInfo info);
        int SWPackageCheck(int port, string package);            // 1 = installed
        void SWPackageInstall(int port, string package, string license);
    }
}

// ProtocolCheckerDisplay imports this namespace; the library defines nothing public in it.
namespace AgtPCIe
{
    internal class NamespaceMarker { }
}
