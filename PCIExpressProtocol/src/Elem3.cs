/*
 * Decodes a PCI Express TLP by running its 25 child elements in order over one shared data
 * pointer, but only when TheVariables.isTLP is set. Each child reads from dataPtr and advances it,
 * so each one starts where the one before it stopped. Execute reports success or failure to its
 * caller. GetProtocolStructure builds a layout tree that places every child under one TLP node.
 */
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	/// <summary>
	/// Top-level TLP group: 25 fields decoded strictly in array order, because later fields read
	/// flags such as TypeA, TypeB, payload and Digest that earlier fields set in TheVariables.
	/// </summary>
	public class Elem3 : Group
	{	
		public Elem3(Variables theVariables):base(0x7597284500030041, theVariables)

		{
			// All children receive the same Variables instance. This is how flags written by
			// earlier fields reach later ones.
			Elems = new Element[]{
				new Elem3Elem0(theVariables),new Elem3Elem1(theVariables),new Elem3Elem2(theVariables),new Elem3Elem3(theVariables),
				new Elem3Elem4(theVariables),new Elem3Elem5(theVariables),new Elem3Elem6(theVariables),new Elem3Elem7(theVariables),
				new Elem3Elem8(theVariables),new Elem3Elem9(theVariables),new Elem3Elem10(theVariables),new Elem3Elem11(theVariables),
				new Elem3Elem12(theVariables),new Elem3Elem13(theVariables),new Elem3Elem14(theVariables),new Elem3Elem15(theVariables),
				new Elem3Elem16(theVariables),new Elem3Elem17(theVariables),new Elem3Elem18(theVariables),new Elem3Elem19(theVariables),
				new Elem3Elem20(theVariables),new Elem3Elem21(theVariables),new Elem3Elem22(theVariables),new Elem3Elem23(theVariables),
				new Elem3Elem24(theVariables)
				
			};
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			// A frame that is not a TLP consumes nothing and returns true, so the caller goes on.
			// valid stays false.
			if ( !TheVariables.isTLP ) 
				return true;
			int oldStart = dataPtr;
			foreach (Element element in Elems) {
				if (!element.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun)) {
					// A partial decode still counts as valid if any child moved dataPtr. Returning
					// false skips the remaining children.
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
			// Subgroups such as Elem3Elem19 return their children flat, so they appear directly
			// under this single TLP node.
			DataTransport newTransport = new DataTransport(0x7597284500030041, "TLP", DisplayLocations.both, DisplayAlignment.Left);
			foreach (Element element in Elems) 
				newTransport.Children.AddRange(element.GetProtocolStructure());
			retval.Add(newTransport);
			return retval;
		}
	} // end public class Elem3
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
