/*
 * Decodes an eight-field subgroup, but only when TheVariables.TypeB is 10 or 11. It runs the
 * children in order over the shared pointer and sets valid if any of them consumed data. Its
 * layout adds no node of its own.
 */
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem19 : Group
	{	
		public Elem3Elem19(Variables theVariables):base(0x75972845000300B5, theVariables)

		{
			Elems = new Element[]{
				new Elem3Elem19Elem0(theVariables),new Elem3Elem19Elem1(theVariables),new Elem3Elem19Elem2(theVariables),new Elem3Elem19Elem3(theVariables),
				new Elem3Elem19Elem4(theVariables),new Elem3Elem19Elem5(theVariables),new Elem3Elem19Elem6(theVariables),new Elem3Elem19Elem7(theVariables)
				
			};
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			// For any other TypeB the whole subgroup is skipped. Nothing is consumed, true is
			// returned and valid stays false, so Elem3 moves on to its next field.
			if ( TheVariables.TypeB != 10 && TheVariables.TypeB != 11 ) 
				return true;
			int oldStart = dataPtr;
			foreach (Element element in Elems) {
				if (!element.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun)) {
					valid = dataPtr == oldStart ? false : true;
					return false;
				}
			}
			valid = dataPtr == oldStart ? false : true;
			return true;
		}
		
		public override ArrayList GetProtocolStructure()
		{
			ArrayList retval = new ArrayList();
			// No wrapping node is created, so these eight fields sit directly under the parent's
			// TLP node.
			foreach (Element element in Elems) 
				retval.AddRange(element.GetProtocolStructure());
			return retval;
		}
	} // end public class Elem3Elem19
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
