/*
 * Reads the 3-long Traffic Class field and keeps its raw value, with no validation and no
 * description. Execute reads it whatever Variables holds and advances dataPtr by 3.
 * GetFieldInformation returns the metadata built in the constructor, and GetProtocolStructure
 * returns a fresh descriptor with the same id and name. No value is flagged, so every value from 0
 * to 7 is shown without error text.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
using System.Collections;

public class Elem3Elem9 : Field
{
  private FieldInformation fi;

  public Elem3Elem9(Variables theVariables):base(8473285500738928741ul, theVariables)
  {
    fieldData= new DataTransport(8473285500738928741ul, "Traffic Class", DisplayLocations.both, DisplayAlignment.Left);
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
    ElementList.Add("Traffic Class", this);
  }

  public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
  {
    // Reset first, so an underrun leaves the field invalid.
    valid = false;  

    int dataLeft = data.Length - dataPtr;
    fieldData.RawLength = 3;

    if (!ignoreBufferUnderrun) {
      // For example, dataPtr 14 on a 16-element buffer leaves 2 elements, fewer than 3, so the
      // call returns false and dataPtr does not move.
      if (dataLeft < fieldData.RawLength)
        return false; //Error
    }

    fieldData.SetField(data, mask, dataPtr);
    // Moves the shared cursor so the next field starts 3 elements further on.
    dataPtr+= fieldData.RawLength;

    valid = true;

    // Both are cleared on every read, since this field sets neither.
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
    // A new object on each call, separate from fieldData.
    protocolStructure.Add(new DataTransport(8473285500738928741ul, 
                                                    "Traffic Class", 
                                                    DisplayLocations.both,
                                                    DisplayAlignment.Left));
    return protocolStructure;
  }

}
}
