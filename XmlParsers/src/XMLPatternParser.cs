/*
 * Reads an XML pattern file, validated against a schema embedded in the assembly, into Pattern
 * records whose fields name fields of already parsed protocols. It then turns one Pattern into a
 * string with one character per bit. The protocols table passed to both methods has the shape
 * built by XMLProtocolParser: protocol name to a table of ProtocolField keyed by field name. Run
 * ParsePatternFile first, then call CreatePatternStream for entries of Patterns with the same
 * table.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using System.Xml.Schema; 
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools
{
	public class XMLPatternParser
	{
		public static bool debugOut = false;

		public ArrayList Patterns
		{
			get {return this.patterns;}
		}

		/// <summary>
		/// Set back to true at the start of each parse, and set to false by schema errors or by
		/// fields that don't resolve.
		/// </summary>
		private bool valid = true;
		/// <summary>
		/// Grows with every ParsePatternFile call and is never cleared, so parsing two files gives
		/// both files' patterns.
		/// </summary>
		private ArrayList patterns = new ArrayList();

		public struct PatternField
		{
			public string  Name;
			public string  Protocol;
			public string  Value;
			public string  Mask;
			public string  Format;
		}
		
		public struct Pattern
		{
			public string  Name;
			public ArrayList Fields;
		}

		public XMLPatternParser()
		{
		}


		public void ParsePatternFile(string filename,Hashtable protocols)
		{
			XmlValidatingReader vr = null;
			vr = new XmlValidatingReader(new XmlTextReader(filename));
			vr.ValidationType = ValidationType.Schema ;
			// With a null resolver, no external resources are fetched; the schema comes only from
			// the embedded resource added below.
			vr.XmlResolver = null;
			vr.ValidationEventHandler += new ValidationEventHandler(this.xr_ValidationEventHandler);
			
			System.Reflection.Assembly assembly =  System.Reflection.Assembly.GetAssembly(this.GetType());
			System.IO.Stream stream = assembly.GetManifestResourceStream ("Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XML_Schemas.FixedPatternSchema.xml");
			vr.Schemas.Add ("x-schema:FixedPatternSchema.xml", new XmlTextReader (stream));

			valid = true;
			while ( vr.Read() )
			{
				// The nested loops share one reader, so once PatternSet starts, the inner loops
				// read on to the end of the document.
				if( vr.NodeType == XmlNodeType.Element && vr.Name == "PatternSet" ) 
				{
					while( vr.Read() )
					{
						if( vr.NodeType == XmlNodeType.Element && vr.Name == "pattern" ) 
						{
							Pattern pattern;
							pattern = new Pattern();
							pattern.Name = vr.GetAttribute("name");
							pattern.Fields = new ArrayList();
							// Pattern is a struct, so a copy is stored here, but the copy holds
							// the same Fields list, so fields added below still show up in it.
							this.patterns.Add(pattern);

							while( vr.Read() )
							{
								if( vr.NodeType == XmlNodeType.Element && vr.Name == "field" )
								{
									PatternField field;
									field = new PatternField();
									field.Name = vr.GetAttribute("name");
									field.Protocol = vr.GetAttribute("protocol");


									// A field is dropped, and the parse marked invalid, if its
									// protocol or field name is unknown, so CreatePatternStream
									// only sees fields that resolve.
									if(protocols[field.Protocol] == null)
									{
										Console.WriteLine("!!!!!!!!!!! Protocol " +field.Protocol+ " is not defined! The Field " +field.Name+ " will be ignored !!!");
										this.valid = false;
									}
									else
									{
										Hashtable refObject = (Hashtable) protocols[field.Protocol]; 
										if(refObject[field.Name] == null)
										{
											Console.WriteLine("!!!!!!!!!!! The Field " +field.Name+ " is not defined in protocol " +field.Protocol+" it will be ignored !!!");
											this.valid = false;
										}
										else
										{
											field.Value = vr.GetAttribute("value");
											field.Mask = vr.GetAttribute("mask");
											field.Format = vr.GetAttribute("format");
										
											pattern.Fields.Add(field);
										}
									}
								}
								else if ( vr.NodeType == XmlNodeType.EndElement && vr.Name == "pattern" ) 
								{
									// Ends this pattern's field loop; scanning then goes on for
									// the next pattern element.
									break;
								}
							}// fields
						}// pattern
					}// patterns
				}// start PatternSet
			}// while read
		}

		private void xr_ValidationEventHandler (object sender, System.Xml.Schema.ValidationEventArgs e)
		{
			this.valid = false;
		}

		public string CreatePatternStream(Pattern pattern, Hashtable protocols)
		{
			string retPattern = "";
			// Bits that no field covers keep this character.
			char defaultValue = '2';
			foreach(PatternField field in pattern.Fields)
			{
				// A missing protocol or field would throw here, because a null can't be unboxed to
				// the struct.
				XMLProtocolParser.ProtocolField protocolfield = (XMLProtocolParser.ProtocolField) ((Hashtable)protocols[field.Protocol])[field.Name];
				
				int offset_bits = protocolfield.Offset_octets*8 + protocolfield.Offset_bits;
				// Fields may come in any order; the string is padded only as far as this field's
				// end, so gaps keep the default.
				while(offset_bits + protocolfield.Num_bits > retPattern.Length)
				{
					retPattern += defaultValue;
				}

				string valueBits = "";
				string maskBits = "";

				if(field.Format == "hex")
				{
					valueBits = GlobalFunctions.HexStringToBinaryString(field.Value);
					maskBits = GlobalFunctions.HexStringToBinaryString(field.Mask);
				}
				else if(field.Format == "binary")
				{
					valueBits = field.Value;
					maskBits = field.Mask;
				}
				else if(field.Format == "integer")
				{
					valueBits = GlobalFunctions.DecStringToBinaryString(field.Value);
					maskBits = GlobalFunctions.DecStringToBinaryString(field.Mask);
				}
				else
				{
					// Value and mask stay empty here, so padding makes both all zeros and every
					// bit of the field becomes '2'.
					Console.WriteLine("!!!!!!!!!!! The Field " +field.Name+ " uses an unknown format: " +field.Format+ "!!!");
				}
				
				//Remove leading bits, if valueBits are too long
				if(valueBits.Length > protocolfield.Num_bits)
				{
					// Keeps the rightmost Num_bits characters, which are the low-order bits.
					valueBits = valueBits.Substring(valueBits.Length-protocolfield.Num_bits,protocolfield.Num_bits);
				}
				// Add leading 0's to valueBits if it is too short
				while(valueBits.Length < protocolfield.Num_bits)
				{
					valueBits = "0"+valueBits;
				}
				//Remove leading bits, if maskBits are too long
				if(maskBits.Length > protocolfield.Num_bits)
				{
					maskBits	= maskBits.Substring	(maskBits.Length	- protocolfield.Num_bits,protocolfield.Num_bits);
				}
				// Add leading 0's to maskBits if it is too short
				while(maskBits.Length < protocolfield.Num_bits)
				{
					maskBits = "0"+maskBits;
				}

				// add bitvalues to retPattern
				char[] chars = retPattern.ToCharArray();
				for(int i=0;i<protocolfield.Num_bits;i++)
				{
					// Fields that overlap are written over by the later field.
					chars[offset_bits+i] = valueBits[i];
				}
				retPattern = new String(chars);
				// add bitmasks to retPattern
				chars = retPattern.ToCharArray();
				for(int i=0;i<protocolfield.Num_bits;i++)
				{
					// A mask bit of '0' marks a bit that is not checked. For binary value "101",
					// mask "110" and Num_bits 4, the padded "0101" and "0110" give "2103".
					if(maskBits[i] == '0')
					{
						if(chars[offset_bits+i] =='1')
						{
							chars[offset_bits+i] ='3' ;
						}
						else
						{
							chars[offset_bits+i] ='2' ;
						}
					}
				}
				retPattern = new String(chars);
			}// write Fields
			// With no fields, only this prefix is returned.
			retPattern = "BIN:2," + retPattern;

			return retPattern;
		}
	}
}
