/*
 * Reads a 64-unit reserved field whose content is stored but never checked or named.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
    public class Elem3Elem18Elem3Elem0 : Field
    {
        /// <summary>
        /// Built once in the constructor and returned as the same instance by GetFieldInformation.
        /// </summary>
        FieldInformation fi;
        public Elem3Elem18Elem3Elem0(Variables theVariables)
            : base(8473285500738928807uL, theVariables)
        {
            fieldData = new DataTransport(8473285500738928807uL, "Reserved", DisplayLocations.both, DisplayAlignment.Left);
            DisplayFormat = DisplayTypes.Hex;
            fi = new FieldInformation();
            fi.Variability = FieldInformation.FieldVariability.User;
            int i = 0;
            fi.Length = 64;
            fi.Visibility = DisplayLocations.both;
            i++;

            // A length of exactly 64 is not greater than 64, so Decimal display stays available.
            if (fi.Length > 64)
            {
                fi.SupportedDisplayTypes = new DisplayTypes[2] { DisplayTypes.Hex, DisplayTypes.Binary };
            }
            else
            {
                fi.SupportedDisplayTypes = new DisplayTypes[3] { DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary };
            }
        }

        /// <summary>
        /// Registered under "Reserved", the label also given to fieldData and to
        /// GetProtocolStructure.
        /// </summary>
        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Reserved", this);
        }

        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
        {

            valid = false;
            int dataLegth = data.Length - dataPtr;

            // Fixed width of 64. On success dataPtr advances by exactly this amount.
            fieldData.RawLength = 64;

            // An underrun returns false with valid false and dataPtr unchanged. With
            // ignoreBufferUnderrun true, the read proceeds even if fewer than 64 positions remain.
            if (!ignoreBufferUnderrun)
            {
                if (dataLegth < fieldData.RawLength)
                {
                    return false;
                }
            }

            fieldData.SetField(data, mask, dataPtr);
            dataPtr += fieldData.RawLength;

            // Any content is accepted. Error and description are reset so earlier decodes leave no
            // trace.
            valid = true;
            fieldData.Error = "";
            fieldData.ValueDescription = "";
            return true;
        }

        public override FieldInformation GetFieldInformation()
        {
            return fi;
        }

        /// <summary>
        /// Builds a fresh DataTransport on each call, separate from the fieldData that Execute
        /// fills.
        /// </summary>
        public override System.Collections.ArrayList GetProtocolStructure()
        {
            System.Collections.ArrayList temp = new System.Collections.ArrayList();
            temp.Add(new DataTransport(8473285500738928807uL, "Reserved", DisplayLocations.both, DisplayAlignment.Left));
            return temp;
        }
    }
}
