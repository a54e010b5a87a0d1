/*
 * Reads the 4-wide First DW BE field, displayed in binary by default, with no conditions and no
 * value checks. It does not touch the shared Variables object, so it only contributes a displayed
 * value.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
    using System.Collections;

    public class Elem3Elem17Elem3 : Field {
        private FieldInformation fi;
        public Elem3Elem17Elem3(Variables theVariables) : base(8473285500738928760UL, theVariables) {
            fieldData = new DataTransport(8473285500738928760UL, "First DW BE", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Binary;
            FieldInformation i0 = new FieldInformation();
            i0.Variability = FieldInformation.FieldVariability.User;
            // Position 0
            i0.Length = 4;
            i0.Visibility = DisplayLocations.both;
            if (i0.Length > 64) {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
            } else {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
            }
            fi = i0;
        }

        public override void FillElementList(ObjectHashTable ElementList) {
            ElementList.Add("First DW BE", this);
        }

        /// <summary>
        /// Consumes 4 positions and returns true whenever it reads. It returns false only on a
        /// short buffer with underruns not ignored.
        /// </summary>
        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun) {
            valid = false;
            int nRemainingBytes = data.Length - dataPtr;
            fieldData.RawLength = 4;
            if ((!ignoreBufferUnderrun) && nRemainingBytes < fieldData.RawLength) {
                return false;
            }
            fieldData.SetField(data, mask, dataPtr);
            dataPtr += fieldData.RawLength;
            valid = true;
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
            Transports.Add(new DataTransport(8473285500738928760UL, "First DW BE", DisplayLocations.both, DisplayAlignment.Left));
            return Transports;
        }

    }
}
