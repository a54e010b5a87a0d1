/*
 * Reads the 3-wide requester function number and ORs it into the low bits of the shared ReqID,
 * completing the identifier built by the bus and device fields. It has no checks of its own; it
 * only feeds ReqID and the display.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
    using System.Collections;

    public class Elem3Elem17Elem0Elem2 : Field {
        private FieldInformation fi;
        public Elem3Elem17Elem0Elem2(Variables theVariables) : base(8473285500738928757UL, theVariables) {
            fieldData = new DataTransport(8473285500738928757UL, "Function Number (Requester)", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            FieldInformation i0 = new FieldInformation();
            i0.Variability = FieldInformation.FieldVariability.User;
            // Position 0
            i0.Length = 3;
            i0.Visibility = DisplayLocations.both;
            if (i0.Length > 64) {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
            } else {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
            }
            fi = i0;
        }

        public override void FillElementList(ObjectHashTable ElementList) {
            ElementList.Add("Function Number (Requester)", this);
        }

        /// <summary>
        /// Consumes 3 positions and returns true whenever it reads. A short buffer with underruns
        /// not ignored returns false before ReqID changes.
        /// </summary>
        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun) {
            valid = false;
            int nRemainingBytes = data.Length - dataPtr;
            fieldData.RawLength = 3;
            if ((!ignoreBufferUnderrun) && nRemainingBytes < fieldData.RawLength) {
                return false;
            }
            fieldData.SetField(data, mask, dataPtr);
            dataPtr += fieldData.RawLength;
            valid = true;
            // The function number goes in unshifted at bits 0 to 2. For example, ReqID 0x12F8 with
            // function 5 becomes 0x12FD.
            TheVariables.ReqID |= (uint) GlobalFunctions.ToUlong(fieldData.RawValue);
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
            Transports.Add(new DataTransport(8473285500738928757UL, "Function Number (Requester)", DisplayLocations.both, DisplayAlignment.Left));
            return Transports;
        }

    }
}
