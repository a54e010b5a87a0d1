/*
 * Decodes a 3-long routing field, but only when TypeA in the shared Variables is 2. Otherwise
 * Execute returns true without consuming data. When the field is read, its value is stored in
 * Variables.RoutingType for code that runs later. The value is then described by trying
 * Elem3Elem5Value1 through Elem3Elem5Value6 in order, and the first Check that returns true picks
 * the text. The constructor lists six known values, 0 to 5, with the same texts the matching
 * branches set.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
using System.Collections;

public class Elem3Elem5 : Field
{
  private FieldInformation fi;

  public Elem3Elem5(Variables theVariables):base(8473285500738928731ul, theVariables)
  {
    fieldData= new DataTransport(8473285500738928731ul, "Routing Mechanism", DisplayLocations.both, DisplayAlignment.Left);
    DisplayFormat = DisplayTypes.Binary;

    fi = new FieldInformation();
    uint index = 0;
    fi.Variability = FieldInformation.FieldVariability.User;
    // Six entries, indexed 0 to 5, each pairing a display text with a one-byte value.
    fi.KnownValues = new FieldInformation.KnownValueType[6];
    fi.Length = 3;
    fi.Visibility = DisplayLocations.both;
    index++;
    fi.KnownValues[0] = new FieldInformation.KnownValueType("Routed to Root Complex", new byte[] {0}, 94, fi.Length);
    fi.KnownValues[1] = new FieldInformation.KnownValueType("Routed by Address", new byte[] {1}, 95, fi.Length);
    fi.KnownValues[2] = new FieldInformation.KnownValueType("Routed by ID", new byte[] {2}, 96, fi.Length);
    fi.KnownValues[3] = new FieldInformation.KnownValueType("Broadcast from Root Complex", new byte[] {3}, 97, fi.Length);
    fi.KnownValues[4] = new FieldInformation.KnownValueType("Local", new byte[] {4}, 98, fi.Length);
    fi.KnownValues[5] = new FieldInformation.KnownValueType("Gathered and routed to Root Complex", new byte[] {5}, 99, fi.Length);
    // Fields longer than 64 bits cannot be shown as Decimal; at 3 bits the else branch always applies.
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
    ElementList.Add("Routing Mechanism", this);
  }

  public override bool Execute(byte[] data, byte[] mask,ref int dataPtr, bool ignoreBufferUnderrun)
  {
    // Set before the TypeA test, so a skipped field reports valid false.
    valid = false;  

    int dataLeft = data.Length - dataPtr;
    fieldData.RawLength = 3;

    // Skipped packets leave dataPtr, RoutingType and the old Error and ValueDescription unchanged.
    if (TheVariables.TypeA != 2) return true;

    if (!ignoreBufferUnderrun) {
      // For example, 2 elements left is less than 3, so Execute returns false before RoutingType
      // is written.
      if (dataLeft < fieldData.RawLength)
        return false; //Error
    }

    fieldData.SetField(data, mask, dataPtr);
    dataPtr+= fieldData.RawLength;

    valid = true;
    // Written before the checks, so RoutingType holds the raw value even when no description
    // matches. For example, raw 010 stores 2.
    TheVariables.RoutingType = (uint)GlobalFunctions.ToUlong(fieldData.RawValue);

    fieldData.Error = "";
    // Cleared so that a value no check accepts ends with an empty description.
    fieldData.ValueDescription = "";
    // The first check that returns true sets the description and ends the call. Later checks are
    // not run.
    if (Elem3Elem5Value1.Check(fieldData.RawValue, TheVariables)) {
      fieldData.ValueDescription = "Routed to Root Complex";
      return true;
    }
    if (Elem3Elem5Value2.Check(fieldData.RawValue, TheVariables)) {
      fieldData.ValueDescription = "Routed by Address";
      return true;
    }
    if (Elem3Elem5Value3.Check(fieldData.RawValue, TheVariables)) {
      fieldData.ValueDescription = "Routed by ID";
      return true;
    }
    if (Elem3Elem5Value4.Check(fieldData.RawValue, TheVariables)) {
      fieldData.ValueDescription = "Broadcast from Root Complex";
      return true;
    }
    if (Elem3Elem5Value5.Check(fieldData.RawValue, TheVariables)) {
      fieldData.ValueDescription = "Local";
      return true;
    }
    if (Elem3Elem5Value6.Check(fieldData.RawValue, TheVariables)) {
      fieldData.ValueDescription = "Gathered and routed to Root Complex";
      return true;
    }

    // Reached when no check matches. The field is still valid and RoutingType is already set.
    return true;
  }

  public override FieldInformation GetFieldInformation()
  {
    return fi;
  }

  public override ArrayList GetProtocolStructure()
  {
    ArrayList protocolStructure = new ArrayList();
    protocolStructure.Add(new DataTransport(8473285500738928731ul, 
                                                    "Routing Mechanism", 
                                                    DisplayLocations.both,
                                                    DisplayAlignment.Left));
    return protocolStructure;
  }

}
}
