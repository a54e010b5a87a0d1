/*
 * Decodes a DLLP when the shared Variables mark the packet as one. It runs five children in order
 * over one shared data pointer, so each child starts where the previous one stopped. Children set
 * flags in Variables, and later children test those flags to decide whether to run.
 */
using System.Collections.Generic;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2 : Group
{
	public Elem2(Variables theVariables)
		: base(8473285500738928674, theVariables)
	{
		Elems = new Element[5];
		Elems[0] = new Elem2Elem0(theVariables);
		Elems[1] = new Elem2Elem1(theVariables);
		Elems[2] = new Elem2Elem2(theVariables);
		Elems[3] = new Elem2Elem3(theVariables);
		Elems[4] = new Elem2Elem4(theVariables);
	}
	
	
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		// If isDLLP is false, the whole group is skipped: nothing is consumed and valid stays
		// false, but the method returns true so the caller carries on.
		if(TheVariables.isDLLP == false)
		return true;
		int savedDataPtr = dataPtr;
		foreach(Element currElement in Elems)
		{
			if(!currElement.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun))
			{
				// The pointer is not restored when a child fails, so valid reports whether any
				// positions were consumed before the failure.
				valid = (dataPtr!=savedDataPtr);
				return false;
			}
		}
		valid = (dataPtr!=savedDataPtr);
		return true;
	}
	
	public override ArrayList GetProtocolStructure()
	{
		ArrayList protocolStructure = new ArrayList();
		// The children's entries are nested under a single DLLP node instead of being added flat
		// to the returned list.
		DataTransport childList = new DataTransport(8473285500738928674, "DLLP", DisplayLocations.both, DisplayAlignment.Left);
		foreach(Element e in Elems)
		{
			childList.Children.AddRange(e.GetProtocolStructure());
		}
		protocolStructure.Add(childList);
		return protocolStructure;
	}
}
}
