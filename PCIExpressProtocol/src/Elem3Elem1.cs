using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	#region Field
	/// <summary>
	///	Reserved
	/// Field
	/// </summary>
	public class Elem3Elem1 : Field
	{
		private FieldInformation fi;
		public Elem3Elem1(Variables theVariables) : base(8473285500738928707UL, theVariables)
		{
			fieldData = new DataTransport(8473285500738928707UL, "Reserved", (DisplayLocations.both), (DisplayAlignment.Left));
			DisplayFormat = (DisplayTypes.Binary);
			fi = new FieldInformation();
			fi.Variability = (FieldInformation.FieldVariability.User);
			int FieldItr = 0;	// For Debug
			fi.Length = 1;
			fi.Visibility = (DisplayLocations.both);
			FieldItr++;
			// The length is 1, so the three-format list is always the one used.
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
			ElementList.Add("Reserved", this);
		}
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;				//	Initially the field is invalid.
			int numOfBits = data.Length - dataPtr;
			// Single bit; the underrun check passes as long as one bit remains past dataPtr.
			fieldData.RawLength = 1;
			if (!ignoreBufferUnderrun && (numOfBits < fieldData.RawLength))
			{
				// This means that the available bits are not enough to form a valid field
				// So we shouldn't continue with parsing further
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			valid = true;
			// Reset field's error and description
			fieldData.Error = "";
			// A nonzero reserved bit still decodes as valid and returns true; the problem shows up
			// only as text in Error.
			if (GlobalFunctions.ToUlong(fieldData.RawValue) != 0) fieldData.Error += "Reserved not 0\n";
			fieldData.ValueDescription = "";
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
			dataStructure.Add(new DataTransport(8473285500738928707UL, "Reserved", (DisplayLocations.both), (DisplayAlignment.Left)));
			return dataStructure;
		}
	}
	#endregion
}
