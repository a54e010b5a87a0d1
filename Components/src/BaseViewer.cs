using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// A column of a HexEditor: a header line over a framed data area. Derived viewers draw the
	/// editor's data inside dataRect and answer the editor's highlight and update calls.
	/// </summary>
	public class BaseViewer : UserControl
	{
		protected HexEditor hexEdit;
		protected bool editable = false;
		protected string header;
		private int _stringInset = 2;
		private Rectangle _dataRect;

		public BaseViewer(string header, HexEditor hexEdit)
		{
			this.header = header;
			this.hexEdit = hexEdit;
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.BackColor = Color.White;
			this.Font = HexEditor.DEFAULT_FONT;
			this.Resize += new EventHandler(viewer_Resize);
			resetImage();
		}

		public virtual bool Editable
		{
			get { return editable; }
			set { editable = value; }
		}

		/// <summary>
		/// Pixels between the frame and the text.
		/// </summary>
		protected int stringInset
		{
			get { return _stringInset; }
			set { _stringInset = value; resetImage(); }
		}

		protected int HeaderHeight
		{
			get { return Font.Height + 2 * _stringInset; }
		}

		/// <summary>
		/// The area below the header, inside the frame.
		/// </summary>
		protected Rectangle dataRect
		{
			get { return _dataRect; }
		}

		public virtual void HighlightBytes(int[] byteNumbers) { Invalidate(); }
		public virtual void MarkBytes(int[] byteNumbers) { Invalidate(); }
		public virtual void UpdateData(byte[] newData, int newLineLength, int newOffset) { Invalidate(); }
		public virtual void UpdateData(byte[] newData, int[] byteNumbers) { Invalidate(); }

		protected virtual void fireHighlightChanged()
		{
		}

		/// <summary>
		/// Recomputes the data area after a size or font change.
		/// </summary>
		protected virtual void resetImage()
		{
			int h = HeaderHeight;
			_dataRect = new Rectangle(1 + _stringInset, h + 1, Math.Max(0, ClientSize.Width - 2 - 2 * _stringInset), Math.Max(0, ClientSize.Height - h - 2));
		}

		protected void paintBorder()
		{
			Invalidate();
		}

		protected virtual void viewer_Resize(object sender, EventArgs ea)
		{
			resetImage();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int h = HeaderHeight;
			g.FillRectangle(SystemBrushes.Control, 0, 0, ClientSize.Width, h);
			g.DrawString(header, Font, SystemBrushes.ControlText, _stringInset, _stringInset);
			g.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
			g.DrawLine(SystemPens.ControlDark, 0, h, ClientSize.Width, h);
		}
	}
}
