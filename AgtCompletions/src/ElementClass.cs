/*
 * Decodes a sequence of protocol fields from a data buffer. Each field is an Element whose Execute
 * reads a fixed count of entries at dataPtr, moves dataPtr past them, and records the value, a
 * value description and errors in its DataTransport. A shared Variables object carries state from
 * one field to the next. Elem5's value checks set TLP_Digest_Present, which Elem6 reads to decide
 * whether its field exists, and RCBUnit decides whether Elem1 or Elem2 reads. For that reason the
 * fields must run in buffer order, and Variables must be filled first. ObjectHashTable collects
 * elements by label, and TrashField absorbs whatever is left over.
 */
using System;
using System.Collections;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	/// <summary>
	/// Decode state shared by the elements of one decode; every Element holds the same reference,
	/// so a value written by one field's checks is seen by each field executed after it.
	/// </summary>
	public class Variables
	{
		internal byte RCBUnit;
		/// <summary>
		/// Value checks call Add on this list to log messages; the constructor does not create it,
		/// so it must be assigned before any Execute whose matching check logs an error.
		/// </summary>
		internal ArrayList ErrorVariable;
		/// <summary>
		/// Written only by the Elem5 value checks and read by Elem6.Execute; when no Elem5 check
		/// matches, it keeps whatever value it held before.
		/// </summary>
		internal bool TLP_Digest_Present;
		internal string ErrorString;
		internal byte PacketType;
		internal string subProto = "";
		/// <summary>
		/// storedHash keeps a reference to the last table passed to FromHash or ToHash; Protocols
		/// starts as an empty table.
		/// </summary>
		internal Hashtable storedHash, Protocols;
		internal DecodedPacket decodedPacket;
		
		internal Variables() 
		{
			Protocols = new Hashtable();
			PacketType = 0;
		}
		
		/// <summary>
		/// Keeps a reference to the table and copies RCBUnit out of it. The cast unboxes, so the
		/// stored value must be a boxed byte; a boxed int or any other type throws, and the empty
		/// catch leaves RCBUnit unchanged, the same as when the key is missing.
		/// </summary>
		internal void FromHash(Hashtable variables)
		{
			this.storedHash = variables;
			try
			{
				if (variables.ContainsKey("RCBUnit"))
					this.RCBUnit = (byte) variables["RCBUnit"];
			}
			catch(Exception){}
		}
		
		/// <summary>
		/// Adds or replaces the RCBUnit key in the given table, keeps a reference to it and returns
		/// that same table, so a later FromHash on it restores the value.
		/// </summary>
		internal Hashtable ToHash(Hashtable variables)
		{
			variables["RCBUnit"] = this.RCBUnit;
			this.storedHash = variables;
			return variables;
		}
	}
	
	/// <summary>
	/// Base of every decodable item; valid records whether the last Execute actually consumed its
	/// part of the buffer, and the display methods rely on it.
	/// </summary>
	public abstract class Element
	{
		internal ulong id;
		protected bool valid;
		
		internal Variables TheVariables;
		
		internal string error;
		
		/// <summary>
		/// Contract used by the subclasses below: read at dataPtr, advance dataPtr by the entries
		/// consumed, and return false only on a buffer underrun that is not ignored; a field that
		/// is skipped still returns true.
		/// </summary>
		public abstract bool Execute(byte[] data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun);
		public abstract ArrayList GetVisual();
		public abstract void FillElementList(ObjectHashTable elementList);
		/// <summary>
		/// Decodes a standalone value from its first entry with underrun checks turned off, so a
		/// value buffer shorter than the field is still stored; the advanced position is discarded.
		/// </summary>
		public virtual void SetValue(byte[] data, byte[] mask)
		{
			int a = 0;
			this.Execute(data, mask, ref a, true);
		}
		public ulong ID
		{
			get
			{
				return this.id;
			}
		}
		public bool IsValid
		{
			get
			{
				return this.valid;
			}
		}
		public virtual string ErrorMsg
		{
			get
			{
				return error;
			}
		}
		public abstract DisplayTypes DisplayFormat{get; set;}
		public abstract FieldInformation GetFieldInformation();
		public abstract ArrayList GetProtocolStructure();
		
		/// <summary>
		/// Every element starts with an empty error and valid false, so IsValid stays false until
		/// an Execute succeeds.
		/// </summary>
		protected Element(ulong id, Variables theVariables)
		{
			this.id = id;
			this.TheVariables = theVariables;
			error = "";
		}
	}
	
	/// <summary>
	/// Composite element; Elems is empty until a subclass fills it, and GetVisual returns nothing
	/// while the group itself is not valid, even if children hold values.
	/// </summary>
	public abstract class Group : Element
	{
		internal Element[] Elems;
		
		protected Group(ulong id, Variables theVariables) : base (id, theVariables){Elems = new Element[0];}
		
		/// <summary>
		/// Concatenates the children's visual lists in Elems order, so display order follows the
		/// order of the array.
		/// </summary>
		public override ArrayList GetVisual()
		{
			ArrayList ret = new ArrayList();
			if (this.valid)
			{
				foreach (Element e in this.Elems)
					ret.AddRange(e.GetVisual());
			}
			return ret;
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			foreach (Element e in this.Elems)
				e.FillElementList(ElementList);
		}
		/// <summary>
		/// A group has no single field description, so callers must handle null here.
		/// </summary>
		public override FieldInformation GetFieldInformation()
		{
			return null;
		}
		/// <summary>
		/// Display format does not apply to a group: setting is ignored and reading always yields
		/// Invalid.
		/// </summary>
		public override DisplayTypes DisplayFormat
		{
			set {}
			get {return DisplayTypes.Invalid;}
		}
	}
	
	/// <summary>
	/// Single-value element backed by fieldData; a subclass must create fieldData in its
	/// constructor before DisplayFormat is used, because both accessors go through it.
	/// </summary>
	public abstract class Field : Element
	{
		internal DataTransport fieldData;
		
		protected Field(ulong id, Variables theVariables) : base (id, theVariables){}
		public override DisplayTypes DisplayFormat
		{
			set {fieldData.DisplayType = value;}
			get {return fieldData.DisplayType;}
		}
		/// <summary>
		/// Returns one item when the last Execute consumed the field and an empty list otherwise,
		/// so skipped fields drop out of the display.
		/// </summary>
		public override ArrayList GetVisual()
		{
			ArrayList ret = new ArrayList();
			if (this.valid)
				ret.Add(this.fieldData.Clone());
			return ret;
		}
	}
	
	/// <summary>
	/// Hashtable that maps each key to an array of values, so several elements can share one label.
	/// </summary>
	public class ObjectHashTable : Hashtable
	{
		/// <summary>
		/// Instead of throwing on a duplicate key, Add grows the stored array by one: Add("ECRC",
		/// a) then Add("ECRC", b) leaves {a, b}. It casts the existing entry to object[], so
		/// entries must only be stored through this method.
		/// </summary>
		public override void Add(object i, object v)
		{
			if (base.ContainsKey(i))
			{
				object [] val = new object[((object[])base[i]).Length+1];
				((object[])base[i]).CopyTo(val, 0);
				val[val.Length-1] = v;
				base[i] = val;
			}
			else
				base[i] = new object[]{v};
		}
		
		/// <summary>
		/// Returns an empty array for a missing key rather than null; it hides the base indexer
		/// only when called through an ObjectHashTable reference.
		/// </summary>
		public new object[] this[object i]
		{
			get
			{
				if (base.ContainsKey(i))
					return (object[])base[i];
				return new object[0];
			}
		}
	}
	
	/// <summary>
	/// Catch-all field that takes every entry left after the defined fields, shown in hex by
	/// default.
	/// </summary>
	public class TrashField : Field
	{
		public TrashField(Variables theVariables) : base(10920377524617871359ul, theVariables)
		{
			this.fieldData = new DataTransport(10920377524617871359ul, "Unconsumed data", DisplayLocations.both, DisplayAlignment.Left);
			this.fieldData.DisplayType = DisplayTypes.Hex;
		}
	
		/// <summary>
		/// Consumes the rest of the buffer: with data.Length 20 and dataPtr 14, RawLength becomes 6
		/// and dataPtr ends at 20. With nothing left it returns true and stays invalid.
		/// </summary>
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			this.valid = false;
			if (data.Length <= dataPtr)
				return true;
			this.fieldData.RawLength = data.Length - dataPtr;
			fieldData.Error = "";
			this.fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			this.valid = true;
			return this.valid;
		}
		
		public override ArrayList GetVisual()
		{
			ArrayList ret = new ArrayList();
			if (this.valid)
				ret.Add(this.fieldData.Clone());
			return ret;
		}
		
		public override FieldInformation GetFieldInformation()
		{
			FieldInformation ret = new FieldInformation();
			ret.Variability = FieldInformation.FieldVariability.User;
			// Math.Max maps a negative length to 0 before the narrowing cast.
			ret.Length = (ushort)Math.Max(this.fieldData.RawLength, 0);
			ret.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.String, DisplayTypes.Binary};
			return ret;
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Unconsumed data", this);
		}

		public override ArrayList GetProtocolStructure()
		{
			ArrayList ret = new ArrayList();
			ret.Add(new DataTransport(10920377524617871359ul, "Unconsumed data", DisplayLocations.both, DisplayAlignment.Left));
			return ret;
		}
	}
	
	/// <summary>
	/// Returns true only for a one-entry value equal to 0x00; Elem0Value2, 3 and 4 do the same for
	/// 0x01, 0x02 and 0x04, and none of the four touch TheVariables.
	/// </summary>
	public sealed class Elem0Value1
	{
		private Elem0Value1(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x00; ret = ret && true;
			return ret;
		}
	}
	
	public sealed class Elem0Value2
	{
		private Elem0Value2(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x01; ret = ret && true;
			return ret;
		}
	}
	
	public sealed class Elem0Value3
	{
		private Elem0Value3(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x02; ret = ret && true;
			return ret;
		}
	}
	
	public sealed class Elem0Value4
	{
		private Elem0Value4(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x04; ret = ret && true;
			return ret;
		}
	}
	
	/// <summary>
	/// Completion Status field, 3 entries long, shown in binary and described through the
	/// Elem0Value checks.
	/// </summary>
	public class Elem0 : Field
	{
		FieldInformation fi;
		public Elem0(Variables theVariables) : base(10920377524617805825ul, theVariables)
		{
			this.fieldData = new DataTransport(10920377524617805825ul, "Completion Status", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Binary;
			
fi = new FieldInformation();
fi.Variability = FieldInformation.FieldVariability.User;
int fipos = 0;
// These known values mirror the descriptions chosen in Execute, so a new status value has to be
// added in both places and given its own check class.
fi.Length = 3; fi.Visibility = DisplayLocations.both; fipos++;fi.KnownValues = new FieldInformation.KnownValueType[]{new FieldInformation.KnownValueType("Successful Completion (SC)", new byte[]{0x00}, 2, fi.Length), new FieldInformation.KnownValueType("Unsupported Request (UR)", new byte[]{0x01}, 3, fi.Length), new FieldInformation.KnownValueType("Configuration Request Retry Status (CRS)", new byte[]{0x02}, 4, fi.Length), new FieldInformation.KnownValueType("Completer Abort (CA)", new byte[]{0x04}, 5, fi.Length)};

// Decimal is offered only for lengths up to 64; with Length 3 the three-type list is chosen.
if (fi.Length > 64)
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
else
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};

;
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Completion Status", this);
		}
		
		/// <summary>
		/// The underrun test uses the entries left: with data.Length 10 and dataPtr 8, 2 is less
		/// than 3, so it returns false unless ignoreBufferUnderrun is set.
		/// </summary>
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int maxFieldLength = data.Length - dataPtr;
			fieldData.RawLength = 3;
			if (!ignoreBufferUnderrun && maxFieldLength < fieldData.RawLength)
				return false;
			this.fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			this.valid = true;
			fieldData.Error = "";
			fieldData.ValueDescription = "";
// The checks run in order and the first match sets the description. For RawValue {0x02}, 0x00 and
// 0x01 fail and 0x02 gives CRS. An unmatched value keeps an empty description and still returns
// true.
if (Elem0Value1.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Successful Completion (SC)";
return true;
}
else if (Elem0Value2.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Unsupported Request (UR)";
return true;
}
else if (Elem0Value3.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Configuration Request Retry Status (CRS)";
return true;
}
else if (Elem0Value4.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Completer Abort (CA)";
return true;
}
else 
{return true; }
		}
		public override FieldInformation GetFieldInformation()
		{
			return this.fi;
		}

		public override ArrayList GetProtocolStructure()
		{
			ArrayList ret = new ArrayList();
			ret.Add(new DataTransport(10920377524617805825ul, "Completion Status", DisplayLocations.both, DisplayAlignment.Left));
			return ret;
		}
	}
	
	/// <summary>
	/// Read Completion Boundary variant used when RCBUnit is 0; Elem2 covers RCBUnit 1 under the
	/// same label, so FillElementList stores both under one ObjectHashTable key.
	/// </summary>
	public class Elem1 : Field
	{
		FieldInformation fi;
		public Elem1(Variables theVariables) : base(10920377524617805830ul, theVariables)
		{
			this.fieldData = new DataTransport(10920377524617805830ul, "Read Completion Boundary", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Decimal;
			
fi = new FieldInformation();
fi.Variability = FieldInformation.FieldVariability.User;
int fipos = 0;
fi.Length = 6; fi.Visibility = DisplayLocations.both; fipos++;
if (fi.Length > 64)
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
else
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};

;
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Read Completion Boundary", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int maxFieldLength = data.Length - dataPtr;
			fieldData.RawLength = 6;
			
// When RCBUnit is not 0, this returns true without moving dataPtr and leaves valid false, so the
// field is skipped and hidden; this check comes before the underrun test, so a short buffer does
// not fail here.
if (0 != TheVariables.RCBUnit)return true;
			if (!ignoreBufferUnderrun && maxFieldLength < fieldData.RawLength)
				return false;
			this.fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			this.valid = true;
			fieldData.Error = "";
// A zero value is logged as an error but the field stays valid; the trailing newline lets later
// messages be appended on separate lines.
if (GlobalFunctions.ToUlong(fieldData.RawValue) == 0) fieldData.Error += "Invalid Value"+"\n";fieldData.ValueDescription = "";
return true;
		}
		public override FieldInformation GetFieldInformation()
		{
			return this.fi;
		}

		public override ArrayList GetProtocolStructure()
		{
			ArrayList ret = new ArrayList();
			ret.Add(new DataTransport(10920377524617805830ul, "Read Completion Boundary", DisplayLocations.both, DisplayAlignment.Left));
			return ret;
		}
	}
	
	/// <summary>
	/// Same layout as Elem1, but active only when RCBUnit is 1; an RCBUnit other than 0 or 1 skips
	/// both fields.
	/// </summary>
	public class Elem2 : Field
	{
		FieldInformation fi;
		public Elem2(Variables theVariables) : base(10920377524617805831ul, theVariables)
		{
			this.fieldData = new DataTransport(10920377524617805831ul, "Read Completion Boundary", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Decimal;
			
fi = new FieldInformation();
fi.Variability = FieldInformation.FieldVariability.User;
int fipos = 0;
fi.Length = 6; fi.Visibility = DisplayLocations.both; fipos++;
if (fi.Length > 64)
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
else
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};

;
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Read Completion Boundary", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int maxFieldLength = data.Length - dataPtr;
			fieldData.RawLength = 6;
			
// Mismatch returns true with dataPtr unchanged, exactly as in Elem1.
if (1 != TheVariables.RCBUnit)return true;
			if (!ignoreBufferUnderrun && maxFieldLength < fieldData.RawLength)
				return false;
			this.fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			this.valid = true;
			fieldData.Error = "";
if (GlobalFunctions.ToUlong(fieldData.RawValue) == 0) fieldData.Error += "Invalid Value"+"\n";fieldData.ValueDescription = "";
return true;
		}
		public override FieldInformation GetFieldInformation()
		{
			return this.fi;
		}

		public override ArrayList GetProtocolStructure()
		{
			ArrayList ret = new ArrayList();
			ret.Add(new DataTransport(10920377524617805831ul, "Read Completion Boundary", DisplayLocations.both, DisplayAlignment.Left));
			return ret;
		}
	}
	
	/// <summary>
	/// Plain 8-entry Repeat field with no value checks and no known values.
	/// </summary>
	public class Elem3 : Field
	{
		FieldInformation fi;
		public Elem3(Variables theVariables) : base(10920377524617805832ul, theVariables)
		{
			this.fieldData = new DataTransport(10920377524617805832ul, "Repeat", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Decimal;
			
fi = new FieldInformation();
fi.Variability = FieldInformation.FieldVariability.User;
int fipos = 0;
fi.Length = 8; fi.Visibility = DisplayLocations.both; fipos++;
if (fi.Length > 64)
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
else
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};

;
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Repeat", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int maxFieldLength = data.Length - dataPtr;
			fieldData.RawLength = 8;
			
if (!ignoreBufferUnderrun && maxFieldLength < fieldData.RawLength)
				return false;
			this.fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			this.valid = true;
			fieldData.Error = "";
fieldData.ValueDescription = "";
return true;
		}
		public override FieldInformation GetFieldInformation()
		{
			return this.fi;
		}

		public override ArrayList GetProtocolStructure()
		{
			ArrayList ret = new ArrayList();
			ret.Add(new DataTransport(10920377524617805832ul, "Repeat", DisplayLocations.both, DisplayAlignment.Left));
			return ret;
		}
	}
	
	public sealed class Elem4Value1
	{
		private Elem4Value1(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			// Besides matching a one-entry 0x00, a match appends "Delay Enabled" to ErrorVariable,
			// so the label is logged every time the value decodes as 0.
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x00; ret = ret && true;if (ret)TheVariables.ErrorVariable.Add("Delay Enabled");;
			return ret;
		}
	}
	
	/// <summary>
	/// Priority field, 4 entries long, whose only known value is 0x00.
	/// </summary>
	public class Elem4 : Field
	{
		FieldInformation fi;
		public Elem4(Variables theVariables) : base(10920377524617805833ul, theVariables)
		{
			this.fieldData = new DataTransport(10920377524617805833ul, "Priority", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Decimal;
			
fi = new FieldInformation();
fi.Variability = FieldInformation.FieldVariability.User;
int fipos = 0;
fi.Length = 4; fi.Visibility = DisplayLocations.both; fipos++;fi.KnownValues = new FieldInformation.KnownValueType[]{new FieldInformation.KnownValueType("Delay Enabled", new byte[]{0x00}, 10, fi.Length)};

if (fi.Length > 64)
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
else
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};

;
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Priority", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int maxFieldLength = data.Length - dataPtr;
			fieldData.RawLength = 4;
			
if (!ignoreBufferUnderrun && maxFieldLength < fieldData.RawLength)
				return false;
			this.fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			this.valid = true;
			fieldData.Error = "";
fieldData.ValueDescription = "";
// Runs the single check; any other value leaves the description empty and still succeeds.
if (Elem4Value1.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Delay Enabled";
return true;
}
else 
{return true; }
		}
		public override FieldInformation GetFieldInformation()
		{
			return this.fi;
		}

		public override ArrayList GetProtocolStructure()
		{
			ArrayList ret = new ArrayList();
			ret.Add(new DataTransport(10920377524617805833ul, "Priority", DisplayLocations.both, DisplayAlignment.Left));
			return ret;
		}
	}
	
	public sealed class Elem5Value1
	{
		private Elem5Value1(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			// The four Elem5 checks map 0x00 to digest absent, 0x01 to present, 0x02 to absent
			// with an error logged, and 0x03 to present with an error logged.
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x00; ret = ret && true; if (ret)TheVariables.TLP_Digest_Present = false;;
			return ret;
		}
	}
	
	public sealed class Elem5Value2
	{
		private Elem5Value2(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x01; ret = ret && true; if (ret)TheVariables.TLP_Digest_Present = true;;
			return ret;
		}
	}
	
	public sealed class Elem5Value3
	{
		private Elem5Value3(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x02; ret = ret && true;if (ret)TheVariables.ErrorVariable.Add("TLP Digest Marked Present But Missing");if (ret)TheVariables.TLP_Digest_Present = false;;
			return ret;
		}
	}
	
	public sealed class Elem5Value4
	{
		private Elem5Value4(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x03; ret = ret && true;if (ret)TheVariables.ErrorVariable.Add("TLP Digest Marked Absent But Present");if (ret)TheVariables.TLP_Digest_Present = true;;
			return ret;
		}
	}
	
	/// <summary>
	/// TLP Digest field, 2 entries long; its value checks decide whether Elem6 reads anything.
	/// </summary>
	public class Elem5 : Field
	{
		FieldInformation fi;
		public Elem5(Variables theVariables) : base(10920377524617805835ul, theVariables)
		{
			this.fieldData = new DataTransport(10920377524617805835ul, "TLP Digest", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Hex;
			
fi = new FieldInformation();
fi.Variability = FieldInformation.FieldVariability.User;
int fipos = 0;
fi.Length = 2; fi.Visibility = DisplayLocations.both; fipos++;fi.KnownValues = new FieldInformation.KnownValueType[]{new FieldInformation.KnownValueType("Absent", new byte[]{0x00}, 12, fi.Length), new FieldInformation.KnownValueType("Present", new byte[]{0x01}, 13, fi.Length), new FieldInformation.KnownValueType("Marked Present But Missing", new byte[]{0x02}, 14, fi.Length), new FieldInformation.KnownValueType("Marked Absent But Present", new byte[]{0x03}, 15, fi.Length)};

if (fi.Length > 64)
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
else
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};

;
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("TLP Digest", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int maxFieldLength = data.Length - dataPtr;
			fieldData.RawLength = 2;
			
if (!ignoreBufferUnderrun && maxFieldLength < fieldData.RawLength)
				return false;
			this.fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			this.valid = true;
			fieldData.Error = "";
fieldData.ValueDescription = "";
// The else-if chain lets at most one check's side effect run. For RawValue {0x03}, the first three
// checks fail and Elem5Value4 logs an error and sets TLP_Digest_Present true, so Elem6 then
// consumes one entry.
if (Elem5Value1.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Absent";
return true;
}
else if (Elem5Value2.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Present";
return true;
}
else if (Elem5Value3.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Marked Present But Missing";
return true;
}
else if (Elem5Value4.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Marked Absent But Present";
return true;
}
else 
{return true; }
		}
		public override FieldInformation GetFieldInformation()
		{
			return this.fi;
		}

		public override ArrayList GetProtocolStructure()
		{
			ArrayList ret = new ArrayList();
			ret.Add(new DataTransport(10920377524617805835ul, "TLP Digest", DisplayLocations.both, DisplayAlignment.Left));
			return ret;
		}
	}
	
	public sealed class Elem6Value1
	{
		private Elem6Value1(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x00; ret = ret && true;
			return ret;
		}
	}
	
	public sealed class Elem6Value2
	{
		private Elem6Value2(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			// A match on 0x01 logs "Incorrect ECRC"; Elem6Value1 matches 0x00 and logs nothing.
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x01; ret = ret && true;if (ret)TheVariables.ErrorVariable.Add("Incorrect ECRC");;
			return ret;
		}
	}
	
	/// <summary>
	/// ECRC field, 1 entry long, present only when the preceding Elem5 decode set
	/// TLP_Digest_Present.
	/// </summary>
	public class Elem6 : Field
	{
		FieldInformation fi;
		public Elem6(Variables theVariables) : base(10920377524617805840ul, theVariables)
		{
			this.fieldData = new DataTransport(10920377524617805840ul, "ECRC", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Hex;
			
fi = new FieldInformation();
fi.Variability = FieldInformation.FieldVariability.User;
int fipos = 0;
fi.Length = 1; fi.Visibility = DisplayLocations.both; fipos++;fi.KnownValues = new FieldInformation.KnownValueType[]{new FieldInformation.KnownValueType("Correct", new byte[]{0x00}, 17, fi.Length), new FieldInformation.KnownValueType("Incorrect", new byte[]{0x01}, 18, fi.Length)};

if (fi.Length > 64)
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
else
fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};

;
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("ECRC", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int maxFieldLength = data.Length - dataPtr;
			fieldData.RawLength = 1;
			
// Without a digest, this returns true with dataPtr unchanged and valid false, so Elem5 must run
// before Elem6 on the same Variables.
if (!TheVariables.TLP_Digest_Present)return true;
			if (!ignoreBufferUnderrun && maxFieldLength < fieldData.RawLength)
				return false;
			this.fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			this.valid = true;
			fieldData.Error = "";
fieldData.ValueDescription = "";
if (Elem6Value1.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Correct";
return true;
}
else if (Elem6Value2.Check(fieldData.RawValue, TheVariables)){fieldData.ValueDescription = "Incorrect";
return true;
}
else 
{return true; }
		}
		public override FieldInformation GetFieldInformation()
		{
			return this.fi;
		}

		public override ArrayList GetProtocolStructure()
		{
			ArrayList ret = new ArrayList();
			ret.Add(new DataTransport(10920377524617805840ul, "ECRC", DisplayLocations.both, DisplayAlignment.Left));
			return ret;
		}
	}
	
	/// <summary>
	/// Same pattern as the Elem6 checks for LCRC: Elem7Value1 matches 0x00 silently, and
	/// Elem7Value2 matches 0x01 and logs "Incorrect LCRC".
	/// </summary>
	public sealed class Elem7Value1
	{
		private Elem7Value1(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x00; ret = ret && true;
			return ret;
		}
	}
	
	public sealed class Elem7Value2
	{
		private Elem7Value2(){}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool ret = valueToBeChecked.Length==1; if (ret)ret = ret && valueToBeChecked[0] == 0x01; ret = ret && true;if (ret)TheVariables.ErrorVariable.Add("Incorrect LCRC");;
			return ret;
		}
	}
}
