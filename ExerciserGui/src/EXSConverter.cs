using System;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Converts legacy exerciser setup XML so that discrete TLP header fields and payload words
	/// become Base64 Header and Payload elements.
	/// </summary>
	public class EXSConverter
	{
		private bool changed = false;

		public EXSConverter()
		{
		}

		/// <summary>
		/// Packs the legacy header fields of one TLPRequest into a 16-byte header, removes those
		/// fields, and sets changed when any was found.
		/// </summary>
		private void fixTLPRequest(XmlDocument doc, XmlNode requestNode)
		{
			// Historic XML fragment names.
			// Often the information in HWControl that is now at the TLPRequest
			// was provided in discrete fragments, e.g.
			//
			//    Format
			//    Type
			//    TC ...
			//
			// These need to be stripped out and the information appropriately
			// converted for the header.

			// Process a legacy TLPRequest node.
			if(requestNode.Name != "TLPRequest")
				return;

			// Header starts as 16 zero bytes, so any field missing from the request stays zero in
			// the encoded header.
			byte[] tlpHdr = new byte[16];
			byte[] payload = null;

			XmlNodeList tlpNodes = requestNode.SelectNodes("*");
			XmlNode[] tlpArray = new XmlNode[tlpNodes.Count];
			for(int i = 0; i < tlpArray.Length; ++i)
				tlpArray[i] = tlpNodes[i];

			foreach(XmlNode n in tlpArray) 
			{
				string name = n.Name;

				switch(name) 
				{
					// Ignore the tags that are no longer in a transaction.  These are
					// left in the document.
					case "BLOCK_RESOURCE":
					case "BLOCK_INTADDR":
					case "BLOCK_PATTERN_TERM":
					case "BLOCK_REPEAT":
					case "BLOCK_WAITREPEAT":
					case "BLOCK_LEN":
						break;

					case "BLOCK_RSVD023":
					{
						// A non-numeric value throws here; ParseEXS catches it and reports the
						// file as unchanged.
						uint val = Convert.ToUInt32(n.InnerText);
						// Clears bits 3..2 and inserts the value, e.g. 2 becomes 2 << 2 = 0x08;
						// higher bits of the value are dropped.
						tlpHdr[2] &= 0xF3;          // ~( 0x03 << 2 )
						tlpHdr[2] |= (byte)(( val & 0x03 ) << 2);
						requestNode.RemoveChild(n);
						changed = true;
					}
						break;

					case "BLOCK_ATTR":
					{
						uint val = Convert.ToUInt32(n.InnerText);
						tlpHdr[2] &= 0xCF;          // ~( 0x03 << 4 )
						tlpHdr[2] |= (byte)(( val & 0x03 ) << 4);
						requestNode.RemoveChild(n);
						changed = true;
					}
						break;

					case "BLOCK_RSVD013":
					{
						tlpHdr[1] &= 0xF0;          // ~ 0x0F
						uint val = Convert.ToUInt32(n.InnerText);
						tlpHdr[1] |= (byte)(val & 0x0F);
						requestNode.RemoveChild(n);
						changed = true;
					}
					break;

					case "BLOCK_TC":
					{
						uint val = Convert.ToUInt32(n.InnerText);
						tlpHdr[1] &= 0x8F;          // ~( 0x07 << 4 )
						tlpHdr[1] |= (byte)(( val & 0x07 ) << 4);
						requestNode.RemoveChild(n);
						changed = true;
					}
						break;

					case "BLOCK_RSVD017":
					{
						uint val = Convert.ToUInt32(n.InnerText);
						tlpHdr[1] &= 0x7F;           // ~( 0x01 << 7 )
						tlpHdr[1] |= (byte)(( val & 0x01 ) << 7);
						requestNode.RemoveChild(n);
						changed = true;
					}
						break;

					case "BLOCK_TYPE":
					{
						uint val = Convert.ToUInt32(n.InnerText);
						// Low five bits hold the type; bits 7..5 are kept for the format and
						// reserved fields.
						tlpHdr[0] &= 0xE0;          // mask
						tlpHdr[0] |= (byte)(val & 0x1F);
						requestNode.RemoveChild(n);
						changed = true;
					}
						break;

					case "BLOCK_FMT":
					{
						uint val = Convert.ToUInt32(n.InnerText);
						tlpHdr[0] &= 0x9F;           // ~( 0x03 << 5 )
						tlpHdr[0] |= (byte)(( val & 0x03 ) << 5);
						requestNode.RemoveChild(n);
						changed = true;
					}
						break;

					case "BLOCK_RSVD007":
					{
						uint val = Convert.ToUInt32(n.InnerText);
						tlpHdr[0] &= 0x7F;           // ~( 0x01 << 7 )
						tlpHdr[0] |= (byte)(( val & 0x01 ) << 7);
						requestNode.RemoveChild(n);
						changed = true;
					}
						break;

					case "BLOCK_BYTES47":
					{
						uint val = Convert.ToUInt32(n.InnerText);
						// Words are stored big-endian: 0x12345678 gives bytes 12 34 56 78 at
						// offsets 4 to 7.
						tlpHdr[4] = (byte)((val & 0xFF000000) >> 24);
						tlpHdr[5] = (byte)((val & 0x00FF0000) >> 16);
						tlpHdr[6] = (byte)((val & 0x0000FF00) >> 8);
						tlpHdr[7] = (byte)(val & 0x000000FF);
						requestNode.RemoveChild(n);
						changed = true;
					}
						break;

					case "BLOCK_BYTES811":
					{
						uint val = Convert.ToUInt32(n.InnerText);
						tlpHdr[8]  = (byte)((val & 0xFF000000) >> 24);
						tlpHdr[9]  = (byte)((val & 0x00FF0000) >> 16);
						tlpHdr[10] = (byte)((val & 0x0000FF00) >> 8);
						tlpHdr[11] = (byte)(val & 0x000000FF);
						requestNode.RemoveChild(n);
						changed = true;
					}
					break;

					case "BLOCK_BYTES1215":
					{
						uint val = Convert.ToUInt32(n.InnerText);
						tlpHdr[12] = (byte)((val & 0xFF000000) >> 24);
						tlpHdr[13] = (byte)((val & 0x00FF0000) >> 16);
						tlpHdr[14] = (byte)((val & 0x0000FF00) >> 8);
						tlpHdr[15] = (byte)(val & 0x000000FF);
						requestNode.RemoveChild(n);
						changed = true;
					}
					break;

					case "BLOCK_4DW_PAYLOAD":
					{
						// Payload exists only when this node is present, so Payload is emitted
						// only then.
						payload = new byte[16];
						string payStr = n.InnerText;
						payStr = payStr.Trim(null);
						string[] pVals = payStr.Split(' ');
						// At most four words are read; extra words are ignored and missing words
						// leave zero bytes.
						for(int i = 0; i < pVals.Length && i < (payload.Length / 4); ++i )
						{
							// Each word must carry a two-character prefix such as "0x", which
							// Substring(2) drops before parsing as hex. A word without it throws,
							// and the whole file is left unchanged.
							uint val = Convert.ToUInt32(pVals[i].Substring(2), 16);
							payload[i*4]   = (byte)((val >> 24) & 0xFF);
							payload[i*4+1] = (byte)((val >> 16 ) & 0xFF);
							payload[i*4+2] = (byte)((val >> 8 ) & 0xFF);
							payload[i*4+3] = (byte)(val & 0xFF);
						}
						requestNode.RemoveChild(n);
						changed = true;
					}
					break;
				}
			}

			// Sort out what to do with TLP Header.
			// These produce HEADER.
			{
				// Header is always added, even if no legacy fields were found, but only a removal
				// marks the document changed.
				XmlElement headerElem = doc.CreateElement("Header");
				headerElem.InnerText = System.Convert.ToBase64String(tlpHdr);
				// Header must be the first child, and Payload follows it directly.
				if(requestNode.ChildNodes.Count > 0)
					requestNode.InsertBefore(headerElem, requestNode.ChildNodes[0]);
				else
					requestNode.AppendChild(headerElem);

				if(payload != null)
				{
					XmlElement payloadElem = doc.CreateElement("Payload");
					payloadElem.InnerText = System.Convert.ToBase64String(payload);
					requestNode.InsertAfter(payloadElem, headerElem);
				}
			}
		}

		/// <summary>
		///  Process an EXS file XML Document which should have the potential
		///  to contain Exercerciser operations.  These can include SendImmediate
		///  and HWChannels.
		/// </summary>
		public bool ParseEXS(string inDoc, out string outDoc)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				// Without a resolver, no external DTDs or entities are fetched while loading.
				doc.XmlResolver = null;

				doc.LoadXml(inDoc);

				// The namespace URI was written as a literal and differs
				// between files, so grab it from the document itself.
				StringWriter os = new StringWriter();
				doc.WriteTo(new XmlTextWriter(os));
				os.Flush();
				string docTemp = os.ToString();
				string uri = "";

				// Default namespace declarations are stripped so the unprefixed XPath queries
				// below match. Only the first declaration's URI is kept and restored.
				Regex re = new Regex("xmlns=\"[^\"]*\"");
				Match m = re.Match(docTemp);
				if(m.Length > 0)
				{
					uri = docTemp.Substring(m.Index, m.Length);
					uri = uri.Substring("xmlns=".Length);
					uri = uri.Replace("\"", "");
				}
				docTemp = re.Replace(docTemp, "");

				// Reload the document after stripping out the namespace information.
				doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(docTemp);

				// ParseEXS the HWChannels.
				changed = false;

				// Only direct TLPRequest children of HWChannel and SendImmediate are converted.
				XmlNodeList tlpNodes = doc.SelectNodes("/exerciser_setup/BlockMemorySetup/HWChannel/*");
				foreach(XmlNode n in tlpNodes) 
				{
					if(n.Name == "TLPRequest")
						fixTLPRequest(doc, n);
				}

				// ParseEXS the SendImmediates
				tlpNodes = doc.SelectNodes("/exerciser_setup/SendImmediateSetup/SendImmediate/*");
				foreach(XmlNode n in tlpNodes) 
				{
					if(n.Name == "TLPRequest")
						fixTLPRequest(doc, n);
				}

				// outDoc is null whenever nothing changed, so callers leave the file as it is.
				if(changed)
				{
					// Convert the document into a string.
					os = new StringWriter();
					XmlTextWriter writer = new XmlTextWriter(os);
					writer.Formatting = System.Xml.Formatting.Indented;
					doc.WriteTo(writer);
					writer.Flush();
					os.Flush();
					docTemp = os.ToString();

					// Finagle the namespace back in if there was one.
					if(uri.Length > 0)
					{
						// The namespace returns as a plain xmlns attribute on the root after the
						// conversion.
						int rootIdx = docTemp.IndexOf("<exerciser_setup");
						if(rootIdx >= 0)
							docTemp = docTemp.Insert(rootIdx + "<exerciser_setup".Length, " xmlns=\"" + uri + "\"");
					}

					// Return the document.
					outDoc = docTemp;
				}
				else
				{
					outDoc = null;
				}
				return changed;
			}
			catch(Exception)
			{
				// Ignore exceptions.  This is usually because the file is not
				// a sensible XML file.
				outDoc = null;
				// Any failure, including unreadable XML or bad numbers, returns false with a null
				// outDoc.
				return false;
			}
		}
	}
}
