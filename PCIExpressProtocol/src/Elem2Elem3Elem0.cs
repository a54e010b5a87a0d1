/*
 * Reads a 24-position Reserved field and records a message, without failing, when its value is not
 * zero.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2Elem3Elem0 : Field
{
	private FieldInformation fi;
	
	public Elem2Elem3Elem0(Variables theVariables)
		: base(8473285500738928703, theVariables)
	{
		fieldData = new DataTransport(8473285500738928703, "Reserved", DisplayLocations.both, DisplayAlignment.Left);
		DisplayFormat = DisplayTypes.Binary;
		fi = new FieldInformation();
		fi.Variability = FieldInformation.FieldVariability.User;
		int i = 0;
		// Twenty-four positions fit within the 64 limit, so Decimal display is offered as well.
		fi.Length = 24;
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
		fieldData.RawLength = 24;
		// Fails without advancing dataPtr if fewer than 24 positions remain, unless underrun is
		// ignored.
		if(!ignoreBufferUnderrun && (bytesRemaining < fieldData.RawLength))
		{
			return false;
		}
		fieldData.SetField(data, mask, dataPtr);
		dataPtr += fieldData.RawLength;
		valid = true;
		// Error is cleared first so the check below starts from an empty string.
		fieldData.Error = "";
		// The raw value converted by GlobalFunctions.ToUlong is compared with zero. Any nonzero
		// result appends the message, but valid stays true and the method returns true.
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
			DataTransport childList = new DataTransport(8473285500738928703, "Reserved", DisplayLocations.both, DisplayAlignment.Left);
			protocolStructure.Add(childList);
		}
		return protocolStructure;
	}
}
}
