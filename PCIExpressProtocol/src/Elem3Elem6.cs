/*
 * Reads a 3-long field only when Fmt in the shared Variables is 1 and TypeA is 3. For any other
 * pair, Execute returns true without consuming data. When the field is read, it advances dataPtr
 * by 3 and keeps the raw value with no validation, no error text and no description. Its metadata
 * and descriptor come from the constructor's FieldInformation and from a fresh DataTransport with
 * the same id.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
using System.Collections;

public class Elem3Elem6 : Field
{
  private FieldInformation fi;

  public Elem3Elem6(Variables theVariables):base(8473285500738928738ul, theVariables)
  {
    fieldData= new DataTransport(8473285500738928738ul, "Signaling Packet Messages", DisplayLocations.both, DisplayAlignment.Left);
    DisplayFormat = DisplayTypes.Binary;

    fi = new FieldInformation();
    uint index = 0;
    fi.Variability = FieldInformation.FieldVariability.User;
    fi.Length = 3;
    fi.Visibility = DisplayLocations.both;
    index++;
    // At 3 bits this is never over 64, so Decimal is always offered.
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
    ElementList.Add("Signaling Packet Messages", this);
  }

  public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
  {
    // Set before the tests, so a skipped field reports valid false.
    valid = false;  

    int dataLeft = data.Length - dataPtr;
    fieldData.RawLength = 3;

    // Both tests must pass. For example, Fmt 1 with TypeA 2 is skipped, and dataPtr stays where it
    // was.
    if (TheVariables.Fmt != 1) return true;
    if (TheVariables.TypeA != 3) return true;

    if (!ignoreBufferUnderrun) {
      // For example, 2 elements left is less than 3, so the call returns false.
      if (dataLeft < fieldData.RawLength)
        return false; //Error
    }

    fieldData.SetField(data, mask, dataPtr);
    // Moves the shared cursor past this field for the next one.
    dataPtr+= fieldData.RawLength;

    valid = true;

    // Cleared only on a read. A skip leaves the text from an earlier call in place.
    fieldData.Error = "";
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
    protocolStructure.Add(new DataTransport(8473285500738928738ul, 
                                                    "Signaling Packet Messages", 
                                                    DisplayLocations.both,
                                                    DisplayAlignment.Left));
    return protocolStructure;
  }

}
}
