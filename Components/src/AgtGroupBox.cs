/*
 * Draws a group box entirely by itself, with a chosen border colour and width: a rectangle
 * starting half a title height down, then a background patch at the title spot, then the title
 * text over it. BorderColor follows ForeColor until it is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// GroupBox that can colour his border
	/// </summary>
	public class AgtGroupBox : System.Windows.Forms.GroupBox
	{
		private Color _borderColor = Color.Black;
		private	bool _borderColorSet = false;
		private	int _borderWidth = 1;

		public Color BorderColor
		{
			get
			{
				// Before the setter runs, the border tracks ForeColor, so later ForeColor changes
				// still recolour it.
				if (_borderColorSet)
					return _borderColor;
				else
					return this.ForeColor;
			}
			set
			{
				_borderColor = value;
				_borderColorSet = true;
			}
		}
		public int BorderWidth
		{
			get
			{
				return _borderWidth;
			}
			set
			{
				_borderWidth = value;
				this.Invalidate();
			}
		}


		public AgtGroupBox()
		{
			this.SetStyle(ControlStyles.DoubleBuffer,true);
			this.SetStyle(ControlStyles.ResizeRedraw,true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			this.SetStyle(ControlStyles.UserPaint,true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// A disabled box gets a dark gray border whatever BorderColor is.
			Brush b = new SolidBrush(Enabled?BorderColor:Color.DarkGray);
			Pen		p = new Pen(b, _borderWidth);
			Brush bTitle = new SolidBrush(this.ForeColor);
			Brush bBg = new SolidBrush(this.BackColor); 
			SizeF titleSize = e.Graphics.MeasureString(this.Text,this.Font);
			Rectangle cRect = new Rectangle();

			cRect.X = 1;
			// This centres the top edge on the title line; for example, a 14-pixel-high title puts
			// it at y = 8.
			cRect.Y = (int)(1.0f + titleSize.Height/2.0f);
			// Subtracting the pen width keeps the right and bottom edges inside the control.
			cRect.Width = Size.Width - cRect.X - _borderWidth;
			cRect.Height = Size.Height - cRect.Y - _borderWidth;
			Rectangle clipRect = new Rectangle(); 
			clipRect.X = 10;
			clipRect.Y = 1;
			clipRect.Width = (int)Math.Ceiling(titleSize.Width);
			clipRect.Height = (int)Math.Ceiling(titleSize.Height);
			e.Graphics.DrawRectangle(p, cRect);
			// The fill hides the top border line under the title text.
			e.Graphics.FillRectangle(bBg, clipRect);
			if(Enabled)
				e.Graphics.DrawString(this.Text, this.Font, bTitle, 10.0f, 1f);
			else
				ControlPaint.DrawStringDisabled(e.Graphics, this.Text, this.Font, SystemColors.InactiveCaptionText, clipRect, StringFormat.GenericDefault);
			bTitle.Dispose();
			p.Dispose();
			b.Dispose();
			bBg.Dispose();
		}
	}
}
