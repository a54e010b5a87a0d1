/*
 * Reads the 5-wide requester device number and ORs it into the shared ReqID, below the bus byte
 * and above the function bits. It depends on the bus field having just assigned ReqID; otherwise
 * its bits would merge with whatever ReqID already held.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
    using System.Collections;

    public class Elem3Elem17Elem0Elem1 : Field {
        private FieldInformation fi;
        public Elem3Elem17Elem0Elem1(Variables theVariables) : base(8473285500738928756UL, theVariables) {
            fieldData = new DataTransport(8473285500738928756UL, "Device Number (Requester)", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            FieldInformation i0 = new FieldInformation();
            i0.Variability = FieldInformation.FieldVariability.User;
            // Position 0
            i0.Length = 5;
            i0.Visibility = DisplayLocations.both;
            if (i0.Length > 64) {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
            } else {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
            }
            fi = i0;
        }

        public override void FillElementList(ObjectHashTable ElementList) {
            ElementList.Add("Device Number (Requester)", this);
        }

        /// <summary>
        /// Consumes 5 positions and returns true whenever it reads. It returns false only on a
        /// short buffer with underruns not ignored, and in that case ReqID is left untouched.
        /// </summary>
        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun) {
            valid = false;
            int nRemainingBytes = data.Length - dataPtr;
            fieldData.RawLength = 5;
            if ((!ignoreBufferUnderrun) && nRemainingBytes < fieldData.RawLength) {
                return false;
            }
            fieldData.SetField(data, mask, dataPtr);
            dataPtr += fieldData.RawLength;
            valid = true;
            // Shifting by 3 places the device bits at positions 3 to 7. For example, ReqID 0x1200
            // with device 0x1F becomes 0x12F8.
            TheVariables.ReqID |= (ushort) (GlobalFunctions.ToUlong(fieldData.RawValue) << 3);
            // User-defined error codes
            fieldData.Error = "";
            // User-defined value descriptions
            fieldData.ValueDescription = "";
            return true;
        }

        public override FieldInformation GetFieldInformation() {
            return fi;
        }

        public override System.Collections.ArrayList GetProtocolStructure() {
            ArrayList Transports = new ArrayList();
            Transports.Add(new DataTransport(8473285500738928756UL, "Device Number (Requester)", DisplayLocations.both, DisplayAlignment.Left));
            return Transports;
        }

    }
}
