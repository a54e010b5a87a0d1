/*
 * Reads a 16-bit "Type" field and labels it from six known patterns; five of the six Check calls
 * also set the shared PacketType. Unless the raw value equals 0x4A or 0xB5, the read also moves
 * dataPtr to the end of the buffer, so nothing after this field is parsed from the same data.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem1Elem1Elem0 : Field
	{
		private FieldInformation fi;

		public Elem1Elem1Elem0(Variables theVariables) : base(8473285500738928667Ul,theVariables)
		{
			fieldData = new DataTransport(8473285500738928667Ul,"Type",DisplayLocations.both,DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();

			fi.Variability = FieldInformation.FieldVariability.User;
					fi.Length = 16;
			fi.Visibility = DisplayLocations.both;

			// Two entries share the name "Compliance Pattern". Their one-byte values are the ones
			// Value4 and Value5 match.
			fi.KnownValues = new FieldInformation.KnownValueType[6];
			fi.KnownValues[ 0 ] = new FieldInformation.KnownValueType("Skip Ordered Set",new byte[]{ 0x1, 0x1C },(ushort) 28, fi.Length);
			fi.KnownValues[ 1 ] = new FieldInformation.KnownValueType("Fast Training Sequence",new byte[]{ 0x1, 0x3C },(ushort) 29, fi.Length);
			fi.KnownValues[ 2 ] = new FieldInformation.KnownValueType("Electrical Idle Ordered Set",new byte[]{ 0x1, 0x7C },(ushort) 30, fi.Length);
			fi.KnownValues[ 3 ] = new FieldInformation.KnownValueType("Compliance Pattern",new byte[]{ 0x4A },(ushort) 31, fi.Length);
			fi.KnownValues[ 4 ] = new FieldInformation.KnownValueType("Compliance Pattern",new byte[]{ 0xB5 },(ushort) 32, fi.Length);
			fi.KnownValues[ 5 ] = new FieldInformation.KnownValueType("PAD",new byte[]{ 0x1, 0xF7 },(ushort) 33, fi.Length);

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
			// This is taken before the read and is used again later to move dataPtr to the buffer
			// end.
			int remainingData = data.Length - dataPtr;
			fieldData.RawLength = 16;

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
			// remainingData minus 16 is what lies after this field, so dataPtr lands on
			// data.Length. With data.Length 100 and dataPtr 20, the read gives 36 and adding 64
			// gives 100. With ignoreBufferUnderrun set and only 10 left at 90, the read gives 106
			// and subtracting 6 still gives 100.
			if(GlobalFunctions.ToUlong(this.fieldData.RawValue) != 0x4A && GlobalFunctions.ToUlong(this.fieldData.RawValue) != 0xB5)
			dataPtr+=(remainingData-16);

			fieldData.Error="";
			fieldData.ValueDescription="";

			// The checks run in order and stop at the first match. Value4 and Value5 accept only a
			// one-byte raw value, while the others need two bytes. An unmatched value still
			// returns true, with an empty description.
			if(Elem1Elem1Elem0Value1.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "Skip Ordered Set";
				return true;
			}
			else if(Elem1Elem1Elem0Value2.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "Fast Training Sequence";
				return true;
			}
			else if(Elem1Elem1Elem0Value3.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "Electrical Idle Ordered Set";
				return true;
			}
			else if(Elem1Elem1Elem0Value4.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "Compliance Pattern";
				return true;
			}
			else if(Elem1Elem1Elem0Value5.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "Compliance Pattern";
				return true;
			}
			else if(Elem1Elem1Elem0Value6.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "PAD";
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
			list.Add(new DataTransport(8473285500738928667Ul,"Type",DisplayLocations.both,DisplayAlignment.Left));
			return list;
		}
	}
}
