/*
 * Reads the sixteen-position CRC field, then recomputes a CRC over the positions from
 * TheVariables.CRCBegin up to the start of this field. It stores the result in TheVariables.CRC
 * and records a mismatch as an error without failing.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2Elem4 : Field
{
	private FieldInformation fi;
	
	public Elem2Elem4(Variables theVariables)
		: base(8473285500738928704, theVariables)
	{
		fieldData = new DataTransport(8473285500738928704, "CRC", DisplayLocations.both, DisplayAlignment.Left);
		DisplayFormat = DisplayTypes.Hex;
		fi = new FieldInformation();
		fi.Variability = FieldInformation.FieldVariability.User;
		int i = 0;
		fi.Length = 16;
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
		ElementList.Add("CRC", this);
	}
	
	
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesRemaining = data.Length - dataPtr;
		fieldData.RawLength = 16;
		if(!ignoreBufferUnderrun && (bytesRemaining < fieldData.RawLength))
		{
			return false;
		}
		fieldData.SetField(data, mask, dataPtr);
		dataPtr += fieldData.RawLength;
		valid = true;
// dataPtr - 16 is where this field began, so the buffer holds one byte per eight covered
// positions, rounded up. For example, CRCBegin 0 and dataPtr 48 give 32 positions and 4 bytes,
// while 36 positions give 5 bytes.
Byte[] CRCData = new byte[(int)Math.Ceiling((double)(((dataPtr - 16) - TheVariables.CRCBegin)/8.0f))];
int CRCDataPtr = 0;
int CRCTracker = 0;
// The loop also stops at data.Length, which matters when the field was read with underrun ignored
// and dataPtr has run past the array.
for(int i=TheVariables.CRCBegin ; ((i<dataPtr-16) && (i<data.Length)) ; i++)
{
	// Each entry is shifted in as one bit, with the first entry highest. A final partial byte
	// keeps its bits in the low positions; for example, 4 leftover entries fill only bits 3 to 0.
	CRCData[CRCDataPtr] = (byte)((CRCData[CRCDataPtr] << 1) + data[i]);
	CRCTracker++;
	if(CRCTracker == 8)
	{
		CRCTracker = 0;
		CRCDataPtr++;
	}
}
// The result is cut to 16 bits to match the field width before the comparison below.
TheVariables.CRC = (ushort)CRC32.IGComputeCRC(0x0010, 0x100B, (uint)CRCData.Length, CRCData);
		fieldData.Error = "";
if(TheVariables.CRC != GlobalFunctions.ToUlong((Byte[])fieldData.RawValue))
{fieldData.Error += "Incorrect CRC: " + String.Format("{0:X4}", GlobalFunctions.ToUlong((Byte[])fieldData.RawValue)) + ", expected " + String.Format("{0:X4}", TheVariables.CRC) + "\n";}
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
			DataTransport childList = new DataTransport(8473285500738928704, "CRC", DisplayLocations.both, DisplayAlignment.Left);
			protocolStructure.Add(childList);
		}
		return protocolStructure;
	}
}
}
