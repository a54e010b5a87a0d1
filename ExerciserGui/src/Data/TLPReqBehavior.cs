/*
 * Holds the settings for one TLP request behavior and converts them between several forms. Those
 * forms are GUI field labels, a property-ID keyed get/set pair, a 75-byte record for a behavior
 * memory line, single SI register writes, a one-bit-per-byte stream for the protocol wrapper, and
 * XML. The si_beh flag fixed at construction picks the hardware path: the SI methods return -1
 * unless it is set, the memory-line methods return -1 when it is set, and the bitstream leaves out
 * chunk, repeat and gap when it is set. The memory-record export and import and the XML import all
 * go through getBehaviorProperty and setBehaviorProperty, so the ID-to-field pairing in those two
 * methods is shared by all three. Beh_TD_Combined folds beh_td and beh_wrong_td into one value
 * from 0 to 3.
 */
using System;
using System.Xml;
using System.Text;

using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data;
using AgtPCIE;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data
{
    /// <summary>
    /// All the Information necessary to generate a Normal Transaction Layer Packet(Request)
    /// </summary>
    public class TLPReqBehavior : ReqBehavior
    {
        #region Record Variable
        /// <summary>
        /// Number of Data Chunks to be included
        /// </summary>
        private uint beh_chunks = 1024;

        /// <summary>
        /// Number of times to be repeated
        /// </summary>
        private uint beh_repeat = 0;

        /// <summary>
        /// Priority as Good Guy & Bad Guy
        /// </summary>
        private uint beh_priority = 1;

        /// <summary>
        /// Tag will be Automatically Generated or Not
        /// </summary>
        private uint beh_auto_tag = 1;

        /// <summary>
        /// Tag information
        /// </summary>
        private uint beh_tag = 0;

        /// <summary>
        /// Gap Before TLP
        /// </summary>
        private uint beh_gap = 0;

        /// <summary>
        /// Digest Status
        /// </summary>
        private uint beh_td = 0;

        /// <summary>
        /// A boolean to determine whether or not
        /// the digest is wrong
        /// </summary>
        private uint beh_wrong_td = 0;

        /// <summary>
        /// To check whether the TLP has incorrect Error
        /// </summary>
        private uint beh_incorrect_ecrc = 0;

        /// <summary>
        /// To check whether the TLP has incorrect LCRC value
        /// </summary>
        private uint beh_incorrect_lcrc = 0;

        /// <summary>
        /// To check whether the TLP has incorrect Disparity value
        /// </summary>
        private uint beh_incorrect_disp = 0;

        /// <summary>
        /// To Check whether the Payload Size is Wrong
        /// </summary>
        private uint beh_wrong_pyld_size = 0;

        /// <summary>
        /// To Check whether the TLP is Poisoned
        /// </summary>
        private uint beh_poisoned_tlp = 0;

        /// <summary>
        /// To Check whether the TLP is Nullified
        /// </summary>
        private uint beh_nullified_tlp = 0;

        /// <summary>
        /// To Check whether should be replaced by END delimeter
        /// </summary>
        private uint beh_replace_stp = 0;

        /// <summary>
        /// To Check whether should be replaced by STP delimeter
        /// </summary>
        private uint beh_replace_end = 0;

        /// <summary>
        /// To Check whether should be replaced by Sequence Number
        /// </summary>
        private uint beh_replace_seqno = 0;

        #endregion Record Variable

        #region Record Property

        /// <summary>
        /// The setter clamps to the range 1..1024, so 0 becomes 1 and 5000 becomes 1024. Every
        /// write path (SetValueForField, setBehaviorProperty, and through it XML and memory-line
        /// import) uses this setter, so the stored value stays in range. The bitstream export
        /// writes 12 bits, enough for 1024 (0x400).
        /// </summary>
        public uint Beh_Chunks
        {
            set
            {
                beh_chunks = value;

                if (beh_chunks > 1024)
                {
                    beh_chunks = 1024;
                }

                if (beh_chunks < 1)
                {
                    beh_chunks = 1;
                }
            }
            get
            {
                return beh_chunks;
            }
        }

        /// <summary>
        /// Stored without a range check. The bitstream export keeps only the low 8 bits, so 300
        /// (0x12C) is sent as 0x2C.
        /// </summary>
        public uint Beh_Repeat
        {
            set
            {
                beh_repeat = value;
            }
            get
            {
                return beh_repeat;
            }
        }

        /// <summary>
        /// Stored without a range check. The bitstream export keeps only the low 4 bits, so 17 is
        /// sent as 1.
        /// </summary>
        public uint Beh_Priority
        {
            set
            {
                beh_priority = value;
            }
            get
            {
                return beh_priority;
            }
        }

        /// <summary>
        /// Only the value 0 makes the bitstream include the 8 tag bits. Any other value leaves them
        /// out.
        /// </summary>
        public uint Beh_AutoTag
        {
            set
            {
                beh_auto_tag = value;
            }
            get
            {
                return beh_auto_tag;
            }
        }

        /// <summary>
        /// Sent in the bitstream as 8 bits, and only while Beh_AutoTag is 0.
        /// </summary>
        public uint Beh_Tag
        {
            set
            {
                beh_tag = value;
            }
            get
            {
                return beh_tag;
            }
        }

        /// <summary>
        /// Sent in the bitstream as 14 bits when si_beh is false, so values above 16383 lose their
        /// high bits.
        /// </summary>
        public uint Beh_Gap
        {
            set
            {
                beh_gap = value;
            }
            get
            {
                return beh_gap;
            }
        }

        /// <summary>
        /// Writes beh_td directly with no check, so it also changes what Beh_TD_Combined reads
        /// back. The SI and memory-line paths use this raw value, not the combined one.
        /// </summary>
        public uint Beh_TD_Present
        {
            set
            {
                beh_td = value;
            }
            get
            {
                return beh_td;
            }
        }

        /// <summary>
        /// Writes beh_wrong_td directly. Beh_TD_Combined treats only the value 1 as set.
        /// </summary>
        public uint Beh_Wrong_TD
        {
            set
            {
                beh_wrong_td = value;
            }
            get
            {
                return beh_wrong_td;
            }
        }

        /// <summary>
        /// Encodes the pair (beh_td, beh_wrong_td) as 0=(0,0), 1=(1,0), 2=(1,1), 3=(0,1). The
        /// setter ignores values above 3 and leaves both fields unchanged. The getter tests each
        /// field for exactly 1, so a raw beh_td of 2 with beh_wrong_td of 0 reads back as 0.
        /// </summary>
        public uint Beh_TD_Combined
        {
            set
            {
                switch (value)
                {
                    case 0:
                        beh_td = 0;
                        beh_wrong_td = 0;
                        break;
                    case 1:
                        beh_td = 1;
                        beh_wrong_td = 0;
                        break;
                    case 2:
                        beh_td = 1;
                        beh_wrong_td = 1;
                        break;
                    case 3:
                        beh_td = 0;
                        beh_wrong_td = 1;
                        break;
                }
            }
            get
            {
                if (beh_td == 1)
                {
                    if (beh_wrong_td == 1)
                    {
                        return 2;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (beh_wrong_td == 1)
                    {
                        return 3;
                    }
                    else
                    {
                        return 0;
                    }
                }

            }
        }
        /// <summary>
        /// True when the combined value is 1 or 3, that is, when exactly one of beh_td and
        /// beh_wrong_td is 1.
        /// </summary>
        private bool Beh_TD_Present_Finally
        {
            get
            {
                return Beh_TD_Combined == 1 || Beh_TD_Combined == 3;
            }
        }
        /// <summary>
        /// Written to the XML but not included in the bitstream, the SI writes or the 75-byte
        /// memory record.
        /// </summary>
        public uint Beh_Incorrect_ECRC
        {
            set
            {
                beh_incorrect_ecrc = value;
            }
            get
            {
                return beh_incorrect_ecrc;
            }
        }

        public uint Beh_Incorrect_LCRC
        {
            set
            {
                beh_incorrect_lcrc = value;
            }
            get
            {
                return beh_incorrect_lcrc;
            }
        }

        /// <summary>
        /// In the SI path this maps to bit 0x0001 of the behavior word.
        /// </summary>
        public uint Beh_Incorrect_Disp
        {
            set
            {
                beh_incorrect_disp = value;
            }
            get
            {
                return beh_incorrect_disp;
            }
        }

        /// <summary>
        /// In the SI path this maps to bit 0x0004 of the behavior word.
        /// </summary>
        public uint Beh_Wrong_Payld_Size
        {
            set
            {
                beh_wrong_pyld_size = value;
            }
            get
            {
                return beh_wrong_pyld_size;
            }
        }

        public uint Beh_Poisoned
        {
            set
            {
                beh_poisoned_tlp = value;
            }
            get
            {
                return beh_poisoned_tlp;
            }
        }

        /// <summary>
        /// In the SI path this maps to bit 0x0008 of the behavior word.
        /// </summary>
        public uint Beh_Nullified
        {
            set
            {
                beh_nullified_tlp = value;
            }
            get
            {
                return beh_nullified_tlp;
            }
        }

        /// <summary>
        /// In the SI path this maps to bit 0x0080 of the behavior word.
        /// </summary>
        public uint Beh_Replace_STP
        {
            set
            {
                beh_replace_stp = value;
            }
            get
            {
                return beh_replace_stp;
            }
        }

        /// <summary>
        /// In the SI path this maps to bit 0x0100 of the behavior word.
        /// </summary>
        public uint Beh_Replace_END
        {
            set
            {
                beh_replace_end = value;
            }
            get
            {
                return beh_replace_end;
            }
        }

        /// <summary>
        /// In the SI path this maps to bit 0x0040 of the behavior word.
        /// </summary>
        public uint Beh_Replace_SeqNo
        {
            set
            {
                beh_replace_seqno = value;
            }
            get
            {
                return beh_replace_seqno;
            }
        }
        #endregion

        /// <summary>
        /// Maps a GUI display label to its property setter. An unknown label is ignored without
        /// error. "TLP Digest" goes through Beh_TD_Combined, so it expects 0 to 3. "Chunk Length Of
        /// Payload" is clamped to 1..1024.
        /// </summary>
        public void SetValueForField(string fieldname, uint newvalue)
        {
            switch (fieldname)
            {
                case "Chunk Length Of Payload":
                    Beh_Chunks = newvalue;
                    return;
                case "Repeat":
                    Beh_Repeat = newvalue;
                    return;
                case "Priority":
                    Beh_Priority = newvalue;
                    return;
                case "Automatic Tag":
                    Beh_AutoTag = newvalue;
                    return;
                case "Tag":
                    Beh_Tag = newvalue;
                    return;
                case "Gap":
                    Beh_Gap = newvalue;
                    return;
                case "TLP Digest":
                    Beh_TD_Combined = newvalue;
                    return;
                case "ECRC":
                    Beh_Incorrect_ECRC = newvalue;
                    return;
                case "LCRC":
                    Beh_Incorrect_LCRC = newvalue;
                    return;
                case "Disparity":
                    Beh_Incorrect_Disp = newvalue;
                    return;
                case "Payload Size":
                    Beh_Wrong_Payld_Size = newvalue;
                    return;
                case "TLP Poisoned":
                    Beh_Poisoned = newvalue;
                    return;
                case "TLP Nullified":
                    Beh_Nullified = newvalue;
                    return;
                case "Replace STP":
                    Beh_Replace_STP = newvalue;
                    return;
                case "Replace END":
                    Beh_Replace_END = newvalue;
                    return;
                case "Offset Sequence Number":
                    Beh_Replace_SeqNo = newvalue;
                    return;
            }
        }

        /// <summary>
        /// Set only by the constructor. It chooses between the send-immediate (SI) register path
        /// and the memory-line path and changes the bitstream layout.
        /// </summary>
        private bool si_beh = false;

        /// <summary>
        /// Constructor to TLPReqBehavior
        /// </summary>
        /// <param name="si_beh"></param>
        public TLPReqBehavior(bool si_beh)
        {
            this.si_beh = si_beh;
        }

        /// <summary>
        /// To specify the type of Behavior
        /// </summary>
        /// <returns></returns>
        public override REQ_BEHAVIOR_TYPE getReqBehaviorType()
        {
            // Lets code holding a ReqBehavior tell that this instance is a TLP request behavior.
            return REQ_BEHAVIOR_TYPE.REQ_BEHAVIOR_TYPE_TLP;
        }

        #region Request Behavior Methods
        /// <summary>
        /// Returns the field paired with each EPCIEReqBeh ID. The pairing is defined only by this
        /// switch and must match setBehaviorProperty exactly, or memory-line and XML round trips
        /// will move values into the wrong fields. An ID not listed returns 0.
        /// </summary>
        public uint getBehaviorProperty(EPCIEReqBeh prop)
        {
            switch (prop)
            {
                case EPCIEReqBeh.eBegUncEP:
                    return Beh_Poisoned;

                case EPCIEReqBeh.eBegUncStartChunk:
                    return Beh_TD_Present;

                case EPCIEReqBeh.eBegUncLength:
                    return Beh_Incorrect_LCRC;

                case EPCIEReqBeh.eBegUncRepeat:
                    return Beh_Nullified;

                case EPCIEReqBeh.eBegUncGap:
                    return Beh_Wrong_Payld_Size;

                case EPCIEReqBeh.eBegUncStartChecksum:
                    return Beh_Wrong_TD;

                case EPCIEReqBeh.eBegUncPri:
                    return Beh_Priority;

                case EPCIEReqBeh.eBegUncStartSequence:
                    return Beh_Incorrect_ECRC;

                case EPCIEReqBeh.eBegUncCompleteElip:
                    return Beh_Incorrect_Disp;

                case EPCIEReqBeh.eBegUncCompleteEop:
                    return Beh_AutoTag;

                case EPCIEReqBeh.eBegUncReplayTimer:
                    return Beh_Tag;

                case EPCIEReqBeh.eBegUncAckTimer:
                    return Beh_Gap;

                case EPCIEReqBeh.eBegUncInvalidChunk:
                    return Beh_Chunks;

                case EPCIEReqBeh.eBegUncInvalidAddress:
                    return Beh_Repeat;

                case EPCIEReqBeh.eBegUncReplaceByNilStart:
                    return Beh_Replace_STP;

                case EPCIEReqBeh.eBegUncReplaceByNilEnd:
                    return Beh_Replace_END;

                case EPCIEReqBeh.eBegUncReplaceByNilSequence:
                    return Beh_Replace_SeqNo;
            }
            return 0;
        }

        /// <summary>
        /// Inverse of getBehaviorProperty with the same ID-to-field pairing. An unknown ID is
        /// ignored. eBegUncInvalidChunk goes through the 1..1024 clamp.
        /// </summary>
        public void setBehaviorProperty(EPCIEReqBeh prop, uint val)
        {
            switch (prop)
            {
                case EPCIEReqBeh.eBegUncEP:
                    Beh_Poisoned = val; break;

                case EPCIEReqBeh.eBegUncStartChunk:
                    Beh_TD_Present = val; break;

                case EPCIEReqBeh.eBegUncLength:
                    Beh_Incorrect_LCRC = val; break;

                case EPCIEReqBeh.eBegUncRepeat:
                    Beh_Nullified = val; break;

                case EPCIEReqBeh.eBegUncGap:
                    Beh_Wrong_Payld_Size = val; break;

                case EPCIEReqBeh.eBegUncStartChecksum:
                    Beh_Wrong_TD = val; break;

                case EPCIEReqBeh.eBegUncPri:
                    Beh_Priority = val; break;

                case EPCIEReqBeh.eBegUncStartSequence:
                    Beh_Incorrect_ECRC = val; break;

                case EPCIEReqBeh.eBegUncCompleteElip:
                    Beh_Incorrect_Disp = val; break;

                case EPCIEReqBeh.eBegUncCompleteEop:
                    Beh_AutoTag = val; break;

                case EPCIEReqBeh.eBegUncReplayTimer:
                    Beh_Tag = val; break;

                case EPCIEReqBeh.eBegUncAckTimer:
                    Beh_Gap = val; break;

                case EPCIEReqBeh.eBegUncInvalidChunk:
                    Beh_Chunks = val; break;

                case EPCIEReqBeh.eBegUncInvalidAddress:
                    Beh_Repeat = val; break;

                case EPCIEReqBeh.eBegUncReplaceByNilStart:
                    Beh_Replace_STP = val; break;

                case EPCIEReqBeh.eBegUncReplaceByNilEnd:
                    Beh_Replace_END = val; break;

                case EPCIEReqBeh.eBegUncReplaceByNilSequence:
                    Beh_Replace_SeqNo = val; break;
            }
            return;
        }


        /// <summary>
        /// Writes a 5-byte record at startpos: the ID byte, then the value least significant byte
        /// first. For example, a value of 1024 (0x400) gives 00 04 00 00. For the top byte the mask
        /// is a negative int and the right shift sign-extends, but the byte cast keeps only the low
        /// 8 bits, so the stored byte is still correct.
        /// </summary>
        private void insertRequestBehaviorPropertyToArray(ref byte[] b, int startpos, EPCIEReqBeh prop)
        {
            b[startpos] = (byte)prop;
            for (int i = 0; i < 4; ++i)
            {
                b[startpos + i + 1] = (byte)((((int)(getBehaviorProperty(prop)) & (((int)0xff) << i * 8)) >> (i * 8)));
            }
        }

        /// <summary>
        /// 15 records of 5 bytes fill exactly 75 bytes. Beh_Wrong_TD (eBegUncStartChecksum) and
        /// Beh_Incorrect_ECRC (eBegUncStartSequence) are not among them, so a memory-line round
        /// trip leaves those two fields as they were. The byte offsets must stay in steps of 5.
        /// </summary>
        public byte[] exportRequestBehaviorPropertiesToHW()
        {
            byte[] b = new byte[75];

            insertRequestBehaviorPropertyToArray(ref b, 0, EPCIEReqBeh.eBegUncEP);
            insertRequestBehaviorPropertyToArray(ref b, 5, EPCIEReqBeh.eBegUncStartChunk);
            insertRequestBehaviorPropertyToArray(ref b, 10, EPCIEReqBeh.eBegUncLength);
            insertRequestBehaviorPropertyToArray(ref b, 15, EPCIEReqBeh.eBegUncRepeat);
            insertRequestBehaviorPropertyToArray(ref b, 20, EPCIEReqBeh.eBegUncGap);
            insertRequestBehaviorPropertyToArray(ref b, 25, EPCIEReqBeh.eBegUncPri);
            insertRequestBehaviorPropertyToArray(ref b, 30, EPCIEReqBeh.eBegUncCompleteElip);
            insertRequestBehaviorPropertyToArray(ref b, 35, EPCIEReqBeh.eBegUncCompleteEop);
            insertRequestBehaviorPropertyToArray(ref b, 40, EPCIEReqBeh.eBegUncReplayTimer);
            insertRequestBehaviorPropertyToArray(ref b, 45, EPCIEReqBeh.eBegUncAckTimer);
            insertRequestBehaviorPropertyToArray(ref b, 50, EPCIEReqBeh.eBegUncInvalidChunk);
            insertRequestBehaviorPropertyToArray(ref b, 55, EPCIEReqBeh.eBegUncInvalidAddress);
            insertRequestBehaviorPropertyToArray(ref b, 60, EPCIEReqBeh.eBegUncReplaceByNilStart);
            insertRequestBehaviorPropertyToArray(ref b, 65, EPCIEReqBeh.eBegUncReplaceByNilEnd);
            insertRequestBehaviorPropertyToArray(ref b, 70, EPCIEReqBeh.eBegUncReplaceByNilSequence);

            return b;
        }
        /// <summary>
        /// Parses back the 5-byte records produced by exportRequestBehaviorPropertiesToHW, in
        /// whatever order they appear. Any field without a record keeps its value, and a repeated
        /// ID lets the later record win.
        /// </summary>
        public void importRequestBehaviorPropertiesFromHW(byte[] b)
        {
            // A length that is not a multiple of 5 makes the method return without changing
            // anything. An empty array passes this check and also changes nothing.
            if (b.Length % 5 != 0) return;
            int N = b.Length / 5;
            for (int i = 0; i < N; ++i)
            {
                // Reassembles the little-endian value. For example, bytes 00 04 00 00 give 0x400 =
                // 1024.
                uint val = (uint)(b[i * 5 + 1] + (((uint)b[i * 5 + 2]) << 8) + (((uint)b[i * 5 + 3]) << 16) + (((uint)b[i * 5 + 4]) << 24));
                setBehaviorProperty((EPCIEReqBeh)b[i * 5], val);
            }
        }

        /// <summary>
        /// Returns 0 on success, -1 when this is not an SI behavior, -2 for a null exerciser, and
        /// -3 when any call throws. A throw partway through leaves the earlier register writes in
        /// place on the hardware.
        /// </summary>
        public int writeLineToSIMemory(AgtPCIEExerciser exerciser, int porthandle)
        {
            if (!si_beh) return -1;
            if (exerciser == null) return -2;

            try
            {
                writeSingleSIPropertyToHardware(exerciser, porthandle, EPCIESi.eSingleReqUncAutoTag, (int)Beh_AutoTag);
                writeSingleSIPropertyToHardware(exerciser, porthandle, EPCIESi.eSingleReqUncTag, (int)Beh_Tag);
                writeSingleSIPropertyToHardware(exerciser, porthandle, EPCIESi.eSingleReqUncTD, (int)Beh_TD_Present);
                writeSingleSIPropertyToHardware(exerciser, porthandle, EPCIESi.eSingleReqUncEP, (int)Beh_Poisoned);

                // Packs the flag fields into one behavior word: disparity 0x0001, payload size
                // 0x0004, nullified 0x0008, LCRC 0x0020, sequence number 0x0040, STP 0x0080, END
                // 0x0100. Any non-zero field sets its bit. For example, nullified=1 and LCRC=1
                // give 0x0028. Priority, gap, chunks, repeat, ECRC and wrong TD are not written on
                // this path.
                int behaviorproperty = 0;
                if (Beh_Incorrect_Disp != 0) behaviorproperty |= 0x0001;
                if (Beh_Wrong_Payld_Size != 0) behaviorproperty |= 0x0004;
                if (Beh_Nullified != 0) behaviorproperty |= 0x0008;
                if (Beh_Incorrect_LCRC != 0) behaviorproperty |= 0x0020;
                if (Beh_Replace_STP != 0) behaviorproperty |= 0x0080;
                if (Beh_Replace_END != 0) behaviorproperty |= 0x0100;
                if (Beh_Replace_SeqNo != 0) behaviorproperty |= 0x0040;
                writeSingleSIPropertyToHardware(exerciser, porthandle, EPCIESi.eSingleReqBehavior, behaviorproperty);

                return 0;
            }
            catch (Exception)
            {
                return -3;  //error
            }
        }
        /// <summary>
        /// Thin wrapper so every SI write goes through one call site.
        /// </summary>
        private void writeSingleSIPropertyToHardware(AgtPCIEExerciser exerciser, int porthandle, EPCIESi prop, int val)
        {
            exerciser.SiReqSet(porthandle, prop, val);
        }

        /// <summary>
        /// Mirrors writeLineToSIMemory and uses the same return codes. Fields assigned before a
        /// failing read keep their new values.
        /// </summary>
        public int readLineFromSIMemory(AgtPCIEExerciser exerciser, int porthandle)
        {
            if (!si_beh) return -1;
            if (exerciser == null) return -2;
            try
            {
                Beh_AutoTag = readSingleSIPropertyFromHardware(exerciser, porthandle, EPCIESi.eSingleReqUncAutoTag);
                Beh_Tag = readSingleSIPropertyFromHardware(exerciser, porthandle, EPCIESi.eSingleReqUncTag);
                Beh_TD_Present = readSingleSIPropertyFromHardware(exerciser, porthandle, EPCIESi.eSingleReqUncTD);
                Beh_Poisoned = readSingleSIPropertyFromHardware(exerciser, porthandle, EPCIESi.eSingleReqUncEP);
                // Each flag is decoded from the same bit that writeLineToSIMemory sets and stored
                // as 0 or 1. For example, 0x0028 sets Beh_Nullified and Beh_Incorrect_LCRC to 1
                // and clears the other five. The four values read above are stored as returned.
                uint behaviorp = readSingleSIPropertyFromHardware(exerciser, porthandle, EPCIESi.eSingleReqBehavior);
                Beh_Incorrect_Disp = ((behaviorp & 0x0001) != 0) ? (uint)1 : (uint)0;
                Beh_Wrong_Payld_Size = ((behaviorp & 0x0004) != 0) ? (uint)1 : (uint)0;
                Beh_Nullified = ((behaviorp & 0x0008) != 0) ? (uint)1 : (uint)0;
                Beh_Incorrect_LCRC = ((behaviorp & 0x0020) != 0) ? (uint)1 : (uint)0;
                Beh_Replace_STP = ((behaviorp & 0x0080) != 0) ? (uint)1 : (uint)0;
                Beh_Replace_END = ((behaviorp & 0x0100) != 0) ? (uint)1 : (uint)0;
                Beh_Replace_SeqNo = ((behaviorp & 0x0040) != 0) ? (uint)1 : (uint)0;

                return 0;
            }
            catch (Exception)
            {
                return -3;  //error
            }
        }

        private uint readSingleSIPropertyFromHardware(AgtPCIEExerciser exerciser, int porthandle, EPCIESi prop)
        {
            // The hardware value is cast straight to uint with no range check.
            uint val = (uint)exerciser.SiReqGet(porthandle, prop);
            return val;
        }

        /// <summary>
        /// Only for behaviors that are not SI: it returns -1 when si_beh is set, -2 for a null
        /// exerciser, and -3 on any exception. The byte array is passed through an Array variable
        /// because the call takes an Array by reference.
        /// </summary>
        public int insertLineToMemory(AgtPCIEExerciser exerciser, int porthandle, EPCIEHwChannel hwchannel, int line)
        {
            if (si_beh) return -1;
            if (exerciser == null) return -2;
            try
            {
                byte[] b = exportRequestBehaviorPropertiesToHW();
                Array c = b;
                exerciser.ReqBehLineInsert(porthandle, hwchannel, line, b.Length, ref c);

                return 0;
            }
            catch (Exception)
            {
                return -3;
            }
        }

        /// <summary>
        /// Same return codes as insertLineToMemory.
        /// </summary>
        public int readLineFromMemory(AgtPCIEExerciser exerciser, int porthandle, EPCIEHwChannel hwchannel, int line)
        {
            if (si_beh) return -1;
            if (exerciser == null) return -2;
            try
            {
                byte[] b = new byte[0];
                Array c = b;
                int len = 0;

                // The call fills len and replaces c with the returned data.
                exerciser.ReqBehLineRead(porthandle, hwchannel, line, ref len, out c);
                byte[] newb = new byte[len];
                // Copies the first len bytes into a fresh byte array. If c holds fewer than len
                // elements, Array.Copy throws and the method returns -3.
                Array.Copy(c, newb, newb.Length);

                // If len is not a multiple of 5, the import changes nothing, yet the method still
                // returns 0.
                importRequestBehaviorPropertiesFromHW(newb);

                return 0;
            }
            catch (Exception)
            {
                return -3;
            }
        }

        #endregion

        /// <summary>
        /// To Convert the TLPReqBehavior to Byte Array which can be used in the Protocol wrapper
        /// </summary>
        /// <returns></returns>
        public override byte[] exportBitStreamToProtocolWrapper()
        {
            // Each output byte holds one bit (0 or 1), most significant bit first per field.
            // Non-SI size: 12 chunk + 8 repeat + 4 priority + 1 autotag + 14 gap + 2 TD + 8 flags
            // = 49. SI size: 4 + 1 + 2 + 8 = 15.
            int total_value;
            if (si_beh) total_value = 15;
            else total_value = 49;

            // Adds the 8 tag bits. It uses the same Beh_AutoTag == 0 test as the tag loop below,
            // so j ends exactly at the buffer length.
            if (Beh_AutoTag == 0) total_value += 8;

            byte[] buf = new byte[total_value];
            int j = 0;

            if (!si_beh)
            {
                // Chunk
                for (int i = 12; i > 0; --i)
                {
                    // For example, chunks 1024 (0x400) yields 1 followed by eleven 0s.
                    buf[j++] = (byte)((Beh_Chunks >> (i - 1)) & 1);
                }

                // Repeat
                for (int i = 8; i > 0; --i)
                {
                    buf[j++] = (byte)((Beh_Repeat >> (i - 1)) & 1);
                }
            }

            // Priority
            for (int i = 4; i > 0; --i)
            {
                // Priority 1 yields 0,0,0,1.
                buf[j++] = (byte)((Beh_Priority >> (i - 1)) & 1);
            }

            // AutoTag
            buf[j++] = (byte)(Beh_AutoTag & 1);

            // Tag
            if (Beh_AutoTag == 0)
            {
                // Tag 5 yields 0,0,0,0,0,1,0,1.
                for (int i = 8; i > 0; --i)
                {
                    buf[j++] = (byte)((Beh_Tag >> (i - 1)) & 1);
                }
            }

            // Gap
            if (!si_beh)
            {
                // Gap is written as 14 bits. Gap 3 yields twelve 0s and then 1,1.
                for (int i = 14; i > 0; --i)
                {
                    buf[j++] = (byte)((Beh_Gap >> (i - 1)) & 1);
                }
            }

            // TD bits
            buf[j++] = (byte)(((Beh_TD_Combined) >> 1) & 1);
            // With the previous line, writes Beh_TD_Combined as two bits, high bit first. For
            // example, combined 2 (digest present, marked wrong) yields 1 then 0.
            buf[j++] = (byte)(((Beh_TD_Combined) >> 0) & 1);

            // Incorrect LCRC
            buf[j++] = (byte)(Beh_Incorrect_LCRC & 1);

            // Dispariy
            buf[j++] = (byte)(Beh_Incorrect_Disp & 1);

            // Wrong Payload Size
            buf[j++] = (byte)(Beh_Wrong_Payld_Size & 1);

            // TLP Poisoning
            buf[j++] = (byte)(Beh_Poisoned & 1);

            // TLP Nullification
            buf[j++] = (byte)(Beh_Nullified & 1);

            // Replace STP
            buf[j++] = (byte)(Beh_Replace_STP & 1);

            // Replace END
            buf[j++] = (byte)(Beh_Replace_END & 1);

            // Replace SeqNo
            buf[j++] = (byte)(Beh_Replace_SeqNo & 1);

            // ECRC is not in this stream. The order of fields here defines the layout the protocol
            // wrapper reads.
            return buf;
        }

        /// <summary>
        /// To Import the TLP Request Behavior from an XML File
        /// </summary>
        /// <param name="reader"></param>
        public override void importFromXML(XmlValidatingReader reader)
        {
            // Reads child elements until the closing TLPReqBehavior tag or the end of input. Each
            // known element goes through setBehaviorProperty with the same ID pairing as the
            // memory record. Unknown elements are skipped and missing ones leave fields unchanged.
            // BEH_TD and BEH_WRONG_TD set the raw fields separately. uint.Parse throws on
            // non-numeric or negative text, and that exception propagates to the caller.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == "BEH_CHUNKS")
                        {
                            // ReadElementString reads the text and moves the reader past this
                            // element's end tag.
                            setBehaviorProperty(EPCIEReqBeh.eBegUncInvalidChunk, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_REPEAT")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncInvalidAddress, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_PRIORITY")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncPri, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_AUTOTAG")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncCompleteEop, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_GAP")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncAckTimer, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_TAG")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncReplayTimer, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_TD")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncStartChunk, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_WRONG_TD")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncStartChecksum, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_INCORRECT_ECRC")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncStartSequence, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_INCORRECT_LCRC")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncLength, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_INCORRECT_DISP")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncCompleteElip, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_WRONG_PYLD_SIZE")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncGap, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_EP")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncEP, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_NULLIFIED_TLP")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncRepeat, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_REPLACE_STP")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncReplaceByNilStart, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_REPLACE_END")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncReplaceByNilEnd, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_REPLACE_SEQNO")
                        {
                            setBehaviorProperty(EPCIEReqBeh.eBegUncReplaceByNilSequence, uint.Parse(reader.ReadElementString()));
                        }

                        break;
                    case XmlNodeType.EndElement:
                        // Stops on this class's own end tag, leaving the reader there for the
                        // caller to continue the surrounding document.
                        if (reader.Name == "TLPReqBehavior")
                        {
                            return;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// To Export the TLP Request Behavior to an XML File
        /// </summary>
        /// <returns></returns>
        public override string exportAsXML()
        {
            // Writes 17 elements with decimal values, using the same names importFromXML expects,
            // so a round trip restores every field. TD is stored as the two raw fields rather than
            // the combined value. The capacity of 1000 is only an initial size.
            StringBuilder str = new StringBuilder(1000);
            str.Append("<TLPReqBehavior>\n");

            str.Append("<BEH_CHUNKS>" + Beh_Chunks + "</BEH_CHUNKS>\n");
            str.Append("<BEH_REPEAT>" + Beh_Repeat + "</BEH_REPEAT>\n");
            str.Append("<BEH_PRIORITY>" + Beh_Priority + "</BEH_PRIORITY>\n");
            str.Append("<BEH_AUTOTAG>" + Beh_AutoTag + "</BEH_AUTOTAG>\n");
            str.Append("<BEH_TAG>" + Beh_Tag + "</BEH_TAG>\n");
            str.Append("<BEH_GAP>" + Beh_Gap + "</BEH_GAP>\n");
            str.Append("<BEH_TD>" + Beh_TD_Present + "</BEH_TD>\n");
            str.Append("<BEH_WRONG_TD>" + Beh_Wrong_TD + "</BEH_WRONG_TD>\n");
            str.Append("<BEH_INCORRECT_ECRC>" + Beh_Incorrect_ECRC + "</BEH_INCORRECT_ECRC>\n");
            str.Append("<BEH_INCORRECT_LCRC>" + Beh_Incorrect_LCRC + "</BEH_INCORRECT_LCRC>\n");
            str.Append("<BEH_INCORRECT_DISP>" + Beh_Incorrect_Disp + "</BEH_INCORRECT_DISP>\n");
            str.Append("<BEH_WRONG_PYLD_SIZE>" + Beh_Wrong_Payld_Size + "</BEH_WRONG_PYLD_SIZE>\n");
            str.Append("<BEH_EP>" + Beh_Poisoned + "</BEH_EP>\n");
            str.Append("<BEH_NULLIFIED_TLP>" + Beh_Nullified + "</BEH_NULLIFIED_TLP>\n");
            str.Append("<BEH_REPLACE_STP>" + Beh_Replace_STP + "</BEH_REPLACE_STP>\n");
            str.Append("<BEH_REPLACE_END>" + Beh_Replace_END + "</BEH_REPLACE_END>\n");
            str.Append("<BEH_REPLACE_SEQNO>" + Beh_Replace_SeqNo + "</BEH_REPLACE_SEQNO>\n");

            str.Append("</TLPReqBehavior>");

            return str.ToString();
        }

        /// <summary>
        /// To create a Defualt Request Behavior
        /// </summary>
        /// <returns></returns>
        public static TLPReqBehavior createDefaultReqBehavior(bool sendimmed)
        {
            // Sets priority 1, chunks 1024, repeat 0 and autotag 1, the same values as the field
            // initializers. All other fields start at 0.
            TLPReqBehavior beh = new TLPReqBehavior(sendimmed);

            beh.Beh_Priority = 1;
            beh.Beh_Chunks = 1024;
            beh.Beh_Repeat = 0;
            beh.Beh_AutoTag = 1;

            return beh;
        }
    }
}
