/*
 * Reads a five-position Type field when the shared VCField flag is set and records the packet type
 * and DLLP type in the shared Variables. It labels the value with the name of the first of nine
 * ordered checks that matches. The DLLPType written here is the value Elem2Elem1 and Elem2Elem3
 * later test to choose which of them runs.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
public class Elem2Elem0Elem1 : Field
{
	private FieldInformation fi;
	
	public Elem2Elem0Elem1(Variables theVariables)
		: base(8473285500738928676, theVariables)
	{
		fieldData = new DataTransport(8473285500738928676, "Type", DisplayLocations.both, DisplayAlignment.Left);
		DisplayFormat = DisplayTypes.Binary;
		fi = new FieldInformation();
		fi.Variability = FieldInformation.FieldVariability.Never;
		int i = 0;
		fi.Length = 5;
		fi.Visibility = DisplayLocations.both;
		++i;
		fi.KnownValues = new FieldInformation.KnownValueType [9];
		// Each known value pairs a display name with a pattern that fits in five bits to match
		// fi.Length; for example, 8 is 01000.
		fi.KnownValues[0] = new FieldInformation.KnownValueType("InitFC1-P", new Byte[]{8}, 45, fi.Length);
		fi.KnownValues[1] = new FieldInformation.KnownValueType("InitFC1-NP", new Byte[]{10}, 46, fi.Length);
		fi.KnownValues[2] = new FieldInformation.KnownValueType("InitFC1-Cpl", new Byte[]{12}, 47, fi.Length);
		fi.KnownValues[3] = new FieldInformation.KnownValueType("InitFC2-P", new Byte[]{24}, 48, fi.Length);
		fi.KnownValues[4] = new FieldInformation.KnownValueType("InitFC2-NP", new Byte[]{26}, 49, fi.Length);
		fi.KnownValues[5] = new FieldInformation.KnownValueType("InitFC2-Cpl", new Byte[]{28}, 50, fi.Length);
		fi.KnownValues[6] = new FieldInformation.KnownValueType("UpdateFC-P", new Byte[]{16}, 51, fi.Length);
		fi.KnownValues[7] = new FieldInformation.KnownValueType("UpdateFC-NP", new Byte[]{18}, 52, fi.Length);
		fi.KnownValues[8] = new FieldInformation.KnownValueType("UpdateFC-Cpl", new Byte[]{20}, 53, fi.Length);
		// The length is 5, so the else branch applies and Decimal is offered alongside Hex and
		// Binary.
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
		ElementList.Add("Type", this);
	}
	
	
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesRemaining = data.Length - dataPtr;
		// RawLength is set before the VCField gate, so it stays 5 even when the field is skipped.
		fieldData.RawLength = 5;
		// When VCField is clear, the field is skipped without consuming input and with valid left
		// false, yet it reports success so the parent continues.
		if(!TheVariables.VCField)
		return true;
		// An underrun fails without moving dataPtr. With ignoreBufferUnderrun set, the field is
		// read anyway.
		if(!ignoreBufferUnderrun && (bytesRemaining < fieldData.RawLength))
		{
			return false;
		}
		fieldData.SetField(data, mask, dataPtr);
		dataPtr += fieldData.RawLength;
		valid = true;
		TheVariables.PacketType = 14;
		// Shifting left by three places the five-bit value in the top of a byte: raw 8 gives 64,
		// and raw 2 gives 16, which is one of the values Elem2Elem1 tests for.
		TheVariables.DLLPType = (byte)(GlobalFunctions.ToUlong((Byte[])fieldData.RawValue) << 3);
		fieldData.Error = "";
		fieldData.ValueDescription = "";
			// The checks run in order and the first match wins. If none matches, the description
			// stays empty and the field still succeeds.
			if(Elem2Elem0Elem1Value1.Check((Byte[])(fieldData.RawValue), TheVariables))
			{
			fieldData.ValueDescription = "InitFC1-P";
			return true;
			}

			if(Elem2Elem0Elem1Value2.Check((Byte[])(fieldData.RawValue), TheVariables))
			{
			fieldData.ValueDescription = "InitFC1-NP";
			return true;
			}

			if(Elem2Elem0Elem1Value3.Check((Byte[])(fieldData.RawValue), TheVariables))
			{
			fieldData.ValueDescription = "InitFC1-Cpl";
			return true;
			}

			if(Elem2Elem0Elem1Value4.Check((Byte[])(fieldData.RawValue), TheVariables))
			{
			fieldData.ValueDescription = "InitFC2-P";
			return true;
			}

			if(Elem2Elem0Elem1Value5.Check((Byte[])(fieldData.RawValue), TheVariables))
			{
			fieldData.ValueDescription = "InitFC2-NP";
			return true;
			}

			if(Elem2Elem0Elem1Value6.Check((Byte[])(fieldData.RawValue), TheVariables))
			{
			fieldData.ValueDescription = "InitFC2-Cpl";
			return true;
			}

			if(Elem2Elem0Elem1Value7.Check((Byte[])(fieldData.RawValue), TheVariables))
			{
			fieldData.ValueDescription = "UpdateFC-P";
			return true;
			}

			if(Elem2Elem0Elem1Value8.Check((Byte[])(fieldData.RawValue), TheVariables))
			{
			fieldData.ValueDescription = "UpdateFC-NP";
			return true;
			}

			if(Elem2Elem0Elem1Value9.Check((Byte[])(fieldData.RawValue), TheVariables))
			{
			fieldData.ValueDescription = "UpdateFC-Cpl";
			return true;
			}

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
			DataTransport childList = new DataTransport(8473285500738928676, "Type", DisplayLocations.both, DisplayAlignment.Left);
			protocolStructure.Add(childList);
		}
		return protocolStructure;
	}
}
}
