/*
 * Reads a 10-long field only for the packet kinds picked by Fmt and TypeB in the shared Variables,
 * and reports an error when it is nonzero. For every other combination, Execute returns true
 * without touching the data or moving dataPtr, so this field takes no space in that packet. When
 * it is read, the cursor advances by 10 and any error text is written onto fieldData.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
using System.Collections;

public class Elem3Elem15 : Field
{
  private FieldInformation fi;

  public Elem3Elem15(Variables theVariables):base(8473285500738928751ul, theVariables)
  {
    fieldData= new DataTransport(8473285500738928751ul, "Reserved", DisplayLocations.both, DisplayAlignment.Left);
    DisplayFormat = DisplayTypes.Binary;

    fi = new FieldInformation();
    uint index = 0;
    fi.Variability = FieldInformation.FieldVariability.User;
    fi.Length = 10;
    fi.Visibility = DisplayLocations.both;
    index++;
    // At 10 bits this is never over 64, so Decimal is always offered.
    if (fi.Length > 64) {
      fi.SupportedDisplayTypes = new DisplayTypes[2] {
                                                       0,
                                                       DisplayTypes.Binary
                                                     };
    }
    else {
      fi.SupportedDisplayTypes = new DisplayTypes[3] {
                                                       0,
                                                       DisplayTypes.Decimal,
                                                       DisplayTypes.Binary
                                                     };
    }
  }

  public override void FillElementList(ObjectHashTable ElementList)
  {
    ElementList.Add("Reserved", this);
  }

  public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
  {
    // Set before the skip test, so a skipped field reports valid false.
    valid = false;  

    int dataLeft = data.Length - dataPtr;
    fieldData.RawLength = 10;

    // The field is read only when Fmt is below 2 and both bits of 10 are set in TypeB, or when Fmt
    // is 1 and bit 16 is set. For example, Fmt 0 with TypeB 10 is read, while Fmt 2 with TypeB 16
    // is skipped.
    if ((TheVariables.Fmt >= 2 || 
         (TheVariables.TypeB & 10) != 10) &&
        (TheVariables.Fmt != 1 || 
         (TheVariables.TypeB & 16) != 16)) 
      return true;

    if (!ignoreBufferUnderrun) {
      // For example, 6 elements left is less than 10, so the call returns false.
      if (dataLeft < fieldData.RawLength)
        return false; //Error
    }

    fieldData.SetField(data, mask, dataPtr);
    dataPtr+= fieldData.RawLength;

    valid = true;

    fieldData.Error = "";
    // Any nonzero value in the 10 elements adds the error, but the field stays valid.
    if (GlobalFunctions.ToUlong(fieldData.RawValue) != 0) 
      fieldData.Error += "Length field must be 0 for TLPs without data\n";
    fieldData.ValueDescription = "";

    return true;
  }

  public override FieldInformation GetFieldInformation()
  {
    return fi;
  }

  public override ArrayList GetProtocolStructure()
  {
    ArrayList protocolStructure = new ArrayList();
    protocolStructure.Add(new DataTransport(8473285500738928751ul, 
                                                    "Reserved", 
                                                    DisplayLocations.both,
                                                    DisplayAlignment.Left));
    return protocolStructure;
  }

}
}
