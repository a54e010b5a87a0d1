// Stand-in for the docking/menu/toolbar/tab library the GUI was built on (namespaces Crownwood.DotNetMagic.*):
// a small working replacement on top of System.Windows.Forms with only the types and members the GUI uses.
// This file: the tab control and its pages, built on the Windows Forms tab control.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Controls
{
	public delegate void SelectTabHandler(TabControl sender, TabPage oldPage, TabPage newPage);

	public class TabPage : System.Windows.Forms.TabPage
	{
		public TabPage()
		{
		}

		public TabPage(string title) : base(title)
		{
		}

		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public string ToolTip
		{
			get { return ToolTipText; }
			set { ToolTipText = value; }
		}

		/// <summary>
		/// Whether this is the selected page of its tab control; setting true selects it.
		/// </summary>
		public bool Selected
		{
			get
			{
				TabControl t = Parent as TabControl;
				return t != null && t.SelectedTab == this;
			}
			set
			{
				TabControl t = Parent as TabControl;
				if (value && t != null)
					t.SelectedTab = this;
			}
		}

		public Color InactiveBackColor { get; set; }
		public Color InactiveTextBackColor { get; set; }
		public Color InactiveTextColor { get; set; }
		public Color SelectBackColor { get; set; }
		public Color SelectTextBackColor { get; set; }
		public Color SelectTextColor { get; set; }
	}

	/// <summary>
	/// The pages of a TabControl, typed as this library's TabPage.
	/// </summary>
	public class TabPageCollection : IEnumerable
	{
		private System.Windows.Forms.TabControl owner;

		internal TabPageCollection(System.Windows.Forms.TabControl owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return owner.TabPages.Count; }
		}

		public TabPage this[int index]
		{
			get { return (TabPage)owner.TabPages[index]; }
		}

		public void Add(TabPage page)
		{
			owner.TabPages.Add(page);
		}

		public void AddRange(TabPage[] pages)
		{
			foreach (TabPage p in pages)
				Add(p);
		}

		public void Clear()
		{
			// Mono hands the active control of a removed page on to the tab control, whose Enter
			// reads the selected page of the emptied collection; it is made the active one first.
			ContainerControl container = owner.GetContainerControl() as ContainerControl;
			if (container != null && owner.Contains(container.ActiveControl))
				owner.Select();
			owner.TabPages.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return owner.TabPages.GetEnumerator();
		}
	}

	/// <summary>
	/// A tab control whose SelectionChanged event names the page left and the page selected.
	/// </summary>
	public class TabControl : System.Windows.Forms.TabControl
	{
		private Crownwood.DotNetMagic.Controls.TabPageCollection pages;
		private TabPage lastSelected;

		public event SelectTabHandler SelectionChanged;

		public TabControl()
		{
			pages = new Crownwood.DotNetMagic.Controls.TabPageCollection(this);
		}

		public VisualStyle Style { get; set; }
		public bool BoldSelectedPage { get; set; }
		public BorderStyle BorderStyle { get; set; }
		public bool OfficeDockSides { get; set; }

		public bool PositionTop
		{
			get { return Alignment == TabAlignment.Top; }
			set { Alignment = value ? TabAlignment.Top : TabAlignment.Bottom; }
		}

		public bool TextTips
		{
			get { return ShowToolTips; }
			set { ShowToolTips = value; }
		}

		public new Crownwood.DotNetMagic.Controls.TabPageCollection TabPages
		{
			get { return pages; }
		}

		public new TabPage SelectedTab
		{
			get { return base.SelectedTab as TabPage; }
			set { base.SelectedTab = value; }
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			TabPage now = SelectedTab;
			if (now == lastSelected)
				return;
			TabPage old = lastSelected;
			lastSelected = now;
			if (SelectionChanged != null)
				SelectionChanged(this, old, now);
		}
	}
}
