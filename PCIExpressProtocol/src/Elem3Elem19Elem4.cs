/*
 * Decodes the Requester ID as a group of three child fields: bus, device and function. It also
 * keeps its own summary transport that covers every unit those children consumed. Execute runs the
 * children, then sizes fieldData to the span they consumed and fills it from the start position.
 * GetVisual nests the children's visuals under a clone of that summary, and GetFieldInformation
 * reports the length measured by the most recent Execute.
 */
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem19Elem4 : Group
	{	
		private DataTransport fieldData;
		
		public override FieldInformation GetFieldInformation()
		{
			FieldInformation fi; 
			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			// The length is computed on each call from the last Execute, so it changes with what
			// that decode consumed.
			fi.Length = (ushort)fieldData.RawLength;
			fi.Visibility = DisplayLocations.both;
			return fi;
		}
		
		public Elem3Elem19Elem4(Variables theVariables):base(0x75972845000300C1, theVariables)
		{
			fieldData = new DataTransport(0x75972845000300C1, "Requester ID", DisplayLocations.both, DisplayAlignment.Left);
			fieldData.DisplayType = DisplayTypes.Hex;
			Elems = new Element[]{
				new Elem3Elem19Elem4Elem0(theVariables),new Elem3Elem19Elem4Elem1(theVariables),new Elem3Elem19Elem4Elem2(theVariables)
				
			};
		}
		
		/// <summary>
		/// DisplayFormat reads and writes the summary transport's display type, which the
		/// constructor sets to Hex.
		/// </summary>
		public override DisplayTypes DisplayFormat
		{
			get {
				return fieldData.DisplayType;
			}
			set {
				fieldData.DisplayType = value;
			}
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int start = dataPtr;
			bool retval = true;
			foreach (Element element in Elems) {
				// A failing child stops the loop. Units already consumed by earlier children are
				// still captured below.
				if (!element.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun)) {
					retval = false;
					break;
				}
			}
			// When all three children succeed, 8 + 5 + 3 units give RawLength 16, read from start.
			if (start != dataPtr) {
				valid = true;
				fieldData.RawLength = dataPtr - start;
				fieldData.Error = "";
				fieldData.SetField(data, mask, start);
				valid = true;
			} else
				valid = false;
			fieldData.Error = "";
			return retval;
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Requester ID", this);
			// The group name is registered first, then the base class adds its own entries.
			base.FillElementList(ElementList);
		}
		
		public override ArrayList GetVisual()
		{
			ArrayList retval = new ArrayList();
			// Nothing is returned when no units were consumed. The children list is cleared first
			// so that repeated calls don't pile up entries.
			if (valid == true) {
				fieldData.Children.Clear();
				foreach (Element element in Elems) 
					fieldData.Children.AddRange(element.GetVisual());
				// A clone is returned rather than fieldData itself, because the next Execute
				// reuses fieldData.
				retval.Add(fieldData.Clone());
			}
			return retval;
		}
		
		public override ArrayList GetProtocolStructure()
		{
			ArrayList retval = new ArrayList();
			DataTransport newTransport = new DataTransport(0x75972845000300C1, "Requester ID", DisplayLocations.both, DisplayAlignment.Left);
			foreach (Element element in Elems) 
				newTransport.Children.AddRange(element.GetProtocolStructure());
			retval.Add(newTransport);
			return retval;
		}
	} // end public class Elem3Elem19Elem4
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
