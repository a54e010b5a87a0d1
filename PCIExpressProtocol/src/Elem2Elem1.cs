/*
 * Decodes two twelve-position fields, Reserved and then Sequence Number, only when the DLLPType
 * set by the Type field is 0 or 16.
 */
using System.Collections.Generic;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2Elem1 : Group
{
	public Elem2Elem1(Variables theVariables)
		: base(8473285500738928694, theVariables)
	{
		Elems = new Element[2];
		Elems[0] = new Elem2Elem1Elem0(theVariables);
		Elems[1] = new Elem2Elem1Elem1(theVariables);
	}
	
	
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		// Any other DLLPType skips the group with nothing consumed and valid false. A DLLPType of
		// 16 comes from a raw Type value of 2 shifted left by three.
		if((TheVariables.DLLPType != 0) && (TheVariables.DLLPType != 16))
		return true;
		int savedDataPtr = dataPtr;
		foreach(Element currElement in Elems)
		{
			if(!currElement.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun))
			{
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
