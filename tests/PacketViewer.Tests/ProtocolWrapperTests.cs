/*
 * Checks ProtocolWrapper, an indexed list of packets, each decoded by the protocol named at insert
 * together with the variables Hashtable passed with it. Packets go in as one byte per bit. Fields
 * are read back by ID through the wrapper, or edited through the live packet, and such an edit
 * raises DataChangedEvent with the packet's current index. The tests check that removal,
 * re-decoding after an edit, and import from bits or text keep packet numbers, indices and bit
 * streams in line.
 */
using System;
using System.Collections;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
using Xunit;

namespace PacketViewer.Tests
{
	public class ProtocolWrapperTests
	{
		// One byte per bit, most significant bit first, as 007 exports its packets.
		static byte[] Bits(string hex)
		{
			byte[] b = new byte[hex.Length * 4];
			for (int i = 0; i < hex.Length; i++)
			{
				int v = Convert.ToInt32(hex.Substring(i, 1), 16);
				for (int j = 0; j < 4; j++)
					b[i * 4 + j] = (byte)((v >> (3 - j)) & 1);
			}
			return b;
		}

		// STP, sequence number, Memory Read 32 header to 0x12345678, LCRC, END.
		static byte[] Request(string address)
		{
			// The forty hex digits make 160 bit bytes. The address must be eight digits long to
			// fill its 32 bits.
			return Bits("FB0001" + "00000001" + "0000000F" + address + "00000000" + "FD");
		}

		// Block-mode behaviour record: chunk 12, repeat 8, priority 4, auto tag 1, gap 14, TD 2, 8 flags.
		static byte[] BlockBehavior(int repeat)
		{
			// Only repeat and bit 24 are set. Repeat goes into bits 12 to 19, after the 12 chunk
			// bits, so repeat 3 reads as 00000011. Bit 24 comes after chunk, repeat and priority
			// (12 + 8 + 4), which is where the layout puts auto tag.
			byte[] b = new byte[49];
			for (int i = 0; i < 8; i++)
				b[12 + i] = (byte)((repeat >> (7 - i)) & 1);
			b[24] = 1;
			return b;
		}

		static Hashtable SI(bool si)
		{
			Hashtable h = new Hashtable();
			// SI_Behavior chooses the record layout: false for the block-mode record, true for the
			// send-immediately record.
			h["SI_Behavior"] = si;
			return h;
		}

		static ulong Id(ProtocolWrapper pw, uint idx, string name)
		{
			return pw[idx].IDforField(name);
		}

		[Fact]
		public void InsertedPacketsDecodeWithTheirProtocolAndEditsFollow()
		{
			ProtocolWrapper req = new ProtocolWrapper();
			ProtocolWrapper beh = new ProtocolWrapper();
			ArrayList events = new ArrayList();
			req.DataChangedEvent += delegate(object s, uint idx) { events.Add(idx); };

			// The arguments are the index, the packet number, the bits, and then the protocol name
			// and its variables.
			req.InsertPacket(0, 5, Request("12345678"), null, 0, "PCI Express", new Hashtable());
			beh.InsertPacket(0, 6, BlockBehavior(3), null, 0, "AgtReqBehavior", SI(false));

			Assert.Equal("12 34 56 78", req.GetField(0, Id(req, 0, "Address")));
			Assert.Equal("00000011", beh.GetField(0, Id(beh, 0, "Repeat"), DisplayTypes.Binary));
			Assert.Equal(5L, req.GetPacketNr(0));
			// Only req has a handler, so the single event comes from the insert at index 0.
			Assert.Equal(new object[] { 0u }, events.ToArray());

			// Edit the address through the live packet, as the field editor does.
			events.Clear();
			byte[] addr = Bits("CAFEBABC");
			// SetField gets the new bits and a mask of zeros of the same length. The change
			// reaches CreateBitStream and raises one event for index 0.
			req[0].GetField(Id(req, 0, "Address")).SetField(addr, new byte[addr.Length], 0);

			Assert.Equal("CA FE BA BC", req.GetField(0, Id(req, 0, "Address")));
			Assert.Equal(Request("CAFEBABC"), req.CreateBitStream(0));
			Assert.Equal(new object[] { 0u }, events.ToArray());
		}

		[Fact]
		public void RemovingPacketsKeepsIndicesAligned()
		{
			ProtocolWrapper pw = new ProtocolWrapper();
			for (uint i = 0; i < 5; i++)
				pw.InsertPacket(i, 10 + i, Request("0000000" + i), null, 0, "PCI Express", new Hashtable());
			// After this insert the packet numbers are 10, 99, 11, 12, 13, 14, with addresses 0,
			// 99, 1, 2, 3, 4.
			pw.InsertPacket(1, 99, Request("00000099"), null, 0, "PCI Express", new Hashtable());
			ArrayList events = new ArrayList();
			pw.DataChangedEvent += delegate(object s, uint idx) { events.Add(idx); };

			// Removing index 1 drops packet 99. Indices 3 and 0, given unsorted, then drop 13 and
			// 10, leaving 11, 12, 14. Each removal call raises one event carrying uint.MaxValue
			// instead of an index.
			pw.RemovePacket(1u);
			pw.RemovePacket(new uint[] { 3, 0 });

			Assert.Equal(3u, pw.PacketCount);
			Assert.Equal(new long[] { 11, 12, 14 }, new long[] { pw.GetPacketNr(0), pw.GetPacketNr(1), pw.GetPacketNr(2) });
			Assert.Equal("00 00 00 04", pw.GetField(2, Id(pw, 2, "Address")));
			Assert.Equal(new object[] { uint.MaxValue, uint.MaxValue }, events.ToArray());

			// An edit in a packet after the removed ones reports its new index.
			events.Clear();
			// The packet with address 4 was at index 5 before the removals and now reports index
			// 2.
			byte[] addr = Bits("00000044");
			pw[2].GetField(Id(pw, 2, "Address")).SetField(addr, new byte[addr.Length], 0);
			Assert.Equal(new object[] { 2u }, events.ToArray());
		}

		[Fact]
		public void ReDecodeKeepsThePacketsOwnVariables()
		{
			ProtocolWrapper beh = new ProtocolWrapper();
			beh.InsertPacket(0, 1, BlockBehavior(1), null, 0, "AgtReqBehavior", SI(false));
			// A send-immediately record decoded after it: priority, auto tag, tag, TD.
			beh.InsertPacket(1, 2, new byte[15], null, 0, "AgtReqBehavior", SI(true));

			// Bits 0101 set priority 5. Afterwards packet 0 still has its block-mode fields, its
			// repeat of 1 and its 49 bits, even though the send-immediately record was decoded
			// after it.
			byte[] prio = new byte[] { 0, 1, 0, 1 };
			beh[0].GetField(Id(beh, 0, "Priority")).SetField(prio, new byte[4], 0);

			Assert.NotEqual(ulong.MaxValue, Id(beh, 0, "Chunk Length Of Payload"));
			Assert.Equal("5", beh.GetField(0, Id(beh, 0, "Priority"), DisplayTypes.Decimal));
			Assert.Equal("1", beh.GetField(0, Id(beh, 0, "Repeat"), DisplayTypes.Decimal));
			Assert.Equal(49, beh.CreateBitStream(0).Length);
		}

		[Fact]
		public void ImportBitStreamReplacesThePacketAndImportFromStringReadsCopiedPackets()
		{
			Hashtable rcb = new Hashtable();
			rcb["RCBUnit"] = (byte)1;
			ProtocolWrapper cpl = new ProtocolWrapper();
			cpl.InsertPacket(0, 3, new byte[40], null, 0, "AgtCompletions", rcb);
			byte[] bits = new byte[40];
			bits[2] = 1;
			// ImportBitStream replaces packet 0 in place: the count stays 1 and packet number 3 is
			// kept. With bit 2 set, the status reads 001.
			cpl.ImportBitStream(0, bits, null, null, 0, "AgtCompletions", rcb);
			Assert.Equal(1u, cpl.PacketCount);
			Assert.Equal(3L, cpl.GetPacketNr(0));
			Assert.Equal("001", cpl.GetField(0, Id(cpl, 0, "Completion Status"), DisplayTypes.Binary));

			ProtocolWrapper pw = new ProtocolWrapper();
			// ImportFromString reads the analyzer's text form. The resulting bits equal those
			// Request builds for the same address.
			pw.ImportFromString("PCI Express Protocol Data v1.0\nSET:Protocol=PCI Express\nBIN:1,0,0,0,160,FB0001000000010000000F1234567800000000FD\n");
			Assert.Equal(1u, pw.PacketCount);
			Assert.Equal(Request("12345678"), pw.CreateBitStream(0));
		}
	}
}
