using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// Shows the packets of a ProtocolWrapper one below the other, each as a row of field cells
	/// (name above value). The user selects packets (Ctrl toggles, Shift extends), clicks fields and
	/// opens a packet by double-clicking it; an open packet shows all its fields, wrapped to the
	/// width when LineWrap is set, a closed packet only its first line.
	/// </summary>
	public class PacketViewer : UserControl, IConfigurable
	{
		#region Nested types and events
		/// <summary>
		/// A field of a packet, as handed to the FieldClick handlers.
		/// </summary>
		public class FieldPosition
		{
			private uint packetIdx;
			private ulong fieldID;
			private string name;

			public FieldPosition(uint packetIdx, ulong fieldID, string name)
			{
				this.packetIdx = packetIdx;
				this.fieldID = fieldID;
				this.name = name;
			}

			public uint PacketIdx { get { return packetIdx; } }
			public ulong FieldID { get { return fieldID; } }
			public string Name { get { return name; } }
		}

		/// <summary>
		/// Asked for every field before it is shown; the handler may change the name, value and
		/// error text that are shown.
		/// </summary>
		public class FieldDisplayEventArgs : EventArgs
		{
			private int packetIdx;
			private string fieldName;
			private string fieldValue;
			private string fieldError;

			public FieldDisplayEventArgs(int packetIdx, string fieldName, string fieldValue, string fieldError)
			{
				this.packetIdx = packetIdx;
				this.fieldName = fieldName;
				this.fieldValue = fieldValue;
				this.fieldError = fieldError;
			}

			public int PacketIdx { get { return packetIdx; } }
			public string FieldName { get { return fieldName; } set { fieldName = value; } }
			public string FieldValue { get { return fieldValue; } set { fieldValue = value; } }
			public string FieldError { get { return fieldError; } set { fieldError = value; } }
		}

		public delegate void FieldClickHandler(object sender, FieldPosition fp);
		public delegate void FieldDisplayEventHandler(object sender, FieldDisplayEventArgs e);

		public event FieldClickHandler FieldClick;
		public event FieldDisplayEventHandler FieldDisplayEvent;
		public event AnalyzerControlEventHandler AnalyzerControlEvent;
		public event EventHandler ConfigurationChangedEvent;
		#endregion

		/// <summary>
		/// One shown field.
		/// </summary>
		private class Cell
		{
			public Rectangle Rect;
			public ulong FieldID;
			public string FieldName;
			public string Name;
			public string Value;
			public string Error;
		}

		/// <summary>
		/// One shown packet: its area and its cells.
		/// </summary>
		private class PacketLayout
		{
			public Rectangle Rect;
			public ArrayList Cells = new ArrayList();
		}

		private const int CellPadding = 4;
		private const int IndexWidth = 40;

		private ProtocolWrapper wrapper = null;
		private ProtocolWrapper.DataChangedEventHandler wrapperDataChangedHandler;
		private ArrayList layouts = new ArrayList();
		private ArrayList selected = new ArrayList();
		private uint cursorPacket = 0;
		// Open packets by packet number, so insertions and removals keep them open.
		private Hashtable openPackets = new Hashtable();
		private bool lineWrap = false;
		private float scaleFactor = 1.0f;
		private Font baseFont;
		private string configuration = "";
		// The field lists of the configuration: hidden fields are not shown; a closed packet shows
		// its summary fields (all its first line where the configuration names none).
		private ArrayList hiddenFields = new ArrayList();
		private ArrayList summaryFields = null;
		private bool dragInProgress = false;
		private Point lastMousePosition = new Point(-1, -1);

		public PacketViewer(PacketViewerMode mode, string helpNamespace)
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.BackColor = Color.White;
			this.AutoScroll = true;
			baseFont = this.Font;
			wrapperDataChangedHandler = new ProtocolWrapper.DataChangedEventHandler(wrapper_DataChangedEvent);
		}

		#region Properties
		public ProtocolWrapper Wrapper
		{
			get { return wrapper; }
			set
			{
				if (wrapper != null)
					wrapper.DataChangedEvent -= wrapperDataChangedHandler;
				wrapper = value;
				if (wrapper != null)
					wrapper.DataChangedEvent += wrapperDataChangedHandler;
				selected.Clear();
				cursorPacket = 0;
				RebuildLayout();
			}
		}

		/// <summary>
		/// The selected packet indices, in ascending order.
		/// </summary>
		public uint[] SelectedPacketIndices
		{
			get
			{
				selected.Sort();
				return (uint[])selected.ToArray(typeof(uint));
			}
			set
			{
				selected.Clear();
				if (value != null)
					foreach (uint i in value)
						if (!selected.Contains(i))
							selected.Add(i);
				Invalidate();
			}
		}

		public uint CursorPacket
		{
			get { return cursorPacket; }
			set
			{
				cursorPacket = value;
				ScrollToPacket(value);
				Invalidate();
			}
		}

		public bool LineWrap
		{
			get { return lineWrap; }
			set
			{
				lineWrap = value;
				RebuildLayout();
			}
		}

		public float ScaleFactor
		{
			get { return scaleFactor; }
			set
			{
				scaleFactor = value;
				this.Font = new Font(baseFont.FontFamily, baseFont.Size * value, baseFont.Style);
				RebuildLayout();
			}
		}

		/// <summary>
		/// The layout the viewer follows: &lt;Configuration&gt;&lt;PacketViewer&gt;&lt;protocol&gt; with
		/// HiddenFields and SummaryFields, each a comma-separated list of field names, and
		/// &lt;PacketViewer&gt;&lt;LineFeed&gt;, the LineWrap where the layout has one. In the
		/// summary, "Line No" is the packet index and "Errors" the errors of the packet's fields.
		/// </summary>
		public string Configuration
		{
			get { return configuration; }
			set
			{
				configuration = value == null ? "" : value;
				hiddenFields = ConfiguredFields("HiddenFields") ?? new ArrayList();
				summaryFields = ConfiguredFields("SummaryFields");
				XmlNode lineFeed = ConfiguredNode("LineFeed");
				if (lineFeed != null)
					lineWrap = lineFeed.InnerText.Trim().ToLower() == "true";
				RebuildLayout();
			}
		}

		/// <summary>
		/// While set, the drop position (SeparatorBeforeIdx) is marked by a line.
		/// </summary>
		public bool DragInProgress
		{
			get { return dragInProgress; }
			set
			{
				dragInProgress = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The packet index before which a drop at the last mouse position goes (PacketCount = at
		/// the end).
		/// </summary>
		public uint SeparatorBeforeIdx
		{
			get
			{
				Point p = ContentPoint(lastMousePosition);
				for (int i = 0; i < layouts.Count; i++)
				{
					Rectangle r = ((PacketLayout)layouts[i]).Rect;
					if (p.Y < r.Top + r.Height / 2)
						return (uint)i;
				}
				return (uint)layouts.Count;
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// True if the mouse is over a packet.
		/// </summary>
		public bool IsPacketUnderMouse()
		{
			return PacketAt(ContentPoint(PointToClient(Cursor.Position))) >= 0;
		}

		public void OpenPackets(uint[] packetIndices)
		{
			foreach (uint i in packetIndices)
				if (wrapper != null && i < wrapper.PacketCount)
					openPackets[wrapper.GetPacketNr(i)] = true;
			RebuildLayout();
		}

		public void OpenAllPackets()
		{
			if (wrapper != null)
				for (uint i = 0; i < wrapper.PacketCount; i++)
					openPackets[wrapper.GetPacketNr(i)] = true;
			RebuildLayout();
		}

		/// <summary>
		/// Takes an event from another control: select a packet by index or by packet number; a
		/// selection by number is acknowledged with the same event and the selected numbers.
		/// </summary>
		public void SendEvent(object sender, AnalyzerControlEventArgs e)
		{
			switch (e.Type)
			{
				case AnalyzerControlEventArgs.AnalyzerControlEventType.SelectPacket:
					selected.Clear();
					uint idx = (uint)e.Arguments;
					if (wrapper != null && idx < wrapper.PacketCount)
					{
						selected.Add(idx);
						CursorPacket = idx;
					}
					Invalidate();
					break;
				case AnalyzerControlEventArgs.AnalyzerControlEventType.SELECTEDPACKET:
				case AnalyzerControlEventArgs.AnalyzerControlEventType.PacketCaptured:
				case AnalyzerControlEventArgs.AnalyzerControlEventType.PacketAccessAcknowledged:
					long[] nrs = (long[])e.Arguments;
					selected.Clear();
					if (wrapper != null)
						for (uint i = 0; i < wrapper.PacketCount; i++)
							if (Array.IndexOf(nrs, wrapper.GetPacketNr(i)) >= 0)
								selected.Add(i);
					if (selected.Count > 0)
						CursorPacket = (uint)selected[0];
					Invalidate();
					fireAnalyzerControlEvent(e.Type, SelectedPacketNrs());
					break;
			}
		}
		#endregion

		#region Layout
		/// <summary>
		/// The node at path below Configuration/PacketViewer, null where the configuration has none.
		/// </summary>
		private XmlNode ConfiguredNode(string path)
		{
			if (configuration.Length == 0)
				return null;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(configuration);
			return doc.SelectSingleNode("Configuration/PacketViewer/" + path);
		}

		/// <summary>
		/// The names of a field list of the configuration, null where it has none.
		/// </summary>
		private ArrayList ConfiguredFields(string list)
		{
			XmlNode node = ConfiguredNode("*/" + list);
			if (node == null)
				return null;
			ArrayList names = new ArrayList();
			foreach (string name in node.InnerText.Split(','))
				if (name.Trim().Length > 0)
					names.Add(name.Trim());
			return names;
		}

		private void wrapper_DataChangedEvent(object sender, uint packetIdx)
		{
			if (InvokeRequired)
			{
				BeginInvoke(wrapperDataChangedHandler, new object[] { sender, packetIdx });
				return;
			}
			// Indices of removed packets leave the selection.
			uint count = wrapper == null ? 0 : wrapper.PacketCount;
			for (int i = selected.Count - 1; i >= 0; i--)
				if ((uint)selected[i] >= count)
					selected.RemoveAt(i);
			RebuildLayout();
			fireAnalyzerControlEvent(AnalyzerControlEventArgs.AnalyzerControlEventType.contentChanged, null);
		}

		private int TextWidth(string s)
		{
			return TextRenderer.MeasureText(s, Font).Width;
		}

		/// <summary>
		/// Lays out all packets and their cells in content coordinates.
		/// </summary>
		private void RebuildLayout()
		{
			layouts.Clear();
			int rowHeight = 2 * Font.Height + CellPadding;
			int width = Math.Max(ClientSize.Width, IndexWidth + 100);
			int y = 0;
			int maxX = 0;
			if (wrapper != null)
			{
				for (uint p = 0; p < wrapper.PacketCount; p++)
				{
					PacketLayout pl = new PacketLayout();
					bool open = openPackets.ContainsKey(wrapper.GetPacketNr(p));
					int x = IndexWidth;
					int top = y;
					string errors = "";
					foreach (DataTransport dt in wrapper[p])
					{
						FieldDisplayEventArgs fde = new FieldDisplayEventArgs((int)p, dt.Name, dt.Value, dt.Error);
						if (FieldDisplayEvent != null)
							FieldDisplayEvent(this, fde);
						if (fde.FieldError != null && fde.FieldError.Length > 0)
							errors += (errors.Length > 0 ? ", " : "") + fde.FieldError;
						if (hiddenFields.Contains(dt.Name) || (!open && summaryFields != null && !summaryFields.Contains(dt.Name)))
							continue;
						Cell c = new Cell();
						c.FieldID = dt.ID;
						c.FieldName = dt.Name;
						c.Name = fde.FieldName;
						c.Value = fde.FieldValue;
						c.Error = fde.FieldError;
						int w = Math.Max(TextWidth(c.Name), TextWidth(c.Value)) + 2 * CellPadding;
						if (open && lineWrap && x > IndexWidth && x + w > width)
						{
							x = IndexWidth;
							y += rowHeight;
						}
						if (!open && y > top)
							break;
						c.Rect = new Rectangle(x, y, w, rowHeight);
						pl.Cells.Add(c);
						x += w;
						maxX = Math.Max(maxX, x);
					}
					if (!open && summaryFields != null && summaryFields.Contains("Errors"))
					{
						Cell c = new Cell();
						c.Name = "Errors";
						c.Value = errors;
						c.Error = errors;
						int w = Math.Max(TextWidth(c.Name), TextWidth(c.Value)) + 2 * CellPadding;
						c.Rect = new Rectangle(x, y, w, rowHeight);
						pl.Cells.Add(c);
						maxX = Math.Max(maxX, x + w);
					}
					y += rowHeight;
					pl.Rect = new Rectangle(0, top, Math.Max(maxX, width), y - top);
					layouts.Add(pl);
				}
			}
			AutoScrollMinSize = new Size(maxX, y);
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (lineWrap)
				RebuildLayout();
		}

		private Point ContentPoint(Point client)
		{
			return new Point(client.X - AutoScrollPosition.X, client.Y - AutoScrollPosition.Y);
		}

		private int PacketAt(Point content)
		{
			for (int i = 0; i < layouts.Count; i++)
				if (((PacketLayout)layouts[i]).Rect.Contains(content))
					return i;
			return -1;
		}

		private void ScrollToPacket(uint idx)
		{
			if (idx >= layouts.Count)
				return;
			Rectangle r = ((PacketLayout)layouts[(int)idx]).Rect;
			int top = -AutoScrollPosition.Y;
			if (r.Top < top || r.Bottom > top + ClientSize.Height)
				AutoScrollPosition = new Point(-AutoScrollPosition.X, r.Top);
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			for (int i = 0; i < layouts.Count; i++)
			{
				PacketLayout pl = (PacketLayout)layouts[i];
				if (selected.Contains((uint)i))
					g.FillRectangle(Brushes.LightSteelBlue, pl.Rect);
				TextRenderer.DrawText(g, i.ToString(), Font, new Point(2, pl.Rect.Y + CellPadding / 2), ForeColor);
				foreach (Cell c in pl.Cells)
				{
					g.DrawRectangle(Pens.LightGray, c.Rect);
					Color vc = c.Error != null && c.Error.Length > 0 ? Color.Red : ForeColor;
					TextRenderer.DrawText(g, c.Name, Font, new Point(c.Rect.X + CellPadding, c.Rect.Y + CellPadding / 2), Color.DimGray);
					TextRenderer.DrawText(g, c.Value, Font, new Point(c.Rect.X + CellPadding, c.Rect.Y + CellPadding / 2 + Font.Height), vc);
				}
				g.DrawLine(Pens.Gray, 0, pl.Rect.Bottom - 1, pl.Rect.Right, pl.Rect.Bottom - 1);
				if (i == cursorPacket && Focused)
					ControlPaint.DrawFocusRectangle(g, pl.Rect);
			}
			if (dragInProgress)
			{
				uint sep = SeparatorBeforeIdx;
				int y = sep < layouts.Count ? ((PacketLayout)layouts[(int)sep]).Rect.Top : (layouts.Count > 0 ? ((PacketLayout)layouts[layouts.Count - 1]).Rect.Bottom : 0);
				g.FillRectangle(Brushes.Black, 0, y - 1, Math.Max(ClientSize.Width, AutoScrollMinSize.Width), 3);
			}
		}
		#endregion

		#region Mouse
		private long[] SelectedPacketNrs()
		{
			uint[] idx = SelectedPacketIndices;
			long[] nrs = new long[idx.Length];
			for (int i = 0; i < idx.Length; i++)
				nrs[i] = wrapper.GetPacketNr(idx[i]);
			return nrs;
		}

		private void fireAnalyzerControlEvent(AnalyzerControlEventArgs.AnalyzerControlEventType type, object args)
		{
			if (AnalyzerControlEvent != null)
				AnalyzerControlEvent(this, new AnalyzerControlEventArgs(type, args));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			lastMousePosition = new Point(e.X, e.Y);
			Point p = ContentPoint(lastMousePosition);
			int idx = PacketAt(p);
			if (idx >= 0 && e.Button == MouseButtons.Left)
			{
				uint u = (uint)idx;
				if ((ModifierKeys & Keys.Control) != 0)
				{
					if (selected.Contains(u))
						selected.Remove(u);
					else
						selected.Add(u);
				}
				else if ((ModifierKeys & Keys.Shift) != 0)
				{
					selected.Clear();
					for (uint i = Math.Min(u, cursorPacket); i <= Math.Max(u, cursorPacket) && i < layouts.Count; i++)
						selected.Add(i);
				}
				else if (!selected.Contains(u) || selected.Count == 1)
				{
					// A click into a multi-selection keeps it, so it can be dragged.
					selected.Clear();
					selected.Add(u);
				}
				cursorPacket = u;
				Invalidate();
				fireAnalyzerControlEvent(AnalyzerControlEventArgs.AnalyzerControlEventType.SELECTEDPACKET, SelectedPacketNrs());
				foreach (Cell c in ((PacketLayout)layouts[idx]).Cells)
					if (c.Rect.Contains(p) && c.FieldName != null)
					{
						if (FieldClick != null)
							FieldClick(this, new FieldPosition(u, c.FieldID, c.FieldName));
						break;
					}
			}
			base.OnMouseDown(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			int idx = PacketAt(ContentPoint(lastMousePosition));
			if (idx >= 0)
			{
				long nr = wrapper.GetPacketNr((uint)idx);
				if (openPackets.ContainsKey(nr))
					openPackets.Remove(nr);
				else
					openPackets[nr] = true;
				RebuildLayout();
			}
			base.OnDoubleClick(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			lastMousePosition = new Point(e.X, e.Y);
			base.OnMouseMove(e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			lastMousePosition = PointToClient(new Point(e.X, e.Y));
			base.OnDragOver(e);
			if (dragInProgress)
				Invalidate();
		}
		#endregion
	}
}
