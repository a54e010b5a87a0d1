using System;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	#region ValueChecker
	/// <summary>
	/// 	                 Base = 0	Memory Read
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value1
	{
		// Prevents a default instance of the Elem3Elem4Value1 class from being created.
		private Elem3Elem4Value1()
		{
		}
		/// <summary>
		/// Each checker here matches a raw 5-bit value against its constant and also requires a set
		/// of Fmt values; on a match it writes the packet kind into PacketType as a side effect.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==0);
			// Raw 0 with Fmt 0 or 1 is a read; raw 0 with Fmt 2 or 3 is a write, handled by the
			// Value3 checker.
			decodeSuccess = (decodeSuccess && ((TheVariables.Fmt == 0) || (TheVariables.Fmt == 1)));
			if (decodeSuccess)
			{
				// PacketType is written inside Check, so calling a checker only to test a value
				// still changes the shared state.
				TheVariables.PacketType = 0;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	                Base = 0	Memory Read Locked
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value2
	{
		// Prevents a default instance of the Elem3Elem4Value2 class from being created.
		private Elem3Elem4Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==1);
			decodeSuccess = (decodeSuccess && ((TheVariables.Fmt == 0) || (TheVariables.Fmt == 1)));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 0;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	                Base = 0	Memory Write
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value3
	{
		// Prevents a default instance of the Elem3Elem4Value3 class from being created.
		private Elem3Elem4Value3()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==0);
			decodeSuccess = (decodeSuccess && ((TheVariables.Fmt == 2) || (TheVariables.Fmt == 3)));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 1;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	             Base = 0	I/O Read
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value4
	{
		// Prevents a default instance of the Elem3Elem4Value4 class from being created.
		private Elem3Elem4Value4()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==2);
			// I/O and config requests are accepted here with only Fmt 0 or 2; other Fmt values
			// with raw 2, 4 or 5 fall through all checkers.
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 0));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 2;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	               Base = 0	I/O Write
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value5
	{
		// Prevents a default instance of the Elem3Elem4Value5 class from being created.
		private Elem3Elem4Value5()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==2);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 2));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 3;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	              Base = 0	Config Read Type 0
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value6
	{
		// Prevents a default instance of the Elem3Elem4Value6 class from being created.
		private Elem3Elem4Value6()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==4);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 0));
			if (decodeSuccess)
			{
				// Config Type 0 and Type 1 share PacketType 4 for reads and 5 for writes; only the
				// description tells them apart.
				TheVariables.PacketType = 4;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	             Base = 0	Config Write Type 0
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value7
	{
		// Prevents a default instance of the Elem3Elem4Value7 class from being created.
		private Elem3Elem4Value7()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==4);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 2));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 5;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	              Base = 0	Config Read Type 1
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value8
	{
		// Prevents a default instance of the Elem3Elem4Value8 class from being created.
		private Elem3Elem4Value8()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==5);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 0));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 4;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	              Base = 0	Config Write Type 1
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value9
	{
		// Prevents a default instance of the Elem3Elem4Value9 class from being created.
		private Elem3Elem4Value9()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==5);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 2));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 5;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	             Base = 0	Completion
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value10
	{
		// Prevents a default instance of the Elem3Elem4Value10 class from being created.
		private Elem3Elem4Value10()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==10);
			// All four completion variants set PacketType 7; with-data and without-data differ
			// only in Fmt, 0 against 2.
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 0));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 7;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	             Base = 0	Completion with Data
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value11
	{
		// Prevents a default instance of the Elem3Elem4Value11 class from being created.
		private Elem3Elem4Value11()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==10);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 2));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 7;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	          Base = 0	CplLk
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value12
	{
		// Prevents a default instance of the Elem3Elem4Value12 class from being created.
		private Elem3Elem4Value12()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==11);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 0));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 7;// TLP
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	           Base = 0	CplLk with Data
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem4Value13
	{
		// Prevents a default instance of the Elem3Elem4Value13 class from being created.
		private Elem3Elem4Value13()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==11);
			decodeSuccess = (decodeSuccess && (TheVariables.Fmt == 2));
			if (decodeSuccess)
			{
				TheVariables.PacketType = 7;// TLP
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
	public class Elem3Elem4 : Field
	{
		private FieldInformation fi;
		public Elem3Elem4(Variables theVariables) : base(8473285500738928713UL, theVariables)
		{
			fieldData = new DataTransport(8473285500738928713UL, "Type", (DisplayLocations.both), (DisplayAlignment.Left));
			DisplayFormat = (DisplayTypes.Binary);
			fi = new FieldInformation();
			fi.Variability = (FieldInformation.FieldVariability.Never);
			int FieldItr = 0;	// For Debug
			fi.Length = 5;
			fi.Visibility = (DisplayLocations.both);
			FieldItr++;
			// Several entries share a raw value, e.g. 0 for both Memory Read and Memory Write, so
			// the table alone cannot name the value; the Fmt checks in Execute do that.
			fi.KnownValues = new FieldInformation.KnownValueType[13];
			fi.KnownValues[0] = new FieldInformation.KnownValueType(
				"Memory Read",
				new byte[] {0}, 
				80, // Known Value Name: Memory Read
				fi.Length
				);
			fi.KnownValues[1] = new FieldInformation.KnownValueType(
				"Memory Read - Locked",
				new byte[] {1}, 
				81, // Known Value Name: Memory Read locked
				fi.Length
				);
			fi.KnownValues[2] = new FieldInformation.KnownValueType(
				"Memory Write",
				new byte[] {0}, 
				82, // Known Value Name: Memory write
				fi.Length
				);
			fi.KnownValues[3] = new FieldInformation.KnownValueType(
				"I/O Read",
				new byte[] {2}, 
				83, // Known Value Name: I/O read
				fi.Length
				);
			fi.KnownValues[4] = new FieldInformation.KnownValueType(
				"I/O Write",
				new byte[] {2}, 
				84, // Known Value Name: I/O write
				fi.Length
				);
			fi.KnownValues[5] = new FieldInformation.KnownValueType(
				"Config Read Type 0",
				new byte[] {4}, 
				85, // Known Value Name: Config Read Type 0
				fi.Length
				);
			fi.KnownValues[6] = new FieldInformation.KnownValueType(
				"Config Write Type 0",
				new byte[] {4}, 
				86, // Known Value Name: Config Write Type 0
				fi.Length
				);
			fi.KnownValues[7] = new FieldInformation.KnownValueType(
				"Config Read Type 1",
				new byte[] {5}, 
				87, // Known Value Name: Config Read Type 1
				fi.Length
				);
			fi.KnownValues[8] = new FieldInformation.KnownValueType(
				"Config Write Type 1",
				new byte[] {5}, 
				88, // Known Value Name: Config Write Type 1
				fi.Length
				);
			fi.KnownValues[9] = new FieldInformation.KnownValueType(
				"Completion",
				new byte[] {10}, 
				89, // Known Value Name: Completion
				fi.Length
				);
			fi.KnownValues[10] = new FieldInformation.KnownValueType(
				"Completion with data",
				new byte[] {10}, 
				90, // Known Value Name: Completion With Data
				fi.Length
				);
			fi.KnownValues[11] = new FieldInformation.KnownValueType(
				"Completion for Locked Memory Read",
				new byte[] {11}, 
				91, // Known Value Name: Completion For Locked Memory Read 
				fi.Length
				);
			fi.KnownValues[12] = new FieldInformation.KnownValueType(
				"Completion for Locked Memory Read with Data",
				new byte[] {11}, 
				92, // Known Value Name: Completion For Locked Memory Read With Data
				fi.Length
				);
			// Length 5 is below the limit, so Decimal display is always offered.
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
			fieldData.RawLength = 5;
			// When the 2-bit Type already took the bits, this field reads nothing and leaves
			// dataPtr, valid and TypeB as they were, but still returns true.
			if ( TheVariables.TypeA >= 2)
			{
				// PDM
				return true;
			}
			// The underrun test comes after the TypeA check, so a packet of the kind set above
			// never fails here for lack of bits.
			if (!ignoreBufferUnderrun && (numOfBits < fieldData.RawLength))
			{
				// This means that the available bits are not enough to form a valid field
				// So we shouldn't continue with parsing further
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			valid = true;
			// TypeB replaces the 255 marker from the 2-bit Type field only when the 5 bits are
			// actually read.
			TheVariables.TypeB = (uint) GlobalFunctions.ToUlong(fieldData.RawValue);
			// Reset field's error and description
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// The first match wins; a raw value or Fmt pairing not listed leaves the description
			// empty, keeps the PacketType set earlier and returns true.
			if (Elem3Elem4Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Memory Read";
				return true;
			}
			if (Elem3Elem4Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Memory Read - Locked";
				return true;
			}
			if (Elem3Elem4Value3.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Memory Write";
				return true;
			}
			if (Elem3Elem4Value4.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "I/O Read";
				return true;
			}
			if (Elem3Elem4Value5.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "I/O Write";
				return true;
			}
			if (Elem3Elem4Value6.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Config Read Type 0";
				return true;
			}
			if (Elem3Elem4Value7.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Config Write Type 0";
				return true;
			}
			if (Elem3Elem4Value8.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Config Read Type 1";
				return true;
			}
			if (Elem3Elem4Value9.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Config Write Type 1";
				return true;
			}
			if (Elem3Elem4Value10.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Completion";
				return true;
			}
			if (Elem3Elem4Value11.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Completion with data";
				return true;
			}
			if (Elem3Elem4Value12.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Completion for Locked Memory Read";
				return true;
			}
			if (Elem3Elem4Value13.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Completion for Locked Memory Read with Data";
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
