/*
 * Groups the requester bus, device and function fields into one Requester ID entry. Execute runs
 * the three children in order on the shared pointer, then covers the span they consumed with its
 * own transport. The display therefore shows one combined value, and GetVisual nests the children
 * under it. GetFieldInformation reports that span's width, which is only known after an Execute.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses {
    using System.Collections;

    public class Elem3Elem17Elem0 : Group {
        /// <summary>
        /// Holds the combined span of the three children. Its RawLength is set by Execute, so
        /// GetFieldInformation reports the width from the most recent run.
        /// </summary>
        private DataTransport fieldData;
        public Elem3Elem17Elem0(Variables theVariables) : base(8473285500738928754UL, theVariables) {
            fieldData = new DataTransport(8473285500738928754UL, "Requester ID", DisplayLocations.both, DisplayAlignment.Left);
            fieldData.DisplayType = DisplayTypes.Hex;
            // Order matters here. Each child reads at the position the previous one advanced to,
            // and together they build ReqID on the shared Variables in this order.
            Elems = new Element[3]{new Elem3Elem17Elem0Elem0(theVariables), new Elem3Elem17Elem0Elem1(theVariables), new Elem3Elem17Elem0Elem2(theVariables)};
        }

        public override DisplayTypes DisplayFormat {
            get => fieldData.DisplayType;
            set => fieldData.DisplayType = value;
        }

        public override FieldInformation GetFieldInformation() {
            FieldInformation fieldInfo = new FieldInformation();
            fieldInfo.Variability = FieldInformation.FieldVariability.User;
            fieldInfo.Length = (ushort)fieldData.RawLength;
            fieldInfo.Visibility = DisplayLocations.both;
            return fieldInfo;
        }
        /// <summary>
        /// Stops at the first child that fails and returns false, but still records any span
        /// already consumed.
        /// </summary>
        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun) {
            valid = false;
            int localPtr = dataPtr;
            bool RetVal = true;
            foreach (Element e in Elems) {
                if (!e.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun)) {
                    RetVal = false;
                    break;
                }
            }
            // valid depends only on whether the pointer moved, not on RetVal. With widths 8, 5 and
            // 3 the span is 16; if the device field fails after the bus field reads, the span is
            // 8.
            if (localPtr != dataPtr) {
                valid = true;
                fieldData.RawLength = dataPtr - localPtr;
                fieldData.Error = "";
                fieldData.SetField(data, mask, localPtr);
                valid = true;
            } else valid = false;
            fieldData.Error = "";
            return RetVal;
        }

        public override void FillElementList(ObjectHashTable ElementList) {
            ElementList.Add("Requester ID", this);
            base.FillElementList(ElementList);
        }
        public override ArrayList GetVisual() {
            ArrayList ret = new ArrayList();
            if (valid) {
                // Children are cleared and rebuilt on each call so repeated calls do not duplicate
                // entries. Nothing is returned when the last Execute consumed no input.
                fieldData.Children.Clear();
                foreach(Element e in Elems) {
                    fieldData.Children.AddRange(e.GetVisual());
                }           
                ret.Add(fieldData.Clone());
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh template with each child's template nested under it, independent of any
        /// parsed data.
        /// </summary>
        public override ArrayList GetProtocolStructure() {
            ArrayList ret = new ArrayList();
            DataTransport holder = new DataTransport(8473285500738928754UL, "Requester ID", DisplayLocations.both, DisplayAlignment.Left);
            foreach (Element e in Elems) {
                holder.Children.AddRange(e.GetProtocolStructure());
            }
            ret.Add(holder);
            return ret;
        }
    }
}
