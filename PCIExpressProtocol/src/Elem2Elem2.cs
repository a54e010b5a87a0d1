/*
 * Decodes four fields in order, Reserved, HdrFC, Reserved and DataFC, of 2, 8, 2 and 12 positions
 * for 24 in all. The group runs only when the shared VCField flag is set.
 */
using System.Collections.Generic;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2Elem2 : Group
{
	public Elem2Elem2(Variables theVariables)
		: base(8473285500738928697, theVariables)
	{
		Elems = new Element[4];
		Elems[0] = new Elem2Elem2Elem0(theVariables);
		Elems[1] = new Elem2Elem2Elem1(theVariables);
		Elems[2] = new Elem2Elem2Elem2(theVariables);
		Elems[3] = new Elem2Elem2Elem3(theVariables);
	}
	
	
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		// With VCField clear, nothing is consumed and valid stays false. Elem2Elem3 only runs when
		// VCField is clear.
		if(!TheVariables.VCField)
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
