/*
 * Reads the 8-wide completer bus number and starts the completer identifier on the shared
 * Variables object. It must run before the completer device and function fields, because it
 * overwrites CompID while those two OR their bits into it.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
    using System.Collections;

    public class Elem3Elem17Elem5Elem0Elem0 : Field {
        private FieldInformation fi;
        public Elem3Elem17Elem5Elem0Elem0(Variables theVariables) : base(8473285500738928766UL, theVariables) {
            fieldData = new DataTransport(8473285500738928766UL, "Bus Number (Completer)", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            FieldInformation i0 = new FieldInformation();
            i0.Variability = FieldInformation.FieldVariability.User;
            // Position 0
            i0.Length = 8;
            i0.Visibility = DisplayLocations.both;
            if (i0.Length > 64) {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
            } else {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
            }
            fi = i0;
        }

        public override void FillElementList(ObjectHashTable ElementList) {
            ElementList.Add("Bus Number (Completer)", this);
        }

        /// <summary>
        /// Consumes 8 positions and returns true whenever it reads. A short buffer with underruns
        /// not ignored returns false before CompID changes.
        /// </summary>
        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun) {
            valid = false;
            int nRemainingBytes = data.Length - dataPtr;
            fieldData.RawLength = 8;
            if ((!ignoreBufferUnderrun) && nRemainingBytes < fieldData.RawLength) {
                return false;
            }
            fieldData.SetField(data, mask, dataPtr);
            dataPtr += fieldData.RawLength;
            valid = true;
            // Assigning rather than OR-ing drops bits left from an earlier packet. The bus value
            // moves up 8 bits, so bus 0x03 gives CompID 0x0300.
            TheVariables.CompID = (ushort) (GlobalFunctions.ToUlong(fieldData.RawValue) << 8);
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
            Transports.Add(new DataTransport(8473285500738928766UL, "Bus Number (Completer)", DisplayLocations.both, DisplayAlignment.Left));
            return Transports;
        }

    }
}
