/*
 * Reads a twelve-position Reserved field unconditionally and flags any nonzero value without
 * failing.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2Elem1Elem0 : Field
{
	private FieldInformation fi;
	
	public Elem2Elem1Elem0(Variables theVariables)
		: base(8473285500738928695, theVariables)
	{
		fieldData = new DataTransport(8473285500738928695, "Reserved", DisplayLocations.both, DisplayAlignment.Left);
		DisplayFormat = DisplayTypes.Binary;
		fi = new FieldInformation();
		fi.Variability = FieldInformation.FieldVariability.User;
		int i = 0;
		// Length 12 is under the 64 limit, so all three display types are offered.
		fi.Length = 12;
		fi.Visibility = DisplayLocations.both;
		++i;
		if(fi.Length > 64)
		{
		fi.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Hex, DisplayTypes.Binary};
		}
		else
		{
		fi.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
		}
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Reserved", this);
	}
	
	
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesRemaining = data.Length - dataPtr;
		fieldData.RawLength = 12;
		// Fails without advancing dataPtr if fewer than twelve positions remain and underrun is
		// not ignored.
		if(!ignoreBufferUnderrun && (bytesRemaining < fieldData.RawLength))
		{
			return false;
		}
		fieldData.SetField(data, mask, dataPtr);
		dataPtr += fieldData.RawLength;
		valid = true;
		// Error is reset first so the reserved check below appends to an empty string for this
		// read.
		fieldData.Error = "";
		// A nonzero reserved value only records a message. valid stays true and the method still
		// returns true, so decoding continues.
		if(GlobalFunctions.ToUlong((Byte[])fieldData.RawValue) != 0)
		{fieldData.Error += "Reserved not 0\n";}
		fieldData.ValueDescription = "";
		return true;
	}


	public override FieldInformation GetFieldInformation()
	{
		return fi;
	}
	
	public override ArrayList GetProtocolStructure()
	{
		ArrayList protocolStructure = new ArrayList();
		{
			DataTransport childList = new DataTransport(8473285500738928695, "Reserved", DisplayLocations.both, DisplayAlignment.Left);
			protocolStructure.Add(childList);
		}
		return protocolStructure;
	}
}
}
