// Stand-in for the docking/menu/toolbar/tab library the GUI was built on (namespaces Crownwood.DotNetMagic.*):
// a small working replacement on top of System.Windows.Forms with only the types and members the GUI uses.
// This file: the status bar, a strip docked at the bottom that shows its panels' Text left to right.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Controls
{
	/// <summary>
	/// One field of the status bar showing its Text. It is RequestedWidth wide, or with
	/// AutoSizing Spring it shares the width the fixed panels leave.
	/// </summary>
	public class StatusPanel : Panel
	{
		private StatusBarPanelAutoSize autoSizing = StatusBarPanelAutoSize.None;
		private int requestedWidth = 100;

		public StatusPanel()
		{
			BorderStyle = BorderStyle.Fixed3D;
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public StatusBarPanelAutoSize AutoSizing
		{
			get { return autoSizing; }
			set { autoSizing = value; RelayoutParent(); }
		}

		public int RequestedWidth
		{
			get { return requestedWidth; }
			set { requestedWidth = value; RelayoutParent(); }
		}

		private void RelayoutParent()
		{
			if (Parent != null)
				Parent.PerformLayout();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
		}
	}

	public class StatusPanelCollection : CollectionBase
	{
		private StatusBarControl owner;

		internal StatusPanelCollection(StatusBarControl owner)
		{
			this.owner = owner;
		}

		public void AddRange(StatusPanel[] panels)
		{
			foreach (StatusPanel p in panels)
				List.Add(p);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			owner.Controls.Add((StatusPanel)value);
			owner.PerformLayout();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			owner.Controls.Remove((StatusPanel)value);
			owner.PerformLayout();
		}

		protected override void OnClear()
		{
			foreach (StatusPanel p in List)
				owner.Controls.Remove(p);
		}
	}

	public class StatusBarControl : Control
	{
		private StatusPanelCollection panels;

		public StatusBarControl()
		{
			panels = new StatusPanelCollection(this);
			Dock = DockStyle.Bottom;
			Height = 22;
		}

		public bool SizingGrip { get; set; }
		public VisualStyle Style { get; set; }

		public StatusPanelCollection StatusPanels
		{
			get { return panels; }
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			const int gap = 2;
			int fixedWidth = 0, springs = 0;
			foreach (StatusPanel p in panels)
			{
				if (p.AutoSizing == StatusBarPanelAutoSize.Spring)
					springs++;
				else
					fixedWidth += p.RequestedWidth;
			}
			int free = Math.Max(0, ClientSize.Width - fixedWidth - gap * (panels.Count + 1));
			int x = gap;
			foreach (StatusPanel p in panels)
			{
				int w = p.AutoSizing == StatusBarPanelAutoSize.Spring ? free / springs : p.RequestedWidth;
				p.SetBounds(x, gap, w, Math.Max(0, ClientSize.Height - 2 * gap));
				x += w + gap;
			}
		}
	}
}
