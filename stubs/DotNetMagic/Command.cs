// Stand-in for the docking/menu/toolbar/tab library the GUI was built on (namespaces Crownwood.DotNetMagic.*):
// a small working replacement on top of System.Windows.Forms with only the types and members the GUI uses.
// This file: toolbar commands and the toolbar, built on a ToolStrip. Later changes of a command
// (Enabled, Tooltip, Text, Image) show on its button at once.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Controls.Command
{
	/// <summary>
	/// A toolbar entry. It sits in one ToolControl at a time.
	/// </summary>
	public abstract class CommandBase : Component
	{
		internal ToolControl owner;

		internal abstract ToolStripItem Item { get; }
	}

	public class SeparatorCommand : CommandBase
	{
		private ToolStripSeparator separator = new ToolStripSeparator();

		internal override ToolStripItem Item
		{
			get { return separator; }
		}
	}

	public class ButtonCommand : CommandBase
	{
		private ToolStripButton button = new ToolStripButton();
		private bool enabled = true;
		private ButtonStyle buttonStyle = ButtonStyle.Standard;

		public event EventHandler Click;

		public ButtonCommand()
		{
			button.AutoToolTip = false;
			button.Click += new EventHandler(button_Click);
		}

		internal override ToolStripItem Item
		{
			get { return button; }
		}

		private void button_Click(object sender, EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		public string Text
		{
			get { return button.Text; }
			set { button.Text = value; }
		}

		public string Tooltip
		{
			get { return button.ToolTipText; }
			set { button.ToolTipText = value; }
		}

		public Image Image
		{
			get { return button.Image; }
			set { button.Image = value; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; button.Enabled = value; }
		}

		public ButtonStyle ButtonStyle
		{
			get { return buttonStyle; }
			set { buttonStyle = value; }
		}
	}

	/// <summary>
	/// The commands of a toolbar, kept in step with its ToolStrip items.
	/// </summary>
	public class CommandCollection : CollectionBase
	{
		private ToolControl control;

		internal CommandCollection(ToolControl control)
		{
			this.control = control;
		}

		public void Add(CommandBase command)
		{
			if (command.owner != null)
				command.owner.Commands.Remove(command);
			List.Add(command);
		}

		public void Remove(CommandBase command)
		{
			if (List.Contains(command))
				List.Remove(command);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			CommandBase c = (CommandBase)value;
			c.owner = control;
			control.Items.Insert(index, c.Item);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			CommandBase c = (CommandBase)value;
			c.owner = null;
			control.Items.Remove(c.Item);
		}

		protected override void OnClear()
		{
			foreach (CommandBase c in List)
				c.owner = null;
			control.Items.Clear();
		}
	}

	/// <summary>
	/// A toolbar showing its Commands as buttons and separators.
	/// </summary>
	public class ToolControl : ToolStrip
	{
		private CommandCollection commands;

		public ToolControl()
		{
			commands = new CommandCollection(this);
			GripStyle = ToolStripGripStyle.Hidden;
		}

		public CommandCollection Commands
		{
			get { return commands; }
		}
	}
}
