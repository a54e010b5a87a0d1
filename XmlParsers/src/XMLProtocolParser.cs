using System;
using System.Xml;
using System.Collections;
using System.Reflection;
using System.Xml.Schema;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools
{
	/// <summary>
	/// This class supports the parsing of the XML protocol definitions that are written in the FixedProtocolSchema.xml schema
	/// It creates a "Protocols" hashtable. The key is the protocol name, and the value is a hashtable of ProtocolFields,
	/// keyed on the field name.
	/// </summary>
	public class XMLProtocolParser
	{
		/// <summary>
		/// Reads protocol definition files, checked against the embedded protocol schema, into the
		/// Protocols table and works out each field's bit position.
		/// </summary>
		public static bool debugOut = false;

		private bool valid = false;

		private Hashtable protocols = new Hashtable();

		public struct ProtocolField
		{
			public string  Name;
			public int     Offset_octets;
			public int     Offset_bits;
			public int     Num_bits;
			public string  Format;

			public override String ToString()
			{
				return "ProtocolField: " + this.Name + ", " + this.Format + ", Num_bits: " + 
					this.Num_bits + ", Offset_octets: " + this.Offset_octets + ", Offset_bits: " + this.Offset_bits;
			}
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public XMLProtocolParser()
		{
		}

		/// <summary>
		/// Gets the "Protocols" hashtable. The outer hashtable keys are the protocol names (such as PatternTest, I2C, etc.). The value is 
		/// an inner hashtable of the protocol's fields. The fields hashtable is keyed
		/// by the fields names, with a "ProtocolField" struct as the value.
		/// </summary>
		public Hashtable Protocols
		{
			get {return this.protocols;}
		}

		/// <summary>
		/// This method parses a protocol definition XML file and adds its protocols
		/// to the "Protocols" hashtable.
		/// </summary>
		/// <param name="filename"> Name of the XML file, that should be parsed </param>
		
		// the parsing works with internal counters for the previous field's offset_octet, offset_bits and num_bits.
		// If the protocol definition XML file contains field definitions without explicit offset_octet or offset_bits
		// declaration, the values are calculated from the end of the previous field.
		//
		// this is done to support the automatic offset_byte calculation in the panel part of the tool - this
		// needs that all properties have explicit offset_byte and offset_bit values!
		public void ParseProtocolFile(string filename)
		{
			XmlValidatingReader vr = null;
			vr = new XmlValidatingReader(new XmlTextReader(filename));
			vr.ValidationType = ValidationType.Schema ;
			vr.XmlResolver = null;
			vr.ValidationEventHandler += new ValidationEventHandler(this.xr_ValidationEventHandler);
			
			System.Reflection.Assembly assembly =  System.Reflection.Assembly.GetAssembly(this.GetType());
			System.IO.Stream stream = assembly.GetManifestResourceStream ("Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XML_Schemas.FixedProtocolSchema.xml");
			vr.Schemas.Add ("x-schema:FixedProtocolSchema.xml", new XmlTextReader (stream));

			this.valid = true;
			
			// The counters are not reset between protocols, so a second protocol's first field
			// without offsets continues after the last field of the one before.
			int offset_bytes = 0;    // default byte offset
			int offset_bits = 0;     // default bit offset
			int num_bits = 0;		   // default num_bits offset
		
		while ( vr.Read() )
			{
				if( vr.NodeType == XmlNodeType.Element && vr.Name == "ProtocolSet" ) 
				{
					while( vr.Read() )
					{
						if( vr.NodeType == XmlNodeType.Element && vr.Name == "protocol" ) 
						{
							Hashtable fields = new Hashtable();
							// Hashtable.Add throws if a protocol name repeats, even across files.
							this.protocols.Add(vr.GetAttribute("name"),fields);
							while( vr.Read() )
							{
								if( vr.NodeType == XmlNodeType.Element && vr.Name == "field" )
								{
									
									ProtocolField field;
									field = new ProtocolField();
									field.Name = vr.GetAttribute("name");
									// Test if field name already exists - issue error msg and ignore the field, if it does (programmer error)
									if(fields[field.Name] != null)
									{
										// The first definition of a name wins; the repeat does not
										// move the offset counters.
										Console.WriteLine("!!!!!!!!!!! Field " +field.Name+ " is defined more than once, the latter definition(s) will be ignored!!!");
										this.valid = false;
									}
									else   // field Name doesn't already exist
									{
										string str_offset_bytes = vr.GetAttribute("offset_octet");
										if(str_offset_bytes != null)
										{
											field.Offset_octets = Convert.ToInt32(str_offset_bytes);
										}
										else
										{// no value for offset_byte, use counter
											// Continues from the end of the previous field, e.g.
											// octet 2, bit 6, 5 bits gives 2 + (6+5)/8 = octet 3.
											field.Offset_octets = offset_bytes + (offset_bits+num_bits)/8;
										}
										string str_offset_bits = vr.GetAttribute("offset_bits");
										if(str_offset_bits != null)
										{
											field.Offset_bits = Convert.ToInt32(str_offset_bits);
										}
										else
										{// no value for offset_bit, use counter
											// With the same numbers, (6+5)%8 gives bit 3, so a
											// field may start mid-octet.
											field.Offset_bits = (offset_bits +num_bits )%8;
										}
										// A missing num_bits turns into 0, since Convert.ToInt32
										// of null gives 0; a zero-width field keeps the next
										// default offset at the same place.
										field.Num_bits = Convert.ToInt32(vr.GetAttribute("num_bits")); 
										field.Format = vr.GetAttribute("format");
										fields[field.Name] = field;

										//update offset_byte and offset_bit
										offset_bytes = field.Offset_octets;
										offset_bits = field.Offset_bits;
										num_bits = field.Num_bits;
									}
								}
								else if ( vr.NodeType == XmlNodeType.EndElement && vr.Name == "protocol" ) 
								{
									break;
								}
							}// fields
						}// protocol
					}// protocols
				}// start ProtocolSet
			}// while read
		}
		
		private void xr_ValidationEventHandler (object sender, System.Xml.Schema.ValidationEventArgs e)
		{
			this.valid = false;
		}
	}
}
