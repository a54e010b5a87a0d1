/*
 * Parses one reserved child field only for non-vendor messages whose RoutingType is 0 or above 2;
 * otherwise it consumes nothing and still returns true. It reads VendorMsg, which
 * Elem3Elem18Elem2's Execute resets and sets for the current code.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
    public class Elem3Elem18Elem3 : Group
    {
        public Elem3Elem18Elem3(Variables theVariables)
            : base(8473285500738928806uL, theVariables)
        {
            Elems = new Element[1];
            Elems[0] = new Elem3Elem18Elem3Elem0(theVariables);
        }

        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
        {
            valid = false;
            // Skips when RoutingType is nonzero and at most 2, or when VendorMsg is set. For
            // example, RoutingType 3 with a vendor-defined code skips, while RoutingType 3 with
            // Assert_INTA parses. A skip returns true and leaves valid false.
            if ((TheVariables.RoutingType != 0 && TheVariables.RoutingType <= 2) || TheVariables.VendorMsg)
            {
                return true;
            }

            int expectedStartPtr = dataPtr;
            //Execute sub-Fields.
            foreach (Element oneElement in Elems)
            {
                if (!oneElement.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun))
                {
                    // On a child failure, valid tells whether any input was consumed before it.
                    valid = dataPtr != expectedStartPtr;
                    return false;
                }
            }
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
