/*
 * Reads an 8-unit bus number and starts building TheVariables.CompID from it, placing the value in
 * the upper byte. The device-number field then ORs its bits in below. Because this field assigns
 * CompID rather than ORing into it, it must execute first for each message.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
    public class Elem3Elem18Elem5Elem0Elem0 : Field
    {
        /// <summary>
        /// Built once in the constructor and returned as the same instance by GetFieldInformation.
        /// </summary>
        FieldInformation fi;
        public Elem3Elem18Elem5Elem0Elem0(Variables theVariables)
            : base(8473285500738928813uL, theVariables)
        {
            fieldData = new DataTransport(8473285500738928813uL, "Bus Number (Completer)", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            fi = new FieldInformation();
            fi.Variability = FieldInformation.FieldVariability.User;
            int i = 0;
            fi.Length = 8;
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
            ElementList.Add("Bus Number (Completer)", this);
        }

        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
        {

            valid = false;
            int dataLegth = data.Length - dataPtr;

            fieldData.RawLength = 8;

            // An underrun returns false before CompID is touched, so CompID keeps its previous
            // value.
            if (!ignoreBufferUnderrun)
            {
                if (dataLegth < fieldData.RawLength)
                {
                    return false;
                }
            }

            // SetField is given the start position before dataPtr advances by 8.
            fieldData.SetField(data, mask, dataPtr);
            dataPtr += fieldData.RawLength;

            valid = true;
            // Assignment, not OR, so CompID from a previous message is discarded. For example, bus
            // 0x12 gives 0x12 << 8 = 0x1200, with the low byte zero. The ushort cast keeps 16
            // bits.
            TheVariables.CompID = (ushort)(GlobalFunctions.ToUlong(fieldData.RawValue) << 8);
            fieldData.Error = "";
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
            temp.Add(new DataTransport(8473285500738928813uL, "Bus Number (Completer)", DisplayLocations.both, DisplayAlignment.Left));
            return temp;
        }
    }
}
