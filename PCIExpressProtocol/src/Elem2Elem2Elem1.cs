/*
 * Reads the eight-position HdrFC field, shown in hex by default, without checking its value or
 * touching shared state.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2Elem2Elem1 : Field
{
	private FieldInformation fi;
	
	public Elem2Elem2Elem1(Variables theVariables)
		: base(8473285500738928699, theVariables)
	{
		fieldData = new DataTransport(8473285500738928699, "HdrFC", DisplayLocations.both, DisplayAlignment.Left);
		DisplayFormat = DisplayTypes.Hex;
		fi = new FieldInformation();
		fi.Variability = FieldInformation.FieldVariability.User;
		int i = 0;
		// Eight positions give values 0 to 255. The length is under 64, so the else branch below
		// applies.
		fi.Length = 8;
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
		ElementList.Add("HdrFC", this);
	}
	
	
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesRemaining = data.Length - dataPtr;
		fieldData.RawLength = 8;
		// Fails without moving dataPtr when fewer than eight positions remain, unless underrun is
		// ignored.
		if(!ignoreBufferUnderrun && (bytesRemaining < fieldData.RawLength))
		{
			return false;
		}
		fieldData.SetField(data, mask, dataPtr);
		// Advancing by RawLength gives the next field in the group, the second Reserved, its
		// starting position.
		dataPtr += fieldData.RawLength;
		valid = true;
		// Clearing both strings stops text from an earlier packet showing for this one.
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
			DataTransport childList = new DataTransport(8473285500738928699, "HdrFC", DisplayLocations.both, DisplayAlignment.Left);
			protocolStructure.Add(childList);
		}
		return protocolStructure;
	}
}
}
