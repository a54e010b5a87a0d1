/*
 * Runs three fields in order over the shared data pointer and flattens their display entries into
 * one list. It has no gate of its own, so it runs whenever its parent does.
 */
using System.Collections.Generic;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2Elem0 : Group
{
	public Elem2Elem0(Variables theVariables)
		: base(8473285500738928675, theVariables)
	{
		Elems = new Element[3];
		Elems[0] = new Elem2Elem0Elem0(theVariables);
		Elems[1] = new Elem2Elem0Elem1(theVariables);
		Elems[2] = new Elem2Elem0Elem2(theVariables);
	}
	
	
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int savedDataPtr = dataPtr;
		foreach(Element currElement in Elems)
		{
			if(!currElement.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun))
			{
				// valid is true here only if an earlier field consumed input before the one that
				// failed.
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
		foreach(Element e in Elems)
		{
			protocolStructure.AddRange(e.GetProtocolStructure());
		}
		return protocolStructure;
	}
}
}
