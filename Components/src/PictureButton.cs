/*
 * Draws a button entirely by hand: an optional down arrow at the right, a picture from Image or an
 * ImageList, a text block in one or two fonts, and a 3D border that sinks while the left mouse
 * button is held. Every property setter, and every enabled or text change, only stores the value
 * and invalidates, so OnPaint works out the whole layout again on each paint. Clicks come from the
 * standard Control click handling, switched on in the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// Direction of the arrow a PictureButton draws at its right side.
	/// </summary>
	public enum PictureButton_ArrowDirection
	{
		NONE,
		DOWN
	}

	/// <summary>
	/// Large button showing a picture and a text. The first line of the text is drawn in Font,
	/// further lines in Font2. A left-aligned picture keeps the text to its right.
	/// </summary>
	public class PictureButton : System.Windows.Forms.Control
	{
		private Font font2 = null;
		private Image image = null;
		private ImageList imageList = null;
		private int imageIndex = -1;
		private ContentAlignment imageAlign = ContentAlignment.MiddleLeft;
		private ContentAlignment textAlign = ContentAlignment.MiddleCenter;
		private PictureButton_ArrowDirection arrowDirection = PictureButton_ArrowDirection.NONE;
		private bool pressed = false;

		public PictureButton()
		{
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.StandardClick, true);
		}

		public Font Font2
		{
			get { return (font2 != null) ? font2 : Font; }
			set { font2 = value; Invalidate(); }
		}

		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; Invalidate(); }
		}

		public int ImageIndex
		{
			get { return imageIndex; }
			set { imageIndex = value; Invalidate(); }
		}

		public ContentAlignment ImageAlign
		{
			get { return imageAlign; }
			set { imageAlign = value; Invalidate(); }
		}

		public ContentAlignment TextAlign
		{
			get { return textAlign; }
			set { textAlign = value; Invalidate(); }
		}

		public PictureButton_ArrowDirection ArrowDirection
		{
			get { return arrowDirection; }
			set { arrowDirection = value; Invalidate(); }
		}

		/// <summary>
		/// The picture shown: Image, else the ImageList entry at ImageIndex.
		/// </summary>
		private Image shownImage
		{
			get
			{
				if (image != null)
					return image;
				if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
					return imageList.Images[imageIndex];
				return null;
			}
		}

		/// <summary>
		/// Positions a block of the given size inside area by its alignment; left and top
		/// alignments keep the area's corner. For an area at (6,6), 100 wide and 40 high, a 20 by
		/// 10 block aligned MiddleCenter lands at (46,21).
		/// </summary>
		private static Point place(Rectangle area, Size size, ContentAlignment align)
		{
			int x = area.X, y = area.Y;
			if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
				x += (area.Width - size.Width) / 2;
			else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
				x += area.Width - size.Width;
			if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
				y += (area.Height - size.Height) / 2;
			else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
				y += area.Height - size.Height;
			return new Point(x, y);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			// A 6-pixel margin on every side keeps the content off the 3D border.
			Rectangle area = new Rectangle(6, 6, Width - 12, Height - 12);
			const int arrowSize = 12;
			if (arrowDirection == PictureButton_ArrowDirection.DOWN)
			{
				int ax = area.Right - arrowSize;
				// The arrow is a triangle 12 wide and 6 high, centred vertically: for an area 40
				// high starting at 6, its top is at 6 + (40 - 6) / 2 = 23. The content area then
				// loses 18 pixels on the right so picture and text stay clear of the arrow.
				int ay = area.Y + (area.Height - arrowSize / 2) / 2;
				g.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, new Point[] {
					new Point(ax, ay), new Point(ax + arrowSize, ay), new Point(ax + arrowSize / 2, ay + arrowSize / 2) });
				area.Width -= arrowSize + 6;
			}

			Rectangle textArea = area;
			Image img = shownImage;
			if (img != null)
			{
				Point p = place(area, img.Size, imageAlign);
				if (Enabled)
					g.DrawImage(img, p.X, p.Y, img.Width, img.Height);
				else
					ControlPaint.DrawImageDisabled(g, img, p.X, p.Y, BackColor);
				// Only a left-aligned picture pushes the text area right by its width plus a
				// 6-pixel gap; with other alignments, text and picture may overlap.
				if ((imageAlign & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0)
				{
					textArea.X += img.Width + 6;
					textArea.Width -= img.Width + 6;
				}
			}

			string text = (Text != null) ? Text : "";
			// Text up to the first newline is the first line, drawn in Font, with a trailing
			// carriage return removed. Everything after it, further lines included, is drawn below
			// as one block in Font2.
			int nl = text.IndexOf('\n');
			string line1 = (nl < 0) ? text : text.Substring(0, nl).TrimEnd('\r');
			string rest = (nl < 0) ? "" : text.Substring(nl + 1);
			Size s1 = TextRenderer.MeasureText(line1, Font);
			Size s2 = (rest.Length > 0) ? TextRenderer.MeasureText(rest, Font2) : Size.Empty;
			// Both parts are aligned as one block as wide as the wider part and as high as both
			// together, and each part is drawn from the block's left edge.
			Point tp = place(textArea, new Size(Math.Max(s1.Width, s2.Width), s1.Height + s2.Height), textAlign);
			Color tc = Enabled ? ForeColor : SystemColors.GrayText;
			TextRenderer.DrawText(g, line1, Font, new Point(tp.X, tp.Y), tc);
			if (rest.Length > 0)
				TextRenderer.DrawText(g, rest, Font2, new Point(tp.X, tp.Y + s1.Height), tc);

			// The border is drawn last so nothing covers it.
			ControlPaint.DrawBorder3D(g, ClientRectangle, pressed ? Border3DStyle.Sunken : Border3DStyle.Raised);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				pressed = true;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Releasing any mouse button raises the border again, even when the release happens
			// after the mouse has moved off the button.
			pressed = false;
			Invalidate();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}
	}
}
