// Stand-in for the docking/menu/toolbar/tab library the GUI was built on (namespaces Crownwood.DotNetMagic.*):
// a small working replacement on top of System.Windows.Forms with only the types and members the GUI uses.
// This file: the docking manager. Each content is a captioned panel with a splitter docked at the
// left or right edge of the host form; it is shown and hidden, and its layout is saved to bytes.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Docking
{
	public enum State { DockLeft, DockRight }

	/// <summary>
	/// A control that the docking manager docks at an edge of the host form under its title.
	/// </summary>
	public class Content
	{
		internal Control control;
		internal string title;
		internal State state = State.DockLeft;
		internal Panel panel;
		internal Splitter splitter;
		internal bool shown;

		public Content(DockingManager manager, Control control, string title)
		{
			this.control = control;
			this.title = title;
		}

		/// <summary>
		/// Whether the content is shown (also before the host form is on screen).
		/// </summary>
		public bool Visible
		{
			get { return shown; }
		}
	}

	public class ContentCollection : CollectionBase
	{
		public void Add(Content content)
		{
			if (!List.Contains(content))
				List.Add(content);
		}
	}

	public class DockingManager
	{
		private const string ConfigHeader = "DockingConfig1";
		private const int DefaultWidth = 200;

		public delegate void ContentHandler(Content c, EventArgs e);

		public event ContentHandler ContentShown;
		public event ContentHandler ContentHidden;

		private ContainerControl container;
		private ContentCollection contents = new ContentCollection();

		/// <summary>
		/// Docks contents into the given form or container. The style is accepted and has no effect.
		/// </summary>
		public DockingManager(ContainerControl container, VisualStyle style)
		{
			this.container = container;
		}

		public ContentCollection Contents
		{
			get { return contents; }
		}

		/// <summary>
		/// Docks the content at the given edge and shows it.
		/// </summary>
		public void AddContentWithState(Content c, State state)
		{
			contents.Add(c);
			c.state = state;
			if (c.panel != null)
			{
				c.panel.Dock = c.splitter.Dock = state == State.DockRight ? DockStyle.Right : DockStyle.Left;
				ArrangeFill();
			}
			ShowContent(c);
		}

		public void ShowContent(Content c)
		{
			contents.Add(c);
			if (c.panel == null)
				CreatePanel(c);
			if (c.shown)
				return;
			c.panel.Visible = c.splitter.Visible = c.shown = true;
			if (ContentShown != null)
				ContentShown(c, EventArgs.Empty);
		}

		public void HideContent(Content c)
		{
			if (!c.shown)
				return;
			c.panel.Visible = c.splitter.Visible = c.shown = false;
			if (ContentHidden != null)
				ContentHidden(c, EventArgs.Empty);
		}

		/// <summary>
		/// The layout as bytes: per content its title, whether it is shown and its width.
		/// </summary>
		public byte[] SaveConfigToArray()
		{
			StringBuilder sb = new StringBuilder(ConfigHeader + "\n");
			foreach (Content c in contents)
				sb.Append(c.title + "\t" + (c.shown ? "1" : "0") + "\t" + (c.panel != null ? c.panel.Width : DefaultWidth) + "\n");
			return Encoding.UTF8.GetBytes(sb.ToString());
		}

		/// <summary>
		/// Restores a layout saved by SaveConfigToArray. Throws on data that is not such a layout.
		/// </summary>
		public void LoadConfigFromArray(byte[] data)
		{
			string[] lines = Encoding.UTF8.GetString(data).Split('\n');
			if (lines[0] != ConfigHeader)
				throw new InvalidDataException("not a docking layout");
			for (int i = 1; i < lines.Length; i++)
			{
				if (lines[i].Length == 0)
					continue;
				string[] f = lines[i].Split('\t');
				if (f.Length != 3)
					throw new InvalidDataException("bad docking layout line: " + lines[i]);
				bool show = f[1] == "1";
				int width = int.Parse(f[2]);
				foreach (Content c in contents)
				{
					if (c.title != f[0])
						continue;
					if (c.panel == null)
						CreatePanel(c);
					c.panel.Width = width;
					// A form scales its controls once, before its Load event; a width restored
					// earlier is a scaled one already and is set again after that.
					Form form = container as Form;
					if (form != null && !form.Created)
					{
						Panel panel = c.panel;
						form.Load += delegate(object sender, EventArgs e) { panel.Width = width; };
					}
					if (show)
						ShowContent(c);
					else
						HideContent(c);
				}
			}
		}

		private void CreatePanel(Content c)
		{
			DockStyle side = c.state == State.DockRight ? DockStyle.Right : DockStyle.Left;
			c.panel = new Panel();
			c.panel.Dock = side;
			c.panel.Width = DefaultWidth;
			c.panel.Visible = false;

			Label caption = new Label();
			caption.Text = c.title;
			caption.Dock = DockStyle.Top;
			caption.Height = 20;
			caption.TextAlign = ContentAlignment.MiddleLeft;
			caption.BackColor = SystemColors.ActiveCaption;
			caption.ForeColor = SystemColors.ActiveCaptionText;

			Label close = new Label();
			close.Text = "X";
			close.Dock = DockStyle.Right;
			close.Width = 18;
			close.TextAlign = ContentAlignment.MiddleCenter;
			close.Cursor = Cursors.Hand;
			close.Click += delegate(object sender, EventArgs e) { HideContent(c); };
			caption.Controls.Add(close);

			c.control.Dock = DockStyle.Fill;
			c.panel.Controls.Add(c.control);
			c.panel.Controls.Add(caption);

			c.splitter = new Splitter();
			c.splitter.Dock = side;
			c.splitter.Visible = false;

			container.Controls.Add(c.panel);
			container.Controls.Add(c.splitter);
			ArrangeFill();
		}

		/// <summary>
		/// Docked panels go inside the bars at the form's edges, with their splitters inside them,
		/// and the form's filling control takes what is left.
		/// </summary>
		private void ArrangeFill()
		{
			foreach (Content c in contents)
			{
				if (c.panel == null)
					continue;
				container.Controls.SetChildIndex(c.panel, 0);
				container.Controls.SetChildIndex(c.splitter, 0);
			}
			foreach (Control x in new ArrayList(container.Controls))
			{
				if (x.Dock == DockStyle.Fill)
					container.Controls.SetChildIndex(x, 0);
			}
		}
	}
}
