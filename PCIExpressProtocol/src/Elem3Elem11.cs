/*
 * Decodes the 1-long TLP Digest flag and records in the shared Variables whether it is set.
 * Execute reads the field at dataPtr and advances the cursor. It then tries Elem3Elem11Value1 and
 * Elem3Elem11Value2 in turn. Besides naming the value, a matching Check writes Variables.Digest,
 * which code that runs after this field can read. The constructor lists the same two values as
 * known values, so a user can pick one by name.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
using System.Collections;

/// <summary>
/// Matches a raw value of one element equal to 0 and, on a match, sets Digest to false; any other
/// value leaves Digest unchanged.
/// </summary>
public sealed class Elem3Elem11Value1
{
  private Elem3Elem11Value1() {}

  public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
  {
    bool result;

    // A raw value of any other length fails at once, before its first element is read.
    result = (valueToBeChecked.Length == 1);
    if (result)
      result &= (valueToBeChecked[0] == 0);
    result = result && true;
    if (result) {
      TheVariables.Digest = false;
    }

    return result;
  }
} //End Of Class Elem3Elem11Value1

/// <summary>
/// Matches a raw value of one element equal to 1 and, on a match, sets Digest to true.
/// </summary>
public sealed class Elem3Elem11Value2
{
  private Elem3Elem11Value2() {}

  public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
  {
    bool result;

    result = (valueToBeChecked.Length == 1);
    if (result)
      result &= (valueToBeChecked[0] == 1);
    result = result && true;
    if (result) {
      TheVariables.Digest = true;
    }

    return result;
  }
} //End Of Class Elem3Elem11Value2


public class Elem3Elem11 : Field
{
  private FieldInformation fi;

  public Elem3Elem11(Variables theVariables):base(8473285500738928743ul, theVariables)
  {
    fieldData= new DataTransport(8473285500738928743ul, "TLP Digest", DisplayLocations.both, DisplayAlignment.Left);
    DisplayFormat = DisplayTypes.Binary;

    fi = new FieldInformation();
    uint index = 0;
    fi.Variability = FieldInformation.FieldVariability.User;
    // Two entries, one for each value a 1-long field can take.
    fi.KnownValues = new FieldInformation.KnownValueType[2];
    fi.Length = 1;
    fi.Visibility = DisplayLocations.both;
    index++;
    fi.KnownValues[0] = new FieldInformation.KnownValueType("Absent", new byte[] {0}, 106, fi.Length);
    fi.KnownValues[1] = new FieldInformation.KnownValueType("Present", new byte[] {1}, 107, fi.Length);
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
    ElementList.Add("TLP Digest", this);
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

    fieldData.SetField(data, mask, dataPtr);
    dataPtr+= fieldData.RawLength;

    valid = true;

    fieldData.Error = "";
    // Cleared before the checks, so a value that matches neither check ends with an empty
    // description.
    fieldData.ValueDescription = "";
    // The two checks need different values, 0 and 1, so at most one of them matches and Digest is
    // written at most once per call.
    if (Elem3Elem11Value1.Check(fieldData.RawValue, TheVariables)) {
      fieldData.ValueDescription = "Absent";
      return true;
    }
    if (Elem3Elem11Value2.Check(fieldData.RawValue, TheVariables)) {
      fieldData.ValueDescription = "Present";
      return true;
    }

    // Reached only when neither check matches. Digest then keeps whatever it held before this
    // call.
    return true;
  }

  public override FieldInformation GetFieldInformation()
  {
    return fi;
  }

  public override ArrayList GetProtocolStructure()
  {
    ArrayList protocolStructure = new ArrayList();
    protocolStructure.Add(new DataTransport(8473285500738928743ul, 
                                                    "TLP Digest", 
                                                    DisplayLocations.both,
                                                    DisplayAlignment.Left));
    return protocolStructure;
  }

}
}
