/*
 * Decodes the 1-long TLP poisoned flag, reports an error when it is set and labels the value false
 * or true. Execute reads the field at dataPtr and advances the cursor. It tests the raw value
 * first for the error text, then against Elem3Elem12Value1 and Elem3Elem12Value2 for the
 * description. Unlike the digest checks, these checks write nothing to Variables, so this field
 * leaves no shared state behind.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
using System.Collections;

/// <summary>
/// Matches a raw value of one element equal to 0. Its Variables argument is never read.
/// </summary>
public sealed class Elem3Elem12Value1
{
  private Elem3Elem12Value1() {}

  public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
  {
    bool result;

    result = (valueToBeChecked.Length == 1);
    if (result)
      result &= (valueToBeChecked[0] == 0);
    result = result && true;

    return result;
  }
} //End Of Class Elem3Elem12Value1

/// <summary>
/// Matches a raw value of one element equal to 1, with the same length test as Elem3Elem12Value1.
/// </summary>
public sealed class Elem3Elem12Value2
{
  private Elem3Elem12Value2() {}

  public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
  {
    bool result;

    result = (valueToBeChecked.Length == 1);
    if (result)
      result &= (valueToBeChecked[0] == 1);
    result = result && true;

    return result;
  }
} //End Of Class Elem3Elem12Value2


public class Elem3Elem12 : Field
{
  private FieldInformation fi;

  public Elem3Elem12(Variables theVariables):base(8473285500738928746ul, theVariables)
  {
    fieldData= new DataTransport(8473285500738928746ul, "TLP poisoned", DisplayLocations.both, DisplayAlignment.Left);
    DisplayFormat = DisplayTypes.Binary;

    fi = new FieldInformation();
    uint index = 0;
    fi.Variability = FieldInformation.FieldVariability.User;
    fi.KnownValues = new FieldInformation.KnownValueType[2];
    fi.Length = 1;
    fi.Visibility = DisplayLocations.both;
    index++;
    // Each known value pairs its display text with a one-byte value and the field's length.
    fi.KnownValues[0] = new FieldInformation.KnownValueType("false", new byte[] {0}, 109, fi.Length);
    fi.KnownValues[1] = new FieldInformation.KnownValueType("true", new byte[] {1}, 110, fi.Length);
    // At 1 bit this is never over 64, so Decimal is always offered.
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
    ElementList.Add("TLP poisoned", this);
  }

  public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
  {
    valid = false;  

    int dataLeft = data.Length - dataPtr;
    fieldData.RawLength = 1;

    if (!ignoreBufferUnderrun) {
      if (dataLeft < fieldData.RawLength)
        return false; //Error
    }

    // Copies the field from data under mask, starting at the cursor.
    fieldData.SetField(data, mask, dataPtr);
    dataPtr+= fieldData.RawLength;

    valid = true;

    fieldData.Error = "";
    // The error is set before the description. A poisoned packet therefore ends with the error
    // text and the description true, and the field remains valid.
    if (GlobalFunctions.ToUlong(fieldData.RawValue) == 1) 
      fieldData.Error += "Packet marked poisoned\n";
    // Cleared so that a value matching neither check ends with no description.
    fieldData.ValueDescription = "";
    if (Elem3Elem12Value1.Check(fieldData.RawValue, TheVariables)) {
      fieldData.ValueDescription = "false";
      return true;
    }
    if (Elem3Elem12Value2.Check(fieldData.RawValue, TheVariables)) {
      fieldData.ValueDescription = "true";
      return true;
    }

    // Reached only when neither check matches.
    return true;
  }

  public override FieldInformation GetFieldInformation()
  {
    return fi;
  }

  public override ArrayList GetProtocolStructure()
  {
    ArrayList protocolStructure = new ArrayList();
    protocolStructure.Add(new DataTransport(8473285500738928746ul, 
                                                    "TLP poisoned", 
                                                    DisplayLocations.both,
                                                    DisplayAlignment.Left));
    return protocolStructure;
  }

}
}
