using System;
using System.Collections;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
using Xunit;

public class PCIExpressProtocolTests
{
	// Memory read, 3 DW header: Length 1, Requester 01:00.0, Tag 5, First DW BE 1111, Address 0x12345678.
	static readonly byte[] MRdHeader = {0x00, 0x00, 0x00, 0x01, 0x01, 0x00, 0x05, 0x0F, 0x12, 0x34, 0x56, 0x78};

	// Bit stream as the request export writes it: STP, 16 sequence bits, header, LCRC (0), END.
	static byte[] Request(byte[] header, byte start, uint lcrc, byte end)
	{
		byte[] data = new byte[(8 + header.Length) * 8];
		Put(data, 0, start, 8);
		for (int i = 0; i < header.Length; i++)
			Put(data, 24 + i * 8, header[i], 8);
		Put(data, data.Length - 40, lcrc, 32);
		Put(data, data.Length - 8, end, 8);
		return data;
	}

	static void Put(byte[] data, int pos, uint value, int bits)
	{
		for (int i = 0; i < bits; i++)
			data[pos + i] = (byte)((value >> (bits - 1 - i)) & 1);
	}

	static DecodedPacket Decode(PCIExpressProtocol p, byte[] data)
	{
		p.ProcessPacket(data, null, 0, 0, 0, 1, false, new Hashtable());
		return p.GetDecodedPacket();
	}

	static DataTransport Field(DecodedPacket pkt, string name)
	{
		return pkt.GetField(pkt.IDforField(name));
	}

	[Fact]
	public void ExportedMemoryReadDecodesToItsEnd()
	{
		PCIExpressProtocol p = new PCIExpressProtocol();
		// An Ack DLLP first: the same decoder must not carry the DLLP state into the request.
		byte[] ack = new byte[8 * 8];
		Put(ack, 0, 0x5C, 8);
		Assert.Equal("Ack", Field(Decode(p, ack), "Type").ValueDescription);

		byte[] data = Request(MRdHeader, 0xFB, 0, 0xFD);
		DecodedPacket pkt = Decode(p, data);

		Assert.Equal("FB", Field(pkt, "StartTag").Value);
		Assert.Equal("STP", Field(pkt, "StartTag").ValueDescription);
		Assert.Equal("3DW header, no data", Field(pkt, "Fmt").ValueDescription);
		Assert.Equal("Memory Read", Field(pkt, "Type").ValueDescription);
		Assert.Equal("0 01", Field(pkt, "Length").Value);
		Assert.Equal("05", Field(pkt, "Tag").Value);
		Assert.Equal("12 34 56 78", Field(pkt, "Address").Value);
		Assert.Equal("00 00 00 00", Field(pkt, "LCRC").Value);
		Assert.Equal("FD", Field(pkt, "EndTag").Value);
		Assert.Equal("END", Field(pkt, "EndTag").ValueDescription);
		Assert.Equal(ulong.MaxValue, pkt.IDforField("Unconsumed data"));
		Assert.Equal(ulong.MaxValue, pkt.IDforField("CRC"));
		Assert.Equal(data, pkt.BitStream);
		Assert.Equal(0, pkt.PacketType);

		// A display format chosen by field name shows in the next decode.
		p.SetDisplayFormat("Address", DisplayTypes.Decimal);
		Assert.Equal("305419896", Field(Decode(p, data), "Address").Value);
	}

	[Fact]
	public void LinkCrcIsChecked()
	{
		PCIExpressProtocol p = new PCIExpressProtocol();
		string error = Field(Decode(p, Request(MRdHeader, 0xFB, 0, 0xFD)), "LCRC").Error;
		Assert.StartsWith("Incorrect LCRC: 00000000, expected ", error);
		uint lcrc = Convert.ToUInt32(error.Substring(35, 8), 16);

		DecodedPacket good = Decode(p, Request(MRdHeader, 0xFB, lcrc, 0xFD));
		Assert.Equal("", Field(good, "LCRC").Error);
		Assert.Equal("", Field(good, "EndTag").Error);

		// An inverted LCRC marks a nullified packet, which must end with EDB.
		Assert.Equal("", Field(Decode(p, Request(MRdHeader, 0xFB, ~lcrc, 0xFE)), "EndTag").Error);
		Assert.NotEqual("", Field(Decode(p, Request(MRdHeader, 0xFB, ~lcrc, 0xFD)), "EndTag").Error);

		// The header is covered: a changed address breaks the same LCRC.
		byte[] other = (byte[])MRdHeader.Clone();
		other[11] = 0x7C;
		Assert.StartsWith("Incorrect LCRC", Field(Decode(p, Request(other, 0xFB, lcrc, 0xFD)), "LCRC").Error);
	}

	[Fact]
	public void UnknownSymbolsReportTheirErrors()
	{
		PCIExpressProtocol p = new PCIExpressProtocol();
		DecodedPacket bad = Decode(p, Request(MRdHeader, 0x02, 0, 0xFD));
		Assert.Equal("Invalid 10b Symbol detected\n", Field(bad, "StartTag").Error);
		Assert.Equal(ulong.MaxValue, bad.IDforField("Fmt"));
		Assert.Equal(152, Field(bad, "Unconsumed data").RawLength);

		Assert.Equal("Invalid End Tag\n", Field(Decode(p, Request(MRdHeader, 0xFB, 0, 0x00)), "EndTag").Error);
	}
}
