/*
 * Reads a 32-unit address only when bit 0 of TheVariables.Fmt is clear, flagging values whose low
 * two bits are not zero while still accepting them. It is the counterpart of the 64-unit address
 * field, which reads when that bit is set.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
    public class Elem3Elem18Elem4Elem1 : Field
    {
        /// <summary>
        /// Built once in the constructor and returned as the same instance by GetFieldInformation.
        /// </summary>
        FieldInformation fi;
        public Elem3Elem18Elem4Elem1(Variables theVariables)
            : base(8473285500738928810uL, theVariables)
        {
            fieldData = new DataTransport(8473285500738928810uL, "Address", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            fi = new FieldInformation();
            fi.Variability = FieldInformation.FieldVariability.User;
            int i = 0;
            // A width of 32 is at most 64, so the else branch below is taken and Decimal is
            // offered.
            fi.Length = 32;
            fi.Visibility = DisplayLocations.both;
            i++;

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
            fieldData.RawLength = 32;

            // The Fmt test comes before the underrun test. With bit 0 set, the method returns
            // true, consumes nothing and leaves valid false. For example, Fmt 0 or 2 reads and Fmt
            // 1 skips.
            if ((TheVariables.Fmt & 0x01) == 0x01)
            {
                return true;
            }

            // An underrun returns false with valid false and dataPtr unchanged. With
            // ignoreBufferUnderrun true, the read proceeds regardless.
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
            // Tests the low two bits of the value ToUlong produces. 0x10 passes, while 0x13 gives
            // 0x13 & 3 = 3 and appends the message. The field still returns true with valid set.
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
            temp.Add(new DataTransport(8473285500738928810uL, "Address", DisplayLocations.both, DisplayAlignment.Left));
            return temp;
        }
    }
}
