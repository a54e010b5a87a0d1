/*
 * Reads a three-position Virtual Channel field when the shared VCField flag is set, shown in
 * decimal by default. It sets no shared state and assigns no description or error.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2Elem0Elem2 : Field
{
	private FieldInformation fi;
	
	public Elem2Elem0Elem2(Variables theVariables)
		: base(8473285500738928693, theVariables)
	{
		fieldData = new DataTransport(8473285500738928693, "Virtual Channel", DisplayLocations.both, DisplayAlignment.Left);
		DisplayFormat = DisplayTypes.Decimal;
		fi = new FieldInformation();
		fi.Variability = FieldInformation.FieldVariability.User;
		int i = 0;
		fi.Length = 3;
		fi.Visibility = DisplayLocations.both;
		++i;
		// The length is 3, so Decimal is offered alongside Hex and Binary.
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
		ElementList.Add("Virtual Channel", this);
	}
	
	
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesRemaining = data.Length - dataPtr;
		fieldData.RawLength = 3;
		// With VCField clear, it consumes nothing, leaves valid false and returns true, so
		// skipping does not count as a failure.
		if(!TheVariables.VCField)
		return true;
		// Fails without advancing dataPtr when fewer than three positions remain, unless underrun
		// is ignored.
		if(!ignoreBufferUnderrun && (bytesRemaining < fieldData.RawLength))
		{
			return false;
		}
		fieldData.SetField(data, mask, dataPtr);
		dataPtr += fieldData.RawLength;
		valid = true;
		// Error and description are cleared on each read so that text from an earlier packet does
		// not linger.
		fieldData.Error = "";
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
			DataTransport childList = new DataTransport(8473285500738928693, "Virtual Channel", DisplayLocations.both, DisplayAlignment.Left);
			protocolStructure.Add(childList);
		}
		return protocolStructure;
	}
}
}
