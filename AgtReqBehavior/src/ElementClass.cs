/*
 * Decodes packet data into a fixed set of named protocol fields and describes those fields for
 * display. Each field class reads a fixed-length run of the data array starting at a position
 * passed by reference. It advances that position, stores the raw value, description and error text
 * in its DataTransport, and flags itself valid. All fields share one Variables object: SI_Behavior
 * makes some fields skip themselves, the Automatic Tag value decides whether the Tag field is
 * read, and the value checks append messages to ErrorVariable. For that reason Elem3 must execute
 * before Elem4 on the same Variables, or Elem4 acts on a stale AutomaticTag. FillElementList
 * registers each field by name in an ObjectHashTable, which keeps every object added under a key.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	/// <summary>
	/// This class is the structure which contains all the global variables created by the user.
	/// </summary>
	public class Variables
	{
		/// <summary>
		/// Collects message strings from the value checks below: Elem6Value2 through Elem14Value2
		/// each append one string when they match the value 1, and nothing in this file clears the
		/// list between packets.
		/// </summary>
		internal ArrayList ErrorVariable;
		/// <summary>
		/// When true, Elem0, Elem1 and Elem5 report success without reading or consuming any data.
		/// It is loaded by FromHash and written back by ToHash.
		/// </summary>
		internal bool SI_Behavior;
		/// <summary>
		/// Set false by Elem6Value1 and true by Elem6Value2, so after a TLP Digest value of 0 or 1
		/// it mirrors that value; any other value leaves it as it was.
		/// </summary>
		internal bool TLP_Digest_Present;
		/// <summary>
		/// Written only by the Elem3 value checks in this file and read by Elem4, which skips the
		/// Tag field while it is true. It keeps its value between calls, so it reflects the last
		/// Automatic Tag value of 0 or 1 that was decoded.
		/// </summary>
		internal bool AutomaticTag;
		internal string ErrorString;
		internal byte PacketType;
		internal string subProto = "";
		/// <summary>
		/// Holds whichever table was last passed to FromHash or ToHash. Hashtable is a reference
		/// type, so later changes made to that table are visible through this field.
		/// </summary>
		internal System.Collections.Hashtable storedHash;
		internal System.Collections.Hashtable Protocols;
		internal DecodedPacket decodedPacket;

		/// <summary>
		/// Only Protocols, PacketType and subProto receive values. The bool flags start false, and
		/// ErrorVariable, ErrorString, storedHash and decodedPacket start null.
		/// </summary>
		internal Variables()
		{
			Protocols = new Hashtable();
			PacketType = 0;
		}

		/// <summary>
		/// Keeps the table and copies its SI_Behavior entry when the key exists. A missing key
		/// leaves SI_Behavior unchanged. A value that is not a boxed bool makes the cast throw
		/// InvalidCastException; the empty catch swallows it and the previous flag stays in place.
		/// </summary>
		internal void FromHash(Hashtable variables)
		{
			storedHash = variables;

			try
			{
				if (variables.ContainsKey("SI_Behavior")) SI_Behavior = (bool)variables["SI_Behavior"];
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Writes SI_Behavior into the given table, replacing any existing entry, then keeps and
		/// returns that same table. A FromHash call on the result therefore reads back the same
		/// flag.
		/// </summary>
		internal Hashtable ToHash(Hashtable variables)
		{
			variables["SI_Behavior"] = SI_Behavior;
			storedHash = variables;
			return variables;
		}
	}
	

	/// <summary>
	/// Defines a visual element within a protocol specification.  This element can be a 
	/// field or a grouping mechanism.
	/// </summary>
	public abstract class Element
	{
		/// <summary>
		/// Fixed per concrete class through the constructor; the field classes below pass the same
		/// number to their DataTransport, so element and display entry share one ID.
		/// </summary>
		internal ulong id;
		/// <summary>
		/// Each Execute below resets this to false first, so a failed or skipped run never leaves a
		/// stale true from an earlier packet.
		/// </summary>
		protected bool valid = false;
		/// <summary>
		/// Shared with every other element built on the same Variables object, so flags set while
		/// one element executes change how later elements behave.
		/// </summary>
		internal Variables TheVariables;
		internal string error = "";

		/// <summary>
		/// Determines whether a given packet follows the protocol defined by its element.
		/// </summary>
		/// <param name="data">The array of bytes that the packet consists of.</param>
		/// <param name="mask">The bit-mask for the arrays.</param>
		/// <param name="DataPtr">The pointer to the start of this element's data.</param>
		/// <param name="ignoreBufferUnderrun">
		/// Determines whether to ignore lack of array content.  When true, false will only
		/// be returned for protocolic errors, not lack of content.
		/// </param>
		public abstract bool Execute(byte[] data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun);
		/// <summary>
		/// GetVisual returns display entries for the last Execute, FillElementList registers
		/// elements by name, and GetFieldInformation and GetProtocolStructure describe the layout
		/// to callers.
		/// </summary>
		public abstract ArrayList GetVisual();
		public abstract void FillElementList(ObjectHashTable elementList);
		public abstract DisplayTypes DisplayFormat {set; get;}
		public abstract FieldInformation GetFieldInformation();
		public abstract ArrayList GetProtocolStructure();

		/// <summary>
		/// Gets the ID of the Element
		/// </summary>
		public ulong ID
		{
			get {return id;}
		}

		/// <summary>
		/// Gets whether the last use of Execute succeeded or failed.
		/// </summary>
		public bool IsValid
		{
			get {return valid;}
		}

		/// <summary>
		/// Gets the error message from the last Execute function.
		/// </summary>
		public virtual string ErrorMsg
		{
			get {return error;}
		}

		protected Element(ulong id, Variables theVariables)
		{
			this.id = id;
			TheVariables = theVariables;
		}
		/// <summary>
		/// Reads this element again from position 0 with buffer underrun ignored. The advanced
		/// position stays in the local i and is discarded, so the caller sees only the element's
		/// new stored value and state.
		/// </summary>
		public virtual void SetValue(byte[] data, byte[] mask)
		{
			int i=0;
			Execute(data, mask, ref i, true);
		}
	}

	/// <summary>
	/// Defines a grouping of elements within a protocol specification.  This is only
	/// used as an intermediate superclass.
	/// </summary>
	public abstract class Group: Element
	{
		/// <summary>
		/// Starts as an empty array; GetVisual and FillElementList walk it in index order, so the
		/// order of children set here is the order in which their entries appear.
		/// </summary>
		internal Element[] Elems;
		protected Group(ulong id, Variables theVariables):base(id, theVariables)
		{
			Elems = new Element[0];
		}

		/// <summary>
		/// Concatenates the children's display entries in order, but only when the group itself is
		/// valid. A valid group with invalid children still omits those children, because each
		/// child's own GetVisual returns an empty list.
		/// </summary>
		public override ArrayList GetVisual()
		{
			ArrayList retval = new ArrayList();
			if (valid)
			{
				foreach(Element element in Elems)
					retval.AddRange(element.GetVisual() );
			}
			return retval;
		}

		/// <summary>
		/// Recurses into every child whatever its validity, so registration depends only on
		/// structure and not on the last decoded packet.
		/// </summary>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			foreach(Element element in Elems)
			{
				element.FillElementList(ElementList);
			}
		}
		/// <summary>
		/// Groups expose no field layout of their own, so callers must handle a null result here.
		/// </summary>
		public override FieldInformation GetFieldInformation() {return null;}

		/// <summary>
		/// Groups have no display format of their own: setting is ignored and getting always
		/// returns Invalid.
		/// </summary>
		public override DisplayTypes DisplayFormat

		{
			set{}
			get {return DisplayTypes.Invalid;}
		}
	}

	
	/// <summary>
	/// Defines a field within a protocol specification.  In other words, defines
	/// the smallest portion of a packet.  This is an intermediate class and should
	/// not be instantiated in a specification file.
	/// </summary>
	public abstract class Field: Element
	{
		/// <summary>
		/// Each subclass constructor must assign this before setting DisplayFormat, since both
		/// DisplayFormat accessors dereference it and would throw NullReferenceException while it
		/// is null.
		/// </summary>
		internal DataTransport fieldData;
	
		protected Field(ulong id, Variables theVariables): base(id, theVariables)
		{
		}
		public override DisplayTypes DisplayFormat
		{
			set {fieldData.DisplayType = value;}
			get {return fieldData.DisplayType;}
		}

		/// <summary>
		/// Adds an entry only after a successful Execute. The entry is the result of Clone rather
		/// than fieldData itself, so the list holds no reference to the live field data.
		/// </summary>
		public override ArrayList GetVisual()
		{
			ArrayList retval = new ArrayList();
			if(valid)
				retval.Add(fieldData.Clone() );
			return retval;
		}
	}

	/// <summary>
	/// Hashtable of ObjectArrays.  This allows a simple insertion of multiple objects under the 
	/// same key.
	/// </summary>
	public class ObjectHashTable: Hashtable
	{
		/// <summary>
		/// Indexer
		/// </summary>
		new public object[] this[object i]
		{
			// Returns an empty array instead of null for an unknown key, so callers can loop over
			// the result without a null check.
			get
			{
				if (base.ContainsKey(i))
					return (object[])base[i];
				else
					return new object[0];
			}
		}
		
		/// <summary>
		/// New method for adding key-object pairs.
		/// </summary>
		/// <param name="i"></param>
		/// <param name="v"></param>
		public override void Add(object i, object v)
		{
			object[] newObjs;
			if (base.ContainsKey(i))
			{
				// The existing entry is cast to object[], so this relies on every value under this
				// key having been stored through this Add method.
				newObjs = new object[((object[])base[i]).Length+1];
				((object[])base[i]).CopyTo(newObjs, 0);
			}
			else
				newObjs = new object[1];

			newObjs[newObjs.Length-1] = v;

			// Assigning through the base indexer replaces the old array in place, whereas base.Add
			// would throw ArgumentException once the key exists.
			base[i] = newObjs;
		}
	}
	
/// <summary>
/// This field will gobble up all unconsumed data.  This isn't necessarily something that
/// should be relied upon, but it occasionally is useful.
/// </summary>
public class TrashField: Field
{
	/// <summary>
	/// The same ID is used for the element and its DataTransport, and the field starts in Hex
	/// display.
	/// </summary>
	public TrashField(Variables theVariables): base(17683871969709260799, theVariables)
	{
	
			fieldData = new DataTransport(17683871969709260799, "Unconsumed data", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
			fieldData.DisplayType = DisplayTypes.Hex;
	}
	/// <summary>
	/// Consumes everything from dataPtr to the end of data. ignoreBufferUnderrun is not consulted,
	/// because the length is taken from whatever remains.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		// When nothing remains, the method reports success but stays invalid, so GetVisual shows
		// no entry and dataPtr is unchanged.
		if (data.Length <= dataPtr)
			return true;

		// Example: data.Length 40 and dataPtr 28 give RawLength 12, and dataPtr then moves to 40,
		// the end of data.
		fieldData.RawLength = data.Length - dataPtr; 
		fieldData.Error = "";
		fieldData.SetField(data, mask, dataPtr);
		dataPtr += fieldData.RawLength;
		valid = true;
		return valid;
	}
		
	public override ArrayList GetVisual()
	{
		ArrayList retval = new ArrayList();
		if (valid)
			retval.Add(fieldData.Clone() );
		return retval;
	}
	/// <summary>
	/// Built fresh on each call, with Length taken from the RawLength of the last Execute; Math.Max
	/// keeps a negative value from reaching the ushort cast. Decimal is not offered for this field.
	/// </summary>
	public override FieldInformation GetFieldInformation()
	{	
		FieldInformation fieldInfo = new FieldInformation();
		fieldInfo.Variability = FieldInformation.FieldVariability.User;
		fieldInfo.Length = (ushort)Math.Max(fieldData.RawLength, 0);
		fieldInfo.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.String, DisplayTypes.Binary};
		return fieldInfo; 	 
	}

	/// <summary>
	/// Registered under its display name, so lookups in the ObjectHashTable use that string.
	/// </summary>
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Unconsumed data", this);
	}
	/// <summary>
	/// Returns a newly built DataTransport with the same ID and name rather than fieldData, so the
	/// structure carries no decoded value.
	/// </summary>
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709260799, "Unconsumed data", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}

}
public class Elem0: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 12-position field that starts in Decimal display. fieldData is assigned before
	/// DisplayFormat because the setter writes through fieldData.
	/// </summary>
	public Elem0(Variables theVariables) :base(17683871969709195265, theVariables)
	{
		fieldData = new DataTransport(17683871969709195265, "Chunk Length Of Payload", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Decimal;
				
			
		// Built once and returned as the same instance by every GetFieldInformation call, so a
		// caller that changes it changes what later callers see.
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 12;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		// The field is 12 bits, so the branch offering Decimal is always taken; fields longer than 64
		// bits would drop Decimal.
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Chunk Length Of Payload", this);
		
	}
	/// <summary>
	/// Reads a 12-position length value and checks its range. Only a buffer underrun yields false;
	/// an out-of-range value still returns true and is reported through fieldData.Error.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		// Remaining positions, in the same units as RawLength and dataPtr.
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 12;
		
			// With SI_Behavior set, the field is skipped: the method returns success with valid
			// false and dataPtr unchanged, so the next field reads from the same position.
			if(TheVariables.SI_Behavior) return true;
			// Example: data.Length 20 and dataPtr 10 leave 10 positions, fewer than 12, so the
			// method returns false with dataPtr unchanged. With ignoreBufferUnderrun true it goes
			// on to SetField anyway.
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			// Error is cleared before the range checks append to it, so text from an earlier
			// packet does not carry over.
			fieldData.Error = "";
			// Range rule: the value must be between 1 and 1024 inclusive. Example: 0 or 1025
			// leaves Error as "Invalid Value\n", while 1024 leaves it empty. Both tests cannot
			// match at once, so at most one line is appended.
			if (GlobalFunctions.ToUlong(fieldData.RawValue) == 0)
				fieldData.Error += "Invalid Value\n";
			if (GlobalFunctions.ToUlong(fieldData.RawValue) > 1024)
				fieldData.Error += "Invalid Value\n";
			fieldData.ValueDescription = "";
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195265, "Chunk Length Of Payload", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem0

public class Elem1: Field
{
	private FieldInformation fi;
	/// <summary>
	/// An 8-position field shown in Decimal by default; it has no known values and no range check.
	/// </summary>
	public Elem1(Variables theVariables) :base(17683871969709195266, theVariables)
	{
		fieldData = new DataTransport(17683871969709195266, "Repeat", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Decimal;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 8;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Repeat", this);
		
	}
	/// <summary>
	/// Same flow as Elem0 without range checks: a possible SI_Behavior skip, an underrun check,
	/// then 8 positions read and the position advanced.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 8;
		
			// The skip returns true with valid false and consumes nothing, so GetVisual shows no
			// Repeat entry for this packet.
			if(TheVariables.SI_Behavior) return true;
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195266, "Repeat", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem1

public class Elem2: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 4-position field shown in Decimal by default; it has no known values.
	/// </summary>
	public Elem2(Variables theVariables) :base(17683871969709195267, theVariables)
	{
		fieldData = new DataTransport(17683871969709195267, "Priority", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Decimal;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 4;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Priority", this);
		
	}
	/// <summary>
	/// Unlike Elem0, Elem1 and Elem5, this field ignores SI_Behavior and always attempts to read
	/// its 4 positions.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 4;
		
			// Example: with 3 positions left and underrun not ignored, the method returns false
			// and dataPtr stays put.
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195267, "Priority", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem2

//START OF ELEMENT 3 SUBCLASSES
	public sealed class Elem3Value1
		{
			private Elem3Value1(){}
		/// <summary>
		/// Matches only a one-element array holding 0; any other length fails. On a match it clears
		/// AutomaticTag, so a following Elem4 reads the Tag field.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x0);
			retval = retval == true;
			
			if (retval)
				TheVariables.AutomaticTag = false;
			return retval;
		}
	}
	public sealed class Elem3Value2
		{
			private Elem3Value2(){}
		/// <summary>
		/// Matches only a one-element array holding 1 and then sets AutomaticTag, which makes a
		/// following Elem4 skip the Tag field without consuming data.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x1);
			retval = retval == true;
			
			if (retval)
				TheVariables.AutomaticTag = true;
			return retval;
		}
	}


public class Elem3: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 1-position field in Hex whose two known values, 0 and 1, match the two checks used in
	/// Execute.
	/// </summary>
	public Elem3(Variables theVariables) :base(17683871969709195268, theVariables)
	{
		fieldData = new DataTransport(17683871969709195268, "Automatic Tag", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 1;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		fi.KnownValues = new FieldInformation.KnownValueType[2];
		fi.KnownValues[0] = new FieldInformation.KnownValueType("Manual Tag", new byte[]{0}, (ushort)5, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Automatic Tag", new byte[]{1}, (ushort)6, fi.Length);
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Automatic Tag", this);
		
	}
	/// <summary>
	/// Besides decoding, this sets the shared AutomaticTag flag through the value checks, so it
	/// must run before Elem4 on each packet.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 1;
		
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			
			fieldData.ValueDescription = "";
			// Value1 is tested first; the two checks match different values, so at most one of
			// them sets a description and the flag.
			if (Elem3Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Manual Tag";
				return true;
			}
			
		
			if (Elem3Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Automatic Tag";
				return true;
			}
			
		
			// A value that matches neither check, such as a raw value of 2, leaves the description
			// empty and AutomaticTag unchanged, and the method still returns true.
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195268, "Automatic Tag", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem3

public class Elem4: Field
{
	private FieldInformation fi;
	/// <summary>
	/// An 8-position Tag field in Hex whose presence is decided by the shared AutomaticTag flag.
	/// </summary>
	public Elem4(Variables theVariables) :base(17683871969709195271, theVariables)
	{
		fieldData = new DataTransport(17683871969709195271, "Tag", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 8;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Tag", this);
		
	}
	/// <summary>
	/// Reads the Tag only when AutomaticTag is false; otherwise it consumes nothing, so the next
	/// field starts where Tag would have started.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 8;
		
			// The flag is tested before the underrun check, so a skipped Tag never returns false,
			// even at the end of data.
			if(TheVariables.AutomaticTag) return true;
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195271, "Tag", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem4

public class Elem5: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 14-position field in Hex by default.
	/// </summary>
	public Elem5(Variables theVariables) :base(17683871969709195272, theVariables)
	{
		fieldData = new DataTransport(17683871969709195272, "Gap", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 14;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Gap", this);
		
	}
	/// <summary>
	/// Follows the Elem0 pattern without value checks: the SI_Behavior skip comes first, then the
	/// underrun test, then 14 positions are read.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 14;
		
			// The skip returns true with valid false, so a later Execute starts at the same
			// dataPtr this field would have used.
			if(TheVariables.SI_Behavior) return true;
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195272, "Gap", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem5

//START OF ELEMENT 6 SUBCLASSES
	public sealed class Elem6Value1
		{
			private Elem6Value1(){}
		/// <summary>
		/// Matches only a one-element array holding 0 and clears TLP_Digest_Present.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x0);
			retval = retval == true;
			
			if (retval)
				TheVariables.TLP_Digest_Present = false;
			return retval;
		}
	}
	public sealed class Elem6Value2
		{
			private Elem6Value2(){}
		/// <summary>
		/// Matches only a one-element array holding 1. It appends a message to ErrorVariable before
		/// setting TLP_Digest_Present.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x1);
			retval = retval == true;
			
			if (retval)
			{
				
			(TheVariables.ErrorVariable).Add("TLP Digest Marked Present But Missing");
				TheVariables.TLP_Digest_Present = true;
			}
			return retval;
		}
	}


public class Elem6: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 2-position field in Hex; its known values 0 and 1 carry the same descriptions that Execute
	/// assigns.
	/// </summary>
	public Elem6(Variables theVariables) :base(17683871969709195273, theVariables)
	{
		fieldData = new DataTransport(17683871969709195273, "TLP Digest", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 2;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		fi.KnownValues = new FieldInformation.KnownValueType[2];
		fi.KnownValues[0] = new FieldInformation.KnownValueType("Marked Absent", new byte[]{0}, (ushort)10, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Marked Present But Missing", new byte[]{1}, (ushort)11, fi.Length);
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("TLP Digest", this);
		
	}
	/// <summary>
	/// Reads 2 positions and describes the value. A match on the value 1 also adds an entry to
	/// ErrorVariable for each packet in which it occurs.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 2;
		
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			
			fieldData.ValueDescription = "";
			// Checks run in order and each returns early, so the description comes from the first
			// match and the second check's side effects do not run once the first has matched.
			if (Elem6Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Marked Absent";
				return true;
			}
			
		
			if (Elem6Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Marked Present But Missing";
				return true;
			}
			
		
			// An unmatched value keeps an empty description and adds no message, and the field
			// still counts as valid.
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195273, "TLP Digest", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem6

//START OF ELEMENT 7 SUBCLASSES
	public sealed class Elem7Value1
		{
			private Elem7Value1(){}
		/// <summary>
		/// Matches only a one-element array holding 0; unlike the Elem3 and Elem6 checks, a match
		/// has no side effect on Variables.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x0);
			retval = retval == true;
			
			if (retval)
			{
			}
			return retval;
		}
	}
	public sealed class Elem7Value2
		{
			private Elem7Value2(){}
		/// <summary>
		/// Matches only a one-element array holding 1 and appends the LCRC message to
		/// ErrorVariable.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x1);
			retval = retval == true;
			
			if (retval)
			{
				
			(TheVariables.ErrorVariable).Add("Incorrect LCRC");
		
			}
			return retval;
		}
	}


public class Elem7: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 1-position field in Hex with known values 0 and 1, labelled the same way as the
	/// descriptions set in Execute.
	/// </summary>
	public Elem7(Variables theVariables) :base(17683871969709195276, theVariables)
	{
		fieldData = new DataTransport(17683871969709195276, "LCRC", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 1;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		fi.KnownValues = new FieldInformation.KnownValueType[2];
		fi.KnownValues[0] = new FieldInformation.KnownValueType("Correct", new byte[]{0}, (ushort)13, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Incorrect", new byte[]{1}, (ushort)14, fi.Length);
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("LCRC", this);
		
	}
	/// <summary>
	/// Reads one position. The value 0 is described as correct; the value 1 is described as
	/// incorrect and also adds a message through Elem7Value2.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 1;
		
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			
			fieldData.ValueDescription = "";
			// Because this returns after a match on 0, ErrorVariable grows only when the value is
			// 1.
			if (Elem7Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Correct";
				return true;
			}
			
		
			if (Elem7Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Incorrect";
				return true;
			}
			
		
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195276, "LCRC", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem7

//START OF ELEMENT 8 SUBCLASSES
	public sealed class Elem8Value1
		{
			private Elem8Value1(){}
		/// <summary>
		/// Matches only a one-element array holding 0, with no side effect.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x0);
			retval = retval == true;
			
			if (retval)
			{
			}
			return retval;
		}
	}
	public sealed class Elem8Value2
		{
			private Elem8Value2(){}
		/// <summary>
		/// Matches only a one-element array holding 1 and appends the disparity message to
		/// ErrorVariable.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x1);
			retval = retval == true;
			
			if (retval)
			{
				
			(TheVariables.ErrorVariable).Add("Incorrect Disparity");
		
			}
			return retval;
		}
	}


public class Elem8: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 1-position field in Hex; its known values 0 and 1 use the same labels as the Elem7 field.
	/// </summary>
	public Elem8(Variables theVariables) :base(17683871969709195279, theVariables)
	{
		fieldData = new DataTransport(17683871969709195279, "Disparity", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 1;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		fi.KnownValues = new FieldInformation.KnownValueType[2];
		fi.KnownValues[0] = new FieldInformation.KnownValueType("Correct", new byte[]{0}, (ushort)16, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Incorrect", new byte[]{1}, (ushort)17, fi.Length);
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Disparity", this);
		
	}
	/// <summary>
	/// Follows the same read-and-describe flow as Elem7. Only the value 1 adds a message, through
	/// Elem8Value2.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 1;
		
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			
			fieldData.ValueDescription = "";
			// Order matters only for the early return: a value of 0 ends the method before
			// Elem8Value2 is consulted.
			if (Elem8Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Correct";
				return true;
			}
			
		
			if (Elem8Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Incorrect";
				return true;
			}
			
		
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195279, "Disparity", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem8

//START OF ELEMENT 9 SUBCLASSES
	public sealed class Elem9Value1
		{
			private Elem9Value1(){}
		/// <summary>
		/// Matches only a one-element array holding 0, with no side effect.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x0);
			retval = retval == true;
			
			if (retval)
			{
			}
			return retval;
		}
	}
	public sealed class Elem9Value2
		{
			private Elem9Value2(){}
		/// <summary>
		/// Matches only a one-element array holding 1 and appends the payload size message to
		/// ErrorVariable.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x1);
			retval = retval == true;
			
			if (retval)
			{
				
			(TheVariables.ErrorVariable).Add("Wrong Payload Size");
		
			}
			return retval;
		}
	}


public class Elem9: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 1-position field in Hex with known values 0 and 1.
	/// </summary>
	public Elem9(Variables theVariables) :base(17683871969709195282, theVariables)
	{
		fieldData = new DataTransport(17683871969709195282, "Payload Size", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 1;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		fi.KnownValues = new FieldInformation.KnownValueType[2];
		fi.KnownValues[0] = new FieldInformation.KnownValueType("Correct", new byte[]{0}, (ushort)19, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Incorrect", new byte[]{1}, (ushort)20, fi.Length);
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Payload Size", this);
		
	}
	/// <summary>
	/// Reads one position and describes the value; an unmatched value leaves the description empty
	/// but still returns true with valid set.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 1;
		
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			
			fieldData.ValueDescription = "";
			// A match on 0 returns before Elem9Value2 runs, so no message is added for a correct
			// value.
			if (Elem9Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Correct";
				return true;
			}
			
		
			if (Elem9Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Incorrect";
				return true;
			}
			
		
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195282, "Payload Size", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem9

//START OF ELEMENT 10 SUBCLASSES
	public sealed class Elem10Value1
		{
			private Elem10Value1(){}
		/// <summary>
		/// Matches only a one-element array holding 0, with no side effect.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x0);
			retval = retval == true;
			
			if (retval)
			{
			}
			return retval;
		}
	}
	public sealed class Elem10Value2
		{
			private Elem10Value2(){}
		/// <summary>
		/// Matches only a one-element array holding 1 and appends the poisoned message to
		/// ErrorVariable.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x1);
			retval = retval == true;
			
			if (retval)
			{
				
			(TheVariables.ErrorVariable).Add("TLP Poisoned");
		
			}
			return retval;
		}
	}


public class Elem10: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 1-position field in Hex whose known values 0 and 1 are labelled Disabled and Enabled.
	/// </summary>
	public Elem10(Variables theVariables) :base(17683871969709195285, theVariables)
	{
		fieldData = new DataTransport(17683871969709195285, "TLP Poisoned", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 1;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		fi.KnownValues = new FieldInformation.KnownValueType[2];
		fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", new byte[]{0}, (ushort)22, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", new byte[]{1}, (ushort)23, fi.Length);
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("TLP Poisoned", this);
		
	}
	/// <summary>
	/// Reads one position. The value 1 is described as Enabled and also adds a message through
	/// Elem10Value2.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 1;
		
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			
			fieldData.ValueDescription = "";
			// Each check returns on a match, so at most one description is set and at most one
			// message is appended per Execute.
			if (Elem10Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			
		
			if (Elem10Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			
		
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195285, "TLP Poisoned", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem10

//START OF ELEMENT 11 SUBCLASSES
	public sealed class Elem11Value1
		{
			private Elem11Value1(){}
		/// <summary>
		/// Matches only a one-element array holding 0, with no side effect.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x0);
			retval = retval == true;
			
			if (retval)
			{
			}
			return retval;
		}
	}
	public sealed class Elem11Value2
		{
			private Elem11Value2(){}
		/// <summary>
		/// Matches only a one-element array holding 1 and appends the nullified message to
		/// ErrorVariable.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x1);
			retval = retval == true;
			
			if (retval)
			{
				
			(TheVariables.ErrorVariable).Add("TLP Nullified");
		
			}
			return retval;
		}
	}


public class Elem11: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 1-position field in Hex whose known values 0 and 1 are labelled Disabled and Enabled.
	/// </summary>
	public Elem11(Variables theVariables) :base(17683871969709195288, theVariables)
	{
		fieldData = new DataTransport(17683871969709195288, "TLP Nullified", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 1;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		fi.KnownValues = new FieldInformation.KnownValueType[2];
		fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", new byte[]{0}, (ushort)25, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", new byte[]{1}, (ushort)26, fi.Length);
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("TLP Nullified", this);
		
	}
	/// <summary>
	/// Same pattern as Elem10: one position is read and the value 1 both sets the Enabled
	/// description and adds a message.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 1;
		
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			
			fieldData.ValueDescription = "";
			// An unmatched raw value falls through both checks, leaving the description empty and
			// ErrorVariable untouched.
			if (Elem11Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			
		
			if (Elem11Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			
		
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195288, "TLP Nullified", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem11

//START OF ELEMENT 12 SUBCLASSES
	public sealed class Elem12Value1
		{
			private Elem12Value1(){}
		/// <summary>
		/// Matches only a one-element array holding 0, with no side effect.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x0);
			retval = retval == true;
			
			if (retval)
			{
			}
			return retval;
		}
	}
	public sealed class Elem12Value2
		{
			private Elem12Value2(){}
		/// <summary>
		/// Matches only a one-element array holding 1 and appends the Replace STP message to
		/// ErrorVariable.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x1);
			retval = retval == true;
			
			if (retval)
			{
				
			(TheVariables.ErrorVariable).Add("Replace STP");
		
			}
			return retval;
		}
	}


public class Elem12: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 1-position field in Hex with known values 0 and 1 labelled Disabled and Enabled.
	/// </summary>
	public Elem12(Variables theVariables) :base(17683871969709195291, theVariables)
	{
		fieldData = new DataTransport(17683871969709195291, "Replace STP", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 1;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		fi.KnownValues = new FieldInformation.KnownValueType[2];
		fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", new byte[]{0}, (ushort)28, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", new byte[]{1}, (ushort)29, fi.Length);
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Replace STP", this);
		
	}
	/// <summary>
	/// Reads one position; the value 1 adds a message through Elem12Value2, and the value 0 only
	/// sets the description.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 1;
		
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			
			fieldData.ValueDescription = "";
			// The early return on a 0 keeps Elem12Value2 from running, so ErrorVariable changes
			// only for the value 1.
			if (Elem12Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			
		
			if (Elem12Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			
		
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195291, "Replace STP", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem12

//START OF ELEMENT 13 SUBCLASSES
	public sealed class Elem13Value1
		{
			private Elem13Value1(){}
		/// <summary>
		/// Matches only a one-element array holding 0, with no side effect.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x0);
			retval = retval == true;
			
			if (retval)
			{
			}
			return retval;
		}
	}
	public sealed class Elem13Value2
		{
			private Elem13Value2(){}
		/// <summary>
		/// Matches only a one-element array holding 1 and appends the Replace END message to
		/// ErrorVariable.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x1);
			retval = retval == true;
			
			if (retval)
			{
				
			(TheVariables.ErrorVariable).Add("Replace END");
		
			}
			return retval;
		}
	}


public class Elem13: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 1-position field in Hex with known values 0 and 1 labelled Disabled and Enabled.
	/// </summary>
	public Elem13(Variables theVariables) :base(17683871969709195294, theVariables)
	{
		fieldData = new DataTransport(17683871969709195294, "Replace END", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 1;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		fi.KnownValues = new FieldInformation.KnownValueType[2];
		fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", new byte[]{0}, (ushort)31, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", new byte[]{1}, (ushort)32, fi.Length);
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Replace END", this);
		
	}
	/// <summary>
	/// Reads one position and describes the value. The value 1 also records a message, so repeated
	/// packets with this value add repeated entries.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 1;
		
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			
			fieldData.ValueDescription = "";
			// Checks run in order with an early return, so a 0 never reaches Elem13Value2.
			if (Elem13Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			
		
			if (Elem13Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			
		
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195294, "Replace END", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem13

//START OF ELEMENT 14 SUBCLASSES
	public sealed class Elem14Value1
		{
			private Elem14Value1(){}
		/// <summary>
		/// Matches only a one-element array holding 0, with no side effect.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x0);
			retval = retval == true;
			
			if (retval)
			{
			}
			return retval;
		}
	}
	public sealed class Elem14Value2
		{
			private Elem14Value2(){}
		/// <summary>
		/// Matches only a one-element array holding 1 and appends the sequence number message to
		/// ErrorVariable.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool retval = (valueToBeChecked.Length == 1);
			if (retval) retval &= (valueToBeChecked[0] == 0x1);
			retval = retval == true;
			
			if (retval)
			{
				
			(TheVariables.ErrorVariable).Add("Offset Sequence Number");
		
			}
			return retval;
		}
	}


public class Elem14: Field
{
	private FieldInformation fi;
	/// <summary>
	/// A 1-position field in Hex whose known values 0 and 1 are labelled Disabled and Enabled,
	/// matching Execute's descriptions.
	/// </summary>
	public Elem14(Variables theVariables) :base(17683871969709195297, theVariables)
	{
		fieldData = new DataTransport(17683871969709195297, "Offset Sequence Number", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left);;
		DisplayFormat = DisplayTypes.Hex;
				
			
		fi = new FieldInformation();	
		fi.Variability = FieldInformation.FieldVariability.User;
int fieldCount = 0;
				
		fi.Length = 1;
		fi.Visibility = DisplayLocations.overview | DisplayLocations.detail;
		fieldCount++; 			 
		fi.KnownValues = new FieldInformation.KnownValueType[2];
		fi.KnownValues[0] = new FieldInformation.KnownValueType("Disabled", new byte[]{0}, (ushort)34, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("Enabled", new byte[]{1}, (ushort)35, fi.Length);
		if (fi.Length > 64)
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		else
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
	}
	
	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Offset Sequence Number", this);
		
	}
	/// <summary>
	/// Reads one position. Only an underrun with ignoreBufferUnderrun false yields false; every
	/// other path returns true with valid set.
	/// </summary>
	public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bitsLeft;
		{
		bitsLeft = data.Length - dataPtr;
			fieldData.RawLength = 1;
		
			if(!ignoreBufferUnderrun && bitsLeft < fieldData.RawLength) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;

			
			valid = true;
			fieldData.Error = "";
			
			fieldData.ValueDescription = "";
			// The value 0 returns here with the Disabled description; the value 1 goes on to
			// Elem14Value2, which sets Enabled and records a message.
			if (Elem14Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disabled";
				return true;
			}
			
		
			if (Elem14Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enabled";
				return true;
			}
			
		
			// Any other value, such as 2, leaves the description empty and adds nothing to
			// ErrorVariable.
			return true;
		}
			}
	public override FieldInformation GetFieldInformation()
	{	
		return fi; 	 
		}
	public override ArrayList GetProtocolStructure() {
		ArrayList retval = new ArrayList();
		retval.Add(new DataTransport(17683871969709195297, "Offset Sequence Number", DisplayLocations.overview | DisplayLocations.detail, DisplayAlignment.Left));
		return retval;
	}
} //End class Elem14

}// End namespace
