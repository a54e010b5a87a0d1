/*
 * Reads a 160-bit "Type" field at dataPtr and advances past it. If its raw bytes match one of two
 * fixed 20-byte patterns, it labels the field TS1 or TS2, and the matching Check call also records
 * the packet type in the shared Variables. The FieldInformation built once in the constructor
 * describes length, known values and display formats, and GetFieldInformation hands it out.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem1Elem0Elem5 : Field
	{
		private FieldInformation fi;

		public Elem1Elem0Elem5(Variables theVariables) : base(8473285500738928663Ul,theVariables)
		{
			fieldData = new DataTransport(8473285500738928663Ul,"Type",DisplayLocations.both,DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();

			fi.Variability = FieldInformation.FieldVariability.User;
					fi.Length = 160;
			fi.Visibility = DisplayLocations.both;

			fi.KnownValues = new FieldInformation.KnownValueType[2];
			fi.KnownValues[ 0 ] = new FieldInformation.KnownValueType("TS1",new byte[]{ 0x0, 0x4A, 0x0, 0x4A, 0x0, 0x4A, 0x0, 0x4A, 0x0, 0x4A, 0x0, 0x4A, 0x0, 0x4A, 0x0, 0x4A, 0x0, 0x4A, 0x0, 0x4A },(ushort) 24, fi.Length);
			fi.KnownValues[ 1 ] = new FieldInformation.KnownValueType("TS2",new byte[]{ 0x0, 0x45, 0x0, 0x45, 0x0, 0x45, 0x0, 0x45, 0x0, 0x45, 0x0, 0x45, 0x0, 0x45, 0x0, 0x45, 0x0, 0x45, 0x0, 0x45 },(ushort) 25, fi.Length);

			// A field longer than the shared short-display limit drops Decimal from the formats it
			// offers.
			if (fi.Length > GlobalFunctions.MAX_ELEMENT_LENGTH_FOR_SHORT_DISPLAY)
			{
				fi.SupportedDisplayTypes = new DisplayTypes[]{
								DisplayTypes.Hex,
								DisplayTypes.Binary
				};
			}
			else
			{
				fi.SupportedDisplayTypes = new DisplayTypes[]{
								DisplayTypes.Hex,
								DisplayTypes.Decimal,
								DisplayTypes.Binary
				};
			}
		}



		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Type",this);
		}
        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
        {
			valid = false;
			// This is measured before the read, so the underrun test compares the room left
			// against the 160 the field needs. For example, 200 entries with dataPtr at 50 leave
			// 150, and the method returns false.
			int remainingData = data.Length - dataPtr;
			fieldData.RawLength = 160;

			if (!ignoreBufferUnderrun)
			{
				//if not enough data for this field, return N/W
				if (remainingData < fieldData.RawLength)
				{
					// Returning here leaves dataPtr unmoved and valid false.
					return false;
				}
			}

			fieldData.SetField(data,mask,dataPtr);
			dataPtr+=fieldData.RawLength;


			valid = true;
			// Both texts are cleared before classification so that text from an earlier call does
			// not survive.
			fieldData.Error="";
			fieldData.ValueDescription="";

			// TS1 is tried first, and each Check writes PacketType only on a match. An unmatched
			// value still returns true, with an empty description.
			if(Elem1Elem0Elem5Value1.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "TS1";
				return true;
			}
			else if(Elem1Elem0Elem5Value2.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "TS2";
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
			ArrayList list = new ArrayList();
			// add this
			list.Add(new DataTransport(8473285500738928663Ul,"Type",DisplayLocations.both,DisplayAlignment.Left));
			return list;
		}
	}
}
