/*
 * Reads a 64-unit address only when bit 0 of TheVariables.Fmt is set. Values whose low two bits
 * are not zero are flagged as misaligned but still accepted. The 32-unit address field reads under
 * the opposite setting of the same bit.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
    public class Elem3Elem18Elem4Elem0 : Field
    {
        /// <summary>
        /// Built once in the constructor and returned as the same instance by GetFieldInformation.
        /// </summary>
        FieldInformation fi;
        public Elem3Elem18Elem4Elem0(Variables theVariables)
            : base(8473285500738928809uL, theVariables)
        {
            fieldData = new DataTransport(8473285500738928809uL, "Address", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            fi = new FieldInformation();
            fi.Variability = FieldInformation.FieldVariability.User;
            int i = 0;
            fi.Length = 64;
            fi.Visibility = DisplayLocations.both;
            i++;

            // With a width of 64 this takes the else branch, so all three display formats are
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

        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Address", this);
        }

        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
        {

            valid = false;
            int dataLegth = data.Length - dataPtr;
            fieldData.RawLength = 64;

            // The Fmt test comes before the underrun test. With bit 0 clear, the method returns
            // true, consumes nothing and leaves valid false, even on a short buffer. For example,
            // Fmt 2 skips and Fmt 3 reads.
            if ((TheVariables.Fmt & 0x01) != 0x01)
            {
                return true;
            }

            // An underrun returns false with valid false and dataPtr unchanged.
            if (!ignoreBufferUnderrun)
            {
                if (dataLegth < fieldData.RawLength)
                {
                    return false;
                }
            }

            fieldData.SetField(data, mask, dataPtr);
            dataPtr += fieldData.RawLength;

            valid = true;
            fieldData.Error = "";
            // Tests the low two bits of the value ToUlong produces. 0x1004 passes, while 0x1006
            // gives 6 & 3 = 2 and appends the message. The method still returns true with valid
            // set.
            if ((GlobalFunctions.ToUlong(fieldData.RawValue) & 0x03) != 0)
            {
                fieldData.Error += "Address not DWORD-aligend" + "\n";
            }
            fieldData.ValueDescription = "";
            return true;
        }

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
            temp.Add(new DataTransport(8473285500738928809uL, "Address", DisplayLocations.both, DisplayAlignment.Left));
            return temp;
        }
    }
}
