/*
 * Decodes one stretch of a PCI Express packet header into a tree of Group and Field elements. Each
 * element reads from a data array at a shared data pointer, moves the pointer on and records a
 * result for display. Groups run their child elements in array order and stop at the first child
 * that returns false. Fields check how much data remains, copy their bits with SetField and
 * advance the pointer by their fixed length. The Requester ID fields build TheVariables.ReqID
 * across three calls, so bus must run before device and function. Group entry is gated on
 * TheVariables.TypeB, and the Value checker classes at the end pair a single byte with
 * TheVariables.RoutingType.
 */
using System;
using System.Collections;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
#region Protocol Group 3.17.5.0
/// <summary>
/// Group that wraps three child fields under one combined "Completer ID" display entry covering
/// every data position the children consumed.
/// </summary>
public class Elem3Elem17Elem5Elem0 : Group	// Completer ID
{
#region Global fields
/// <summary>
/// Combined display entry for the whole group; Execute resizes it on each run and GetVisual fills
/// its children.
/// </summary>
private DataTransport fieldData;
#endregion // Global fields

#region Library-Defined Methods
public Elem3Elem17Elem5Elem0(Variables theVariables) : base(8473285500738928765, theVariables) //Element
{
	// The id here must match the one passed to base and the one GetProtocolStructure uses, so the
	// live entry and the structure entry line up.
	fieldData = new DataTransport(8473285500738928765,"Completer ID",DisplayLocations.both,DisplayAlignment.Left);
	fieldData.DisplayType = DisplayTypes.Hex;

	// Array order is decode order: each child starts where the previous one left dataPtr.
	Elems = new Element[3];
	Elems[0] = new Elem3Elem17Elem5Elem0Elem0(theVariables); // Bus Number (Completer)
	
	Elems[1] = new Elem3Elem17Elem5Elem0Elem1(theVariables); // Device Number (Completer)
	
	Elems[2] = new Elem3Elem17Elem5Elem0Elem2(theVariables); // Function Number (Completer)
	
}
#endregion // Library-Defined Methods

	#region Properties
	/// <summary>
	/// The group's display format lives on the combined entry, so changing it affects only how the
	/// combined value is shown, not the children.
	/// </summary>
	public override DisplayTypes DisplayFormat
	{get{return fieldData.DisplayType;} set{fieldData.DisplayType = value;}}

	/// <summary>
	/// Built fresh on each call; Length comes from the last Execute that moved the pointer, so
	/// before any such run it holds whatever RawLength already was.
	/// </summary>
	public override FieldInformation GetFieldInformation()
	{
		FieldInformation fi = new FieldInformation();
		fi.Variability = FieldInformation.FieldVariability.User;
		fi.Length = (ushort)fieldData.RawLength;
		fi.Visibility = DisplayLocations.both;
		return fi;
	}
	#endregion

	#region Methods
	/// <summary>
	/// Runs the children in order, then, if any data was consumed, sizes the combined entry to
	/// exactly that span. It returns false as soon as one child fails, but still shows whatever
	/// part was decoded.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,
		ref int dataPtr,bool ignoreBufferUnderrun)
	{
		// clear valid flag for data transport
		valid = false;

		// local variables for dataPtr for later decisions
		int localOldDataPtr = dataPtr; 

		// Stays true only if every child reports success; this becomes the return value.
		bool allteven = true;
		
		foreach(Element e in Elems)		
		{
			// Call the local elements.
			if(!e.Execute(data,mask,ref dataPtr,ignoreBufferUnderrun))
			{
				allteven = false;
				// Later children are not run, so dataPtr stays where the failing child left it.
				break;
			}
		}

		// Any progress counts, even a partial one after a failed child, so a truncated ID is still
		// shown with the length actually read.
		if(localOldDataPtr != dataPtr) // something has changed here!
		{
				valid = true;
				// Example: if the pointer moves from 40 to 56, RawLength becomes 16.
				fieldData.RawLength = (dataPtr - localOldDataPtr);
				fieldData.Error = "";		
				fieldData.SetField(data,mask,localOldDataPtr);	
				valid = true;
				// The displayed value comes from the shared TheVariables.CompID, not from the bits
				// SetField just copied. Its byte count is RawLength/8 rounded up: 16 gives 2
				// bytes, 13 would also give 2.
				fieldData.RawValue = (GlobalFunctions.FromUlong((UInt64)TheVariables.CompID,(int)Math.Ceiling(fieldData.RawLength/8.0f)));		
		}
		else valid = false;

		// Runs on both branches, so the combined entry never keeps an error text from an earlier
		// run.
		fieldData.Error = "";

		return allteven;
		
	}
	
	/// <summary>
	/// Registers the group under its own name before the base Group handling, so lookups by
	/// "Completer ID" reach the combined element.
	/// </summary>
	public override void FillElementList(ObjectHashTable ElementList)
	{
		// Element name is "Completer ID"
		ElementList.Add("Completer ID",this);	// This is the actual element this "Group" class represents.
		base.FillElementList(ElementList);
	}
	
	/// <summary>
	/// Returns an empty list unless the last Execute consumed data. Otherwise it rebuilds the
	/// combined entry's children from scratch each call, so repeated calls do not stack duplicates.
	/// </summary>
	public override ArrayList GetVisual()
	{
		ArrayList visuals = new ArrayList();

		if(valid)
		{
			// Clear the field data's children.
			fieldData.Children.Clear();

			// Iterate through each element, adding it to the data transport child.
			foreach(Element e in Elems)
			{
				// Each child adds its own visuals in decode order.
				fieldData.Children.AddRange(e.GetVisual());
			}

			// Add the fully completed data transport to the visuals.
			visuals.Add(fieldData.Clone());
		}
		return visuals;
	}
	
	/// <summary>
	/// Describes the layout without any decoded data: a new named entry with each child's structure
	/// nested under it, independent of valid or fieldData.
	/// </summary>
	public override ArrayList GetProtocolStructure()
	{
		ArrayList visuals = new ArrayList();
		DataTransport rval;
		rval = new DataTransport(8473285500738928765,"Completer ID",DisplayLocations.both,DisplayAlignment.Left);

		foreach(Element e in Elems)
		{
			rval.Children.AddRange(e.GetProtocolStructure());
		}

		visuals.Add(rval);

		return visuals;
	}
	#endregion // Methods
}
#endregion // Protocol Group Elem3Elem17Elem5Elem0

#region Field 3.17.5.1
/// <summary>
/// Four-position reserved field; it flags any non-zero content as an error but still decodes
/// successfully.
/// </summary>
public class Elem3Elem17Elem5Elem1 : Field	// Reserved
{
#region Global fields

#endregion // Global fields

#region Private fields
/// <summary>
/// Built once in the constructor; GetFieldInformation returns this same object on every call.
/// </summary>
private FieldInformation fi;
#endregion // Private fields

#region Library-Defined Methods
	public Elem3Elem17Elem5Elem1(Variables theVariables) : base(8473285500738928769,theVariables) //Element
	{
	// Initialize the Data Transport
	fieldData = new DataTransport(8473285500738928769,"Reserved",DisplayLocations.both,DisplayAlignment.Left);
	DisplayFormat = (DisplayTypes)1;

	// With Length fixed at 4, the length test below is never above 64, so the three-entry display
	// list is the one set.
	fi = new FieldInformation();
	fi.Variability = FieldInformation.FieldVariability.User;
	int index = 0;
	fi.Length = 4;
	fi.Visibility = DisplayLocations.both;
	index++;
	// Display Types are based on length
		if (fi.Length > 64)
		{
			fi.SupportedDisplayTypes = new DisplayTypes[2]{DisplayTypes.Hex,(DisplayTypes)1};
		}
		else
		{
			fi.SupportedDisplayTypes = new DisplayTypes[3]{DisplayTypes.Hex,DisplayTypes.Decimal,(DisplayTypes)1};
		}

	}
#endregion // Library-Defined Methods

#region Properties
	public override void FillElementList(ObjectHashTable ElementList)
	{
		// Element name is "Reserved"
		ElementList.Add("Reserved",this);		
	}

	/// <summary>
	/// Reads a fixed 4 positions at dataPtr. It returns false without moving the pointer only when
	/// data is short and underrun is not ignored.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		// Example: data.Length 10 and dataPtr 7 leave 3 positions, fewer than 4, so decoding stops
		// here unless ignoreBufferUnderrun is set.
		int bytesAvailable = data.Length - dataPtr;
		// Set before the length check, so RawLength reads 4 even on the early false return.
		fieldData.RawLength = 4;

		// Verify the length can fit the requirements.
		if(!ignoreBufferUnderrun && bytesAvailable < fieldData.RawLength)
			return false; // not enough data to fully evaluate
		
		// Set the new field value.
		
		fieldData.SetField(data,mask,dataPtr);

		// Increment the data pointer
		dataPtr = dataPtr + fieldData.RawLength;
		// Once the data is read, this path always returns true; a non-zero reserved value only
		// adds error text.
		valid = true;
		fieldData.Error = "";
		// Any non-zero raw value appends "Reserved not 0" plus a newline to the freshly cleared
		// Error. The description is then reset whatever the value.
		if (GlobalFunctions.ToUlong(fieldData.RawValue) != 0) { fieldData.Error = fieldData.Error + "Reserved not 0" + "\n";}		fieldData.ValueDescription = "";		
		return true;
	}
	
	/// <summary>
	/// Same object each call; its contents never change after construction.
	/// </summary>
	public override FieldInformation GetFieldInformation()
	{
		return fi;
	}




/// <summary>
/// Returns a new single named entry with the element id and no data or children.
/// </summary>
public override ArrayList GetProtocolStructure()
{
	ArrayList visuals = new ArrayList();
	visuals.Add(new DataTransport(8473285500738928769,"Reserved",DisplayLocations.both,DisplayAlignment.Left));

	return visuals;
}

#endregion // Properties


}
#endregion

#region Field 3.17.5.2
/// <summary>
/// Four-position field with no value checks: Error and ValueDescription are cleared on every
/// successful read.
/// </summary>
public class Elem3Elem17Elem5Elem2 : Field	// Ext. Reg. Number
{
#region Global fields

#endregion // Global fields

#region Private fields
/// <summary>
/// Fixed description built in the constructor and returned unchanged.
/// </summary>
private FieldInformation fi;
#endregion // Private fields

#region Library-Defined Methods
	public Elem3Elem17Elem5Elem2(Variables theVariables) : base(8473285500738928770,theVariables) //Element
	{
	// Initialize the Data Transport
	fieldData = new DataTransport(8473285500738928770,"Ext. Reg. Number",DisplayLocations.both,DisplayAlignment.Left);
	// Initial display format, set through the inherited property; Register Number uses the same
	// setting.
	DisplayFormat = (DisplayTypes)2;

	// Length 4 keeps the test below at or under 64, so the three-entry list is the one set.
	fi = new FieldInformation();
	fi.Variability = FieldInformation.FieldVariability.User;
	int index = 0;
	fi.Length = 4;
	fi.Visibility = DisplayLocations.both;
	index++;
	// Display Types are based on length
		if (fi.Length > 64)
		{
			fi.SupportedDisplayTypes = new DisplayTypes[2]{DisplayTypes.Hex,(DisplayTypes)1};
		}
		else
		{
			fi.SupportedDisplayTypes = new DisplayTypes[3]{DisplayTypes.Hex,DisplayTypes.Decimal,(DisplayTypes)1};
		}

	}
#endregion // Library-Defined Methods

#region Properties
	public override void FillElementList(ObjectHashTable ElementList)
	{
		// Element name is "Ext. Reg. Number"
		ElementList.Add("Ext. Reg. Number",this);		
	}

	/// <summary>
	/// Same length rule as the other fields: without ignoreBufferUnderrun, fewer than 4 remaining
	/// positions gives false and leaves dataPtr unchanged.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesAvailable = data.Length - dataPtr;
		fieldData.RawLength = 4;

		// Verify the length can fit the requirements.
		if(!ignoreBufferUnderrun && bytesAvailable < fieldData.RawLength)
			return false; // not enough data to fully evaluate
		
		// Set the new field value.
		
		fieldData.SetField(data,mask,dataPtr);

		// Increment the data pointer
		dataPtr = dataPtr + fieldData.RawLength;
		// Reaching here means the pointer has already moved by 4.
		valid = true;
		fieldData.Error = "";		fieldData.ValueDescription = "";		
		return true;
	}
	
	public override FieldInformation GetFieldInformation()
	{
		return fi;
	}




/// <summary>
/// Structure entry carrying only the id and name, with no decoded content.
/// </summary>
public override ArrayList GetProtocolStructure()
{
	ArrayList visuals = new ArrayList();
	visuals.Add(new DataTransport(8473285500738928770,"Ext. Reg. Number",DisplayLocations.both,DisplayAlignment.Left));

	return visuals;
}

#endregion // Properties


}
#endregion

#region Field 3.17.5.3
/// <summary>
/// Six-position field read straight after Ext. Reg. Number inside the Completer group.
/// </summary>
public class Elem3Elem17Elem5Elem3 : Field	// Register Number
{
#region Global fields

#endregion // Global fields

#region Private fields
/// <summary>
/// Fixed description; Length 6 matches the RawLength used in Execute.
/// </summary>
private FieldInformation fi;
#endregion // Private fields

#region Library-Defined Methods
	public Elem3Elem17Elem5Elem3(Variables theVariables) : base(8473285500738928771,theVariables) //Element
	{
	// Initialize the Data Transport
	fieldData = new DataTransport(8473285500738928771,"Register Number",DisplayLocations.both,DisplayAlignment.Left);
	DisplayFormat = (DisplayTypes)2;

	// Length 6 is not above 64, so the three-entry display list is the one set.
	fi = new FieldInformation();
	fi.Variability = FieldInformation.FieldVariability.User;
	int index = 0;
	fi.Length = 6;
	fi.Visibility = DisplayLocations.both;
	index++;
	// Display Types are based on length
		if (fi.Length > 64)
		{
			fi.SupportedDisplayTypes = new DisplayTypes[2]{DisplayTypes.Hex,(DisplayTypes)1};
		}
		else
		{
			fi.SupportedDisplayTypes = new DisplayTypes[3]{DisplayTypes.Hex,DisplayTypes.Decimal,(DisplayTypes)1};
		}

	}
#endregion // Library-Defined Methods

#region Properties
	public override void FillElementList(ObjectHashTable ElementList)
	{
		// Element name is "Register Number"
		ElementList.Add("Register Number",this);		
	}

	/// <summary>
	/// Needs 6 remaining positions unless underrun is ignored. Example: 5 left returns false with
	/// dataPtr untouched.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesAvailable = data.Length - dataPtr;
		fieldData.RawLength = 6;

		// Verify the length can fit the requirements.
		if(!ignoreBufferUnderrun && bytesAvailable < fieldData.RawLength)
			return false; // not enough data to fully evaluate
		
		// Set the new field value.
		
		fieldData.SetField(data,mask,dataPtr);

		// Increment the data pointer
		dataPtr = dataPtr + fieldData.RawLength;
		// Marks the field decoded; no range or value check follows, only clearing of the error and
		// description.
		valid = true;
		fieldData.Error = "";		fieldData.ValueDescription = "";		
		return true;
	}
	
	public override FieldInformation GetFieldInformation()
	{
		return fi;
	}




/// <summary>
/// Fresh named entry for the structure view on each call.
/// </summary>
public override ArrayList GetProtocolStructure()
{
	ArrayList visuals = new ArrayList();
	visuals.Add(new DataTransport(8473285500738928771,"Register Number",DisplayLocations.both,DisplayAlignment.Left));

	return visuals;
}

#endregion // Properties


}
#endregion

#region Field 3.17.5.4
/// <summary>
/// Two-position reserved field ending the Completer group; like the four-position one, a non-zero
/// value is flagged but not rejected.
/// </summary>
public class Elem3Elem17Elem5Elem4 : Field	// Reserved
{
#region Global fields

#endregion // Global fields

#region Private fields
private FieldInformation fi;
#endregion // Private fields

#region Library-Defined Methods
	public Elem3Elem17Elem5Elem4(Variables theVariables) : base(8473285500738928772,theVariables) //Element
	{
	// Initialize the Data Transport
	fieldData = new DataTransport(8473285500738928772,"Reserved",DisplayLocations.both,DisplayAlignment.Left);
	// Same initial display format as the other reserved field.
	DisplayFormat = (DisplayTypes)1;

	// Length 2 is not above 64, so the three-entry display list is the one set.
	fi = new FieldInformation();
	fi.Variability = FieldInformation.FieldVariability.User;
	int index = 0;
	fi.Length = 2;
	fi.Visibility = DisplayLocations.both;
	index++;
	// Display Types are based on length
		if (fi.Length > 64)
		{
			fi.SupportedDisplayTypes = new DisplayTypes[2]{DisplayTypes.Hex,(DisplayTypes)1};
		}
		else
		{
			fi.SupportedDisplayTypes = new DisplayTypes[3]{DisplayTypes.Hex,DisplayTypes.Decimal,(DisplayTypes)1};
		}

	}
#endregion // Library-Defined Methods

#region Properties
	public override void FillElementList(ObjectHashTable ElementList)
	{
		// Element name is "Reserved"
		ElementList.Add("Reserved",this);		
	}

	/// <summary>
	/// Reads 2 positions at dataPtr; with only 1 remaining and underrun not ignored it returns
	/// false.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesAvailable = data.Length - dataPtr;
		fieldData.RawLength = 2;

		// Verify the length can fit the requirements.
		if(!ignoreBufferUnderrun && bytesAvailable < fieldData.RawLength)
			return false; // not enough data to fully evaluate
		
		// Set the new field value.
		
		fieldData.SetField(data,mask,dataPtr);

		// Increment the data pointer
		dataPtr = dataPtr + fieldData.RawLength;
		valid = true;
		fieldData.Error = "";
		// Example: raw value 0 leaves Error empty; raw value 1 or more sets it to "Reserved not 0"
		// with a trailing newline. Both cases return true.
		if (GlobalFunctions.ToUlong(fieldData.RawValue) != 0) { fieldData.Error = fieldData.Error + "Reserved not 0" + "\n";}		fieldData.ValueDescription = "";		
		return true;
	}
	
	public override FieldInformation GetFieldInformation()
	{
		return fi;
	}




/// <summary>
/// Structure entry with id and name only.
/// </summary>
public override ArrayList GetProtocolStructure()
{
	ArrayList visuals = new ArrayList();
	visuals.Add(new DataTransport(8473285500738928772,"Reserved",DisplayLocations.both,DisplayAlignment.Left));

	return visuals;
}

#endregion // Properties


}
#endregion

#region Protocol Group Elem3Elem17Elem5
/// <summary>
/// Group without its own display entry; it only sequences five parts and reports whether anything
/// was read.
/// </summary>
public class Elem3Elem17Elem5 : Group // Completer
{
#region Global fields

#endregion // Global fields

#region Library-Defined Methods
	public Elem3Elem17Elem5(Variables theVariables) : base(8473285500738928764,theVariables) //Element
	{
		// Decode order: Completer ID, reserved 4, Ext. Reg. Number 4, Register Number 6, reserved
		// 2.
		Elems = new Element[5];
		Elems[0] = new Elem3Elem17Elem5Elem0(theVariables);

		Elems[1] = new Elem3Elem17Elem5Elem1(theVariables);

		Elems[2] = new Elem3Elem17Elem5Elem2(theVariables);

		Elems[3] = new Elem3Elem17Elem5Elem3(theVariables);

		Elems[4] = new Elem3Elem17Elem5Elem4(theVariables);

	}
#endregion // Library-Defined Methods

#region Methods

	/// <summary>
	/// Skips entirely unless TypeB is 4 or 5. Otherwise it runs the parts in order and returns
	/// false at the first part that fails.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,
		ref int dataPtr,bool ignoreBufferUnderrun)
	{
		// clear valid flag for data transport
		valid = false;
		// Skipping returns true with valid false and dataPtr unchanged, so an enclosing group
		// carries on as if this part were absent. Example: TypeB 2 skips, TypeB 4 decodes.
		if (!(TheVariables.TypeB == 4 || TheVariables.TypeB == 5)) { return true; }
		// Start position, used to decide whether anything was consumed.
		int dataPtrOle = dataPtr;
		
		foreach(Element e in Elems)
		{
			if(!e.Execute(data,mask,ref dataPtr,ignoreBufferUnderrun))
			{
				// Partial progress before a failure still marks the group valid, so the parts
				// already read stay displayable.
				valid = (dataPtr !=  dataPtrOle) ? true : false;
				return false;
			}
		}
		// Example: if all parts succeed but consume nothing, for instance because every one was
		// skipped, valid stays false.
		valid = (dataPtr !=  dataPtrOle) ? true : false;
		return true;
	}
	
	/// <summary>
	/// Flattens the parts' structures into one list with no wrapping entry, unlike the ID groups.
	/// </summary>
	public override ArrayList GetProtocolStructure()
	{
		ArrayList visuals = new ArrayList();
		foreach(Element e in Elems)
		{
				visuals.AddRange(e.GetProtocolStructure());
		}
		return visuals;
	}
#endregion //Methods
}
#endregion 

#region Protocol Group Elem3Elem17
/// <summary>
/// Outer group run when TypeB is below 3 or equal to 4 or 5. Its last child is the Completer group,
/// which applies its own narrower TypeB test.
/// </summary>
public class Elem3Elem17 : Group // Error Injection
{
#region Global fields

#endregion // Global fields

#region Library-Defined Methods
	public Elem3Elem17(Variables theVariables) : base(8473285500738928753,theVariables) //Element
	{
		// Six children decoded in array order; index 5 is the Completer group.
		Elems = new Element[6];
		Elems[0] = new Elem3Elem17Elem0(theVariables);

		Elems[1] = new Elem3Elem17Elem1(theVariables);

		Elems[2] = new Elem3Elem17Elem2(theVariables);

		Elems[3] = new Elem3Elem17Elem3(theVariables);

		Elems[4] = new Elem3Elem17Elem4(theVariables);

		Elems[5] = new Elem3Elem17Elem5(theVariables);

	}
#endregion // Library-Defined Methods

#region Methods

	public override bool Execute(byte[] data,byte[] mask,
		ref int dataPtr,bool ignoreBufferUnderrun)
	{
		// clear valid flag for data transport
		valid = false;
		// TypeB 3 and values above 5 skip this group with true returned and nothing consumed. For
		// TypeB 0 to 2 this group runs but its Completer child skips itself.
		if (!(TheVariables.TypeB < 3 || TheVariables.TypeB == 4 || TheVariables.TypeB == 5)) { return true; }
		// Start position; valid is true only if the pointer has moved away from it.
		int dataPtrOle = dataPtr;
		
		foreach(Element e in Elems)
		{
			if(!e.Execute(data,mask,ref dataPtr,ignoreBufferUnderrun))
			{
				// On a child failure, any data already read still makes the group valid before
				// false is returned.
				valid = (dataPtr !=  dataPtrOle) ? true : false;
				return false;
			}
		}
		valid = (dataPtr !=  dataPtrOle) ? true : false;
		return true;
	}
	
	/// <summary>
	/// Concatenates the children's structure entries without a parent entry.
	/// </summary>
	public override ArrayList GetProtocolStructure()
	{
		ArrayList visuals = new ArrayList();
		foreach(Element e in Elems)
		{
				visuals.AddRange(e.GetProtocolStructure());
		}
		return visuals;
	}
#endregion //Methods
}
#endregion 

#region Field 3.18.0.0
/// <summary>
/// Eight-position bus field that starts the shared requester value.
/// </summary>
public class Elem3Elem18Elem0Elem0 : Field	// Bus Number (Requester)
{
#region Global fields

#endregion // Global fields

#region Private fields
/// <summary>
/// Fixed description with Length 8, matching the RawLength in Execute.
/// </summary>
private FieldInformation fi;
#endregion // Private fields

#region Library-Defined Methods
	public Elem3Elem18Elem0Elem0(Variables theVariables) : base(8473285500738928775,theVariables) //Element
	{
	// Initialize the Data Transport
	fieldData = new DataTransport(8473285500738928775,"Bus Number (Requester)",DisplayLocations.both,DisplayAlignment.Left);
	DisplayFormat = (DisplayTypes)0;

	// Length 8 is not above 64, so the three-entry display list is the one set.
	fi = new FieldInformation();
	fi.Variability = FieldInformation.FieldVariability.User;
	int index = 0;
	fi.Length = 8;
	fi.Visibility = DisplayLocations.both;
	index++;
	// Display Types are based on length
		if (fi.Length > 64)
		{
			fi.SupportedDisplayTypes = new DisplayTypes[2]{DisplayTypes.Hex,(DisplayTypes)1};
		}
		else
		{
			fi.SupportedDisplayTypes = new DisplayTypes[3]{DisplayTypes.Hex,DisplayTypes.Decimal,(DisplayTypes)1};
		}

	}
#endregion // Library-Defined Methods

#region Properties
	public override void FillElementList(ObjectHashTable ElementList)
	{
		// Element name is "Bus Number (Requester)"
		ElementList.Add("Bus Number (Requester)",this);		
	}

	/// <summary>
	/// Reads 8 positions and seeds TheVariables.ReqID. With too little data and underrun not
	/// ignored it returns false before ReqID is touched.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesAvailable = data.Length - dataPtr;
		fieldData.RawLength = 8;

		// Verify the length can fit the requirements.
		if(!ignoreBufferUnderrun && bytesAvailable < fieldData.RawLength)
			return false; // not enough data to fully evaluate
		
		// Set the new field value.
		
		fieldData.SetField(data,mask,dataPtr);

		// Increment the data pointer
		dataPtr = dataPtr + fieldData.RawLength;
		// From here the pointer has advanced by 8.
		valid = true;
		// Used in following fields
		TheVariables.ReqID = (ushort)(GlobalFunctions.ToUlong(fieldData.RawValue) << 8);
		
		// No validation of the bus value; the error text is just cleared.
		fieldData.Error = "";
		// Set value description
		fieldData.ValueDescription = "";		
		return true;
	}
	
	/// <summary>
	/// Same description object each call.
	/// </summary>
	public override FieldInformation GetFieldInformation()
	{
		return fi;
	}




/// <summary>
/// Structure entry only; it does not touch ReqID.
/// </summary>
public override ArrayList GetProtocolStructure()
{
	ArrayList visuals = new ArrayList();
	visuals.Add(new DataTransport(8473285500738928775,"Bus Number (Requester)",DisplayLocations.both,DisplayAlignment.Left));

	return visuals;
}

#endregion // Properties


}
#endregion

#region Field 3.18.0.1
/// <summary>
/// Five-position device field that merges into the ReqID the bus field just set.
/// </summary>
public class Elem3Elem18Elem0Elem1 : Field	// Device Number (Requester)
{
#region Global fields

#endregion // Global fields

#region Private fields
/// <summary>
/// Fixed description with Length 5.
/// </summary>
private FieldInformation fi;
#endregion // Private fields

#region Library-Defined Methods
	public Elem3Elem18Elem0Elem1(Variables theVariables) : base(8473285500738928776,theVariables) //Element
	{
	// Initialize the Data Transport
	fieldData = new DataTransport(8473285500738928776,"Device Number (Requester)",DisplayLocations.both,DisplayAlignment.Left);
	DisplayFormat = (DisplayTypes)0;

	// Length 5 is not above 64, so the three-entry display list is the one set.
	fi = new FieldInformation();
	fi.Variability = FieldInformation.FieldVariability.User;
	int index = 0;
	fi.Length = 5;
	fi.Visibility = DisplayLocations.both;
	index++;
	// Display Types are based on length
		if (fi.Length > 64)
		{
			fi.SupportedDisplayTypes = new DisplayTypes[2]{DisplayTypes.Hex,(DisplayTypes)1};
		}
		else
		{
			fi.SupportedDisplayTypes = new DisplayTypes[3]{DisplayTypes.Hex,DisplayTypes.Decimal,(DisplayTypes)1};
		}

	}
#endregion // Library-Defined Methods

#region Properties
	public override void FillElementList(ObjectHashTable ElementList)
	{
		// Element name is "Device Number (Requester)"
		ElementList.Add("Device Number (Requester)",this);		
	}

	/// <summary>
	/// Needs 5 positions. Because it ORs into ReqID rather than assigning, it depends on the bus
	/// field having run first in the same pass.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesAvailable = data.Length - dataPtr;
		fieldData.RawLength = 5;

		// Verify the length can fit the requirements.
		if(!ignoreBufferUnderrun && bytesAvailable < fieldData.RawLength)
			return false; // not enough data to fully evaluate
		
		// Set the new field value.
		
		fieldData.SetField(data,mask,dataPtr);

		// Increment the data pointer
		dataPtr = dataPtr + fieldData.RawLength;
		// Pointer already moved by 5 at this point.
		valid = true;
		// Used in following fields
		TheVariables.ReqID |= (ushort)(GlobalFunctions.ToUlong(fieldData.RawValue) << 3);
		
		// Cleared whether or not the device value was merged cleanly.
		fieldData.Error = "";
		// Set value description
		fieldData.ValueDescription = "";		
		return true;
	}
	
	public override FieldInformation GetFieldInformation()
	{
		return fi;
	}




public override ArrayList GetProtocolStructure()
{
	ArrayList visuals = new ArrayList();
	visuals.Add(new DataTransport(8473285500738928776,"Device Number (Requester)",DisplayLocations.both,DisplayAlignment.Left));

	return visuals;
}

#endregion // Properties


}
#endregion

#region Field 3.18.0.2
/// <summary>
/// Three-position function field that fills the lowest bits of ReqID.
/// </summary>
public class Elem3Elem18Elem0Elem2 : Field	// Function Number (Requester)
{
#region Global fields

#endregion // Global fields

#region Private fields
/// <summary>
/// Fixed description with Length 3.
/// </summary>
private FieldInformation fi;
#endregion // Private fields

#region Library-Defined Methods
	public Elem3Elem18Elem0Elem2(Variables theVariables) : base(8473285500738928777,theVariables) //Element
	{
	// Initialize the Data Transport
	fieldData = new DataTransport(8473285500738928777,"Function Number (Requester)",DisplayLocations.both,DisplayAlignment.Left);
	DisplayFormat = (DisplayTypes)0;

	// Length 3 is not above 64, so the three-entry display list is the one set.
	fi = new FieldInformation();
	fi.Variability = FieldInformation.FieldVariability.User;
	int index = 0;
	fi.Length = 3;
	fi.Visibility = DisplayLocations.both;
	index++;
	// Display Types are based on length
		if (fi.Length > 64)
		{
			fi.SupportedDisplayTypes = new DisplayTypes[2]{DisplayTypes.Hex,(DisplayTypes)1};
		}
		else
		{
			fi.SupportedDisplayTypes = new DisplayTypes[3]{DisplayTypes.Hex,DisplayTypes.Decimal,(DisplayTypes)1};
		}

	}
#endregion // Library-Defined Methods

#region Properties
	public override void FillElementList(ObjectHashTable ElementList)
	{
		// Element name is "Function Number (Requester)"
		ElementList.Add("Function Number (Requester)",this);		
	}

	/// <summary>
	/// Needs 3 positions. It completes ReqID by ORing the raw value into the bits the bus and
	/// device fields leave clear.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesAvailable = data.Length - dataPtr;
		fieldData.RawLength = 3;

		// Verify the length can fit the requirements.
		if(!ignoreBufferUnderrun && bytesAvailable < fieldData.RawLength)
			return false; // not enough data to fully evaluate
		
		// Set the new field value.
		
		fieldData.SetField(data,mask,dataPtr);

		// Increment the data pointer
		dataPtr = dataPtr + fieldData.RawLength;
		// Completing the example: function 3 gives 0x1228 | 0x3 = 0x122B as the final ReqID.
		valid = true;
		// Used in following fields
		TheVariables.ReqID |= (uint)GlobalFunctions.ToUlong(fieldData.RawValue);
		
		// No check on the function value.
		fieldData.Error = "";
		// Set value description
		fieldData.ValueDescription = "";		
		return true;
	}
	
	public override FieldInformation GetFieldInformation()
	{
		return fi;
	}




/// <summary>
/// Structure entry only.
/// </summary>
public override ArrayList GetProtocolStructure()
{
	ArrayList visuals = new ArrayList();
	visuals.Add(new DataTransport(8473285500738928777,"Function Number (Requester)",DisplayLocations.both,DisplayAlignment.Left));

	return visuals;
}

#endregion // Properties


}
#endregion

#region Protocol Group Elem3Elem18Elem0
/// <summary>
/// Same combined-entry pattern as Completer ID, but Execute never assigns RawValue here, so the
/// displayed value comes from SetField alone.
/// </summary>
public class Elem3Elem18Elem0 : Group	// Requester ID
{
#region Global fields
/// <summary>
/// Combined display entry sized each Execute to the span the three children read.
/// </summary>
private DataTransport fieldData;
#endregion // Global fields

#region Library-Defined Methods
public Elem3Elem18Elem0(Variables theVariables) : base(8473285500738928774, theVariables) //Element
{
	// Id shared with the base call and GetProtocolStructure.
	fieldData = new DataTransport(8473285500738928774,"Requester ID",DisplayLocations.both,DisplayAlignment.Left);
	fieldData.DisplayType = DisplayTypes.Hex;

	// Order is required: bus resets ReqID, device and function then OR into it.
	Elems = new Element[3];
	Elems[0] = new Elem3Elem18Elem0Elem0(theVariables); // Bus Number (Requester)
	
	Elems[1] = new Elem3Elem18Elem0Elem1(theVariables); // Device Number (Requester)
	
	Elems[2] = new Elem3Elem18Elem0Elem2(theVariables); // Function Number (Requester)
	
}
#endregion // Library-Defined Methods

	#region Properties
	/// <summary>
	/// Format setting forwards to the combined entry.
	/// </summary>
	public override DisplayTypes DisplayFormat
	{get{return fieldData.DisplayType;} set{fieldData.DisplayType = value;}}

	/// <summary>
	/// New description on each call, with Length taken from the last consumed span.
	/// </summary>
	public override FieldInformation GetFieldInformation()
	{
		FieldInformation fi = new FieldInformation();
		fi.Variability = FieldInformation.FieldVariability.User;
		fi.Length = (ushort)fieldData.RawLength;
		fi.Visibility = DisplayLocations.both;
		return fi;
	}
	#endregion

	#region Methods
	/// <summary>
	/// Runs bus, device and function in turn, stopping at the first failure, then sizes the
	/// combined entry to what was read.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,
		ref int dataPtr,bool ignoreBufferUnderrun)
	{
		// clear valid flag for data transport
		valid = false;

		// local variables for dataPtr for later decisions
		int localOldDataPtr = dataPtr; 

		// Becomes false at the first failing child and is returned unchanged.
		bool allteven = true;
		
		foreach(Element e in Elems)		
		{
			// Call the local elements.
			if(!e.Execute(data,mask,ref dataPtr,ignoreBufferUnderrun))
			{
				allteven = false;
				break;
			}
		}

		// Example: 8 + 5 + 3 consumed positions make RawLength 16. If the device field fails, the
		// span is 8 and only the bus bits are shown.
		if(localOldDataPtr != dataPtr) // something has changed here!
		{
				valid = true;
				fieldData.RawLength = (dataPtr - localOldDataPtr);
				fieldData.Error = "";		
				// Copies the combined span from where the group started.
				fieldData.SetField(data,mask,localOldDataPtr);	
				valid = true;		
		}
		else valid = false;

		// Clears the error on both branches.
		fieldData.Error = "";

		return allteven;
		
	}
	
	/// <summary>
	/// Registers "Requester ID" for this group, then applies the base Group handling.
	/// </summary>
	public override void FillElementList(ObjectHashTable ElementList)
	{
		// Element name is "Requester ID"
		ElementList.Add("Requester ID",this);	// This is the actual element this "Group" class represents.
		base.FillElementList(ElementList);
	}
	
	/// <summary>
	/// Empty unless the last Execute read data. Children are cleared first so repeated calls do not
	/// accumulate entries.
	/// </summary>
	public override ArrayList GetVisual()
	{
		ArrayList visuals = new ArrayList();

		if(valid)
		{
			// Clear the field data's children.
			fieldData.Children.Clear();

			// Iterate through each element, adding it to the data transport child.
			foreach(Element e in Elems)
			{
				// Child visuals appear in decode order under the combined entry.
				fieldData.Children.AddRange(e.GetVisual());
			}

			// Add the fully completed data transport to the visuals.
			visuals.Add(fieldData.Clone());
		}
		return visuals;
	}
	
	/// <summary>
	/// Layout-only view: a new named entry with each child's structure nested under it.
	/// </summary>
	public override ArrayList GetProtocolStructure()
	{
		ArrayList visuals = new ArrayList();
		DataTransport rval;
		rval = new DataTransport(8473285500738928774,"Requester ID",DisplayLocations.both,DisplayAlignment.Left);

		foreach(Element e in Elems)
		{
			rval.Children.AddRange(e.GetProtocolStructure());
		}

		visuals.Add(rval);

		return visuals;
	}
	#endregion // Methods
}
#endregion // Protocol Group Elem3Elem18Elem0

#region Field 3.18.1
/// <summary>
/// Eight-position field with no value checks and no shared-state updates.
/// </summary>
public class Elem3Elem18Elem1 : Field	// Tag
{
#region Global fields

#endregion // Global fields

#region Private fields
/// <summary>
/// Fixed description with Length 8.
/// </summary>
private FieldInformation fi;
#endregion // Private fields

#region Library-Defined Methods
	public Elem3Elem18Elem1(Variables theVariables) : base(8473285500738928778,theVariables) //Element
	{
	// Initialize the Data Transport
	fieldData = new DataTransport(8473285500738928778,"Tag",DisplayLocations.both,DisplayAlignment.Left);
	DisplayFormat = (DisplayTypes)0;

	// Length 8 is not above 64, so the three-entry display list is the one set.
	fi = new FieldInformation();
	fi.Variability = FieldInformation.FieldVariability.User;
	int index = 0;
	fi.Length = 8;
	fi.Visibility = DisplayLocations.both;
	index++;
	// Display Types are based on length
		if (fi.Length > 64)
		{
			fi.SupportedDisplayTypes = new DisplayTypes[2]{DisplayTypes.Hex,(DisplayTypes)1};
		}
		else
		{
			fi.SupportedDisplayTypes = new DisplayTypes[3]{DisplayTypes.Hex,DisplayTypes.Decimal,(DisplayTypes)1};
		}

	}
#endregion // Library-Defined Methods

#region Properties
	public override void FillElementList(ObjectHashTable ElementList)
	{
		// Element name is "Tag"
		ElementList.Add("Tag",this);		
	}

	/// <summary>
	/// Reads 8 positions; short data returns false with the pointer unchanged unless underrun is
	/// ignored.
	/// </summary>
	public override bool Execute(byte[] data,byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
	{
		valid = false;
		int bytesAvailable = data.Length - dataPtr;
		fieldData.RawLength = 8;

		// Verify the length can fit the requirements.
		if(!ignoreBufferUnderrun && bytesAvailable < fieldData.RawLength)
			return false; // not enough data to fully evaluate
		
		// Set the new field value.
		
		fieldData.SetField(data,mask,dataPtr);

		// Increment the data pointer
		dataPtr = dataPtr + fieldData.RawLength;
		// Reached only after reading; the error and description are cleared and true is returned.
		valid = true;
		fieldData.Error = "";		fieldData.ValueDescription = "";		
		return true;
	}
	
	public override FieldInformation GetFieldInformation()
	{
		return fi;
	}




/// <summary>
/// Structure entry holding the id and name only.
/// </summary>
public override ArrayList GetProtocolStructure()
{
	ArrayList visuals = new ArrayList();
	visuals.Add(new DataTransport(8473285500738928778,"Tag",DisplayLocations.both,DisplayAlignment.Left));

	return visuals;
}

#endregion // Properties


}
#endregion

/// <summary>
/// Static value matcher; the private constructor keeps it from being instantiated, so only Check is
/// used.
/// </summary>
public sealed class Elem3Elem18Elem2Value1
{
	private Elem3Elem18Elem2Value1() {}

	/// <summary>
	/// True only for a one-byte value equal to 32 while RoutingType is 4. A null array throws when
	/// Length is read.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		// Multi-byte or empty values fail here. Example: {32, 0} is false before the byte is even
		// compared.
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 32;
		// The routing condition is applied after the byte test. Example: {32} with RoutingType 0
		// returns false.
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 4;
		// The block is empty, so the result is just the combined test above.
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value2
{
	private Elem3Elem18Elem2Value2() {}

	/// <summary>
	/// One byte equal to 33 with RoutingType 4. Example: {33} and RoutingType 4 gives true; {34}
	/// gives false.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 33;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 4;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value3
{
	private Elem3Elem18Elem2Value3() {}

	/// <summary>
	/// One byte equal to 34 with RoutingType 4; any other length returns false.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 34;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 4;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value4
{
	private Elem3Elem18Elem2Value4() {}

	/// <summary>
	/// One byte equal to 35 with RoutingType 4.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 35;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 4;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value5
{
	private Elem3Elem18Elem2Value5() {}

	/// <summary>
	/// One byte equal to 36 with RoutingType 4.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 36;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 4;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value6
{
	private Elem3Elem18Elem2Value6() {}

	/// <summary>
	/// One byte equal to 37 with RoutingType 4.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 37;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 4;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value7
{
	private Elem3Elem18Elem2Value7() {}

	/// <summary>
	/// One byte equal to 38 with RoutingType 4.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 38;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 4;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value8
{
	private Elem3Elem18Elem2Value8() {}

	/// <summary>
	/// One byte equal to 39 with RoutingType 4.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 39;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 4;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value9
{
	private Elem3Elem18Elem2Value9() {}

	/// <summary>
	/// One byte equal to 20, still tied to RoutingType 4 like the checkers above.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 20;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 4;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value10
{
	private Elem3Elem18Elem2Value10() {}

	/// <summary>
	/// One byte equal to 24, but with RoutingType 0. Example: {24} under RoutingType 4 is false.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 24;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 0;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value11
{
	private Elem3Elem18Elem2Value11() {}

	/// <summary>
	/// One byte equal to 25 with RoutingType 3.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 25;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 3;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value12
{
	private Elem3Elem18Elem2Value12() {}

	/// <summary>
	/// One byte equal to 27 with RoutingType 5.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 27;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 5;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value13
{
	private Elem3Elem18Elem2Value13() {}

	/// <summary>
	/// One byte equal to 48 with RoutingType 0.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 48;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 0;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value14
{
	private Elem3Elem18Elem2Value14() {}

	/// <summary>
	/// One byte equal to 49 with RoutingType 0.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 49;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 0;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value15
{
	private Elem3Elem18Elem2Value15() {}

	/// <summary>
	/// One byte equal to 51 with RoutingType 0.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 51;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 0;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value16
{
	private Elem3Elem18Elem2Value16() {}

	/// <summary>
	/// One byte equal to 0 with RoutingType 3. An empty array fails the length test rather than
	/// matching 0.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 0;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 3;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
public sealed class Elem3Elem18Elem2Value17
{
	private Elem3Elem18Elem2Value17() {}

	/// <summary>
	/// One byte equal to 80 with RoutingType 4. As in every checker here, the routing test runs
	/// even after the byte test fails, but the AND keeps the result false.
	/// </summary>
	public static bool Check(byte[] valueToBeChecked,Variables TheVariables)
	{
		bool definedValueMatchesForThisValueName = (valueToBeChecked.Length == 1);
		if (definedValueMatchesForThisValueName)
		    definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && valueToBeChecked[0] == 80;
		definedValueMatchesForThisValueName = definedValueMatchesForThisValueName && TheVariables.RoutingType == 4;
		if (definedValueMatchesForThisValueName)
		{
		}


        return definedValueMatchesForThisValueName;
      
	}
}
}
