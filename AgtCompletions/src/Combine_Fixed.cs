/*
 * Decodes a run of one-byte flag fields. Each is a Field subclass that reads one byte from a
 * buffer and labels it with one of two named values. Execute reads the byte at dataPtr and moves
 * dataPtr past it, so a caller that passes the same dataPtr through the fields in turn walks the
 * buffer field by field. Labels come from static Check classes: the first checker runs, and only
 * if it fails does the second run. For Elem8 through Elem15 the first checker matches a single 0
 * byte and the second a single 1 byte, and a match on the second also adds a message to the
 * ErrorVariable of the Variables passed in. Each field also provides its metadata, registers
 * itself by title, and describes its layout under the numeric id it gives to its base class.
 */
using System.Collections;
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	/// <summary>
	/// Decodes the field titled "LCRC". Every field class below has this same shape and differs
	/// only in its id, title, labels, known-value numbers and the checker classes it calls.
	/// </summary>
	public class Elem7 : Field
	{
		
		/// <summary>
		/// Built once in the constructor and returned as is by GetFieldInformation; nothing else in
		/// this class changes it.
		/// </summary>
		private FieldInformation fi;
		/// <summary>
		/// The id passed to the base is repeated in fieldData and in GetProtocolStructure. All
		/// three must change together, or the decoded field and its structure entry stop carrying
		/// the same id.
		/// </summary>
		public Elem7(Variables theVariables) : base(10920377524617805843UL, theVariables)
		{
			// fieldData is the inherited transport that Execute fills. Its title is also the key
			// FillElementList uses, so a rename must touch both.
			fieldData = new DataTransport(10920377524617805843UL, "LCRC", DisplayLocations.both, DisplayAlignment.Left);
			// Hex is the default format, and both possible SupportedDisplayTypes lists include
			// Hex, so the default is always one of the offered choices.
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			// One byte, matching the single byte Execute reads; it is also passed as the length of
			// each known value.
			fi.Length = 1;
			fi.Visibility = DisplayLocations.both;
			// The two known values are listed in the order Execute tests them.
			fi.KnownValues = new FieldInformation.KnownValueType[2];
			// new byte[1] is zero-filled, so "Correct" stands for a single byte 0 and "Incorrect"
			// just below for a single byte 1.
			fi.KnownValues[0] = new FieldInformation.KnownValueType("Correct", (object)new byte[1], 20, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Incorrect", (object)new byte[1]
			{
				1
			}, 21, fi.Length);
			// Length is fixed at 1, so this branch is never taken and Decimal is always offered.
			// The same holds for every decoder in this file.
			if (fi.Length > 64)
			{
				fi.SupportedDisplayTypes = new DisplayTypes[2]
				{
					DisplayTypes.Hex,
					DisplayTypes.Binary
				};
			}
			else
			{
				fi.SupportedDisplayTypes = new DisplayTypes[3]
				{
					DisplayTypes.Hex,
					DisplayTypes.Decimal,
					DisplayTypes.Binary
				};
			}
		}
		/// <summary>
		/// Registers this field under the same string as its fieldData title.
		/// </summary>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("LCRC", this);
		}
		/// <summary>
		/// Reads exactly one byte. It returns false only when that byte is missing and underrun is
		/// not being ignored. Otherwise it returns true, whether or not the byte matched a known
		/// value.
		/// </summary>
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			// Cleared first so that an early underrun return leaves the field invalid instead of
			// keeping the result of a previous call.
			valid = false;
			// Bytes left from the cursor to the end of the buffer. For example, with a 4-byte
			// buffer, dataPtr 3 leaves num at 1, which is enough; dataPtr 4 leaves 0, so the test
			// below fails the call.
			int num = data.Length - dataPtr;
			// Must be set before the underrun test and before SetField, because both use it.
			fieldData.RawLength = 1;
			// When ignoreBufferUnderrun is true, the read goes ahead even if no bytes remain.
			if (!ignoreBufferUnderrun && num < fieldData.RawLength)
			{
				// On this path dataPtr is not moved, so the caller stays at the same position.
				return false;
			}
			// RawValue, which the checks below test, is read after this call and so reflects the
			// byte just stored.
			fieldData.SetField(data, mask, dataPtr);
			// Moves the shared cursor one byte on, so the next field starts at the following byte;
			// for example, 3 becomes 4.
			dataPtr += fieldData.RawLength;
			valid = true;
			// Error and description are reset on every read. This keeps a label from an earlier
			// buffer from lingering when the new byte matches neither check.
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// The checks stop at the first match, so the second checker is reached only after the
			// first fails. Order matters: in the checker pairs below, the second one adds to the
			// shared error list.
			if (Elem7Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Correct";
				return true;
			}
			else if (Elem7Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Incorrect";
				return true;
			}
			else
			{
				// Any other byte still counts as decoded, as does a RawValue that is not exactly
				// one byte long. valid stays true and ValueDescription stays empty.
				return true;
			}
		}
		public override FieldInformation GetFieldInformation()
		{
			return fi;
		}
		/// <summary>
		/// Builds a new list on each call. It holds a new transport made from the same arguments as
		/// fieldData, separate from the one Execute fills.
		/// </summary>
		public override ArrayList GetProtocolStructure()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new DataTransport(10920377524617805843UL, "LCRC", DisplayLocations.both, DisplayAlignment.Left));
			return arrayList;
		}
	}
	/// <summary>
	/// Matches Elem8's "Correct" value: a RawValue of exactly one byte equal to 0. It has no side
	/// effects.
	/// </summary>
	public sealed class Elem8Value1
	{
		
		private Elem8Value1()
		{
		}
		/// <summary>
		/// The length test runs first, and the byte compare runs only when the length is 1, so an
		/// empty array returns false without indexing element 0. For example, {0} gives true, while
		/// {1} and {0,0} give false.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 0);
			}
			return flag;
		}
	}
	/// <summary>
	/// Matches Elem8's "Incorrect" value, a single byte 1. On a match it records "Incorrect
	/// Disparity".
	/// </summary>
	public sealed class Elem8Value2
	{
		
		private Elem8Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 1);
			}
			// The message is added on every call that matches. Elem8.Execute calls this only after
			// Elem8Value1 has failed, so a 0 byte never reaches it.
			if (flag)
			{
				TheVariables.ErrorVariable.Add("Incorrect Disparity");
			}
			return flag;
		}
	}
	/// <summary>
	/// Decodes the one-byte "Disparity" field using the same steps as the LCRC field above,
	/// labelling the byte through Elem8Value1 and then Elem8Value2.
	/// </summary>
	public class Elem8 : Field
	{
		
		private FieldInformation fi;
		/// <summary>
		/// Id shared with fieldData and GetProtocolStructure below; keep all three equal.
		/// </summary>
		public Elem8(Variables theVariables) : base(10920377524617805846UL, theVariables)
		{
			fieldData = new DataTransport(10920377524617805846UL, "Disparity", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			fi.Length = 1;
			fi.Visibility = DisplayLocations.both;
			fi.KnownValues = new FieldInformation.KnownValueType[2];
			// Known value 0 is "Correct" and 1 is "Incorrect", the same strings Execute writes
			// into ValueDescription.
			fi.KnownValues[0] = new FieldInformation.KnownValueType("Correct", (object)new byte[1], 23, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Incorrect", (object)new byte[1]
			{
				1
			}, 24, fi.Length);
			if (fi.Length > 64)
			{
				fi.SupportedDisplayTypes = new DisplayTypes[2]
				{
					DisplayTypes.Hex,
					DisplayTypes.Binary
				};
			}
			else
			{
				fi.SupportedDisplayTypes = new DisplayTypes[3]
				{
					DisplayTypes.Hex,
					DisplayTypes.Decimal,
					DisplayTypes.Binary
				};
			}
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Disparity", this);
		}
		/// <summary>
		/// Same underrun rule, one-byte advance and label order as in the LCRC field's Execute.
		/// </summary>
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int num = data.Length - dataPtr;
			fieldData.RawLength = 1;
			if (!ignoreBufferUnderrun && num < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// A byte of 1 reaches Elem8Value2, which sets the "Incorrect" label and also adds
			// "Incorrect Disparity" to the error list. A byte of 0 stops here, and no error is
			// added.
			if (Elem8Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Correct";
				return true;
			}
			else if (Elem8Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Incorrect";
				return true;
			}
			else
			{
				// Bytes other than 0 and 1 return true with an empty description and no error
				// message.
				return true;
			}
		}
		public override FieldInformation GetFieldInformation()
		{
			return fi;
		}
		public override ArrayList GetProtocolStructure()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new DataTransport(10920377524617805846UL, "Disparity", DisplayLocations.both, DisplayAlignment.Left));
			return arrayList;
		}
	}
	/// <summary>
	/// Matches Elem9's "Correct" value, a single byte 0, with no side effects.
	/// </summary>
	public sealed class Elem9Value1
	{
		
		private Elem9Value1()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 0);
			}
			return flag;
		}
	}
	/// <summary>
	/// Matches Elem9's "Incorrect" value, a single byte 1, and records "Wrong Payload Size" each
	/// time it matches.
	/// </summary>
	public sealed class Elem9Value2
	{
		
		private Elem9Value2()
		{
		}
		/// <summary>
		/// Same length-then-byte test as the other checkers; for example, {1} matches and adds the
		/// message, while {2} or an empty array returns false and adds nothing.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 1);
			}
			if (flag)
			{
				TheVariables.ErrorVariable.Add("Wrong Payload Size");
			}
			return flag;
		}
	}
	/// <summary>
	/// Decodes the one-byte "Payload Size" field with the same steps, checkers Elem9Value1 and
	/// Elem9Value2.
	/// </summary>
	public class Elem9 : Field
	{
		
		private FieldInformation fi;
		public Elem9(Variables theVariables) : base(10920377524617805849UL, theVariables)
		{
			fieldData = new DataTransport(10920377524617805849UL, "Payload Size", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			fi.Length = 1;
			fi.Visibility = DisplayLocations.both;
			fi.KnownValues = new FieldInformation.KnownValueType[2];
			fi.KnownValues[0] = new FieldInformation.KnownValueType("Correct", (object)new byte[1], 26, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Incorrect", (object)new byte[1]
			{
				1
			}, 27, fi.Length);
			if (fi.Length > 64)
			{
				fi.SupportedDisplayTypes = new DisplayTypes[2]
				{
					DisplayTypes.Hex,
					DisplayTypes.Binary
				};
			}
			else
			{
				fi.SupportedDisplayTypes = new DisplayTypes[3]
				{
					DisplayTypes.Hex,
					DisplayTypes.Decimal,
					DisplayTypes.Binary
				};
			}
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Payload Size", this);
		}
		/// <summary>
		/// Returns false without moving dataPtr only when no byte is left and underrun is not
		/// ignored.
		/// </summary>
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int num = data.Length - dataPtr;
			fieldData.RawLength = 1;
			if (!ignoreBufferUnderrun && num < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// Elem9Value2 runs only when this check fails, so an error is recorded only for the
			// byte 1.
			if (Elem9Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Correct";
				return true;
			}
			else if (Elem9Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Incorrect";
				return true;
			}
			else
			{
				return true;
			}
		}
		public override FieldInformation GetFieldInformation()
		{
			return fi;
		}
		/// <summary>
		/// Uses the same id and title as the constructor's fieldData.
		/// </summary>
		public override ArrayList GetProtocolStructure()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new DataTransport(10920377524617805849UL, "Payload Size", DisplayLocations.both, DisplayAlignment.Left));
			return arrayList;
		}
	}
	/// <summary>
	/// Matches Elem10's "Disabled" value, a single byte 0, with no side effects.
	/// </summary>
	public sealed class Elem10Value1
	{
		
		private Elem10Value1()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 0);
			}
			return flag;
		}
	}
	/// <summary>
	/// Matches Elem10's "Enabled" value, a single byte 1, and records "TLP Poisoned" on a match.
	/// </summary>
	public sealed class Elem10Value2
	{
		
		private Elem10Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 1);
			}
			if (flag)
			{
				TheVariables.ErrorVariable.Add("TLP Poisoned");
			}
			return flag;
		}
	}
	/// <summary>
	/// Decodes the one-byte "TLP Poisoned" field. Its known values are named "Disabled" and
	/// "Enabled" instead of "Correct" and "Incorrect".
	/// </summary>
	public class Elem10 : Field
	{
		
		private FieldInformation fi;
		public Elem10(Variables theVariables) : base(10920377524617805852UL, theVariables)
		{
			fieldData = new DataTransport(10920377524617805852UL, "TLP Poisoned", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			fi.Length = 1;
			fi.Visibility = DisplayLocations.both;
			fi.KnownValues = new FieldInformation.KnownValueType[2];
			// Byte 0 is "Disabled" and byte 1 is "Enabled"; Execute uses the same strings as
			// labels.
			fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", (object)new byte[1], 29, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", (object)new byte[1]
			{
				1
			}, 30, fi.Length);
			if (fi.Length > 64)
			{
				fi.SupportedDisplayTypes = new DisplayTypes[2]
				{
					DisplayTypes.Hex,
					DisplayTypes.Binary
				};
			}
			else
			{
				fi.SupportedDisplayTypes = new DisplayTypes[3]
				{
					DisplayTypes.Hex,
					DisplayTypes.Decimal,
					DisplayTypes.Binary
				};
			}
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("TLP Poisoned", this);
		}
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int num = data.Length - dataPtr;
			fieldData.RawLength = 1;
			if (!ignoreBufferUnderrun && num < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// An enabled flag (byte 1) both sets the "Enabled" label and, through Elem10Value2,
			// adds "TLP Poisoned" to the error list.
			if (Elem10Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			else if (Elem10Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			else
			{
				return true;
			}
		}
		public override FieldInformation GetFieldInformation()
		{
			return fi;
		}
		public override ArrayList GetProtocolStructure()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new DataTransport(10920377524617805852UL, "TLP Poisoned", DisplayLocations.both, DisplayAlignment.Left));
			return arrayList;
		}
	}
	/// <summary>
	/// Matches Elem11's "Disabled" value, a single byte 0.
	/// </summary>
	public sealed class Elem11Value1
	{
		
		private Elem11Value1()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 0);
			}
			return flag;
		}
	}
	/// <summary>
	/// Matches Elem11's "Enabled" value, a single byte 1, and records "TLP Nullified" on a match.
	/// </summary>
	public sealed class Elem11Value2
	{
		
		private Elem11Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 1);
			}
			if (flag)
			{
				TheVariables.ErrorVariable.Add("TLP Nullified");
			}
			return flag;
		}
	}
	/// <summary>
	/// Decodes the one-byte "TLP Nullified" field, labelled "Disabled" or "Enabled" by Elem11Value1
	/// and then Elem11Value2.
	/// </summary>
	public class Elem11 : Field
	{
		
		private FieldInformation fi;
		public Elem11(Variables theVariables) : base(10920377524617805855UL, theVariables)
		{
			fieldData = new DataTransport(10920377524617805855UL, "TLP Nullified", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			fi.Length = 1;
			fi.Visibility = DisplayLocations.both;
			fi.KnownValues = new FieldInformation.KnownValueType[2];
			fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", (object)new byte[1], 32, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", (object)new byte[1]
			{
				1
			}, 33, fi.Length);
			if (fi.Length > 64)
			{
				fi.SupportedDisplayTypes = new DisplayTypes[2]
				{
					DisplayTypes.Hex,
					DisplayTypes.Binary
				};
			}
			else
			{
				fi.SupportedDisplayTypes = new DisplayTypes[3]
				{
					DisplayTypes.Hex,
					DisplayTypes.Decimal,
					DisplayTypes.Binary
				};
			}
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("TLP Nullified", this);
		}
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int num = data.Length - dataPtr;
			fieldData.RawLength = 1;
			if (!ignoreBufferUnderrun && num < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// Tested in order: 0 gives "Disabled", and 1 gives "Enabled" plus an error entry.
			if (Elem11Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			else if (Elem11Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			else
			{
				return true;
			}
		}
		public override FieldInformation GetFieldInformation()
		{
			return fi;
		}
		public override ArrayList GetProtocolStructure()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new DataTransport(10920377524617805855UL, "TLP Nullified", DisplayLocations.both, DisplayAlignment.Left));
			return arrayList;
		}
	}
	/// <summary>
	/// Matches Elem12's "Disabled" value, a single byte 0.
	/// </summary>
	public sealed class Elem12Value1
	{
		private Elem12Value1()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 0);
			}
			return flag;
		}
	}
	/// <summary>
	/// Matches Elem12's "Enabled" value, a single byte 1, and records "Replace STP" on a match.
	/// </summary>
	public sealed class Elem12Value2
	{
		private Elem12Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 1);
			}
			if (flag)
			{
				TheVariables.ErrorVariable.Add("Replace STP");
			}
			return flag;
		}
	}
	/// <summary>
	/// Decodes the one-byte "Replace STP" field with the same steps and the Elem12 checkers.
	/// </summary>
	public class Elem12 : Field
	{
		private FieldInformation fi;
		public Elem12(Variables theVariables) : base(10920377524617805858UL, theVariables)
		{
			fieldData = new DataTransport(10920377524617805858UL, "Replace STP", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			fi.Length = 1;
			fi.Visibility = DisplayLocations.both;
			fi.KnownValues = new FieldInformation.KnownValueType[2];
			fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", (object)new byte[1], 35, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", (object)new byte[1]
			{
				1
			}, 36, fi.Length);
			if (fi.Length > 64)
			{
				fi.SupportedDisplayTypes = new DisplayTypes[2]
				{
					DisplayTypes.Hex,
					DisplayTypes.Binary
				};
			}
			else
			{
				fi.SupportedDisplayTypes = new DisplayTypes[3]
				{
					DisplayTypes.Hex,
					DisplayTypes.Decimal,
					DisplayTypes.Binary
				};
			}
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Replace STP", this);
		}
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int num = data.Length - dataPtr;
			fieldData.RawLength = 1;
			if (!ignoreBufferUnderrun && num < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// Any byte other than 0 or 1 leaves the description empty but still returns true.
			if (Elem12Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			else if (Elem12Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			else
			{
				return true;
			}
		}
		public override FieldInformation GetFieldInformation()
		{
			return fi;
		}
		public override ArrayList GetProtocolStructure()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new DataTransport(10920377524617805858UL, "Replace STP", DisplayLocations.both, DisplayAlignment.Left));
			return arrayList;
		}
	}
	/// <summary>
	/// Matches Elem13's "Disabled" value, a single byte 0.
	/// </summary>
	public sealed class Elem13Value1
	{
		private Elem13Value1()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 0);
			}
			return flag;
		}
	}
	/// <summary>
	/// Matches Elem13's "Enabled" value, a single byte 1, and records "Replace END" on a match.
	/// </summary>
	public sealed class Elem13Value2
	{
		private Elem13Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 1);
			}
			if (flag)
			{
				TheVariables.ErrorVariable.Add("Replace END");
			}
			return flag;
		}
	}
	/// <summary>
	/// Decodes the one-byte "Replace END" field with the same steps and the Elem13 checkers.
	/// </summary>
	public class Elem13 : Field
	{
		private FieldInformation fi;
		public Elem13(Variables theVariables) : base(10920377524617805861UL, theVariables)
		{
			fieldData = new DataTransport(10920377524617805861UL, "Replace END", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			fi.Length = 1;
			fi.Visibility = DisplayLocations.both;
			fi.KnownValues = new FieldInformation.KnownValueType[2];
			fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", (object)new byte[1], 38, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", (object)new byte[1]
			{
				1
			}, 39, fi.Length);
			if (fi.Length > 64)
			{
				fi.SupportedDisplayTypes = new DisplayTypes[2]
				{
					DisplayTypes.Hex,
					DisplayTypes.Binary
				};
			}
			else
			{
				fi.SupportedDisplayTypes = new DisplayTypes[3]
				{
					DisplayTypes.Hex,
					DisplayTypes.Decimal,
					DisplayTypes.Binary
				};
			}
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Replace END", this);
		}
		/// <summary>
		/// Reads one byte at dataPtr and advances it by one; underrun handling is the same as in
		/// the other fields.
		/// </summary>
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int num = data.Length - dataPtr;
			fieldData.RawLength = 1;
			if (!ignoreBufferUnderrun && num < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			if (Elem13Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			else if (Elem13Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			else
			{
				return true;
			}
		}
		public override FieldInformation GetFieldInformation()
		{
			return fi;
		}
		public override ArrayList GetProtocolStructure()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new DataTransport(10920377524617805861UL, "Replace END", DisplayLocations.both, DisplayAlignment.Left));
			return arrayList;
		}
	}
	/// <summary>
	/// Matches Elem14's "Disabled" value, a single byte 0.
	/// </summary>
	public sealed class Elem14Value1
	{
		private Elem14Value1()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 0);
			}
			return flag;
		}
	}
	/// <summary>
	/// Matches Elem14's "Enabled" value, a single byte 1, and records "Offset Sequence Number" on a
	/// match.
	/// </summary>
	public sealed class Elem14Value2
	{
		private Elem14Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 1);
			}
			if (flag)
			{
				TheVariables.ErrorVariable.Add("Offset Sequence Number");
			}
			return flag;
		}
	}
	/// <summary>
	/// Decodes the one-byte "Offset Sequence Number" field with the same steps and the Elem14
	/// checkers.
	/// </summary>
	public class Elem14 : Field
	{
		private FieldInformation fi;
		public Elem14(Variables theVariables) : base(10920377524617805864UL, theVariables)
		{
			fieldData = new DataTransport(10920377524617805864UL, "Offset Sequence Number", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			fi.Length = 1;
			fi.Visibility = DisplayLocations.both;
			fi.KnownValues = new FieldInformation.KnownValueType[2];
			fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", (object)new byte[1], 41, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", (object)new byte[1]
			{
				1
			}, 42, fi.Length);
			if (fi.Length > 64)
			{
				fi.SupportedDisplayTypes = new DisplayTypes[2]
				{
					DisplayTypes.Hex,
					DisplayTypes.Binary
				};
			}
			else
			{
				fi.SupportedDisplayTypes = new DisplayTypes[3]
				{
					DisplayTypes.Hex,
					DisplayTypes.Decimal,
					DisplayTypes.Binary
				};
			}
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Offset Sequence Number", this);
		}
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int num = data.Length - dataPtr;
			fieldData.RawLength = 1;
			if (!ignoreBufferUnderrun && num < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// The first match wins, and the error message comes only from the second checker.
			if (Elem14Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			else if (Elem14Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			else
			{
				return true;
			}
		}
		public override FieldInformation GetFieldInformation()
		{
			return fi;
		}
		public override ArrayList GetProtocolStructure()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new DataTransport(10920377524617805864UL, "Offset Sequence Number", DisplayLocations.both, DisplayAlignment.Left));
			return arrayList;
		}
	}
	/// <summary>
	/// Matches Elem15's "Disabled" value, a single byte 0.
	/// </summary>
	public sealed class Elem15Value1
	{
		private Elem15Value1()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 0);
			}
			return flag;
		}
	}
	/// <summary>
	/// Matches Elem15's "Enabled" value, a single byte 1, and records "Discard Completion" on a
	/// match.
	/// </summary>
	public sealed class Elem15Value2
	{
		private Elem15Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool flag = valueToBeChecked.Length == 1;
			if (flag)
			{
				flag &= (valueToBeChecked[0] == 1);
			}
			if (flag)
			{
				TheVariables.ErrorVariable.Add("Discard Completion");
			}
			return flag;
		}
	}
	/// <summary>
	/// Decodes the one-byte "Discard Completion" field with the same steps and the Elem15 checkers.
	/// </summary>
	public class Elem15 : Field
	{
		private FieldInformation fi;
		public Elem15(Variables theVariables) : base(10920377524617805867UL, theVariables)
		{
			fieldData = new DataTransport(10920377524617805867UL, "Discard Completion", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			fi.Length = 1;
			fi.Visibility = DisplayLocations.both;
			fi.KnownValues = new FieldInformation.KnownValueType[2];
			fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", (object)new byte[1], 44, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", (object)new byte[1]
			{
				1
			}, 45, fi.Length);
			if (fi.Length > 64)
			{
				fi.SupportedDisplayTypes = new DisplayTypes[2]
				{
					DisplayTypes.Hex,
					DisplayTypes.Binary
				};
			}
			else
			{
				fi.SupportedDisplayTypes = new DisplayTypes[3]
				{
					DisplayTypes.Hex,
					DisplayTypes.Decimal,
					DisplayTypes.Binary
				};
			}
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Discard Completion", this);
		}
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int num = data.Length - dataPtr;
			fieldData.RawLength = 1;
			if (!ignoreBufferUnderrun && num < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// A byte of 1 is labelled "Enabled" and adds "Discard Completion" to the error list; 0
			// is labelled "Disabled" with no error.
			if (Elem15Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			else if (Elem15Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			else
			{
				return true;
			}
		}
		public override FieldInformation GetFieldInformation()
		{
			return fi;
		}
		/// <summary>
		/// Same id and title as this class's fieldData, in a separate transport.
		/// </summary>
		public override ArrayList GetProtocolStructure()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new DataTransport(10920377524617805867UL, "Discard Completion", DisplayLocations.both, DisplayAlignment.Left));
			return arrayList;
		}
	}
}
