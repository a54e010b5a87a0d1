using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	#region Field
	/// <summary>
	///	Sequence Number
	/// Field
	/// </summary>
	public class Elem3Elem0 : Field
	{
		private FieldInformation fi;
		/// <summary>
		/// Field ids are 64-bit keys passed to the base and repeated in the DataTransport objects
		/// below; they must stay equal for this field to be matched with its structure entry.
		/// </summary>
		public Elem3Elem0(Variables theVariables) : base(8473285500738928706UL, theVariables)
		{
			fieldData = new DataTransport(8473285500738928706UL, "Sequence Number", (DisplayLocations.both), (DisplayAlignment.Left));
			DisplayFormat = (DisplayTypes.Hex);
			fi = new FieldInformation();
			fi.Variability = (FieldInformation.FieldVariability.User);
			int FieldItr = 0;	// For Debug
			fi.Length = 16;
			fi.Visibility = (DisplayLocations.both);
			FieldItr++;
			// The length here is fixed at 16, so only the else branch runs; the test keeps the
			// same shape as the other fields.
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
			ElementList.Add("Sequence Number", this);
		}
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;				//	Initially the field is invalid.
			// The pointer and the lengths are counted in bits, so this treats each element of data
			// as one bit.
			int numOfBits = data.Length - dataPtr;
			fieldData.RawLength = 16;
			// With ignoreBufferUnderrun set, the field is decoded even when fewer than 16 bits
			// remain.
			if (!ignoreBufferUnderrun && (numOfBits < fieldData.RawLength))
			{
				// This means that the available bits are not enough to form a valid field
				// So we shouldn't continue with parsing further
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			// The caller's pointer moves past the field only on success; on an underrun it is left
			// untouched.
			dataPtr = dataPtr + fieldData.RawLength;
			valid = true;
			// Records where the 16 bits of this field started, as stored in LCRCBegin; with
			// dataPtr at 40 after the advance, this is 24.
			TheVariables.LCRCBegin = dataPtr - 16;
			// Reset field's error and description
			fieldData.Error = "";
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
			dataStructure.Add(new DataTransport(8473285500738928706UL, "Sequence Number", (DisplayLocations.both), (DisplayAlignment.Left)));
			return dataStructure;
		}
	}
	#endregion
}
