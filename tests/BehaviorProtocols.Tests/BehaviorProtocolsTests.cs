/*
 * Checks that the request- and completion-behaviour decoders split bit-per-byte records into named
 * fields, descriptions, field errors and a global error, and that the shipped PCIe protocol and
 * pattern definitions validate against the parser's embedded schemas and parse into the expected
 * templates. Bits builds each record, Decode runs ProcessPacket and then fetches the packet, and
 * Val and Names read it back. Two tests pass a second record to the same decoder, so each record's
 * fields and errors must depend on that record alone.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools;
using Xunit;

// Records are built the way the exerciser GUI's exporters build them (one byte per bit, most
// significant bit first: TLPReqBehavior / TLPCompletion.exportBitStreamToProtocolWrapper).
public class BehaviorDecodeTests
{
    // pairs of (value, width)
    static byte[] Bits(params int[] pairs)
    {
        ArrayList l = new ArrayList();
        // Each (value, width) pair adds width bytes, one per bit, from bit width-1 down to bit 0;
        // for example (5, 4) gives 0, 1, 0, 1 and (1, 1) gives 1.
        for (int p = 0; p < pairs.Length; p += 2)
            for (int i = pairs[p + 1]; i > 0; --i)
                l.Add((byte)((pairs[p] >> (i - 1)) & 1));
        return (byte[])l.ToArray(typeof(byte));
    }

    static DecodedPacket Decode(IAnalyzerProtocol proto, byte[] bits, Hashtable vars)
    {
        // The mask array is all zero and as long as the record; the decoded packet is fetched only
        // after ProcessPacket has returned true.
        Assert.True(proto.ProcessPacket(bits, new byte[bits.Length], 0, 0, 0, 7, false, vars));
        return proto.GetDecodedPacket();
    }

    static ulong Val(DecodedPacket p, string name)
    {
        return GlobalFunctions.ToUlong(p.GetField(p.IDforField(name)).RawValue);
    }

    static string Names(DecodedPacket p)
    {
        ArrayList l = new ArrayList();
        foreach (DataTransport dt in p) l.Add(dt.Name);
        return String.Join(",", (string[])l.ToArray(typeof(string)));
    }

    [Fact]
    public void RequestBehaviourRecordsDecodeCompletely()
    {
        IAnalyzerProtocol proto = new AgtReqBehaviorProtocol();
        // block mode, manual tag: chunk, repeat, priority, auto tag, tag, gap, TD, 8 flags
        byte[] bits = Bits(16, 12, 2, 8, 3, 4, 0, 1, 0x12, 8, 5, 14, 0, 2, 1, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1);
        // 12 + 8 + 4 + 1 + 8 + 14 + 2 bits plus eight single flag bits make 57; the flags
        // 1,0,0,1,0,0,0,1 fall on LCRC, TLP Poisoned and Offset Sequence Number.
        Assert.Equal(57, bits.Length);
        DecodedPacket p = Decode(proto, bits, new Hashtable());
        Assert.Equal("Chunk Length Of Payload,Repeat,Priority,Automatic Tag,Tag,Gap,TLP Digest,LCRC,Disparity,Payload Size,TLP Poisoned,TLP Nullified,Replace STP,Replace END,Offset Sequence Number", Names(p));
        Assert.Equal(16UL, Val(p, "Chunk Length Of Payload"));
        Assert.Equal(0x12UL, Val(p, "Tag"));
        Assert.Equal(5UL, Val(p, "Gap"));
        Assert.Equal(1UL, Val(p, "TLP Poisoned"));
        Assert.Equal(1UL, Val(p, "Offset Sequence Number"));
        Assert.Equal("Incorrect LCRC\nTLP Poisoned\nOffset Sequence Number", p.GlobalError);
        Assert.Equal(bits, p.BitStream);

        // send-immediately, automatic tag: priority, auto tag, TD, 8 flags; the next record's
        // state (auto tag, errors) is its own
        Hashtable si = new Hashtable();
        si["SI_Behavior"] = true;
        // 4 + 1 + 2 + 8 = 15 bits: with SI_Behavior the chunk, repeat, tag and gap fields are
        // absent, and with automatic tag 1 no Tag field follows; all flags are 0, so the global
        // error is empty although the previous record had three.
        p = Decode(proto, Bits(9, 4, 1, 1, 0, 2, 0, 8), si);
        Assert.Equal("Priority,Automatic Tag,TLP Digest,LCRC,Disparity,Payload Size,TLP Poisoned,TLP Nullified,Replace STP,Replace END,Offset Sequence Number", Names(p));
        Assert.Equal(9UL, Val(p, "Priority"));
        Assert.Equal("", p.GlobalError);
    }

    [Fact]
    public void CompletionBehaviourRecordsDecodeCompletely()
    {
        IAnalyzerProtocol proto = new AgtCompletionsProtocol();
        Hashtable vars = new Hashtable();
        vars["RCBUnit"] = (byte)1;
        // status UR, RCB 1, repeat 4, priority 2, TD present (ECRC bit follows), 9 flags, discard set
        byte[] bits = Bits(1, 3, 1, 6, 4, 8, 2, 4, 1, 2, 0, 1, 0, 8, 1, 1);
        // 3 + 6 + 8 + 4 + 2 bits, one ECRC bit because TD is 1, eight flag bits and one Discard
        // Completion bit give 33.
        Assert.Equal(33, bits.Length);
        DecodedPacket p = Decode(proto, bits, vars);
        Assert.Equal("Completion Status,Read Completion Boundary,Repeat,Priority,TLP Digest,ECRC,LCRC,Disparity,Payload Size,TLP Poisoned,TLP Nullified,Replace STP,Replace END,Offset Sequence Number,Discard Completion", Names(p));
        Assert.Equal("Unsupported Request (UR)", p.GetField(p.IDforField("Completion Status")).ValueDescription);
        Assert.Equal(4UL, Val(p, "Repeat"));
        Assert.Equal(1UL, Val(p, "Discard Completion"));
        Assert.Equal("Discard Completion", p.GlobalError);
        Assert.Equal(bits, p.BitStream);

        // without TD the ECRC bit is absent: a 32-bit record must not keep the last record's TD
        p = Decode(proto, Bits(0, 3, 1, 6, 0, 8, 1, 4, 0, 2, 0, 9), vars);
        // Same decoder, TD 0: 3 + 6 + 8 + 4 + 2 + 9 = 32 bits, the nine zeros being the eight
        // flags and the discard bit.
        Assert.Equal(32, p.BitStream.Length);
        // IDforField returns ulong.MaxValue for a name the packet lacks: there is no ECRC field,
        // and no Unconsumed data field, so all 32 bits were consumed.
        Assert.Equal(ulong.MaxValue, p.IDforField("ECRC"));
        Assert.Equal(ulong.MaxValue, p.IDforField("Unconsumed data"));
        Assert.Equal("", p.GlobalError);
    }

    [Fact]
    public void InvalidValuesReportTheirErrors()
    {
        Hashtable vars = new Hashtable();
        vars["RCBUnit"] = (byte)1;
        // read completion boundary 0 is invalid; a reserved completion status (3) has no name
        DecodedPacket p = Decode(new AgtCompletionsProtocol(), Bits(3, 3, 0, 6, 0, 8, 1, 4, 0, 2, 0, 9), vars);
        // A boundary of 0 marks only that field as invalid; the status 3 still decodes, with an
        // empty description.
        Assert.Equal("Invalid Value\n", p.GetField(p.IDforField("Read Completion Boundary")).Error);
        Assert.Equal("", p.GetField(p.IDforField("Completion Status")).ValueDescription);

        // a chunk above 1024 is invalid
        p = Decode(new AgtReqBehaviorProtocol(), Bits(1025, 12, 1, 8, 1, 4, 1, 1, 0, 14, 0, 2, 0, 8), new Hashtable());
        // 1025 fits the 12-bit chunk field but exceeds 1024, so the field is marked invalid.
        Assert.Equal("Invalid Value\n", p.GetField(p.IDforField("Chunk Length Of Payload")).Error);
    }

    [Fact]
    public void EditingAFieldReDecodesThePacket()
    {
        IAnalyzerProtocol proto = new AgtReqBehaviorProtocol();
        // 49 bits (12 + 8 + 4 + 1 + 14 + 2 + 8); automatic tag is 1, so there is no Tag field.
        DecodedPacket p = Decode(proto, Bits(16, 12, 2, 8, 3, 4, 1, 1, 5, 14, 0, 2, 0, 8), new Hashtable());
        bool changed = false;
        p.DataChanged += delegate { changed = true; };
        // The edit passes 4 new bits with a mask of the same length; it raises DataChanged and
        // re-decodes the packet.
        p.GetField(p.IDforField("Priority")).SetField(Bits(7, 4), new byte[4], 0);
        Assert.True(changed);
        Assert.Equal(7UL, Val(p, "Priority"));
        Assert.Equal(16UL, Val(p, "Chunk Length Of Payload"));
        Assert.Equal(49, p.BitStream.Length);
    }
}

public class DefinitionFileTests
{
    static string DataDir()
    {
        // Walks up from the test binary's directory until one holding XmlParsers is found, then
        // returns its data subdirectory.
        DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (d.GetDirectories("XmlParsers").Length == 0) d = d.Parent;
        return Path.Combine(d.GetDirectories("XmlParsers")[0].FullName, "data");
    }

    // validates a shipped file against the schema the parser embeds
    static int SchemaErrors(string file, string schema, string ns)
    {
        XmlReaderSettings st = new XmlReaderSettings();
        st.ValidationType = ValidationType.Schema;
        st.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
        st.Schemas.Add(ns, new XmlTextReader(typeof(XMLProtocolParser).Assembly.GetManifestResourceStream(
            "Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XML_Schemas." + schema)));
        int errors = 0;
        // With a handler attached, validation errors and warnings are counted instead of thrown.
        st.ValidationEventHandler += delegate { errors++; };
        XmlReader r = XmlReader.Create(file, st);
        while (r.Read()) { }
        r.Close();
        return errors;
    }

    [Fact]
    public void ShippedDefinitionsGiveTheTemplates()
    {
        string dir = DataDir();
        XMLProtocolParser protocols = new XMLProtocolParser();
        protocols.ParseProtocolFile(Path.Combine(dir, "pcie_protocols.xml"));
        XMLPatternParser patterns = new XMLPatternParser();
        patterns.ParsePatternFile(Path.Combine(dir, "pcie_patterns.xml"), protocols.Protocols);
        Assert.Equal(0, SchemaErrors(Path.Combine(dir, "pcie_protocols.xml"), "FixedProtocolSchema.xml", "x-schema:FixedProtocolSchema.xml"));
        Assert.Equal(0, SchemaErrors(Path.Combine(dir, "pcie_patterns.xml"), "FixedPatternSchema.xml", "x-schema:FixedPatternSchema.xml"));

        // every pattern field names a field of a defined protocol (the parser drops the others)
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(dir, "pcie_patterns.xml"));
        int fields = 0;
        foreach (XMLPatternParser.Pattern pattern in patterns.Patterns) fields += pattern.Fields.Count;
        Assert.Equal(doc.GetElementsByTagName("field").Count, fields);

        XMLProtocolParser.ProtocolField type = (XMLProtocolParser.ProtocolField)((Hashtable)protocols.Protocols["PCIe.Header"])["Type"];
        // The Type field starts at bit 27 of the header, octet 3 bit 3, and is 5 bits wide.
        Assert.Equal(3 * 8 + 3, type.Offset_octets * 8 + type.Offset_bits);
        Assert.Equal(5, type.Num_bits);

        // the selection rules of the request pages (Start Tag FB, Fmt and Type fully masked) and
        // of the pattern matcher (Start Tag FB)
        string fb = GlobalFunctions.HexStringToBinaryString("FB");
        System.Collections.Generic.List<string> requests = new System.Collections.Generic.List<string>();
        int matcher = 0;
        foreach (XMLPatternParser.Pattern pattern in patterns.Patterns)
        {
            string tag = "0", fmt = "0", typ = "0";
            foreach (XMLPatternParser.PatternField f in pattern.Fields)
            {
                // Hex masks are expanded to binary so a fully masked field is one with no 0 digit;
                // the Start Tag value is always read as hex.
                string mask = f.Format == "hex" ? GlobalFunctions.HexStringToBinaryString(f.Mask) : f.Mask;
                if (f.Name == "Start Tag") tag = GlobalFunctions.HexStringToBinaryString(f.Value);
                if (f.Name == "Fmt") fmt = mask;
                if (f.Name == "Type") typ = mask;
            }
            if (tag == fb) matcher++;
            if (tag == fb && fmt.IndexOf('0') == -1 && typ.IndexOf('0') == -1)
                requests.Add(pattern.Name.Substring(pattern.Name.LastIndexOf('.') + 1));
        }
        Assert.Equal(patterns.Patterns.Count, matcher);
        // Request names are the part after the last dot of the pattern name; Any Completion has
        // Start Tag FB but does not have both Fmt and Type fully masked.
        Assert.Contains("Memory Read 32", requests);
        Assert.Contains("Config Write Type 0", requests);
        Assert.DoesNotContain("Any Completion", requests);
    }
}
