// Stand-in for the docking/menu/toolbar/tab library the GUI was built on (namespaces Crownwood.DotNetMagic.*):
// a small working replacement on top of System.Windows.Forms with only the types and members the GUI uses.
// This file: menu commands, the menu bar and the popup menu, built on ToolStrip menu items.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Menus
{
	public enum Animation { SystemDefault }

	/// <summary>
	/// One menu entry. The text "-" shows it as a separator. A command sits in one
	/// MenuCommandCollection at a time; adding it elsewhere takes it out of the old one.
	/// </summary>
	public class MenuCommand : Component
	{
		private ToolStripMenuItem item = new ToolStripMenuItem();
		private ToolStripSeparator separator = new ToolStripSeparator();
		private MenuCommandCollection commands;
		private string text = "";
		private string description = "";
		private bool enabled = true;
		private bool visible = true;
		private ImageList imageList;
		private int imageIndex = -1;
		private Shortcut shortcut = Shortcut.None;
		internal MenuCommandCollection owner;

		public event EventHandler Click;

		public MenuCommand()
		{
			commands = new MenuCommandCollection(item.DropDownItems);
			item.Click += new EventHandler(item_Click);
		}

		public MenuCommand(string text) : this()
		{
			Text = text;
		}

		public MenuCommand(string text, ImageList imageList, int imageIndex) : this(text)
		{
			this.imageList = imageList;
			ImageIndex = imageIndex;
		}

		internal ToolStripItem Item
		{
			get { return text == "-" ? (ToolStripItem)separator : item; }
		}

		private void item_Click(object sender, EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		public string Text
		{
			get { return text; }
			set
			{
				ToolStripItem old = Item;
				text = value == null ? "" : value;
				item.Text = text;
				if (owner != null && old != Item)
					owner.Replace(old, Item);
			}
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; item.Enabled = value; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; item.Available = value; separator.Available = value; }
		}

		public bool Checked
		{
			get { return item.Checked; }
			set { item.Checked = value; }
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; UpdateImage(); }
		}

		public int ImageIndex
		{
			get { return imageIndex; }
			set { imageIndex = value; UpdateImage(); }
		}

		public Shortcut Shortcut
		{
			get { return shortcut; }
			set { shortcut = value; UpdateShortcutKeys(); }
		}

		/// <summary>
		/// The shortcut keys act only while the command stands in a menu.
		/// </summary>
		internal void UpdateShortcutKeys()
		{
			item.ShortcutKeys = owner != null ? (Keys)shortcut : Keys.None;
		}

		public MenuCommandCollection MenuCommands
		{
			get { return commands; }
		}

		private void UpdateImage()
		{
			if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
				item.Image = imageList.Images[imageIndex];
			else
				item.Image = null;
		}
	}

	/// <summary>
	/// The commands of a menu, kept in step with the ToolStrip items that show them.
	/// </summary>
	public class MenuCommandCollection : CollectionBase
	{
		private ToolStripItemCollection items;

		internal MenuCommandCollection(ToolStripItemCollection items)
		{
			this.items = items;
		}

		public void Add(MenuCommand command)
		{
			Insert(Count, command);
		}

		public void AddRange(MenuCommand[] commands)
		{
			foreach (MenuCommand c in commands)
				Add(c);
		}

		public void Insert(int index, MenuCommand command)
		{
			if (index < 0 || index > Count)
				throw new ArgumentOutOfRangeException("index");
			if (command.owner != null)
				command.owner.Remove(command);
			List.Insert(Math.Min(index, Count), command);
		}

		public void Remove(MenuCommand command)
		{
			if (List.Contains(command))
				List.Remove(command);
		}

		internal void Replace(ToolStripItem oldItem, ToolStripItem newItem)
		{
			int i = items.IndexOf(oldItem);
			items.Remove(oldItem);
			items.Insert(i, newItem);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			MenuCommand c = (MenuCommand)value;
			c.owner = this;
			c.UpdateShortcutKeys();
			items.Insert(index, c.Item);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			MenuCommand c = (MenuCommand)value;
			c.owner = null;
			c.UpdateShortcutKeys();
			items.Remove(c.Item);
		}

		protected override void OnClear()
		{
			foreach (MenuCommand c in List)
			{
				c.owner = null;
				c.UpdateShortcutKeys();
			}
			items.Clear();
		}
	}

	/// <summary>
	/// The menu bar of a form.
	/// </summary>
	public class MenuControl : MenuStrip
	{
		private MenuCommandCollection commands;

		public MenuControl()
		{
			commands = new MenuCommandCollection(Items);
		}

		public bool AllowLayered { get; set; }
		public Animation AnimateStyle { get; set; }
		public int AnimateTime { get; set; }
		public LayoutDirection Direction { get; set; }
		public Color HighlightTextColor { get; set; }
		public bool IgnoreF10 { get; set; }
		public VisualStyle Style { get; set; }

		public MenuCommandCollection MenuCommands
		{
			get { return commands; }
		}

		// A menu bar opens by mnemonic only with Alt; plain letters go to the focused control.
		protected override bool ProcessMnemonic(char charCode)
		{
			return (ModifierKeys & Keys.Alt) == Keys.Alt && base.ProcessMnemonic(charCode);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// The form's main menu takes the shortcut keys and the Alt key.
			Form f = Parent as Form;
			if (f != null && f.MainMenuStrip == null)
				f.MainMenuStrip = this;
		}
	}

	/// <summary>
	/// A context menu shown at a screen position. The chosen command raises its Click event.
	/// </summary>
	public class PopupMenu
	{
		private ContextMenuStrip strip = new ContextMenuStrip();
		private MenuCommandCollection commands;

		public PopupMenu()
		{
			commands = new MenuCommandCollection(strip.Items);
		}

		public VisualStyle Style { get; set; }
		public bool AllowLayered { get; set; }

		public MenuCommandCollection MenuCommands
		{
			get { return commands; }
		}

		/// <summary>
		/// Shows the menu at the screen position. The menu is not modal: it returns null at
		/// once, and the command the user picks raises its own Click event.
		/// </summary>
		public MenuCommand TrackPopup(Point screenPos)
		{
			strip.Show(screenPos);
			return null;
		}
	}
}
