/*
 * A byte editor that keeps the data, line length, top line and marked byte numbers in one place
 * and shares them with one DataConverterViewer per column; the viewers read TopLine and Highlight
 * while painting. Setting Data, LineLength or Columns, or choosing a converter, runs UpdateData,
 * which hands the array to each viewer, resizes the scrollbar and redraws. A click places a
 * viewer's caret and marks the clicked byte in all columns. A typed character goes to the selected
 * converter's HandleChar, which writes into the same array; the editor then raises
 * DataChangedEvent and redraws.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// Shows and edits an array of bytes (one ushort per byte, the byte in the low 8 bits) in
	/// columns side by side, each column drawn by a viewer with its data converters.
	/// </summary>
	public class HexEditor : UserControl
	{
		public delegate void DataChangedHandler(object sender, int[] byteNumbers);

		/// <summary>
		/// Raised with the byte numbers the user changed.
		/// </summary>
		public event DataChangedHandler DataChangedEvent;

		/// <summary>
		/// Converters is typed object[], but every element must be a DataConverter, because
		/// DataConverterViewer copies the array into a DataConverter[].
		/// </summary>
		public struct ColumnSetup
		{
			private object[] converters;
			private string header;

			public object[] Converters
			{
				get { return converters; }
				set { converters = value; }
			}

			public string Header
			{
				get { return header; }
				set { header = value; }
			}
		}

		/// <summary>
		/// Static and shared: viewers and editors copy it into Font when constructed, so setting
		/// DEFAULT_FONT only affects those created afterwards.
		/// </summary>
		private static Font defaultFont = new Font(FontFamily.GenericMonospace, 9);
		public static Font DEFAULT_FONT
		{
			get { return defaultFont; }
			set { defaultFont = value; }
		}

		private ushort[] data = null;
		private int lineLength = 8;
		/// <summary>
		/// Index of the first line drawn; UpdateData and ScrollTo keep it between 0 and
		/// vScroll.Maximum.
		/// </summary>
		private int topLine = 0;
		/// <summary>
		/// Byte numbers marked in every column; null marks none.
		/// </summary>
		private int[] highlight = null;
		private bool splitterVisible = false;
		private ColumnSetup[] columns;
		private ArrayList viewers = new ArrayList();
		private Panel viewerPanel = new Panel();
		private VScrollBar vScroll = new VScrollBar();

		public HexEditor()
		{
			this.Font = DEFAULT_FONT;
			vScroll.Dock = DockStyle.Right;
			vScroll.Scroll += new ScrollEventHandler(vScroll_Scroll);
			viewerPanel.Dock = DockStyle.Fill;
			this.Controls.Add(viewerPanel);
			this.Controls.Add(vScroll);

			ColumnSetup[] cols = new ColumnSetup[2];
			cols[0].Header = "Address";
			cols[0].Converters = new DataConverter[] { new AddressDataConverter() };
			cols[1].Header = "Data";
			cols[1].Converters = new DataConverter[] { new HexDataConverter() };
			Columns = cols;
		}

		public ushort[] Data
		{
			get { return data; }
			set
			{
				data = value;
				// New data always starts at the top line.
				topLine = 0;
				UpdateData();
			}
		}

		public int LineLength
		{
			get { return lineLength; }
			set
			{
				// Zero or negative lengths are ignored because they would divide by zero in the
				// line counts, but the refresh still runs.
				if (value > 0)
					lineLength = value;
				UpdateData();
			}
		}

		public ColumnSetup[] Columns
		{
			get { return columns; }
			set
			{
				columns = value;
				viewerPanel.Controls.Clear();
				viewers.Clear();
				foreach (ColumnSetup cs in columns)
					viewers.Add(new DataConverterViewer(cs.Header, this, cs.Converters));
				LayoutViewers();
				UpdateData();
			}
		}

		/// <summary>
		/// The column viewers, in column order.
		/// </summary>
		public ArrayList Viewers
		{
			get { return viewers; }
		}

		public bool SplitterVisible
		{
			get { return splitterVisible; }
			set
			{
				splitterVisible = value;
				LayoutViewers();
			}
		}

		internal int TopLine
		{
			get { return topLine; }
		}

		internal int[] Highlight
		{
			get { return highlight; }
		}

		private void LayoutViewers()
		{
			viewerPanel.Controls.Clear();
			// Docking starts with the last control added: the first column is added last, the
			// column filling the rest first.
			for (int i = viewers.Count - 1; i >= 0; i--)
			{
				DataConverterViewer v = (DataConverterViewer)viewers[i];
				// The last column fills the remaining width; the others keep the width SetData
				// gives them.
				v.Dock = i == viewers.Count - 1 ? DockStyle.Fill : DockStyle.Left;
				// Each splitter is added just before its column, so it docks right of that column,
				// between it and the next.
				if (splitterVisible && i < viewers.Count - 1)
				{
					Splitter s = new Splitter();
					s.Dock = DockStyle.Left;
					viewerPanel.Controls.Add(s);
				}
				viewerPanel.Controls.Add(v);
			}
		}

		/// <summary>
		/// Re-reads the data into every column and redraws.
		/// </summary>
		public void UpdateData()
		{
			foreach (DataConverterViewer v in viewers)
				v.SetData(data, lineLength);
			// Rounds up: 20 bytes at 8 per line give (20 + 7) / 8 = 3 lines.
			int lines = data == null ? 0 : (data.Length + lineLength - 1) / lineLength;
			// The maximum is the last line's index, so a scrollbar value and a top line are the
			// same number; 0 when there is no data.
			vScroll.Maximum = Math.Max(0, lines - 1);
			vScroll.LargeChange = Math.Max(1, VisibleLines);
			// Pulls the top line back when the data shrinks below it.
			if (topLine >= lines)
				topLine = Math.Max(0, lines - 1);
			// ScrollBar.Value throws outside Minimum..Maximum, so it is clamped.
			vScroll.Value = Math.Min(topLine, vScroll.Maximum);
			RedrawViewers();
		}

		internal int VisibleLines
		{
			// Two font heights are taken off for the header and frame, roughly: a 200 pixel panel
			// with a 14 pixel font gives (200 - 28) / 14 = 12 lines, never less than 1.
			get { return Math.Max(1, (viewerPanel.ClientSize.Height - 2 * Font.Height) / Font.Height); }
		}

		private void RedrawViewers()
		{
			foreach (Control v in viewers)
				v.Invalidate();
		}

		/// <summary>
		/// Selects one of a column's data converters.
		/// </summary>
		public void ChangeDataConverter(int column, int converterIndex)
		{
			((DataConverterViewer)viewers[column]).SelectConverter(converterIndex);
			// Needed so the newly chosen converter receives the data and the viewer is resized to
			// its line width.
			UpdateData();
		}

		/// <summary>
		/// Marks the given bytes in every column; null clears the mark.
		/// </summary>
		public void HighlightItemChanged(object sender, int[] byteNumbers)
		{
			highlight = byteNumbers;
			RedrawViewers();
		}

		/// <summary>
		/// Scrolls the line holding the byte to the top and marks the byte.
		/// </summary>
		public void Goto(int address)
		{
			if (data == null || address < 0 || address >= data.Length)
				return;
			ScrollTo(address / lineLength);
			HighlightItemChanged(this, new int[] { address });
		}

		/// <summary>
		/// Searches the low bytes of pattern from start on; marks and shows a match. Returns its
		/// position or -1.
		/// </summary>
		public int Find(ushort[] pattern, int start)
		{
			if (data == null || pattern == null || pattern.Length == 0)
				return -1;
			// Tries every start position from start on, with a negative start treated as 0, and
			// compares only the low 8 bits of each ushort.
			for (int i = Math.Max(0, start); i + pattern.Length <= data.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && (data[i + j] & 0xff) == (pattern[j] & 0xff))
					j++;
				if (j == pattern.Length)
				{
					ScrollTo(i / lineLength);
					int[] found = new int[pattern.Length];
					for (j = 0; j < found.Length; j++)
						found[j] = i + j;
					HighlightItemChanged(this, found);
					return i;
				}
			}
			return -1;
		}

		internal void ScrollTo(int line)
		{
			// Any line is clamped into the scrollbar's range before it becomes the top line.
			topLine = Math.Max(0, Math.Min(line, vScroll.Maximum));
			vScroll.Value = topLine;
			RedrawViewers();
		}

		internal void fireDataChangedEvent(int[] byteNumbers)
		{
			if (DataChangedEvent != null)
				DataChangedEvent(this, byteNumbers);
		}

		private void vScroll_Scroll(object sender, ScrollEventArgs e)
		{
			topLine = e.NewValue;
			RedrawViewers();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			ScrollTo(topLine - e.Delta / 40);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			vScroll.LargeChange = Math.Max(1, VisibleLines);
		}
	}

	/// <summary>
	/// Draws one HexEditor column with the selected data converter and passes typed characters to it.
	/// </summary>
	public class DataConverterViewer : BaseViewer
	{
		private DataConverter[] converters;
		private int selected = 0;
		private const int itemSpacing = 6;
		// The item and character the caret is on; -1 when nothing is selected.
		private int caretLine = -1, caretItem = -1, caretChar = 0;

		public DataConverterViewer(string header, HexEditor hexEdit, object[] converters) : base(header, hexEdit)
		{
			// Array.Copy casts each element into the DataConverter[] and throws if one is not a
			// DataConverter.
			this.converters = new DataConverter[converters.Length];
			Array.Copy(converters, this.converters, converters.Length);
		}

		public DataConverter[] DataConverters
		{
			get { return converters; }
		}

		public int SelectedDC
		{
			get { return selected; }
		}

		private DataConverter Current
		{
			get { return converters[selected]; }
		}

		internal void SelectConverter(int index)
		{
			selected = index;
			// The caret is dropped because the new converter lays its items out differently.
			caretLine = -1;
		}

		internal void SetData(ushort[] data, int lineLength)
		{
			// The offset is always 0 here, so converter byte numbers are plain indices into the
			// data.
			Current.SetData(data, lineLength, 0);
			// Hex with 8 bytes, a 7 pixel char and dataRect.X of 3 gives 8*2*7 + 7*6 = 154, plus 6
			// and 4: 164 pixels.
			Width = Current.CalcLineWidth(CharWidth, itemSpacing) + dataRect.X * 2 + 4;
			Invalidate();
		}

		private int CharWidth
		{
			// Average width of ten zeros, rounded up; the layout assumes a monospaced font.
			get { return (int)Math.Ceiling(TextRenderer.MeasureText("0000000000", Font).Width / 10.0); }
		}

		private int ItemX(ViewerLine vl, int item)
		{
			int x = dataRect.X;
			ViewerLine.ViewerLineItem[] items = vl.ItemList;
			for (int i = 0; i < item; i++)
				x += items[i].Value.Length * CharWidth + (Current.SpacingBetweenItems ? itemSpacing : 0);
			return x;
		}

		private static bool Contains(int[] list, int[] bytes)
		{
			if (list == null || bytes == null)
				return false;
			foreach (int b in bytes)
				if (Array.IndexOf(list, b) >= 0)
					return true;
			return false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int cw = CharWidth;
			int y = dataRect.Y;
			for (int line = hexEdit.TopLine; line < Current.LineCount && y < ClientSize.Height; line++, y += Font.Height)
			{
				ViewerLine vl = Current.GetLine(line);
				ViewerLine.ViewerLineItem[] items = vl.ItemList;
				for (int i = 0; i < items.Length; i++)
				{
					int x = ItemX(vl, i);
					Rectangle r = new Rectangle(x, y, items[i].Value.Length * cw, Font.Height);
					items[i].Rect = r;
					// The caret item gets the system highlight; any other item showing a marked
					// byte gets a light blue background.
					if (line == caretLine && i == caretItem)
						g.FillRectangle(SystemBrushes.Highlight, r);
					else if (Contains(hexEdit.Highlight, items[i].ByteNumbers))
						g.FillRectangle(Brushes.LightSkyBlue, r);
					Color c = line == caretLine && i == caretItem ? SystemColors.HighlightText : items[i].Color;
					TextRenderer.DrawText(g, items[i].Value, Font, new Point(x, y), c, TextFormatFlags.NoPadding);
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			// Integer division truncates towards zero, so a click in the header at y 5 with
			// dataRect.Y 19 gives (5 - 19) / 14 = 0 and would hit the top line; the check below
			// rejects it.
			int line = hexEdit.TopLine + (e.Y - dataRect.Y) / Font.Height;
			if (e.Y < dataRect.Y || line >= Current.LineCount)
				return;
			ViewerLine vl = Current.GetLine(line);
			ViewerLine.ViewerLineItem[] items = vl.ItemList;
			for (int i = 0; i < items.Length; i++)
			{
				int x = ItemX(vl, i);
				int w = items[i].Value.Length * CharWidth;
				if (e.X >= x && e.X < x + w)
				{
					caretLine = line;
					caretItem = i;
					// With a 7 pixel char, a click 9 pixels into a hex item gives char 1, the low
					// digit.
					caretChar = (e.X - x) / CharWidth;
					hexEdit.HighlightItemChanged(this, new int[] { Current.GetByteNumber(line, i, caretChar) });
					return;
				}
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (caretLine < 0 || !Current.Editable)
				return;
			// Taken before HandleChar and the caret move, so the event reports the byte that was
			// changed.
			int b = Current.GetByteNumber(caretLine, caretItem, caretChar);
			if (Current.HandleChar(e.KeyChar, caretLine, caretItem, caretChar))
			{
				e.Handled = true;
				hexEdit.fireDataChangedEvent(new int[] { b });
				// The caret moves on to the next character, then to the next item and line.
				ViewerLine vl = Current.GetLine(caretLine);
				if (++caretChar >= vl.ItemList[caretItem].Value.Length)
				{
					caretChar = 0;
					if (++caretItem >= vl.ItemList.Length)
					{
						caretItem = 0;
						// On the last line the caret wraps to its first item instead of moving
						// past the end.
						if (caretLine + 1 < Current.LineCount)
							caretLine++;
						if (caretLine >= hexEdit.TopLine + hexEdit.VisibleLines)
							hexEdit.ScrollTo(caretLine - hexEdit.VisibleLines + 1);
					}
				}
				// Redraws every column, so the other columns show the new value too.
				hexEdit.UpdateData();
			}
		}
	}
}
