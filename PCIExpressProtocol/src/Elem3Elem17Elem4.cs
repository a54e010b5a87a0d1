/*
 * Groups the 64-wide and 32-wide address fields. They test Fmt bit 0 in opposite ways, so only one
 * of them reads, and the whole group is skipped when TypeB is 0x03 or higher.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
    using System.Collections;

    public class Elem3Elem17Elem4 : Group {
        public Elem3Elem17Elem4(Variables theVariables) : base(8473285500738928761UL, theVariables) {
            Elems = new Element[2] {new Elem3Elem17Elem4Elem0(theVariables), new Elem3Elem17Elem4Elem1(theVariables)};
        }

        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun) {
            valid = false;
            // Returns true with valid false and no input consumed, so the group disappears for
            // these types.
            if (TheVariables.TypeB >= 0x03)
                return true;
            int localPtr = dataPtr;
            foreach (Element e in Elems) {
                if (!e.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun)) {
                    // valid records whether any address input was consumed before the failure.
                    valid = localPtr != dataPtr;
                    return false;
                }
            }
            valid = localPtr != dataPtr;
            return true;
        }

        public override System.Collections.ArrayList GetProtocolStructure() {
            ArrayList Transports = new ArrayList();
            foreach (Element e in Elems) {
                Transports.AddRange(e.GetProtocolStructure());
            }
            return Transports;
        }

    }
}
