using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	#region ValueChecker
	/// <summary>
	/// 	3	DW header, no data
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem2Value1
	{
		// Prevents a default instance of the Elem3Elem2Value1 class from being created.
		private Elem3Elem2Value1()
		{
		}
		/// <summary>
		/// Each checker accepts only a single-byte raw value equal to its constant; any other
		/// length fails before index 0 is read.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			// Values 0 to 3 cover every 2-bit pattern, so exactly one of the four checkers matches
			// any full decode.
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==0);
			decodeSuccess = (decodeSuccess && true);
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	4	DW header, no data
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem2Value2
	{
		// Prevents a default instance of the Elem3Elem2Value2 class from being created.
		private Elem3Elem2Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==1);
			decodeSuccess = (decodeSuccess && true);
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	3	DW header, with Data
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem2Value3
	{
		// Prevents a default instance of the Elem3Elem2Value3 class from being created.
		private Elem3Elem2Value3()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==2);
			decodeSuccess = (decodeSuccess && true);
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	4	DW header, with Data
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem2Value4
	{
		// Prevents a default instance of the Elem3Elem2Value4 class from being created.
		private Elem3Elem2Value4()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==3);
			decodeSuccess = (decodeSuccess && true);
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region Field
	/// <summary>
	///	Fmt
	/// Field
	/// </summary>
	public class Elem3Elem2 : Field
	{
		private FieldInformation fi;
		public Elem3Elem2(Variables theVariables) : base(8473285500738928708UL, theVariables)
		{
			fieldData = new DataTransport(8473285500738928708UL, "Fmt", (DisplayLocations.both), (DisplayAlignment.Left));
			DisplayFormat = (DisplayTypes.Binary);
			fi = new FieldInformation();
			fi.Variability = (FieldInformation.FieldVariability.Never);
			int FieldItr = 0;	// For Debug
			fi.Length = 2;
			fi.Visibility = (DisplayLocations.both);
			FieldItr++;
			// The known values sit in the same order as the checkers in Execute, 0 to 3.
			fi.KnownValues = new FieldInformation.KnownValueType[4];
			fi.KnownValues[0] = new FieldInformation.KnownValueType(
				"3DW header, no data",
				new byte[] {0}, 
				70, // Known Value Name: 3DW header, no data
				fi.Length
				);
			fi.KnownValues[1] = new FieldInformation.KnownValueType(
				"4DW header, no data",
				new byte[] {1}, 
				71, // Known Value Name: 4DW header, no data
				fi.Length
				);
			fi.KnownValues[2] = new FieldInformation.KnownValueType(
				"3DW header, with data",
				new byte[] {2}, 
				72, // Known Value Name: 3DW header, with Data
				fi.Length
				);
			fi.KnownValues[3] = new FieldInformation.KnownValueType(
				"4DW header, with data",
				new byte[] {3}, 
				73, // Known Value Name: 4DW header, with Data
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
			ElementList.Add("Fmt", this);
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
			// PacketType is set to 8 before Type is decoded; the Type decoders that follow may
			// overwrite it with a more specific kind.
			TheVariables.PacketType = 8; // TLP 
			// Fmt is kept for the Type checkers that follow, which test it to tell with-data
			// variants from no-data ones; Fmt must therefore be decoded first.
			TheVariables.Fmt = (uint) GlobalFunctions.ToUlong(fieldData.RawValue);
			// Reset field's error and description
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// The checkers are tried in order and the first match returns; the last return true is
			// only reached for a value that is not one byte long.
			if (Elem3Elem2Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "3DW header, no data";
				return true;
			}
			if (Elem3Elem2Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "4DW header, no data";
				return true;
			}
			if (Elem3Elem2Value3.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "3DW header, with data";
				return true;
			}
			if (Elem3Elem2Value4.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "4DW header, with data";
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
			dataStructure.Add(new DataTransport(8473285500738928708UL, "Fmt", (DisplayLocations.both), (DisplayAlignment.Left)));
			return dataStructure;
		}
	}
	#endregion
}
