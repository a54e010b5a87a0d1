/*
 * Decodes a 10-wide Length field from the capture buffer and skips it for certain Fmt and TypeB
 * combinations. When it reads, it can substitute a zero value, set hasPayload and payloadLength on
 * the shared Variables object, and attach an error for some request types. The constructor fixes
 * the display metadata. Execute parses the live transport, and GetProtocolStructure returns an
 * unfilled template carrying the same identifier and name.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
    using System.Collections;

    public class Elem3Elem16 : Field {
        private FieldInformation fi;
        /// <summary>
        /// The same numeric identifier goes to the base class, the live transport and the template
        /// built in GetProtocolStructure, which keeps all three tied to one field.
        /// </summary>
        public Elem3Elem16(Variables theVariables) : base(8473285500738928752UL, theVariables) {
            fieldData = new DataTransport(8473285500738928752UL, "Length", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            FieldInformation i0 = new FieldInformation();
            i0.Variability = FieldInformation.FieldVariability.User;
            // Position 0
            i0.Length = 10;
            i0.Visibility = DisplayLocations.both;
            // The width is fixed at 10, so this test is false and the field offers hex, decimal
            // and binary display.
            if (i0.Length > 64) {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
            } else {
                i0.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
            }
            fi = i0;
        }

        public override void FillElementList(ObjectHashTable ElementList) {
            ElementList.Add("Length", this);
        }

        /// <summary>
        /// Reads the field at dataPtr and advances the pointer by its width. It returns false only
        /// when the buffer is short and underruns are not ignored. When the header marks the field
        /// as absent, it returns true without consuming anything.
        /// </summary>
        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun) {
            valid = false;
            int nRemainingBytes = data.Length - dataPtr;
            fieldData.RawLength = 10;
            // If Fmt is 0 or 1 and both TypeB bits in 0x0A are set (for example TypeB 0x0A or
            // 0x0B), the field is skipped: valid stays false and dataPtr does not move.
            if (TheVariables.Fmt < (uint)0x02 && (TheVariables.TypeB & (uint)0x0A) == 0x0A) {
                return true;
            }
            // Fmt exactly 1 with TypeB bit 0x10 set is skipped too, even when the first test did
            // not match.
            if ((TheVariables.Fmt == (uint)0x01) && (TheVariables.TypeB & (uint)0x10) == 0x10) {
                return true;
            }
            // The remaining width is checked before any read. With ignoreBufferUnderrun true,
            // SetField runs even on a short buffer.
            if ((!ignoreBufferUnderrun) && nRemainingBytes < fieldData.RawLength) {
                return false;
            }
            fieldData.SetField(data, mask, dataPtr);
            dataPtr += fieldData.RawLength;
            valid = true;
            // A read value of zero is replaced by the bytes {0x04, 0x00} unless Fmt is below 2 and
            // TypeB masked with 0x1E equals 0x0A. The payload size and the Length check below both
            // see the replaced value.
            if (TheVariables.Fmt >= 2 || (TheVariables.TypeB & (uint)0x1e) != 0x0A) {
                if (GlobalFunctions.ToUlong(fieldData.RawValue) == 0) {
                    fieldData.RawValue = new byte[]{0x04, 0x00};
                }
            }
            // Fmt bit 1 set (for example Fmt 2 or 3) marks a payload of value times 32, so a
            // Length of 4 gives payloadLength 128. Otherwise hasPayload and payloadLength are left
            // as they were.
            if ((TheVariables.Fmt & (uint)0x02) != 0) {
                TheVariables.hasPayload = true;
                TheVariables.payloadLength = ((int)GlobalFunctions.ToUlong(fieldData.RawValue)) * 32;
            }
            // User-defined error codes
            fieldData.Error = "";
            // For TypeB 0x02, 0x04 or 0x05, any Length other than 1 appends an error line. The
            // error text is reset just above because the same transport is reused on every call.
            if (TheVariables.TypeB == (uint)0x02 || TheVariables.TypeB == (uint)0x04 || TheVariables.TypeB == (uint)0x05) {
                if (GlobalFunctions.ToUlong(fieldData.RawValue) != 1) {
                    fieldData.Error = fieldData.Error + "Length field I/O and Config Requests must be 1\n";
                }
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
            Transports.Add(new DataTransport(8473285500738928752UL, "Length", DisplayLocations.both, DisplayAlignment.Left));
            return Transports;
        }

    }
}
