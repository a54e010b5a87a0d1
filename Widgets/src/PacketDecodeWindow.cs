/*
 * Combines a field-tree viewer with a hex column and passes the wrapper and editing options
 * through to the viewer. Only SelectPacket events are acted on: the index moves the viewer to that
 * packet. When the hex column is visible, the viewer's packet bytes are also copied into it. A
 * missing wrapper or an out-of-range index clears both.
 */
using System;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// Shows one packet of a wrapper as a tree of its fields (PacketDecodeViewer), with the
	/// packet's bytes in a hex column beside it when ShowDataColumn is set. The packet is chosen by
	/// a SelectPacket event.
	/// </summary>
	public class PacketDecodeWindow : UserControl, IConfigurable
	{
		private HexEditor hexEditor;
		private PacketDecodeViewer decodeViewer;
		private Splitter splitter;
		private ProtocolWrapper wrapper = null;
		private bool delayUpdate = false;
		private string configuration = "";

		public event EventHandler ConfigurationChangedEvent;

		public PacketDecodeWindow()
		{
			hexEditor = new HexEditor();
			hexEditor.Dock = DockStyle.Right;
			hexEditor.LineLength = 4;
			hexEditor.Width = 220;
			decodeViewer = new PacketDecodeViewer("Packet", hexEditor);
			decodeViewer.Dock = DockStyle.Fill;
			splitter = new Splitter();
			splitter.Dock = DockStyle.Right;
			// The fill viewer is added first and the hex editor last, so the editor takes the
			// right edge, the splitter sits just left of it, and the viewer fills the rest.
			this.Controls.Add(decodeViewer);
			this.Controls.Add(splitter);
			this.Controls.Add(hexEditor);
		}

		public ProtocolWrapper Wrapper
		{
			get { return wrapper; }
			set
			{
				wrapper = value;
				decodeViewer.Wrapper = value;
			}
		}

		public bool ShowDataColumn
		{
			get { return hexEditor.Visible; }
			set
			{
				// The splitter is hidden together with the editor so that no empty divider is left
				// behind.
				hexEditor.Visible = value;
				splitter.Visible = value;
			}
		}

		/// <summary>
		/// Accepted; a newly selected packet is always shown at once.
		/// </summary>
		public bool DelayUpdate
		{
			get { return delayUpdate; }
			set { delayUpdate = value; }
		}

		public bool Editable
		{
			get { return decodeViewer.Editable; }
			set { decodeViewer.Editable = value; }
		}

		public bool SupportsMaskChars
		{
			get { return decodeViewer.SupportsMaskChars; }
			set { decodeViewer.SupportsMaskChars = value; }
		}

		public string Configuration
		{
			get { return configuration; }
			// A null configuration is stored as an empty string.
			set { configuration = value == null ? "" : value; }
		}

		public event PacketDecodeViewer.FieldDisplayEventHandler FieldDisplayEvent
		{
			add { decodeViewer.FieldDisplayEvent += value; }
			remove { decodeViewer.FieldDisplayEvent -= value; }
		}

		public void SendEvent(object sender, AnalyzerControlEventArgs e)
		{
			if (e.Type != AnalyzerControlEventArgs.AnalyzerControlEventType.SelectPacket)
				return;
			// The cast expects a boxed uint; any other argument type throws here.
			ShowPacket((uint)e.Arguments);
		}

		private void ShowPacket(uint idx)
		{
			// The "none" index uint.MaxValue always lands in this branch, because no packet count
			// exceeds it.
			if (wrapper == null || idx >= wrapper.PacketCount)
			{
				decodeViewer.Clear();
				hexEditor.Data = null;
				return;
			}
			decodeViewer.PacketIdx = idx;
			// The hex data is filled only while visible; turning ShowDataColumn on later shows
			// nothing until the next SelectPacket.
			if (hexEditor.Visible)
			{
				byte[] bytes = decodeViewer.PacketData;
				// Each byte is widened to a ushort for the hex editor, so 0xfd becomes 0x00fd.
				ushort[] data = new ushort[bytes.Length];
				for (int i = 0; i < bytes.Length; i++)
					data[i] = bytes[i];
				hexEditor.Data = data;
			}
		}
	}
}
