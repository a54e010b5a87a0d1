/*
 * Decodes an address, in one of two widths, only when RoutingType is 1; any other routing type
 * skips the group, returning true with valid false and dataPtr unchanged. Under RoutingType 1,
 * Elem3Elem18Elem3 skips its reserved field, so the two groups never both consume input for one
 * message.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
    public class Elem3Elem18Elem4 : Group
    {
        public Elem3Elem18Elem4(Variables theVariables)
            : base(8473285500738928808uL, theVariables)
        {
            Elems = new Element[2];
            Elems[0] = new Elem3Elem18Elem4Elem0(theVariables);
            Elems[1] = new Elem3Elem18Elem4Elem1(theVariables);
        }

        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
        {
            valid = false;
            if (TheVariables.RoutingType != 1)
            {
                return true;
            }

            int expectedStartPtr = dataPtr;
            //Execute sub-Fields.
            foreach (Element oneElement in Elems)
            {
                // Children run in order and the first failure stops the group. The 64-unit child
                // reads only when Fmt bit 0 is set and the 32-unit child only when it is clear, so
                // at most one of them consumes input.
                if (!oneElement.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun))
                {
                    valid = dataPtr != expectedStartPtr;
                    return false;
                }
            }
            // After success, valid is true only if dataPtr moved, meaning one of the two address
            // fields actually read.
            valid = dataPtr != expectedStartPtr;
            return true;
        }

        public override System.Collections.ArrayList GetProtocolStructure()
        {
            System.Collections.ArrayList temp = new System.Collections.ArrayList();
            foreach (Element oneElement in Elems)
            {
                temp.AddRange(oneElement.GetProtocolStructure());
            }
            return temp;
        }
    }
}
