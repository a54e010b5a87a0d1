namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data
{
    using System;
    using System.Text;
    using System.Xml;
    using AgtPCIE;

    /// <summary>
    /// Defines a completion object for a match replacement table. It can be
    /// changed by setting the fields with a value. To find out, which fields
    /// can be changed, the method setValueForField can be called with the
    /// name of the field.
    /// </summary>
    public class TLPCompletion : Completion
    {
        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - the completion status.
        /// </summary>
        private uint beh_completion_status = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - read completion boundary.
        /// </summary>
        private uint beh_read_completion_boundary = 1;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - repeat.
        /// </summary>
        private uint beh_repeat = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - transmission priority.
        /// </summary>
        private uint beh_priority = 1;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - tlp digest.
        /// </summary>
        private uint beh_td = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - wrong tlp digest.
        /// </summary>
        private uint beh_wrong_td = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - incorrect ECRC.
        /// </summary>
        private uint beh_incorrect_ecrc = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - incorrect LCRC.
        /// </summary>
        private uint beh_incorrect_lcrc = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - incorrect disparity.
        /// </summary>
        private uint beh_incorrect_disp = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - wrong payload size.
        /// </summary>
        private uint beh_wrong_pyld_size = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - poisoned TLP.
        /// </summary>
        private uint beh_poisoned_tlp = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - nullified TLP.
        /// </summary>
        private uint beh_nullified_tlp = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - replace STP.
        /// </summary>
        private uint beh_replace_stp = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - replace END.
        /// </summary>
        private uint beh_replace_end = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - replace sequence number.
        /// </summary>
        private uint beh_replace_seqno = 0;

        /// <summary>
        /// Defines a Behavior attribute for a TLP completion - discard.
        /// </summary>
        private uint beh_discard = 0;

        /// <summary>
        /// Returns the completion status.
        /// </summary>
        public uint Beh_Completion_Status
        {
            get
            {
                return this.beh_completion_status;
            }
            set
            {
                this.beh_completion_status = value;
            }
        }

        /// <summary>
        /// Returns the value for retrying read completions.
        /// </summary>
        public uint Beh_RCB
        {
            get
            {
                return this.beh_read_completion_boundary;
            }
            set
            {
                this.beh_read_completion_boundary = value;
            }
        }

        /// <summary>
        /// Returns the value for repetitions of packet.
        /// </summary>
        public uint Beh_Repeat
        {
            get
            {
                return this.beh_repeat;
            }
            set
            {
                this.beh_repeat = value;
            }
        }

        /// <summary>
        /// Returns the priority.
        /// </summary>
        public uint Beh_Priority
        {
            get
            {
                return this.beh_priority;
            }
            set
            {
                this.beh_priority = value;
            }
        }

        /// <summary>
        /// Returns the information, if there is a TLP digest.
        /// </summary>
        public uint Beh_TD_Present
        {
            get
            {
                return this.beh_td;
            }
            set
            {
                this.beh_td = value;
            }
        }

        /// <summary>
        /// Returns the information, if there is a wrong TLP digest.
        /// </summary>
        public uint Beh_Wrong_TD
        {
            get
            {
                return this.beh_wrong_td;
            }
            set
            {
                this.beh_wrong_td = value;
            }
        }

        /// <summary>
        /// Returns on number whether to send a TLP digest and whether with correct
        /// or incorrect LCRC.
        ///  - 0: do not send TLP digest, correct LCRC
        ///  - 1: send TLP digest, correct LCRC
        ///  - 2: send TLP digest, incorrect LCRC
        ///  - 3: do not send TLP digest, incorrect LCRC
        /// </summary>
        public uint Beh_TD_Combined
        {
            get
            {
                // A beh_td or beh_wrong_td value other than 1 counts as 0 here, so only the values
                // 0 and 1 map cleanly to the four combined codes.
                if (this.beh_td == 1)
                {
                    if (this.beh_wrong_td == 1)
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
                    if (this.beh_wrong_td == 1)
                    {
                        return 3;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            set
            {
                // The combined code splits back into the two separate fields, so the individual
                // properties always stay consistent with it.
                switch (value)
                {
                    case 0:
                        this.beh_td = 0;
                        this.beh_wrong_td = 0;
                        break;

                    case 1:
                        this.beh_td = 1;
                        this.beh_wrong_td = 0;
                        break;

                    case 2:
                        this.beh_td = 1;
                        this.beh_wrong_td = 1;
                        break;

                    case 3:
                        this.beh_td = 0;
                        this.beh_wrong_td = 1;
                        break;

                    // Values above 3 leave both digest fields unchanged.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// This decides both whether the ECRC bit is written and whether the stream is 33 or 32
        /// bits long. It is true for combined values 1 and 3.
        /// </summary>
        private bool Beh_TD_Present_Finally
        {
            get
            {
                return ((this.Beh_TD_Combined == 1) || (this.Beh_TD_Combined == 3));
            }
        }

        /// <summary>
        /// Defines incorrect ECRC.
        /// </summary>
        public uint Beh_Incorrect_ECRC
        {
            get
            {
                return this.beh_incorrect_ecrc;
            }
            set
            {
                this.beh_incorrect_ecrc = value;
            }
        }

        /// <summary>
        /// Defines incorrect LCRC.
        /// </summary>
        public uint Beh_Incorrect_LCRC
        {
            get
            {
                return this.beh_incorrect_lcrc;
            }
            set
            {
                this.beh_incorrect_lcrc = value;
            }
        }

        /// <summary>
        /// Defines incorrect DISP.
        /// </summary>
        public uint Beh_Incorrect_Disp
        {
            get
            {
                return this.beh_incorrect_disp;
            }
            set
            {
                this.beh_incorrect_disp = value;
            }
        }

        /// <summary>
        /// Defines the wrong payload size.
        /// </summary>
        public uint Beh_Wrong_Payld_Size
        {
            get
            {
                return this.beh_wrong_pyld_size;
            }
            set
            {
                this.beh_wrong_pyld_size = value;
            }
        }

        /// <summary>
        /// Defines a poisoned TLP.
        /// </summary>
        public uint Beh_Poisoned
        {
            get
            {
                return this.beh_poisoned_tlp;
            }
            set
            {
                this.beh_poisoned_tlp = value;
            }
        }

        /// <summary>
        /// Defines a nullified TLP.
        /// </summary>
        public uint Beh_Nullified
        {
            get
            {
                return this.beh_nullified_tlp;
            }
            set
            {
                this.beh_nullified_tlp = value;
            }
        }

        /// <summary>
        /// Defines a replace for STP.
        /// </summary>
        public uint Beh_Replace_STP
        {
            get
            {
                return this.beh_replace_stp;
            }
            set
            {
                this.beh_replace_stp = value;
            }
        }

        /// <summary>
        /// Defines a replace for END.
        /// </summary>
        public uint Beh_Replace_END
        {
            get
            {
                return this.beh_replace_end;
            }
            set
            {
                this.beh_replace_end = value;
            }
        }

        /// <summary>
        /// Defines a replace for sequence number.
        /// </summary>
        public uint Beh_Replace_SeqNo
        {
            get
            {
                return this.beh_replace_seqno;
            }
            set
            {
                this.beh_replace_seqno = value;
            }
        }

        /// <summary>
        /// Defines, whether TLP is discarded.
        /// </summary>
        public uint Beh_Discard
        {
            get
            {
                return this.beh_discard;
            }
            set
            {
                this.beh_discard = value;
            }
        }

        /// <summary>
        /// Sets the value for a named field in this Request.
        /// </summary>
        /// <param name="fieldname">The name of the field as in getGUIStrings in the Constants class.</param>
        /// <param name="newvalue">The new value to set the field to. The value has to be suited for that field
        /// which means the right range has to be defined.</param>
        public void setValueForField(string fieldname, uint newvalue)
        {
            // Field names must match exactly, including case. An unknown name is ignored silently.
            // The value is stored without any range check; the bit stream export later truncates
            // it to the field width.
            switch (fieldname)
            {
                case "Completion Status":
                    this.Beh_Completion_Status = newvalue;
                    break;

                case "Read Completion Boundary":
                    this.Beh_RCB = newvalue;
                    break;

                case "Repeat":
                    this.Beh_Repeat = newvalue;
                    break;

                case "Priority":
                    this.Beh_Priority = newvalue;
                    break;

                // This one name sets two stored fields at once through the combined setter, using
                // the codes 0 to 3.
                case "TLP Digest":
                    this.Beh_TD_Combined = newvalue;
                    break;

                case "ECRC":
                    this.Beh_Incorrect_ECRC = newvalue;
                    break;

                case "LCRC":
                    this.Beh_Incorrect_LCRC = newvalue;
                    break;

                case "Disparity":
                    this.Beh_Incorrect_Disp = newvalue;
                    break;

                case "Payload Size":
                    this.Beh_Wrong_Payld_Size = newvalue;
                    break;

                case "TLP Poisoned":
                    this.Beh_Poisoned = newvalue;
                    break;

                case "TLP Nullified":
                    this.Beh_Nullified = newvalue;
                    break;

                case "Replace STP":
                    this.Beh_Replace_STP = newvalue;
                    break;

                case "Replace END":
                    this.Beh_Replace_END = newvalue;
                    break;

                case "Offset Sequence Number":
                    this.Beh_Replace_SeqNo = newvalue;
                    break;

                case "Discard Completion":
                    this.Beh_Discard = newvalue;
                    break;
            }
        }

        /// <summary>
        /// Returns the actual type of this Pattern. Accessing the enum COMPLETION_TYPE
        /// gives the valid types for a single Completion (only one at this time being
        /// TLP).
        /// </summary>
        public override COMPLETION_TYPE getCompletionType()
        {
            return COMPLETION_TYPE.COMPLETION_TYPE_TLP;
        }

        /// <summary>
        /// Returns the individual behavior property for a prop field given in the
        /// function parameters.
        /// </summary>
        /// <param name="prop">The field to return value of.</param>
        /// <returns>The value as bit field.</returns>
        private uint getBehaviorProperty(EPCIECompBeh prop)
        {
            switch (prop)
            {
                case EPCIECompBeh.PCIE_BEH_COMPSTATUS:
                    return this.Beh_Completion_Status;

                case EPCIECompBeh.PCIE_BEH_EP:
                    return this.Beh_Poisoned;

                case EPCIECompBeh.PCIE_BEH_INCORRECT_DISP:
                    return this.Beh_Incorrect_Disp;

                case EPCIECompBeh.PCIE_BEH_INCORRECT_ECRC:
                    return this.Beh_Incorrect_ECRC;

                case EPCIECompBeh.PCIE_BEH_INCORRECT_LCRC:
                    return this.Beh_Incorrect_LCRC;

                case EPCIECompBeh.PCIE_BEH_NULLIFIED_TLP:
                    return this.Beh_Nullified;

                case EPCIECompBeh.PCIE_BEH_PRIORITY:
                    return this.Beh_Priority;

                case EPCIECompBeh.PCIE_BEH_RCB_COUNT:
                    return this.Beh_RCB;

                case EPCIECompBeh.PCIE_BEH_REPEAT:
                    return this.Beh_Repeat;

                case EPCIECompBeh.PCIE_BEH_TD:
                    return this.Beh_TD_Present;

                case EPCIECompBeh.PCIE_BEH_WRONG_PYLD_SIZE:
                    return this.Beh_Wrong_Payld_Size;

                case EPCIECompBeh.PCIE_BEH_WRONG_TD:
                    return this.Beh_Wrong_TD;

                case EPCIECompBeh.PCIE_BEH_REPLACE_STP:
                    return this.Beh_Replace_STP;

                case EPCIECompBeh.PCIE_BEH_REPLACE_END:
                    return this.Beh_Replace_END;

                case EPCIECompBeh.PCIE_BEH_REPLACE_SEQNO:
                    return this.Beh_Replace_SeqNo;

                case EPCIECompBeh.PCIE_BEH_DISCARD:
                    return this.Beh_Discard;
            }

            // Any property not listed above reads as 0, and that 0 is what gets exported for it.
            return 0;
        }

        /// <summary>
        /// Sets the value for a specified behavior field to a new value.
        /// </summary>
        /// <param name="prop">The property to set the new value for.</param>
        /// <param name="val">The new value for the given property.</param>
        private void setBehaviorProperty(EPCIECompBeh prop, uint val)
        {
            switch (prop)
            {
                case EPCIECompBeh.PCIE_BEH_COMPSTATUS:
                    this.Beh_Completion_Status = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_EP:
                    this.Beh_Poisoned = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_INCORRECT_DISP:
                    this.Beh_Incorrect_Disp = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_INCORRECT_ECRC:
                    this.Beh_Incorrect_ECRC = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_INCORRECT_LCRC:
                    this.Beh_Incorrect_LCRC = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_NULLIFIED_TLP:
                    this.Beh_Nullified = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_PRIORITY:
                    this.Beh_Priority = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_RCB_COUNT:
                    this.Beh_RCB = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_REPEAT:
                    this.Beh_Repeat = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_TD:
                    this.Beh_TD_Present = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_WRONG_PYLD_SIZE:
                    this.Beh_Wrong_Payld_Size = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_WRONG_TD:
                    this.Beh_Wrong_TD = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_REPLACE_STP:
                    this.Beh_Replace_STP = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_REPLACE_END:
                    this.Beh_Replace_END = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_REPLACE_SEQNO:
                    this.Beh_Replace_SeqNo = val;
                    break;

                case EPCIECompBeh.PCIE_BEH_DISCARD:
                    this.Beh_Discard = val;
                    break;
            }
        }

        /// <summary>
        /// Inserts a prop field value into a given array at a specified position. The array must
        /// have an enough size to hold the data (5 bytes - the prop constant + 4 byte integer value).
        /// </summary>
        /// <param name="b">The byte array, where the property is written into.</param>
        /// <param name="startpos">The starting position in the byte array.</param>
        /// <param name="prop">The property value to write.</param>
        private void insertBehaviorPropertyToArray(ref byte[] b, int startpos, EPCIECompBeh prop)
        {
            // One entry is five bytes: the property code in one byte, then the value as four
            // bytes, least significant byte first. For example, 0x12345678 is stored as 78 56 34
            // 12. The property code must fit in a byte because it is cast down here.
            b[startpos] = (byte)prop;

            for (int i = 0; i < 4; i++)
            {
                // For i = 3 the masked int can be negative. The arithmetic shift still leaves the
                // wanted byte in the low eight bits, and the cast keeps only those bits, so the
                // result is correct.
                b[startpos + i + 1] = (byte)(((((int)getBehaviorProperty(prop)) & (0xff << (i * 8)))) >> (i * 8));
            }
        }

        /// <summary>
        /// Exports the behavior properties to the bit stream used by the exerciser hardware.
        /// </summary>
        /// <returns>The behavior properties, five bytes per property.</returns>
        private byte[] exportBehaviorPropertiesToHW()
        {
            // Sixteen properties at five bytes each need 80 bytes. A new property needs both a
            // larger array and a new offset 5 higher than the last one.
            byte[] b = new byte[80];

            insertBehaviorPropertyToArray(ref b, 0, EPCIECompBeh.PCIE_BEH_COMPSTATUS);
            insertBehaviorPropertyToArray(ref b, 5, EPCIECompBeh.PCIE_BEH_EP);
            insertBehaviorPropertyToArray(ref b, 10, EPCIECompBeh.PCIE_BEH_INCORRECT_DISP);
            insertBehaviorPropertyToArray(ref b, 15, EPCIECompBeh.PCIE_BEH_INCORRECT_ECRC);
            insertBehaviorPropertyToArray(ref b, 20, EPCIECompBeh.PCIE_BEH_INCORRECT_LCRC);
            insertBehaviorPropertyToArray(ref b, 25, EPCIECompBeh.PCIE_BEH_NULLIFIED_TLP);
            insertBehaviorPropertyToArray(ref b, 30, EPCIECompBeh.PCIE_BEH_PRIORITY);
            insertBehaviorPropertyToArray(ref b, 35, EPCIECompBeh.PCIE_BEH_RCB_COUNT);
            insertBehaviorPropertyToArray(ref b, 40, EPCIECompBeh.PCIE_BEH_REPEAT);
            insertBehaviorPropertyToArray(ref b, 45, EPCIECompBeh.PCIE_BEH_TD);
            insertBehaviorPropertyToArray(ref b, 50, EPCIECompBeh.PCIE_BEH_WRONG_PYLD_SIZE);
            insertBehaviorPropertyToArray(ref b, 55, EPCIECompBeh.PCIE_BEH_WRONG_TD);
            insertBehaviorPropertyToArray(ref b, 60, EPCIECompBeh.PCIE_BEH_REPLACE_STP);
            insertBehaviorPropertyToArray(ref b, 65, EPCIECompBeh.PCIE_BEH_REPLACE_END);
            insertBehaviorPropertyToArray(ref b, 70, EPCIECompBeh.PCIE_BEH_REPLACE_SEQNO);
            insertBehaviorPropertyToArray(ref b, 75, EPCIECompBeh.PCIE_BEH_DISCARD);

            return b;
        }

        /// <summary>
        /// Imports the behavior properties from the exerciser hardware bit stream into the
        /// local instance variables.
        /// </summary>
        /// <param name="b">The bit stream to read.</param>
        private void importBehaviorPropertiesFromHW(byte[] b)
        {
            // This must match the five-byte entry layout written by insertBehaviorPropertyToArray.
            const int CYCLE_BEH_PROP_SIZE = 5;

            // A stream whose length is not a whole number of entries is ignored completely.
            // Nothing is changed and no error is reported.
            if (b.Length % CYCLE_BEH_PROP_SIZE != 0)
            {
                return;
            }

            int numberparams = b.Length / CYCLE_BEH_PROP_SIZE;

            for (int i = 0; i < numberparams; i++)
            {
                // Rebuilds the value from little-endian bytes, the reverse of
                // insertBehaviorPropertyToArray. For example, bytes 01 00 00 00 give 1.
                uint val = ((uint)b[i * CYCLE_BEH_PROP_SIZE + 1]) +
                    (((uint)b[i * CYCLE_BEH_PROP_SIZE + 2]) << 8) +
                    (((uint)b[i * CYCLE_BEH_PROP_SIZE + 3]) << 16) +
                    (((uint)b[i * CYCLE_BEH_PROP_SIZE + 4]) << 24);

                // Codes that setBehaviorProperty does not handle are skipped, so an entry with an
                // unknown code has no effect. Entries may come in any order. When a code appears
                // twice, the later value wins.
                this.setBehaviorProperty((EPCIECompBeh)b[i * CYCLE_BEH_PROP_SIZE], val);
            }
        }

        /// <summary>
        /// Imports the exerciser COM component a byte array with behavior data for
        /// the TLP completion.
        /// </summary>
        /// <param name="exerciser">The exerciser that lets this method call methods of the
        /// hardware.</param>
        /// <param name="porthandle">The port handle that needs to be opened before import</param>
        /// <param name="queue">The sequencer queue to use (behavior)</param>
        /// <param name="line">The line to import a behavior for.</param>
        public int readLineFromMemory(AgtPCIE.AgtPCIEExerciser exerciser,
            int porthandle, EPCIECompQueue queue, int line)
        {
            // Return codes are 0 for success, -2 for a null exerciser, and -3 for any exception
            // raised by the hardware call or the copy.
            if (exerciser == null)
            {
                return -2;
            }

            try
            {
                // This empty buffer is only a placeholder; the COM call replaces the array and
                // reports the number of valid bytes in bytes.
                byte[] buffer = new byte[0];
                Array array = buffer;
                int bytes = 0;

                exerciser.CompBehLineRead(porthandle, queue, line, ref bytes, out array);

                // Only the reported number of bytes is used. Anything beyond that in the returned
                // array is not copied.
                byte[] realbuffer = new byte[bytes];
                Array.Copy(array, realbuffer, realbuffer.Length);
                importBehaviorPropertiesFromHW(realbuffer);
            }
            catch (Exception)
            {
                // The exception is swallowed and only the code is returned. The import runs last,
                // so a failure in the read or the copy leaves the properties unchanged.
                return -3;
            }

            return 0;
        }

        /// <summary>
        /// Writes the local properties of this TLPCompletion instance via a COM component to
        /// exerciser memory.
        /// </summary>
        /// <param name="exerciser">The hardware exerciser controller instance.</param>
        /// <param name="porthandle">The handle of the port which is already opened.</param>
        /// <param name="queue">The sequencer queue to write behavior information to.</param>
        /// <param name="line">The line to write the data to.</param>
        public int insertLineToMemory(AgtPCIE.AgtPCIEExerciser exerciser,
            int porthandle, EPCIECompQueue queue, int line)
        {
            if (exerciser == null)
            {
                return -2;
            }

            try
            {
                // Always sends the full 80-byte entry list, never the protocol wrapper bit stream.
                byte[] buffer1 = exportBehaviorPropertiesToHW();
                Array array = buffer1;

                // The length is passed separately from the array, so it must match the exported
                // buffer length.
                exerciser.CompBehLineInsert(porthandle, queue, line, buffer1.Length, ref array);
            }
            catch (Exception)
            {
                // Any failure of the COM insert is reported only as -3, and the exception details
                // are lost.
                return -3;
            }

            return 0;
        }

        /// <summary>
        /// Returns the bit stream representation of this completion that can be loaded
        /// into the exerciser. It is independent of the Completion object type and
        /// also complies with the class ITransferable. This method is public and called
        /// by the receiving SEConfiguration class anytime a configuration bit stream is loaded
        /// to the exerciser hardware.
        /// </summary>
        /// <returns>A number of bytes in the order as they are loaded to
        /// the exerciser - that means the LSB is the highest array element.</returns>
        public override byte[] exportBitStreamToProtocolWrapper()
        {
            // Each array element holds one bit, 0 or 1, and the fields are written most
            // significant bit first. The fixed fields add up to 3 + 6 + 8 + 4 + 2 + 9 = 32 bits.
            // The optional ECRC bit makes it 33, so this length must change whenever a field width
            // below changes.
            byte[] csl = new byte[this.Beh_TD_Present_Finally ? 33 : 32];
            int cslcount = 0;

            // Only the low three bits of the completion status reach the stream; higher bits are
            // dropped. For example, status 5 gives 1, 0, 1 and status 9 gives 0, 0, 1.
            csl[cslcount++] = (byte)((this.Beh_Completion_Status >> 2) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_Completion_Status >> 1) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_Completion_Status >> 0) & 0x01);

            // The RCB value takes six bits, so values above 63 lose their upper bits. The default
            // of 1 is written as 0, 0, 0, 0, 0, 1.
            for (int i = 6; i > 0; i--)
            {
                csl[cslcount++] = (byte)((this.Beh_RCB >> (i - 1)) & 0x01);
            }

            // Repeat takes eight bits, so only values 0 to 255 survive unchanged.
            for (int i = 8; i > 0; i--)
            {
                csl[cslcount++] = (byte)((this.Beh_Repeat >> (i - 1)) & 0x01);
            }

            // Priority takes four bits, so only values 0 to 15 survive unchanged. The default of 1
            // is written as 0, 0, 0, 1.
            for (int i = 4; i > 0; i--)
            {
                csl[cslcount++] = (byte)((this.Beh_Priority >> (i - 1)) & 0x01);
            }

            // The two TLP digest bits come from the combined value rather than the two separate
            // fields. For example, combined value 2 (digest sent, incorrect LCRC) is written as 1,
            // 0.
            csl[cslcount++] = (byte)((this.Beh_TD_Combined >> 1) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_TD_Combined >> 0) & 0x01);

            // The ECRC bit exists only when Beh_TD_Present_Finally holds, and it must use the same
            // test as the array length above. When the bit is absent, every later flag moves one
            // position towards the start of the stream.
            if (this.Beh_TD_Present_Finally)
            {
                csl[cslcount++] = (byte)((this.Beh_Incorrect_ECRC >> 0) & 0x01);
            }

            // Each remaining flag contributes only bit 0 of its value. A flag set to 2 is
            // therefore written as 0, and a flag set to 3 as 1.
            csl[cslcount++] = (byte)((this.Beh_Incorrect_LCRC >> 0) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_Incorrect_Disp >> 0) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_Wrong_Payld_Size >> 0) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_Poisoned >> 0) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_Nullified >> 0) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_Replace_STP >> 0) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_Replace_END >> 0) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_Replace_SeqNo >> 0) & 0x01);
            csl[cslcount++] = (byte)((this.Beh_Discard >> 0) & 0x01);

            return csl;
        }

        /// <summary>
        /// Imports this completion from xml.
        /// </summary>
        public override void importFromXML(XmlValidatingReader reader)
        {
            // Reads until the closing TLPCompletionLine tag. Elements that are missing keep their
            // current values, and unknown element names are ignored.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == "BEH_COMPSTATUS")
                        {
                            // uint.Parse throws on text that is not a number or is out of range.
                            // Fields set before that element keep their new values.
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_COMPSTATUS, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_RCB_COUNT")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_RCB_COUNT, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_REPEAT")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_REPEAT, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_PRIORITY")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_PRIORITY, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_TD")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_TD, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_WRONG_TD")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_WRONG_TD, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_INCORRECT_ECRC")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_INCORRECT_ECRC, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_INCORRECT_LCRC")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_INCORRECT_LCRC, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_INCORRECT_DISP")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_INCORRECT_DISP, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_WRONG_PYLD_SIZE")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_WRONG_PYLD_SIZE, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_EP")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_EP, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_NULLIFIED_TLP")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_NULLIFIED_TLP, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_REPLACE_STP")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_REPLACE_STP, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_REPLACE_END")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_REPLACE_END, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_REPLACE_SEQNO")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_REPLACE_SEQNO, uint.Parse(reader.ReadElementString()));
                        }
                        else if (reader.Name == "BEH_DISCARD")
                        {
                            this.setBehaviorProperty(EPCIECompBeh.PCIE_BEH_DISCARD, uint.Parse(reader.ReadElementString()));
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // Returning at this closing tag leaves the reader just past this line, so
                        // the caller can continue with the next element.
                        if (reader.Name == "TLPCompletionLine")
                        {
                            return;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns this completion as a string in XML format.
        /// </summary>
        public override string exportAsXML()
        {
            // The element names written here must match the names importFromXML checks, or those
            // values will not load back. Values are written as decimal numbers.
            StringBuilder bulk = new StringBuilder(1000);

            bulk.Append("<TLPCompletionLine>\n");
            bulk.Append("<BEH_COMPSTATUS>" + this.Beh_Completion_Status + "</BEH_COMPSTATUS>\n");
            bulk.Append("<BEH_RCB_COUNT>" + this.Beh_RCB + "</BEH_RCB_COUNT>\n");
            bulk.Append("<BEH_REPEAT>" + this.Beh_Repeat + "</BEH_REPEAT>\n");
            bulk.Append("<BEH_PRIORITY>" + this.Beh_Priority + "</BEH_PRIORITY>\n");
            // The digest is saved as its two separate fields, not the combined value, and
            // importFromXML restores them the same way.
            bulk.Append("<BEH_TD>" + this.Beh_TD_Present + "</BEH_TD>\n");
            bulk.Append("<BEH_WRONG_TD>" + this.Beh_Wrong_TD + "</BEH_WRONG_TD>\n");
            bulk.Append("<BEH_INCORRECT_ECRC>" + this.Beh_Incorrect_ECRC + "</BEH_INCORRECT_ECRC>\n");
            bulk.Append("<BEH_INCORRECT_LCRC>" + this.Beh_Incorrect_LCRC + "</BEH_INCORRECT_LCRC>\n");
            bulk.Append("<BEH_INCORRECT_DISP>" + this.Beh_Incorrect_Disp + "</BEH_INCORRECT_DISP>\n");
            bulk.Append("<BEH_WRONG_PYLD_SIZE>" + this.Beh_Wrong_Payld_Size + "</BEH_WRONG_PYLD_SIZE>\n");
            bulk.Append("<BEH_EP>" + this.Beh_Poisoned + "</BEH_EP>\n");
            bulk.Append("<BEH_NULLIFIED_TLP>" + this.Beh_Nullified + "</BEH_NULLIFIED_TLP>\n");
            bulk.Append("<BEH_REPLACE_STP>" + this.Beh_Replace_STP + "</BEH_REPLACE_STP>\n");
            bulk.Append("<BEH_REPLACE_END>" + this.Beh_Replace_END + "</BEH_REPLACE_END>\n");
            bulk.Append("<BEH_REPLACE_SEQNO>" + this.Beh_Replace_SeqNo + "</BEH_REPLACE_SEQNO>\n");
            bulk.Append("<BEH_DISCARD>" + this.Beh_Discard + "</BEH_DISCARD>\n");
            bulk.Append("</TLPCompletionLine>");

            return bulk.ToString();
        }
    }
}
