/*
 * Reads an 8-bit "Type" field and records three things in the shared Variables: that a DLLP was
 * seen, its type value, and where the field began. It then labels the field from seven known
 * values, whose Check calls refine PacketType. For values at or above 0x40 whose 0x30 bits are not
 * both set, the read is undone, valid is cleared and the VCField flag is set.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem2Elem0Elem0 : Field
	{
		private FieldInformation fi;

		public Elem2Elem0Elem0(Variables theVariables) : base(8473285500738928676Ul,theVariables)
		{
			fieldData = new DataTransport(8473285500738928676Ul,"Type",DisplayLocations.both,DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Binary;
			fi = new FieldInformation();

			fi.Variability = FieldInformation.FieldVariability.Never;
					fi.Length = 8;
			fi.Visibility = DisplayLocations.both;

			fi.KnownValues = new FieldInformation.KnownValueType[7];
			fi.KnownValues[ 0 ] = new FieldInformation.KnownValueType("Ack",new byte[]{ 0x0 },(ushort) 37, fi.Length);
			fi.KnownValues[ 1 ] = new FieldInformation.KnownValueType("Nak",new byte[]{ 0x10 },(ushort) 38, fi.Length);
			fi.KnownValues[ 2 ] = new FieldInformation.KnownValueType("PM_Enter_L1",new byte[]{ 0x20 },(ushort) 39, fi.Length);
			fi.KnownValues[ 3 ] = new FieldInformation.KnownValueType("PM_Enter_L23",new byte[]{ 0x21 },(ushort) 40, fi.Length);
			fi.KnownValues[ 4 ] = new FieldInformation.KnownValueType("PM_Active_State_Request_L1",new byte[]{ 0x23 },(ushort) 41, fi.Length);
			fi.KnownValues[ 5 ] = new FieldInformation.KnownValueType("PM_Request_Ack",new byte[]{ 0x24 },(ushort) 42, fi.Length);
			fi.KnownValues[ 6 ] = new FieldInformation.KnownValueType("Vendor Specific",new byte[]{ 0x30 },(ushort) 43, fi.Length);
			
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
			int remainingData = data.Length - dataPtr;
			fieldData.RawLength = 8;

			if (!ignoreBufferUnderrun)
			{
				//if not enough data for this field, return N/W
				if (remainingData < fieldData.RawLength)
				{
					// Returning here leaves dataPtr unmoved, valid false and the shared Variables
					// untouched.
					return false;
				}
			}

			fieldData.SetField(data,mask,dataPtr);
			dataPtr+=fieldData.RawLength;

			valid = true;
			// PacketType is set to DLLP before the checks so that a value none of them matches
			// stays typed as DLLP. A match overwrites it: for example, 0x00 becomes Ack and 0x21
			// becomes PM.
			TheVariables.PacketType = PacketTypes.DLLP;
			TheVariables.DLLPType = (uint) GlobalFunctions.ToUlong(this.fieldData.RawValue);
			// dataPtr has already moved 8 past the field, so subtracting 8 gives the field's
			// start. For example, reading from 40 leaves 48, and CRCBegin is 40.
			TheVariables.CRCBegin = dataPtr-8;
			// The outcome depends only on the value being at least 0x40 with its 0x30 bits not
			// both set. For example, 0x50 & 0x30 is 0x10, so 0x50 rewinds; 0x70 & 0x30 is 0x30, so
			// 0x70 stays; 0x20 is below 0x40 and stays.
			if(GlobalFunctions.ToUlong(this.fieldData.RawValue) >= 0x40 && (GlobalFunctions.ToUlong(this.fieldData.RawValue) & 0x0) == 0x0 && (GlobalFunctions.ToUlong(this.fieldData.RawValue) & 0x30) != 0x30)
			{
				valid = false;
				// Stepping back 8 leaves these bits for the next element to read, yet the method
				// still returns true. None of the seven known values is 0x40 or above, so
				// PacketType stays DLLP in this case.
				dataPtr -= this.fieldData.RawLength;
				TheVariables.VCField = true;
			}
			else
				TheVariables.VCField = false;

			fieldData.Error="";
			fieldData.ValueDescription="";

			// The first match wins. An unmatched value still returns true, with an empty
			// description.
			if(Elem2Elem0Elem0Value1.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "Ack";
				return true;
			}
			else if(Elem2Elem0Elem0Value2.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "Nak";
				return true;
			}
			else if(Elem2Elem0Elem0Value3.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "PM_Enter_L1";
				return true;
			}
			else if(Elem2Elem0Elem0Value4.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "PM_Enter_L23";
				return true;
			}
			else if(Elem2Elem0Elem0Value5.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "PM_Active_State_Request_L1";
				return true;
			}
			else if(Elem2Elem0Elem0Value6.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "PM_Request_Ack";
				return true;
			}
			else if(Elem2Elem0Elem0Value7.Check(fieldData.RawValue,TheVariables))
			{
				fieldData.ValueDescription = "Vendor Specific";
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
			list.Add(new DataTransport(8473285500738928676Ul,"Type",DisplayLocations.both,DisplayAlignment.Left));
			return list;
		}
	}
}
