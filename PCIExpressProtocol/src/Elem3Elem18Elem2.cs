/*
 * Decodes an 8-unit message code, names it from a table of known codes, and records in
 * TheVariables.VendorMsg whether the code is vendor-defined. Execute reads the field, clears
 * VendorMsg, then tries a chain of static Check methods in table order. Each check tests the
 * single raw byte against one code and, for some codes, against TheVariables.RoutingType. The
 * first check that passes sets the description and ends the chain. Of the checks shown, only
 * Value18 and Value19 write shared state: they set VendorMsg, which Elem3Elem18Elem3 reads to
 * decide whether to skip its reserved field.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;




namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
    /// <summary>
    /// Matcher for code byte 126 (Vendor_Defined Type 0). It passes only for a one-byte raw value
    /// equal to 126 while RoutingType is 0, 2, 3 or 4. The private constructor leaves only the
    /// static Check to call.
    /// </summary>
    public sealed class Elem3Elem18Elem2Value18
    {
        private Elem3Elem18Elem2Value18()
        {
        }

        public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
        {
            bool matches;
            // A raw value of any length other than one byte fails here. The byte is compared only
            // when the length matches, so an empty array is never indexed.
            matches = valueToBeChecked.Length == 1;
            if (matches)
            {
                matches &= (valueToBeChecked[0] == 126);
            }
            // Routing types 0, 2, 3 and 4 are accepted. For example, RoutingType 1 turns an
            // otherwise matching byte 126 into a failure, and Execute moves on to the next check.
            matches &= ((TheVariables.RoutingType == 0) | (TheVariables.RoutingType == 2) | (TheVariables.RoutingType == 3) | (TheVariables.RoutingType == 4));
            if (matches)
            {
                // Only a full match writes the flag, and a failing check leaves it untouched.
                // Because Execute clears VendorMsg before the chain starts, the flag ends up true
                // only when this check or Value19 matched the current code.
                TheVariables.VendorMsg = true;
            }
            return (matches);
        }

    }

    /// <summary>
    /// Same test as Value18, but for byte 127 (Vendor_Defined Type 1), with the same accepted
    /// routing types and the same VendorMsg side effect.
    /// </summary>
    public sealed class Elem3Elem18Elem2Value19
    {
        private Elem3Elem18Elem2Value19()
        {
        }

        public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
        {
            bool matches;
            matches = valueToBeChecked.Length == 1;
            if (matches)
            {
                matches &= (valueToBeChecked[0] == 127);
            }
            matches &= ((TheVariables.RoutingType == 0) | (TheVariables.RoutingType == 2) | (TheVariables.RoutingType == 3) | (TheVariables.RoutingType == 4));
            if (matches)
            {
                TheVariables.VendorMsg = true;
            }
            return (matches);
        }

    }

    /// <summary>
    /// Matches byte 65 (Attention_Indicator_On) only when RoutingType is 4. Unlike the
    /// vendor-defined checks, it writes no shared state.
    /// </summary>
    public sealed class Elem3Elem18Elem2Value20
    {
        private Elem3Elem18Elem2Value20()
        {
        }

        public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
        {
            bool matches;
            matches = valueToBeChecked.Length == 1;
            if (matches)
            {
                matches &= (valueToBeChecked[0] == 65);
            }
            // Any routing type other than 4 rejects the code. For example, byte 65 with
            // RoutingType 0 fails here and the chain continues with Value21.
            matches &= (TheVariables.RoutingType == 4);
            if (matches)
            {
            }
            return (matches);
        }

    }

    /// <summary>
    /// Byte 67 (Attention_Indicator_Blink), accepted only under RoutingType 4; otherwise the same
    /// as Value20.
    /// </summary>
    public sealed class Elem3Elem18Elem2Value21
    {
        private Elem3Elem18Elem2Value21()
        {
        }

        public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
        {
            bool matches;
            matches = valueToBeChecked.Length == 1;
            if (matches)
            {
                matches &= (valueToBeChecked[0] == 67);
            }
            matches &= (TheVariables.RoutingType == 4);
            if (matches)
            {
            }
            return (matches);
        }

    }

    /// <summary>
    /// Byte 64 (Attention_Indicator_Off), accepted only under RoutingType 4.
    /// </summary>
    public sealed class Elem3Elem18Elem2Value22
    {
        private Elem3Elem18Elem2Value22()
        {
        }

        public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
        {
            bool matches;
            matches = valueToBeChecked.Length == 1;
            if (matches)
            {
                matches &= (valueToBeChecked[0] == 64);
            }
            matches &= (TheVariables.RoutingType == 4);
            if (matches)
            {
            }
            return (matches);
        }

    }

    /// <summary>
    /// Byte 69 (Power_Indicator_On), accepted only under RoutingType 4.
    /// </summary>
    public sealed class Elem3Elem18Elem2Value23
    {
        private Elem3Elem18Elem2Value23()
        {
        }

        public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
        {
            bool matches;
            matches = valueToBeChecked.Length == 1;
            if (matches)
            {
                matches &= (valueToBeChecked[0] == 69);
            }
            matches &= (TheVariables.RoutingType == 4);
            if (matches)
            {
            }
            return (matches);
        }

    }

    /// <summary>
    /// Byte 71 (Power_Indicator_Blink), accepted only under RoutingType 4.
    /// </summary>
    public sealed class Elem3Elem18Elem2Value24
    {
        private Elem3Elem18Elem2Value24()
        {
        }

        public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
        {
            bool matches;
            matches = valueToBeChecked.Length == 1;
            if (matches)
            {
                matches &= (valueToBeChecked[0] == 71);
            }
            matches &= (TheVariables.RoutingType == 4);
            if (matches)
            {
            }
            return (matches);
        }

    }

    /// <summary>
    /// Byte 68 (Power_Indicator_Off), accepted only under RoutingType 4.
    /// </summary>
    public sealed class Elem3Elem18Elem2Value25
    {
        private Elem3Elem18Elem2Value25()
        {
        }

        public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
        {
            bool matches;
            matches = valueToBeChecked.Length == 1;
            if (matches)
            {
                matches &= (valueToBeChecked[0] == 68);
            }
            matches &= (TheVariables.RoutingType == 4);
            if (matches)
            {
            }
            return (matches);
        }

    }

    /// <summary>
    /// Byte 72 (Attention_Button_Pressed), accepted only under RoutingType 4. It is the last check
    /// in the Execute chain.
    /// </summary>
    public sealed class Elem3Elem18Elem2Value26
    {
        private Elem3Elem18Elem2Value26()
        {
        }

        public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
        {
            bool matches;
            matches = valueToBeChecked.Length == 1;
            if (matches)
            {
                matches &= (valueToBeChecked[0] == 72);
            }
            matches &= (TheVariables.RoutingType == 4);
            if (matches)
            {
            }
            return (matches);
        }

    }


    /// <summary>
    /// Per-decode state lives in the inherited fieldData and valid, plus TheVariables, which is
    /// shared with the other elements built from the same Variables instance.
    /// </summary>
    public class Elem3Elem18Elem2 : Field
    {
        /// <summary>
        /// Built once in the constructor and handed out as the same instance by
        /// GetFieldInformation.
        /// </summary>
        FieldInformation fi;
        /// <summary>
        /// The identifier passed to base is repeated verbatim in fieldData and in
        /// GetProtocolStructure. The label "Message Code" also appears in FillElementList.
        /// </summary>
        public Elem3Elem18Elem2(Variables theVariables)
            : base(8473285500738928779uL, theVariables)
        {
            fieldData = new DataTransport(8473285500738928779uL, "Message Code", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            fi = new FieldInformation();
            fi.Variability = FieldInformation.FieldVariability.User;
            int i = 0;
            // Width in the same units that Execute advances dataPtr by. It matches RawLength,
            // which is also 8.
            fi.Length = 8;
            fi.Visibility = DisplayLocations.both;
            i++;
            // Entry n of this table pairs with the check class with suffix n+1 in Execute, and its
            // byte equals the byte that check compares. For example, entry 17 {126} pairs with
            // Value18. Changing a code means changing both places.
            fi.KnownValues = new FieldInformation.KnownValueType[26];
            fi.KnownValues[0] = new FieldInformation.KnownValueType("Assert_INTA", new byte[] { 32 }, 142, fi.Length);
            fi.KnownValues[1] = new FieldInformation.KnownValueType("Assert_INTB", new byte[] { 33 }, 143, fi.Length);
            fi.KnownValues[2] = new FieldInformation.KnownValueType("Assert_INTC", new byte[] { 34 }, 144, fi.Length);
            fi.KnownValues[3] = new FieldInformation.KnownValueType("Assert_INTD", new byte[] { 35 }, 145, fi.Length);
            fi.KnownValues[4] = new FieldInformation.KnownValueType("Deassert_INTA", new byte[] { 36 }, 146, fi.Length);
            fi.KnownValues[5] = new FieldInformation.KnownValueType("Deassert_INTB", new byte[] { 37 }, 147, fi.Length);
            fi.KnownValues[6] = new FieldInformation.KnownValueType("Deassert_INTC", new byte[] { 38 }, 148, fi.Length);
            fi.KnownValues[7] = new FieldInformation.KnownValueType("Deassert_INTD", new byte[] { 39 }, 149, fi.Length);
            fi.KnownValues[8] = new FieldInformation.KnownValueType("PM_Active_State_Nak", new byte[] { 20 }, 150, fi.Length);
            fi.KnownValues[9] = new FieldInformation.KnownValueType("PM_PME", new byte[] { 24 }, 151, fi.Length);
            fi.KnownValues[10] = new FieldInformation.KnownValueType("PME_Turn_Off", new byte[] { 25 }, 152, fi.Length);
            fi.KnownValues[11] = new FieldInformation.KnownValueType("PME_TO_Ack", new byte[] { 27 }, 153, fi.Length);
            fi.KnownValues[12] = new FieldInformation.KnownValueType("ERR_COR", new byte[] { 48 }, 154, fi.Length);
            fi.KnownValues[13] = new FieldInformation.KnownValueType("ERR_NONFATAL", new byte[] { 49 }, 155, fi.Length);
            fi.KnownValues[14] = new FieldInformation.KnownValueType("ERR_FATAL", new byte[] { 51 }, 156, fi.Length);
            fi.KnownValues[15] = new FieldInformation.KnownValueType("Unlock", new byte[] { 0 }, 157, fi.Length);
            fi.KnownValues[16] = new FieldInformation.KnownValueType("Set_Slot_Power_Limit", new byte[] { 80 }, 158, fi.Length);
            // Entries 17 and 18 are the two codes whose checks set VendorMsg on a match.
            fi.KnownValues[17] = new FieldInformation.KnownValueType("Vendor_Defined Type 0", new byte[] { 126 }, 159, fi.Length);
            fi.KnownValues[18] = new FieldInformation.KnownValueType("Vendor_Defined Type 1", new byte[] { 127 }, 160, fi.Length);
            // Entries 19 to 25 are accepted by their checks only under RoutingType 4, a condition
            // this table does not record.
            fi.KnownValues[19] = new FieldInformation.KnownValueType("Attention_Indicator_On", new byte[] { 65 }, 161, fi.Length);
            fi.KnownValues[20] = new FieldInformation.KnownValueType("Attention_Indicator_Blink", new byte[] { 67 }, 162, fi.Length);
            fi.KnownValues[21] = new FieldInformation.KnownValueType("Attention_Indicator_Off", new byte[] { 64 }, 163, fi.Length);
            fi.KnownValues[22] = new FieldInformation.KnownValueType("Power_Indicator_On", new byte[] { 69 }, 164, fi.Length);
            fi.KnownValues[23] = new FieldInformation.KnownValueType("Power_Indicator_Blink", new byte[] { 71 }, 165, fi.Length);
            fi.KnownValues[24] = new FieldInformation.KnownValueType("Power_Indicator_Off", new byte[] { 68 }, 166, fi.Length);
            fi.KnownValues[25] = new FieldInformation.KnownValueType("Attention_Button_Pressed", new byte[] { 72 }, 167, fi.Length);
            // With a length of 8 bits this always takes the else branch, so Decimal display is
            // offered.
            if (fi.Length > 64)
            {
                fi.SupportedDisplayTypes = new DisplayTypes[2] { DisplayTypes.Hex, DisplayTypes.Binary };
            }
            else
            {
                fi.SupportedDisplayTypes = new DisplayTypes[3] { DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary };
            }
        }

        /// <summary>
        /// Registers this field under its display label, the same text fieldData carries.
        /// </summary>
        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Message Code", this);
        }

        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
        {

            // valid stays false if the method leaves through the underrun return below.
            valid = false;
            // Positions left from dataPtr to the end of data, compared with the 8-unit width.
            int dataLegth = data.Length - dataPtr;

            fieldData.RawLength = 8;

            // With ignoreBufferUnderrun false, fewer than 8 remaining positions end the decode
            // with false. dataPtr, fieldData and VendorMsg are then left as they were. With the
            // flag true, the read goes ahead regardless.
            if (!ignoreBufferUnderrun)
            {
                if (dataLegth < fieldData.RawLength)
                {
                    return false;
                }
            }

            // SetField is given the field's start position before dataPtr moves past it.
            fieldData.SetField(data, mask, dataPtr);
            dataPtr += fieldData.RawLength;

            valid = true;
            // VendorMsg is reset only after a successful read, so the underrun path keeps whatever
            // value the previous message left.
            TheVariables.VendorMsg = false;
            // Error and description are emptied so nothing from a previous decode survives a code
            // that no check names.
            fieldData.Error = "";
            fieldData.ValueDescription = "";
            // Checks run in table order and the first match wins. For example, raw {126} with
            // RoutingType 3, if no earlier check claims it, passes Value18, gets "Vendor_Defined
            // Type 0" and sets VendorMsg.
            if (Elem3Elem18Elem2Value1.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Assert_INTA";
                return true;
            }
            else if (Elem3Elem18Elem2Value2.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Assert_INTB";
                return true;
            }
            else if (Elem3Elem18Elem2Value3.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Assert_INTC";
                return true;
            }
            else if (Elem3Elem18Elem2Value4.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Assert_INTD";
                return true;
            }
            else if (Elem3Elem18Elem2Value5.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Deassert_INTA";
                return true;
            }
            else if (Elem3Elem18Elem2Value6.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Deassert_INTB";
                return true;
            }
            else if (Elem3Elem18Elem2Value7.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Deassert_INTC";
                return true;
            }
            else if (Elem3Elem18Elem2Value8.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Deassert_INTD";
                return true;
            }
            else if (Elem3Elem18Elem2Value9.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "PM_Active_State_Nak";
                return true;
            }
            else if (Elem3Elem18Elem2Value10.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "PM_PME";
                return true;
            }
            else if (Elem3Elem18Elem2Value11.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "PME_Turn_Off";
                return true;
            }
            else if (Elem3Elem18Elem2Value12.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "PME_TO_Ack";
                return true;
            }
            else if (Elem3Elem18Elem2Value13.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "ERR_COR";
                return true;
            }
            else if (Elem3Elem18Elem2Value14.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "ERR_NONFATAL";
                return true;
            }
            else if (Elem3Elem18Elem2Value15.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "ERR_FATAL";
                return true;
            }
            else if (Elem3Elem18Elem2Value16.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Unlock";
                return true;
            }
            else if (Elem3Elem18Elem2Value17.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Set_Slot_Power_Limit";
                return true;
            }
            else if (Elem3Elem18Elem2Value18.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Vendor_Defined Type 0";
                return true;
            }
            else if (Elem3Elem18Elem2Value19.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Vendor_Defined Type 1";
                return true;
            }
            else if (Elem3Elem18Elem2Value20.Check(fieldData.RawValue, TheVariables))
            {
                // From here to the end of the chain, every check requires RoutingType 4. Under any
                // other routing type, these codes fall through to the final return with no
                // description.
                fieldData.ValueDescription = "Attention_Indicator_On";
                return true;
            }
            else if (Elem3Elem18Elem2Value21.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Attention_Indicator_Blink";
                return true;
            }
            else if (Elem3Elem18Elem2Value22.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Attention_Indicator_Off";
                return true;
            }
            else if (Elem3Elem18Elem2Value23.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Power_Indicator_On";
                return true;
            }
            else if (Elem3Elem18Elem2Value24.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Power_Indicator_Blink";
                return true;
            }
            else if (Elem3Elem18Elem2Value25.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Power_Indicator_Off";
                return true;
            }
            else if (Elem3Elem18Elem2Value26.Check(fieldData.RawValue, TheVariables))
            {
                fieldData.ValueDescription = "Attention_Button_Pressed";
                return true;
            }
            else
            {
            }

            // A code that no check accepts still counts as parsed: valid is true, dataPtr has
            // advanced by 8, and the description is empty.
            return true;
        }

        /// <summary>
        /// Returns the constructor's instance, so callers share it.
        /// </summary>
        public override FieldInformation GetFieldInformation()
        {
            return fi;
        }

        /// <summary>
        /// Builds a fresh DataTransport on each call, separate from the fieldData that Execute
        /// fills.
        /// </summary>
        public override System.Collections.ArrayList GetProtocolStructure()
        {
            System.Collections.ArrayList temp = new System.Collections.ArrayList();
            temp.Add(new DataTransport(8473285500738928779uL, "Message Code", DisplayLocations.both, DisplayAlignment.Left));
            return temp;
        }
    }
}
