/*
 * Reads a 5-unit device number and ORs it into TheVariables.CompID at bits 3 to 7, just below the
 * bus number. The bus-number field is what resets CompID for each message, so this field depends
 * on it having executed first.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
    public class Elem3Elem18Elem5Elem0Elem1 : Field
    {
        /// <summary>
        /// Built once in the constructor and returned as the same instance by GetFieldInformation.
        /// </summary>
        FieldInformation fi;
        public Elem3Elem18Elem5Elem0Elem1(Variables theVariables)
            : base(8473285500738928814uL, theVariables)
        {
            fieldData = new DataTransport(8473285500738928814uL, "Device Number (Completer)", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            fi = new FieldInformation();
            fi.Variability = FieldInformation.FieldVariability.User;
            int i = 0;
            fi.Length = 5;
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
            ElementList.Add("Device Number (Completer)", this);
        }

        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
        {

            valid = false;
            int dataLegth = data.Length - dataPtr;

            // The width is 5 units; on success dataPtr ends 5 past where it started.
            fieldData.RawLength = 5;

            // An underrun returns false before CompID is touched, leaving only the bus-number part
            // in place.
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
            // The OR keeps the bus number already in the upper byte. For example, device 0x1F
            // gives 0x1F << 3 = 0xF8, so bus 0x12 yields CompID 0x12F8. Bits 0 to 2 are not
            // written here.
            TheVariables.CompID |= (ushort)(GlobalFunctions.ToUlong(fieldData.RawValue) << 3);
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
            temp.Add(new DataTransport(8473285500738928814uL, "Device Number (Completer)", DisplayLocations.both, DisplayAlignment.Left));
            return temp;
        }
    }
}
