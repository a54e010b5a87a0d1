using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// How packets are expanded when a control prints them.
	/// </summary>
	public enum PacketExpansionType
	{
		AsDisplayed,
		AllOpen,
		AllClosed
	}

	/// <summary>
	/// Event between the controls that show the packets of one wrapper.
	/// </summary>
	public class AnalyzerControlEventArgs : EventArgs
	{
		/// <summary>
		/// Several names mean the same event (the callers grew apart): SELECTEDPACKET, packetSelected
		/// and PacketMarked all mean "the packets with these numbers (long[]) are selected", sent to
		/// a viewer to select them and raised by a viewer when the user selects.
		/// </summary>
		public enum AnalyzerControlEventType
		{
			/// <summary>Select the packet with this index (uint; uint.MaxValue = none).</summary>
			SelectPacket,
			/// <summary>Packets selected, by packet number (long[]).</summary>
			SELECTEDPACKET,
			packetSelected = SELECTEDPACKET,
			PacketMarked = SELECTEDPACKET,
			/// <summary>The selection changed without a packet number (no arguments).</summary>
			selectionChanged,
			/// <summary>The packets shown changed.</summary>
			contentChanged,
			/// <summary>A packet was added to a recording (long[] packet numbers).</summary>
			PacketCaptured,
			/// <summary>An access to the packets (long[] packet numbers) was done.</summary>
			PacketAccessAcknowledged,
			/// <summary>A status text (string).</summary>
			Status
		}

		private AnalyzerControlEventType type;
		private object arguments;

		public AnalyzerControlEventArgs(AnalyzerControlEventType type, object arguments)
		{
			this.type = type;
			this.arguments = arguments;
		}

		public AnalyzerControlEventType Type
		{
			get { return type; }
		}

		public object Arguments
		{
			get { return arguments; }
		}
	}

	public delegate void AnalyzerControlEventHandler(object sender, AnalyzerControlEventArgs e);

	/// <summary>
	/// A control that shows the packets of a ProtocolWrapper and talks to the others by events.
	/// </summary>
	public interface AnalyzerControl
	{
		void SendEvent(object sender, AnalyzerControlEventArgs e);
		event AnalyzerControlEventHandler AnalyzerControlEvent;
		ProtocolWrapper Wrapper { get; set; }
		float ScaleFactor { get; set; }
		bool Print(Graphics graph, int x, int y, int width, int height, PacketExpansionType pExpansion);
		void SetPrintRange(uint firstPacket, uint lastPacket);
		Hashtable GetSettings();
		void SetSettings(Hashtable settings);
		Control GetControl();
	}

	/// <summary>
	/// A control whose layout can be saved and restored as a string.
	/// </summary>
	public interface IConfigurable
	{
		event EventHandler ConfigurationChangedEvent;
		string Configuration { get; set; }
	}
}
