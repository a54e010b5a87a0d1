namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	/// <summary>
	/// Packet type numbers the ordered-set and DLLP elements store in Variables.PacketType.
	/// The TLP kinds use 0..8 (Type and StartTag checks) and 14 marks a DLLP with a VC field;
	/// DLLP keeps the 0x0f the SDP start symbol sets, the others take free numbers.
	/// </summary>
	public sealed class PacketTypes
	{
		private PacketTypes(){}

		public const byte TS1 = 0x09;
		public const byte TS2 = 0x0a;
		public const byte SOS = 0x0b;
		public const byte FTS = 0x0c;
		public const byte IDLE = 0x0d;
		public const byte DLLP = 0x0f;
		public const byte Beacon = 0x10;
		public const byte Ack = 0x11;
		public const byte Nak = 0x12;
		public const byte PM = 0x13;
		public const byte VendorSpecific = 0x14;
	}
}
