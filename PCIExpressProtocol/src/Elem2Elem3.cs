/*
 * Decodes one 24-position Reserved field only when VCField is clear and DLLPType is neither 0 nor
 * 16. This is the case that neither Elem2Elem1 nor Elem2Elem2 handles.
 */
using System.Collections.Generic;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2Elem3 : Group
{
	public Elem2Elem3(Variables theVariables)
		: base(8473285500738928702, theVariables)
	{
		Elems = new Element[1];
		Elems[0] = new Elem2Elem3Elem0(theVariables);
	}
	
	
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		// For example, VCField false with DLLPType 64 runs the field, while VCField false with
		// DLLPType 16 skips it, consuming nothing and leaving valid false.
		if(TheVariables.VCField || (TheVariables.DLLPType == 0) || (TheVariables.DLLPType == 16))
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
