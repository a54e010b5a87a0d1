using System;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	#region ValueChecker
	/// <summary>
	/// 	     Base = 2	0	Message
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem3Value1
	{
		// Prevents a default instance of the Elem3Elem3Value1 class from being created.
		private Elem3Elem3Value1()
		{
		}
		/// <summary>
		/// Raw Type 2 is named "Message" only when Fmt is 1; the same raw value with Fmt 3 goes to
		/// the next checker.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==2);
			// This makes the result depend on Fmt, so the Fmt field must already have run for this
			// packet.
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 1));
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	     Base = 2	0	Message with Data
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem3Value2
	{
		// Prevents a default instance of the Elem3Elem3Value2 class from being created.
		private Elem3Elem3Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==2);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 3));
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	     Base = 2	1	Message for Advanced Switching
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem3Value3
	{
		// Prevents a default instance of the Elem3Elem3Value3 class from being created.
		private Elem3Elem3Value3()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==3);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 1));
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	     Base = 2	1	Message for Advanced Switching with Data
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem3Value4
	{
		// Prevents a default instance of the Elem3Elem3Value4 class from being created.
		private Elem3Elem3Value4()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==3);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 3));
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region Field
	/// <summary>
	///	Type
	/// Field
	/// </summary>
	public class Elem3Elem3 : Field
	{
		private FieldInformation fi;
		public Elem3Elem3(Variables theVariables) : base(8473285500738928713UL, theVariables)
		{
			fieldData = new DataTransport(8473285500738928713UL, "Type", (DisplayLocations.both), (DisplayAlignment.Left));
			DisplayFormat = (DisplayTypes.Binary);
			fi = new FieldInformation();
			fi.Variability = (FieldInformation.FieldVariability.Never);
			int FieldItr = 0;	// For Debug
			fi.Length = 2;
			fi.Visibility = (DisplayLocations.both);
			FieldItr++;
			// Entries 0/1 and 2/3 share raw values and differ only by Fmt, which the checkers in
			// Execute decide and the table alone does not.
			fi.KnownValues = new FieldInformation.KnownValueType[4];
			fi.KnownValues[0] = new FieldInformation.KnownValueType(
				"Message",
				new byte[] {2}, 
				75, // Known Value Name: Message
				fi.Length
				);
			fi.KnownValues[1] = new FieldInformation.KnownValueType(
				"Message with Payload",
				new byte[] {2}, 
				76, // Known Value Name: Message with Data
				fi.Length
				);
			fi.KnownValues[2] = new FieldInformation.KnownValueType(
				"Message for Advanced Switching",
				new byte[] {3}, 
				77, // Known Value Name: Message for Advanced Switching
				fi.Length
				);
			fi.KnownValues[3] = new FieldInformation.KnownValueType(
				"Message for Advanced Switching with Payload",
				new byte[] {3}, 
				78, // Known Value Name: Message for Advanced Switching with Data
				fi.Length
				);
			if (fi.Length > 64)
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
			valid = false;				//	Initially the field is invalid.
			int numOfBits = data.Length - dataPtr;
			fieldData.RawLength = 2;
			if (!ignoreBufferUnderrun && (numOfBits < fieldData.RawLength))
			{
				// This means that the available bits are not enough to form a valid field
				// So we shouldn't continue with parsing further
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			valid = true;
			// Raw values 2 and 3 mark the packet kind 6 and keep these bits; 0 or 1 give the bits
			// back so the next Type field can read them again as part of its 5 bits.
			if (GlobalFunctions.ToUlong(fieldData.RawValue) >= 2)
			{
				TheVariables.PacketType = 6; // PDM
			}
			else
			{
				// The field is marked invalid and the pointer is wound back by its 2 bits, yet the
				// method still returns true so that parsing goes on; for example, a pointer at 19
				// after reading 0 returns to 17.
				valid=false;
				dataPtr = dataPtr - 2;
			}
			// TypeA is stored even when the bits were given back; the 5-bit Type field tests it to
			// decide whether to read at all.
			TheVariables.TypeA = (uint) GlobalFunctions.ToUlong(fieldData.RawValue);
			// TypeB is set to 255 as a marker that the 5-bit Type has not been read yet;
			// Elem3Elem4 replaces it when it does read.
			TheVariables.TypeB = 255;
			// Reset field's error and description
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// When the bits were given back, raw 0 or 1 matches none of these checkers, so the
			// description stays empty.
			if (Elem3Elem3Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Message";
				return true;
			}
			if (Elem3Elem3Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Message with Payload";
				return true;
			}
			if (Elem3Elem3Value3.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Message for Advanced Switching";
				return true;
			}
			if (Elem3Elem3Value4.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Message for Advanced Switching with Payload";
				return true;
			}
			return true;
		}
		/// <summary>
		/// This method returns the field's Field Information
		/// Names, Length, known values, decode modes etc are available in the Field Information
		/// </summary>
		/// <returns>Returns the Field Information as FieldInformation object</returns>
		public override FieldInformation GetFieldInformation()
		{
			return (fi);
		}
		/// <summary>
		/// Gets the protocol structure tree from this field
		///  It will return all the children in a Tree representation
		/// </summary>
		/// <returns>Returns an ArrayList with all the children in a Tree structure, starting from this field</returns>
		public override System.Collections.ArrayList GetProtocolStructure()
		{
			System.Collections.ArrayList dataStructure = new System.Collections.ArrayList();
			dataStructure.Add(new DataTransport(8473285500738928713UL, "Type", (DisplayLocations.both), (DisplayAlignment.Left)));
			return dataStructure;
		}
	}
	#endregion
}
