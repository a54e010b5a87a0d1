/*
 * Reads the 32-wide address, but only when Fmt bit 0 is clear; it is the counterpart of the
 * 64-wide address field, which reads when the bit is set. It flags addresses whose two low bits
 * are not zero. It changes no shared state.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
    using System.Collections;

    public class Elem3Elem17Elem4Elem1 : Field {
        private FieldInformation fi;
        public Elem3Elem17Elem4Elem1(Variables theVariables) : base(8473285500738928763UL, theVariables) {
            fieldData = new DataTransport(8473285500738928763UL, "Address", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            FieldInformation i0 = new FieldInformation();
            i0.Variability = FieldInformation.FieldVariability.User;
            // Position 0
            i0.Length = 32;
            i0.Visibility = DisplayLocations.both;
            if (i0.Length > 64) {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
            } else {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
            }
            fi = i0;
        }

        public override void FillElementList(ObjectHashTable ElementList) {
            ElementList.Add("Address", this);
        }

        /// <summary>
        /// Returns true without reading when Fmt bit 0 is set. It returns false only when the bit
        /// is clear and the buffer is short with underruns not ignored.
        /// </summary>
        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun) {
            valid = false;
            int nRemainingBytes = data.Length - dataPtr;
            fieldData.RawLength = 32;
            // The Fmt test comes before the length check, so a short buffer does not fail a packet
            // whose address is the 64-wide one.
            if ((TheVariables.Fmt & 0x1) == 0x01) {
                return true;
            }
            if ((!ignoreBufferUnderrun) && nRemainingBytes < fieldData.RawLength) {
                return false;
            }
            fieldData.SetField(data, mask, dataPtr);
            dataPtr += fieldData.RawLength;
            valid = true;
            // User-defined error codes
            fieldData.Error = "";
            // The two low bits must be zero. For example, 0x2004 passes and 0x2001 is flagged, but
            // parsing still returns true.
            if ((GlobalFunctions.ToUlong(fieldData.RawValue) & 0x3) != 0x0) {
                fieldData.Error = fieldData.Error + "Address not DWORD-aligend\n";
            }
            // User-defined value descriptions
            fieldData.ValueDescription = "";
            return true;
        }

        public override FieldInformation GetFieldInformation() {
            return fi;
        }

        public override System.Collections.ArrayList GetProtocolStructure() {
            ArrayList Transports = new ArrayList();
            Transports.Add(new DataTransport(8473285500738928763UL, "Address", DisplayLocations.both, DisplayAlignment.Left));
            return Transports;
        }

    }
}
