using System;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	/// <summary>
	/// Variables contains global accessible variables which are used
	/// within a compiled SPt. The structure of the protocol can be
	/// accessed as well as the result of the generic dissector like
	/// decoded Bitfield, Mask and Data.
	/// </summary>
	public class Variables
	{
		
		#region SPt relevant variables
		// Variables are a storehouse for frequent used values and counter
		// These values are shared between all Element instances of the same compilation
		// They're accessible from every Element implementation as a simple field

		// the next variables are optional an may be used for protocol specific processing
		internal uint LCRC;
		internal int LCRCBegin;
		internal ushort CRC;
		internal bool ExpectEDB;
		internal int CRCBegin;
		internal bool hasPayload;
		internal bool isCOM;
		internal bool isTS;
		internal bool isDLLP;
		internal bool isTLP;
		internal bool VCField;
		internal uint  Fmt;
		internal uint TypeA;
		internal uint TypeB;
		internal bool Digest;
		internal int payloadLength;
		internal uint RoutingType;
		internal uint ReqID;
		internal uint CompID;
		internal uint DLLPType;
		internal bool VendorMsg;
		internal string subProto = "";
		internal byte PacketType;
		#endregion

		/// <summary>
		/// Do not use. Actually its publicly accessible for implementation reasons only.
		/// </summary>
		internal Hashtable storedHash;
		internal Hashtable Protocols;

		/// <summary>
		/// Do not use. Actually its publicly accessible for implementation reasons only.
		/// </summary>
		internal DecodedPacket decodedPacket;

		/// <summary>
		/// PacketType starts at 0x00 and is only changed by the STP and SDP start checks.
		/// </summary>
		internal Variables()
		{
			Protocols = new Hashtable();
			PacketType = 0x00;
		}
		/// <summary>
		/// Do not use. Actually its publically accessible for implementation reasons only.
		/// </summary>
		internal void FromHash(Hashtable variables)
		{
			// Only stores the reference; no field is read from the hashtable.
			this.storedHash = variables;
		}

		/// <summary>
		/// Do not use. Actually its publicly accessible for implementation reasons only.
		/// </summary>
		internal Hashtable ToHash(Hashtable variables)
		{
			// Stores and returns the same hashtable without writing any field into it.
			storedHash = variables;
			return variables;
		}
	}

	/// <summary>
	/// Base class for all Element implementations.
	/// It defines the methods for all SPt compilation elements. It is not possible to instantiate methods from this base class.
	/// </summary>
	public abstract class Element
	{
		/// <summary>
		/// Do not use. Actually its publically accessible for implementation reasons only.
		/// </summary>
		internal ulong id;

		/// <summary>
		/// Do not use. Actually its publicly accessible for implementation reasons only.
		/// </summary>
		protected bool valid;

		/// <summary>
		/// Do not use. Actually its publically accessible for implementation reasons only.
		/// </summary>
		internal Variables TheVariables;
		
		/// <summary>
		/// Implements the compiled protocol dissector logic. Implementations are generated within an SPt.
		/// </summary>
		/// <param name="data"> Bits / bytes which are assigned to the Element instance. </param>
		/// <param name="mask"> A mask of bits. A 1-bit means, a corresponding bit in the data byte array is interesting and not masked. A 0-bit means not consider this bit in the dissector.</param>
		/// <param name="DataPtr"> Current position within the data and mask array.</param>
		/// <param name="ignoreBufferUnderrun">If this element is optional, the calling element may not want to provide all bits/bytes required for the case that this element is present. If the ignoreBufferUnderrun is true, the Exceute must return true and a default configuration as for a non-present optional element.</param>
		/// <returns>Method should return a boolean value to indicate if given bytes and bits meet this compiled protocol optional element.</returns>
		public abstract bool Execute(byte[] data, byte[] mask,ref int DataPtr, bool ignoreBufferUnderrun);
		
		/// <summary>Used for offline mode applications only. There the protocol is not a dissector, it generates data. It returns the current protocol structure which is a collection of leafs. Each leaf has its own format (like display type) property.</summary>
		public abstract System.Collections.ArrayList GetVisual();

		/// <summary> In a hierarchically protocol structure, this method allows to get all Leaf elements of a group or a complete protocol. It returns a hashtable which contains pairs of DataFormat instances and . It useful for applications building GUIs automatically from protocol structures</summary>
		/// <param name="elementList"> Pass a reference of a hashtable</param>
		public abstract void FillElementList(ObjectHashTable elementList);

		/// <summary> Contains the DisplayType for formatting. It can be set in protocol groups, too (because the name of this field/property is misleading. In fact, things like Visibility are handled as well here.</summary>
		public abstract DisplayTypes DisplayFormat {get;set;}

		/// <summary> When the visual part of the protocol structure is build up, a information class is needed, which is not a data.
		/// It gives information like minimum length of a field, all known values with constraints, a mask, caption, error state...</summary>
		/// <returns>Returns a FieldInformation instance</returns>
		public abstract FieldInformation GetFieldInformation();

		/// <summary>This method should be returning an arraylist of only datatransport or datatransportarrays. It should not contain the data of the field but only a structure of leaf elements. Set values or values must be filled in the description elements like value or valuedescription field.</summary>
		/// <returns></returns>	
		public abstract System.Collections.ArrayList GetProtocolStructure();

		/// <summary> Provides the identification number of the current Element instance/element name</summary>
		public ulong ID {get{return this.id;}}

		/// <summary>Indicates the validness of the element and its subelements</summary>
		public bool IsValid
		{get{return valid;}}

		
		/// <summary>Returns the Errormsg in case that IsValid is false</summary>
		public virtual string ErrorMsg {get{return this.error;}}

		/// <summary>Protected, not relevant for users</summary>
		internal string error = "";

		
		
		/// <summary>Constructor of Element base class is protected, becausse this class is abstract only. Subclasses must call this constructor.</summary>
		protected Element(ulong id, Variables theVariables)
		{
			this.id = id;
			this.TheVariables = theVariables;
		}

		/// <summary>In offline mode the protocol is creating bits/bytes. This method is required - like the GetVisual - by the bottom up protocol structure generation to assign values to Group and Field elements.</summary>
		/// 
		public virtual void SetValue(byte[] data, byte[] mask)
		{
			// can by overloaded
			int i = 0;
			// SetValue always starts at position zero and allows underrun, so it fills fields even
			// from partial data.
			this.Execute(data,mask,ref i, true);
		}
	}

	/// <summary>
	/// Is used by all SPt as the base class for groups.
	/// </summary>
	public abstract class Group : Element
	{
		internal Element[] Elems;

		/// <summary>Provides services to parent classes which constructor must call this constructor. It is used by generated compilations code only</summary>
		protected Group(ulong id, Variables theVariables) : base(id, theVariables)
		{
			// An empty array instead of null lets GetVisual and FillElementList loop safely before
			// subclasses add elements.
			this.Elems = new Element[0];
		}

		/// <summary>This function is used to generate a visual, hierarchical structure of the protocol. Application can query the protocol to see how it is built up (including values!)</summary>
		public override ArrayList GetVisual()
		{
			ArrayList al = new ArrayList();
			// An invalid group contributes nothing to the visual, even if some of its elements
			// were decoded.
			if(valid)
			{
				// Visuals of child elements are appended in array order, which is the order they
				// are shown.
				foreach(Element e in this.Elems)
					al.AddRange(e.GetVisual());
			}
			return al;
		}

		/// <summary> In a hierarchically protocol structure, this method allows to get all Leaf elements of a group or a complete protocol. It returns a hashtable which contains pairs of DataFormat instances and . It useful for applications building GUIs automatically from protocol structures</summary>
		/// <param name="ElementList"> Pass a reference of a hashtable</param>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			foreach(Element element in this.Elems)
			{
				element.FillElementList(ElementList);
			}
		}

		/// <summary> When the visual part of the protocol structure is build up, a information class is needed, which is not a data.
		/// It gives information like minimum length of a field, all known values with constraints, a mask, caption, error state...</summary>
		/// <returns>Returns a FieldInformation instance</returns>
		public override FieldInformation GetFieldInformation()
		{
			// returns null by default
			return null;
		}

		/// <summary> Contains the DisplayType for formatting. It can be set in protocol groups, too (because the name of this field/property is misleading. In fact, things like Visibility are handled as well here.</summary>
		public override DisplayTypes DisplayFormat
		{
			get
			{
				// Groups have no display format of their own; the setter discards any value.
				return DisplayTypes.Invalid;
			}
			set
			{
			}
		}
	}

	/// <summary>
	/// Common base class for all leaf Elements.
	/// </summary>
	public abstract class Field:Element
	{

		/// <summary>Do not use. Actually its publically accessible for implementation reasons only.</summary>
		internal  DataTransport fieldData;

		/// <summary>Default implementation of the constructor is sufficient for all subclasses</summary>
		protected Field(ulong id, Variables theVariables) : base(id, theVariables)
		{
		}


		/// <summary> Contains the DisplayType for formatting. It can be set in protocol groups, too (because the name of this field/property is misleading. In fact, things like Visibility are handled as well here.</summary>
		public override DisplayTypes DisplayFormat
		{
			get
			{
				// fieldData must be created in the subclass constructor before DisplayFormat is
				// used, as each field constructor does right after creating it.
				return fieldData.DisplayType;
			}
			set
			{
				fieldData.DisplayType = value;
			}
		}

		/// <summary>This function is used to generate a visual, hierarchical structure of the protocol. Application can query the protocol to see how it is built up (including values!)</summary>
		public override ArrayList GetVisual()
		{
			ArrayList al = new ArrayList();
			// A clone is handed out so that callers cannot change the field's own data.
			if(valid) al.Add(fieldData.Clone());
			return al;
		}

	}

	/// <summary>
	/// ObjectHashtable is for internal use, because GetProtocolStructure eventually contains several DataTransport objects with the same name.
	/// To get this distinguishable, the values of an entry in the ObjectHashtable.FillElementlist is always an Array of objects.
	/// </summary>
	public class ObjectHashTable : Hashtable
	{
		public new object[] this[object i]
		{
			get
			{
				// A missing key gives an empty array instead of null, so callers can loop without
				// a null check.
				if(base.ContainsKey(i)) return (object[])base[i];
				else
					return new object[0];
			}
		}
		/// <summary>
		/// Each key maps to an object array; a repeated key grows a copied array by one instead of
		/// replacing, so fields with the same name are all kept in insertion order.
		/// </summary>
		public override void Add(object i, object v)
		{
			object[] oldvalues;
			if(base.ContainsKey(i))
			{
				oldvalues = new object[((object[])base[i]).Length+1];
				((object[])base[i]).CopyTo(oldvalues,0);
			}
			else
				oldvalues = new object[1];
			oldvalues[oldvalues.Length-1] = v;
			base[i] = oldvalues;
		}
	}

	/// <summary>
	/// compiler added automatically field represents not consumed data, so we can dissect packets too big in 1 pass.
	/// The user could also use this field within a message (the whole received bytes depending on parameterization) with the intention to do a second dissect pass with the decoded Data/Bitmat/Mask.
	/// If so variable side effects could happen.
	/// </summary>
	public class TrashField:Field
	{
		/// <summary>
		/// The same id is used for the element and for its DataTransport in both the constructor
		/// and GetProtocolStructure; changing one without the others breaks the match between them.
		/// </summary>
		public TrashField(Variables theVariables) : base(8473285500738994175,  theVariables)
		{
			fieldData = new DataTransport(8473285500738994175 ,"Unconsumed data", DisplayLocations.both, DisplayAlignment.Left);
			fieldData.DisplayType = DisplayTypes.Hex;
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			// Takes everything from dataPtr to the end of data as one field and moves the pointer
			// to data.Length.
			if(data.Length > dataPtr)
			{
				fieldData.RawLength = data.Length - dataPtr;
				fieldData.Error = "";
				
				fieldData.SetField(data, mask, dataPtr);
				dataPtr = dataPtr + fieldData.RawLength;
				valid = true;
				return valid;
			}
			// With nothing left over the field stays invalid but Execute still returns true, so an
			// exact fit is not an error and GetVisual shows nothing.
			return true;
		}

		public override System.Collections.ArrayList GetVisual()
		{
			ArrayList al = new ArrayList();
			if(valid) al.Add(fieldData.Clone());
			return al;
		}

		public override FieldInformation GetFieldInformation()
		{
			FieldInformation fi;
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			// Math.Max keeps a negative length at zero before the cast to ushort; lengths above
			// 65535 wrap in the cast.
			fi.Length = (ushort)System.Math.Max(fieldData.RawLength, 0);
			
			fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.String, DisplayTypes.Binary};
			return fi;
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Unconsumed data", this);
		}
		public override System.Collections.ArrayList GetProtocolStructure()
		{
			ArrayList al = new ArrayList();
			al.Add(new DataTransport(8473285500738994175 ,"Unconsumed data", DisplayLocations.both, DisplayAlignment.Left));
			return al;
		}
	}

	/// <summary>
	/// Default known-Value constraint for Elem0, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem0Value1
	{
		private Elem0Value1(){}
		/// <summary>
		/// Area of validness constraints / known value 0x011 (673) (C2)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			// Matches only a one-byte raw value; a value of any other length never counts as COM.
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0xbc;

			exec = exec && true;

			// Only sets isCOM on a match; a failed check leaves an earlier true value in place.
			if(exec)
				TheVariables.isCOM = true;
			return	exec;
		}
	}
	/// <summary>
	/// Default known-Value constraint for Elem0, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem0Value2
	{
		private Elem0Value2(){}
		/// <summary>
		/// Area of validness constraints / known value 1 (1) (C8)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0xfb;

			exec = exec && true;

			if(exec)
			{
				// Marks the packet as a TLP and sets PacketType to 0x08; neither is undone on a
				// later non-match.
				TheVariables.isTLP = true;
				TheVariables.PacketType = 0x08;
			}
			return	exec;
		}
	}
	/// <summary>
	/// Default known-Value constraint for Elem0, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem0Value3
	{
		private Elem0Value3(){}
		/// <summary>
		/// Area of validness constraints / known value 2 (2) (D4)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0x5c;

			exec = exec && true;

			if(exec)
			{
				// Marks the packet as a DLLP and sets PacketType to 0x0f; isTLP from an earlier
				// match is not cleared.
				TheVariables.isDLLP = true;
				TheVariables.PacketType = 0x0f;
			}
			return	exec;
		}
	}
	/// <summary>
	/// Default known-Value constraint for Elem0, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem0Value4
	{
		private Elem0Value4(){}
		/// <summary>
		/// Area of validness constraints / known value 0x101 (257) (G2)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0x00;

			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}
	/// <summary>
	/// Default known-Value constraint for Elem0, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem0Value5
	{
		private Elem0Value5(){}
		/// <summary>
		/// Area of validness constraints / known value 0x102 (258) (H2)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0x01;

			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}
	/// <summary>
	/// Default known-Value constraint for Elem0, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem0Value6
	{
		private Elem0Value6(){}
		/// <summary>
		/// Area of validness constraints / known value 0x103 (259) (H4)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0x02;

			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}

	/// <summary>
	/// Represents a simple message field element.
	/// Contains message field Length in Bits: 8
	/// </summary>
	public class Elem0 : Field
	{
		private FieldInformation fi;

		/// <summary>
		/// Represents a simple message field element.
		/// Contains message field Length in Bits: 8
		///</summary>
		///	<param name="theVariables">Reference on a variables object. Is a container for SPT wide variables.</param>
		public Elem0(Variables theVariables) : base(8473285500738928641,  theVariables)
		{
			// SPt generated standard Constructor of Message field Elem0
			
			#region messageFieldInitializationCode

			fieldData = new DataTransport(8473285500738928641, "StartTag", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Hex;

			// fieldInformation Objekt
			int fieldponter;
			
			// creation of field information
			this.fi = new FieldInformation();
			this.fi.Variability = FieldInformation.FieldVariability.Never;
			fieldponter=0;

			// length definition
			this.fi.Length = 8;
			// The start tag is fixed at 8 units; the training sequence fields below are 16 and
			// marked variable length.
			this.fi.Visibility = DisplayLocations.both;
			fieldponter++;

			// known values definition
			this.fi.KnownValues = new FieldInformation.KnownValueType[6];
			// The ushort numbers are passed along with the caption and raw bytes; the order here
			// matches the check order in Execute.
			this.fi.KnownValues[0] = new FieldInformation.KnownValueType("COM", new byte[]{0xbc} ,((ushort)(2)), this.fi.Length);
			this.fi.KnownValues[1] = new FieldInformation.KnownValueType("STP", new byte[]{0xfb} ,((ushort)(3)), this.fi.Length);
			this.fi.KnownValues[2] = new FieldInformation.KnownValueType("SDP", new byte[]{0x5c} ,((ushort)(4)), this.fi.Length);
			this.fi.KnownValues[3] = new FieldInformation.KnownValueType("Un-aligned Packet", new byte[]{0x00} ,((ushort)(5)), this.fi.Length);
			this.fi.KnownValues[4] = new FieldInformation.KnownValueType("Disparity Error Pseudo Packet", new byte[]{0x01} ,((ushort)(6)), this.fi.Length);
			this.fi.KnownValues[5] = new FieldInformation.KnownValueType("Invalid 10b symbol Pseudo Packet", new byte[]{0x02} ,((ushort)(7)), this.fi.Length);
			// supported display types for pkt, downsampled for values > 64 bit
			if (this.fi.Length > 64)
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
			else
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			#endregion

		}

		/// <summary>
		/// Default leaf method, which adds to this field instance to a hashtable with the unique key
		/// by which the field is accessible within the SPt.
		/// </summary>
		///	<param name="ElementList">a reference on the global elementlist hashtable</param>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("StartTag", this);
		}

		/// <summary>
		/// Default message field execute method, which decodes a field of Length 8 on a bit level.
		/// One byte is consumed from given data array.
		/// Used variables: - none -
		/// </summary>
		///	<param name="data">Primary dissector input data byte array</param>
		/// <param name="mask">Mask of relevant bits (optional to carry omitted header bits) within data byte array</param>
		///	<param name="dataPtr">data/mask byte array pointer, must be incremented at least by 8 bits at the end of execute</param>
		/// <param name="ignoreBufferUnderrun">Flag indicates, that it is allowed to stop dissecting somewhere inside the protocol. It stops dissecting elements if there are not enough bits left to fullfill an element. Used for testing SPt on partial dissection level in G3D apllications.</param>
		/// <returns>Returns true if the procedure has been successfully, false on error</returns>
		public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
		{
			this.valid = false;
			int dataAvail = data.Length - dataPtr;

			this.fieldData.RawLength = 8;

			// With ignoreBufferUnderrun set the length check is skipped and SetField is still
			// called, so the field may be filled from fewer units than its length.
			if (!ignoreBufferUnderrun)
			{
				if (dataAvail < fieldData.RawLength) return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			// The pointer advances by the full field length even when fewer units were available,
			// so it can end past the end of data.
			dataPtr = dataPtr + fieldData.RawLength;
			this.valid = true;			

			// dataAvail is taken before the pointer moves, so it counts this symbol too; a
			// training sequence is flagged only when exactly 248 units remain at a COM symbol
			// (0xbc), and any other start value or length clears isTS.
			if (dataAvail == 248 && GlobalFunctions.ToUlong(fieldData.RawValue) == 0xbc)
				this.TheVariables.isTS = true; 
			else
				this.TheVariables.isTS = false;

			fieldData.Error = "";

			// These three error checks run before the known-value lookup, so a pseudo packet start
			// of 0x00, 0x01 or 0x02 gets both an error note and its matching value description.
			if (GlobalFunctions.ToUlong(fieldData.RawValue) == 0x00)

				fieldData.Error +="Un-aligned Ordered Set or Training Sequence" + "\n";         
			if (GlobalFunctions.ToUlong(fieldData.RawValue) == 0x01)

				fieldData.Error +="Disparity Error detected" + "\n";         
			if (GlobalFunctions.ToUlong(fieldData.RawValue) == 0x02)

				fieldData.Error +="Invalid 10b Symbol detected" + "\n";         
			
						
			// Evaluate all known values and it's ecternal protocol references:
			
			fieldData.ValueDescription = "";
			// The checks run in order and stop at the first match; only the COM, STP and SDP
			// checks set shared variables, and none of them is ever reset here, so flags from
			// earlier packets stay set unless cleared elsewhere.
			if(Elem0Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "COM";
				return true;
			}
			if(Elem0Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "STP";
				return true;
			}
			if(Elem0Value3.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "SDP";
				return true;
			}
			if(Elem0Value4.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Un-aligned Packet";
				return true;
			}
			if(Elem0Value5.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disparity Error Pseudo Packet";
				return true;
			}
			if(Elem0Value6.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Invalid 10b symbol Pseudo Packet";
				return true;
			}
			
			
			// An unknown start value is still accepted as valid with an empty description; Execute
			// only returns false on a buffer underrun.
			return true;
		}

		/// <summary>
		/// Generated default message field getFieldinformation method
		/// </summary>
		public override FieldInformation GetFieldInformation() 
		{	
			return this.fi; 
		}

		/// <summary>
		/// Generated method.
		/// </summary>
		public override System.Collections.ArrayList GetProtocolStructure() 
		{  
			
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			/** Adding element  to list . **/
			al.Add(new DataTransport(8473285500738928641,"StartTag", DisplayLocations.both, DisplayAlignment.Left));
						 
			return al;
		}
		
	}

	/// <summary>
	/// Default known-Value constraint for Elem1Elem0Elem0, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem1Elem0Elem0Value1
	{
		private Elem1Elem0Elem0Value1(){}
		/// <summary>
		/// Area of validness constraints / known value 503 (1F7) (N2H2)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			// Only a two-byte raw value can match; for 0x01, 0xf7 big-endian this is 503, the same
			// value the range check in the link and lane fields lets through.
			bool exec = valueToBeChecked.Length == 2;
			if(exec)
			{
			exec &= valueToBeChecked[0] == 0x01;
			exec &= valueToBeChecked[1] == 0xf7;
			}
			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}

	/// <summary>
	/// Represents a simple message field element.
	/// Contains message field Length in Bits: 16
	/// </summary>
	public class Elem1Elem0Elem0 : Field
	{
		private FieldInformation fi;

		/// <summary>
		/// Represents a simple message field element.
		/// Contains message field Length in Bits: 16
		///</summary>
		///	<param name="theVariables">Reference on a variables object. Is a container for SPT wide variables.</param>
		public Elem1Elem0Elem0(Variables theVariables) : base(8473285500738928650,  theVariables)
		{
			// SPt generated standard Constructor of Message field Elem1Elem0Elem0
			
			#region messageFieldInitializationCode

			fieldData = new DataTransport(8473285500738928650, "LinkNumber", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Decimal;

			// fieldInformation Objekt
			int fieldponter;
			
			// creation of field information
			this.fi = new FieldInformation();
			this.fi.Variability = FieldInformation.FieldVariability.User;
			fieldponter=0;

			// length definition
			this.fi.Length = 16;
			this.fi.Visibility = DisplayLocations.both;
			fieldponter++;

			// known values definition
			this.fi.KnownValues = new FieldInformation.KnownValueType[1];
			// Only PAD has a known value here; ordinary link numbers are shown by value without a
			// description.
			this.fi.KnownValues[0] = new FieldInformation.KnownValueType("PAD", new byte[]{0x01, 0xf7} ,((ushort)(11)), this.fi.Length);
			// supported display types for pkt, downsampled for values > 64 bit
			if (this.fi.Length > 64)
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
			else
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			#endregion

		}

		/// <summary>
		/// Default leaf method, which adds to this field instance to a hashtable with the unique key
		/// by which the field is accessible within the SPt.
		/// </summary>
		///	<param name="ElementList">a reference on the global elementlist hashtable</param>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("LinkNumber", this);
		}

		/// <summary>
		/// Default message field execute method, which decodes a field of Length 16 on a bit level.
		/// Two bytes are consumed from given data array.
		/// Used variables: - none -
		/// </summary>
		///	<param name="data">Primary dissector input data byte array</param>
		/// <param name="mask">Mask of relevant bits (optional to carry omitted header bits) within data byte array</param>
		///	<param name="dataPtr">data/mask byte array pointer, must be incremented at least by 16 bits at the end of execute</param>
		/// <param name="ignoreBufferUnderrun">Flag indicates, that it is allowed to stop dissecting somewhere inside the protocol. It stops dissecting elements if there are not enough bits left to fullfill an element. Used for testing SPt on partial dissection level in G3D apllications.</param>
		/// <returns>Returns true if the procedure has been successfully, false on error</returns>
		public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
		{
			this.valid = false;
			int dataAvail = data.Length - dataPtr;

			this.fieldData.RawLength = 16;

			if (!ignoreBufferUnderrun)
			{
				if (dataAvail < fieldData.RawLength) return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			this.valid = true;			

			fieldData.Error = "";

			// Values up to 255 are accepted, and 503 and 284 are also exempt above that; for
			// example 256 gets the error note, while 503 is also described as PAD.
			if (GlobalFunctions.ToUlong(fieldData.RawValue) > 255 && GlobalFunctions.ToUlong(fieldData.RawValue) != 503 && GlobalFunctions.ToUlong(fieldData.RawValue) != 284)

				fieldData.Error +="Invalid LinkNumber field" + "\n";         
			
						
			// Evaluate all known values and it's ecternal protocol references:
			
			fieldData.ValueDescription = "";
			if(Elem1Elem0Elem0Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "PAD";
				return true;
			}
			
			
			return true;
		}

		/// <summary>
		/// Generated default message field getFieldinformation method
		/// </summary>
		public override FieldInformation GetFieldInformation() 
		{	
			return this.fi; 
		}

		/// <summary>
		/// Generated method.
		/// </summary>
		public override System.Collections.ArrayList GetProtocolStructure() 
		{  
			
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			/** Adding element  to list . **/
			al.Add(new DataTransport(8473285500738928650,"LinkNumber", DisplayLocations.both, DisplayAlignment.Left));
						 
			return al;
		}
		
	}

	/// <summary>
	/// Default known-Value constraint for Elem1Elem0Elem1, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem1Elem0Elem1Value1
	{
		private Elem1Elem0Elem1Value1(){}
		/// <summary>
		/// Area of validness constraints / known value 503 (1F7) (N2H2)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			bool exec = valueToBeChecked.Length == 2;
			if(exec)
			{
			exec &= valueToBeChecked[0] == 0x01;
			exec &= valueToBeChecked[1] == 0xf7;
			}
			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}

	/// <summary>
	/// Represents a simple message field element.
	/// Contains message field Length in Bits: 16
	/// </summary>
	public class Elem1Elem0Elem1 : Field
	{
		private FieldInformation fi;

		/// <summary>
		/// Represents a simple message field element.
		/// Contains message field Length in Bits: 16
		///</summary>
		///	<param name="theVariables">Reference on a variables object. Is a container for SPT wide variables.</param>
		public Elem1Elem0Elem1(Variables theVariables) : base(8473285500738928652,  theVariables)
		{
			// SPt generated standard Constructor of Message field Elem1Elem0Elem1
			
			#region messageFieldInitializationCode

			fieldData = new DataTransport(8473285500738928652, "LaneNumber", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Decimal;

			// fieldInformation Objekt
			int fieldponter;
			
			// creation of field information
			this.fi = new FieldInformation();
			this.fi.Variability = FieldInformation.FieldVariability.User;
			fieldponter=0;

			// length definition
			this.fi.Length = 16;
			this.fi.Visibility = DisplayLocations.both;
			fieldponter++;

			// known values definition
			this.fi.KnownValues = new FieldInformation.KnownValueType[1];
			this.fi.KnownValues[0] = new FieldInformation.KnownValueType("PAD", new byte[]{0x01, 0xf7} ,((ushort)(13)), this.fi.Length);
			// supported display types for pkt, downsampled for values > 64 bit
			if (this.fi.Length > 64)
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
			else
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			#endregion

		}

		/// <summary>
		/// Default leaf method, which adds to this field instance to a hashtable with the unique key
		/// by which the field is accessible within the SPt.
		/// </summary>
		///	<param name="ElementList">a reference on the global elementlist hashtable</param>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("LaneNumber", this);
		}

		/// <summary>
		/// Default message field execute method, which decodes a field of Length 16 on a bit level.
		/// Two bytes are consumed from given data array.
		/// Used variables: - none -
		/// </summary>
		///	<param name="data">Primary dissector input data byte array</param>
		/// <param name="mask">Mask of relevant bits (optional to carry omitted header bits) within data byte array</param>
		///	<param name="dataPtr">data/mask byte array pointer, must be incremented at least by 16 bits at the end of execute</param>
		/// <param name="ignoreBufferUnderrun">Flag indicates, that it is allowed to stop dissecting somewhere inside the protocol. It stops dissecting elements if there are not enough bits left to fullfill an element. Used for testing SPt on partial dissection level in G3D apllications.</param>
		/// <returns>Returns true if the procedure has been successfully, false on error</returns>
		public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
		{
			this.valid = false;
			int dataAvail = data.Length - dataPtr;

			this.fieldData.RawLength = 16;

			if (!ignoreBufferUnderrun)
			{
				if (dataAvail < fieldData.RawLength) return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			this.valid = true;			

			fieldData.Error = "";

			// Values 0 to 31 pass, and 503 is exempt; for example 32 is flagged as invalid while
			// 503 is shown as PAD.
			if (GlobalFunctions.ToUlong(fieldData.RawValue) > 31 && GlobalFunctions.ToUlong(fieldData.RawValue) != 503)

				fieldData.Error +="Invalid LaneNumber field" + "\n";         
			
						
			// Evaluate all known values and it's ecternal protocol references:
			
			fieldData.ValueDescription = "";
			if(Elem1Elem0Elem1Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "PAD";
				return true;
			}
			
			
			return true;
		}

		/// <summary>
		/// Generated default message field getFieldinformation method
		/// </summary>
		public override FieldInformation GetFieldInformation() 
		{	
			return this.fi; 
		}

		/// <summary>
		/// Generated method.
		/// </summary>
		public override System.Collections.ArrayList GetProtocolStructure() 
		{  
			
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			/** Adding element  to list . **/
			al.Add(new DataTransport(8473285500738928652,"LaneNumber", DisplayLocations.both, DisplayAlignment.Left));
						 
			return al;
		}
		
	}

	/// <summary>
	/// Represents a simple message field element.
	/// Contains message field Length in Bits: 16
	/// </summary>
	public class Elem1Elem0Elem2 : Field
	{
		private FieldInformation fi;

		/// <summary>
		/// Represents a simple message field element.
		/// Contains message field Length in Bits: 16
		///</summary>
		///	<param name="theVariables">Reference on a variables object. Is a container for SPT wide variables.</param>
		public Elem1Elem0Elem2(Variables theVariables) : base(8473285500738928654,  theVariables)
		{
			// SPt generated standard Constructor of Message field Elem1Elem0Elem2
			
			#region messageFieldInitializationCode

			fieldData = new DataTransport(8473285500738928654, "N_FTS", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Decimal;

			// fieldInformation Objekt
			int fieldponter;
			
			// creation of field information
			this.fi = new FieldInformation();
			this.fi.Variability = FieldInformation.FieldVariability.User;
			fieldponter=0;

			// length definition
			this.fi.Length = 16;
			this.fi.Visibility = DisplayLocations.both;
			fieldponter++;

			// supported display types for pkt, downsampled for values > 64 bit
			if (this.fi.Length > 64)
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
			else
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			#endregion

		}

		/// <summary>
		/// Default leaf method, which adds to this field instance to a hashtable with the unique key
		/// by which the field is accessible within the SPt.
		/// </summary>
		///	<param name="ElementList">a reference on the global elementlist hashtable</param>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("N_FTS", this);
		}

		/// <summary>
		/// Default message field execute method, which decodes a field of Length 16 on a bit level.
		/// Two bytes are consumed from given data array.
		/// Used variables: - none -
		/// </summary>
		///	<param name="data">Primary dissector input data byte array</param>
		/// <param name="mask">Mask of relevant bits (optional to carry omitted header bits) within data byte array</param>
		///	<param name="dataPtr">data/mask byte array pointer, must be incremented at least by 16 bits at the end of execute</param>
		/// <param name="ignoreBufferUnderrun">Flag indicates, that it is allowed to stop dissecting somewhere inside the protocol. It stops dissecting elements if there are not enough bits left to fullfill an element. Used for testing SPt on partial dissection level in G3D apllications.</param>
		/// <returns>Returns true if the procedure has been successfully, false on error</returns>
		public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
		{
			this.valid = false;
			int dataAvail = data.Length - dataPtr;

			this.fieldData.RawLength = 16;

			if (!ignoreBufferUnderrun)
			{
				if (dataAvail < fieldData.RawLength) return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			this.valid = true;			

			// N_FTS has no range check and no known values, so every value is accepted with empty
			// error and description.
			fieldData.Error = "";
			
						
			// Evaluate all known values and it's ecternal protocol references:
			
			fieldData.ValueDescription = "";
			return true;
		}

		/// <summary>
		/// Generated default message field getFieldinformation method
		/// </summary>
		public override FieldInformation GetFieldInformation() 
		{	
			return this.fi; 
		}

		/// <summary>
		/// Generated method.
		/// </summary>
		public override System.Collections.ArrayList GetProtocolStructure() 
		{  
			
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			/** Adding element  to list . **/
			al.Add(new DataTransport(8473285500738928654,"N_FTS", DisplayLocations.both, DisplayAlignment.Left));
						 
			return al;
		}
		
	}

	/// <summary>
	/// Default known-Value constraint for Elem1Elem0Elem3, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem1Elem0Elem3Value1
	{
		private Elem1Elem0Elem3Value1(){}
		/// <summary>
		/// Area of validness constraints / known value 0x022 (34) (G4)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			// This compares a one-byte value although the field is 16 bits long; it only matches
			// if RawValue holds a single byte.
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0x02;

			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}

	/// <summary>
	/// Represents a simple message field element.
	/// Contains message field Length in Bits: 16
	/// </summary>
	public class Elem1Elem0Elem3 : Field
	{
		private FieldInformation fi;

		/// <summary>
		/// Represents a simple message field element.
		/// Contains message field Length in Bits: 16
		///</summary>
		///	<param name="theVariables">Reference on a variables object. Is a container for SPT wide variables.</param>
		public Elem1Elem0Elem3(Variables theVariables) : base(8473285500738928655,  theVariables)
		{
			// SPt generated standard Constructor of Message field Elem1Elem0Elem3
			
			#region messageFieldInitializationCode

			fieldData = new DataTransport(8473285500738928655, "Data Rate", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Decimal;

			// fieldInformation Objekt
			int fieldponter;
			
			// creation of field information
			this.fi = new FieldInformation();
			this.fi.Variability = FieldInformation.FieldVariability.User;
			fieldponter=0;

			// length definition
			this.fi.Length = 16;
			this.fi.Visibility = DisplayLocations.both;
			fieldponter++;

			// known values definition
			this.fi.KnownValues = new FieldInformation.KnownValueType[1];
			this.fi.KnownValues[0] = new FieldInformation.KnownValueType("2.5 GBit/s", new byte[]{0x02} ,((ushort)(16)), this.fi.Length);
			// supported display types for pkt, downsampled for values > 64 bit
			if (this.fi.Length > 64)
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
			else
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			#endregion

		}

		/// <summary>
		/// Default leaf method, which adds to this field instance to a hashtable with the unique key
		/// by which the field is accessible within the SPt.
		/// </summary>
		///	<param name="ElementList">a reference on the global elementlist hashtable</param>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Data Rate", this);
		}

		/// <summary>
		/// Default message field execute method, which decodes a field of Length 16 on a bit level.
		/// Two bytes are consumed from given data array.
		/// Used variables: - none -
		/// </summary>
		///	<param name="data">Primary dissector input data byte array</param>
		/// <param name="mask">Mask of relevant bits (optional to carry omitted header bits) within data byte array</param>
		///	<param name="dataPtr">data/mask byte array pointer, must be incremented at least by 16 bits at the end of execute</param>
		/// <param name="ignoreBufferUnderrun">Flag indicates, that it is allowed to stop dissecting somewhere inside the protocol. It stops dissecting elements if there are not enough bits left to fullfill an element. Used for testing SPt on partial dissection level in G3D apllications.</param>
		/// <returns>Returns true if the procedure has been successfully, false on error</returns>
		public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
		{
			this.valid = false;
			int dataAvail = data.Length - dataPtr;

			this.fieldData.RawLength = 16;

			if (!ignoreBufferUnderrun)
			{
				if (dataAvail < fieldData.RawLength) return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			this.valid = true;			

			fieldData.Error = "";

			// Both 0x02 and 0x0 are accepted without an error note, but only 0x02 gets a
			// description, so 0 shows as valid with an empty description.
			if (GlobalFunctions.ToUlong(fieldData.RawValue) != 0x02 && GlobalFunctions.ToUlong(fieldData.RawValue) != 0x0)

				fieldData.Error +="Invalid Data Rate" + "\n";         
			
						
			// Evaluate all known values and it's ecternal protocol references:
			
			fieldData.ValueDescription = "";
			if(Elem1Elem0Elem3Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "2.5 GBit/s";
				return true;
			}
			
			
			return true;
		}

		/// <summary>
		/// Generated default message field getFieldinformation method
		/// </summary>
		public override FieldInformation GetFieldInformation() 
		{	
			return this.fi; 
		}

		/// <summary>
		/// Generated method.
		/// </summary>
		public override System.Collections.ArrayList GetProtocolStructure() 
		{  
			
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			/** Adding element  to list . **/
			al.Add(new DataTransport(8473285500738928655,"Data Rate", DisplayLocations.both, DisplayAlignment.Left));
						 
			return al;
		}
		
	}

	/// <summary>
	/// Default known-Value constraint for Elem1Elem0Elem4, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem1Elem0Elem4Value1
	{
		private Elem1Elem0Elem4Value1(){}
		/// <summary>
		/// Area of validness constraints / known value 0x044 (68) (G6)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			// The Training Control checks compare single bytes against a 16-bit field, so whether
			// any of them matches depends on how SetField sizes RawValue.
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0x00;

			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}
	/// <summary>
	/// Default known-Value constraint for Elem1Elem0Elem4, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem1Elem0Elem4Value2
	{
		private Elem1Elem0Elem4Value2(){}
		/// <summary>
		/// Area of validness constraints / known value 0x045 (69) (H6)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0x01;

			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}
	/// <summary>
	/// Default known-Value constraint for Elem1Elem0Elem4, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem1Elem0Elem4Value3
	{
		private Elem1Elem0Elem4Value3(){}
		/// <summary>
		/// Area of validness constraints / known value 0x046 (70) (I6)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0x02;

			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}
	/// <summary>
	/// Default known-Value constraint for Elem1Elem0Elem4, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem1Elem0Elem4Value4
	{
		private Elem1Elem0Elem4Value4(){}
		/// <summary>
		/// Area of validness constraints / known value 0x048 (72) (K6)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0x04;

			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}
	/// <summary>
	/// Default known-Value constraint for Elem1Elem0Elem4, which also checks an depending on the known value direct or indirect the protocol
	/// </summary>
	public sealed class Elem1Elem0Elem4Value5
	{
		private Elem1Elem0Elem4Value5(){}
		/// <summary>
		/// Area of validness constraints / known value 0x04c (76) (M6)
		/// </summary>
		///		<param name="valueToBeChecked"></param>
		///		<param name="TheVariables"></param>
		///		<returns></returns>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables/**variables**/)
		{
			bool exec = valueToBeChecked.Length == 1;
			if(exec)
				exec &= valueToBeChecked[0] == 0x08;

			exec = exec && true;

			if(exec)
			{
			}
			return	exec;
		}
	}

	/// <summary>
	/// Represents a simple message field element.
	/// Contains message field Length in Bits: 16
	/// </summary>
	public class Elem1Elem0Elem4 : Field
	{
		private FieldInformation fi;

		/// <summary>
		/// Represents a simple message field element.
		/// Contains message field Length in Bits: 16
		///</summary>
		///	<param name="theVariables">Reference on a variables object. Is a container for SPT wide variables.</param>
		public Elem1Elem0Elem4(Variables theVariables) : base(8473285500738928657,  theVariables)
		{
			// SPt generated standard Constructor of Message field Elem1Elem0Elem4
			
			#region messageFieldInitializationCode

			fieldData = new DataTransport(8473285500738928657, "Training Control", DisplayLocations.both, DisplayAlignment.Left);
			this.DisplayFormat = DisplayTypes.Hex;

			// fieldInformation Objekt
			int fieldponter;
			
			// creation of field information
			this.fi = new FieldInformation();
			this.fi.Variability = FieldInformation.FieldVariability.User;
			fieldponter=0;

			// length definition
			this.fi.Length = 16;
			this.fi.Visibility = DisplayLocations.both;
			fieldponter++;

			// known values definition
			this.fi.KnownValues = new FieldInformation.KnownValueType[5];
			// The captions here must match the descriptions set in Execute so that display and
			// decoding agree.
			this.fi.KnownValues[0] = new FieldInformation.KnownValueType("normal (no reset, link enabled, no loopback, enable scrambling)", new byte[]{0x00} ,((ushort)(18)), this.fi.Length);
			this.fi.KnownValues[1] = new FieldInformation.KnownValueType("Assert Reset", new byte[]{0x01} ,((ushort)(19)), this.fi.Length);
			this.fi.KnownValues[2] = new FieldInformation.KnownValueType("Disable Link", new byte[]{0x02} ,((ushort)(20)), this.fi.Length);
			this.fi.KnownValues[3] = new FieldInformation.KnownValueType("Enable Loopback", new byte[]{0x04} ,((ushort)(21)), this.fi.Length);
			this.fi.KnownValues[4] = new FieldInformation.KnownValueType("Disable Scrambling", new byte[]{0x08} ,((ushort)(22)), this.fi.Length);
			// supported display types for pkt, downsampled for values > 64 bit
			if (this.fi.Length > 64)
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
			else
				this.fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			#endregion

		}

		/// <summary>
		/// Default leaf method, which adds to this field instance to a hashtable with the unique key
		/// by which the field is accessible within the SPt.
		/// </summary>
		///	<param name="ElementList">a reference on the global elementlist hashtable</param>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Training Control", this);
		}

		/// <summary>
		/// Default message field execute method, which decodes a field of Length 16 on a bit level.
		/// Two bytes are consumed from given data array.
		/// Used variables: - none -
		/// </summary>
		///	<param name="data">Primary dissector input data byte array</param>
		/// <param name="mask">Mask of relevant bits (optional to carry omitted header bits) within data byte array</param>
		///	<param name="dataPtr">data/mask byte array pointer, must be incremented at least by 16 bits at the end of execute</param>
		/// <param name="ignoreBufferUnderrun">Flag indicates, that it is allowed to stop dissecting somewhere inside the protocol. It stops dissecting elements if there are not enough bits left to fullfill an element. Used for testing SPt on partial dissection level in G3D apllications.</param>
		/// <returns>Returns true if the procedure has been successfully, false on error</returns>
		public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
		{
			this.valid = false;
			int dataAvail = data.Length - dataPtr;

			this.fieldData.RawLength = 16;

			if (!ignoreBufferUnderrun)
			{
				if (dataAvail < fieldData.RawLength) return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			this.valid = true;			

			fieldData.Error = "";
			
						
			// Evaluate all known values and it's ecternal protocol references:
			
			fieldData.ValueDescription = "";
			// Only the single-bit values 0x00, 0x01, 0x02, 0x04 and 0x08 are described; a
			// combination such as 0x03 gets no description and no error note.
			if(Elem1Elem0Elem4Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "normal (no reset, link enabled, no loopback, enable scrambling)";
				return true;
			}
			if(Elem1Elem0Elem4Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Assert Reset";
				return true;
			}
			if(Elem1Elem0Elem4Value3.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disable Link";
				return true;
			}
			if(Elem1Elem0Elem4Value4.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Enable Loopback";
				return true;
			}
			if(Elem1Elem0Elem4Value5.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Disable Scrambling";
				return true;
			}
			
			
			return true;
		}

		/// <summary>
		/// Generated default message field getFieldinformation method
		/// </summary>
		public override FieldInformation GetFieldInformation() 
		{	
			return this.fi; 
		}

		/// <summary>
		/// Generated method.
		/// </summary>
		public override System.Collections.ArrayList GetProtocolStructure() 
		{  
			
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			/** Adding element  to list . **/
			al.Add(new DataTransport(8473285500738928657,"Training Control", DisplayLocations.both, DisplayAlignment.Left));
						 
			return al;
		}
		
	}
}
