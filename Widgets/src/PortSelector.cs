/*
 * Builds a scrollable table of ports in which each row holds a checkbox, the port number and a
 * description. Callers pass PortInfo values to AddPort, and SelectedPorts later reads back the
 * handles of the rows whose boxes are ticked. PortInfo is a struct, but it carries a reference to
 * its CheckBox, so the copies kept in _ports still see the live state of the box shown in the
 * table. When the control is resized, the table is stretched to fill it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.Widgets;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	public struct PortInfo
	{
		/// <summary>
		/// Each PortInfo gets its own new CheckBox, and selected only sets the box's starting
		/// state.
		/// </summary>
		public PortInfo(int handle, string number, string description, bool selected)
		{
			Handle = handle;
			Number = number;
			Description = description;

			this.cb = new CheckBox();
			this.cb.Checked = selected;
		}

		public int Handle;
		public string Number;
		public string Description;
		/// <summary>
		/// Reads the checkbox itself, so the value follows the user's clicks after the port has
		/// been added.
		/// </summary>
		public bool Selected
		{
			get { return cb.Checked; }
		}

		internal CheckBox cb;
	}

	public class PortSelector : System.Windows.Forms.UserControl
	{
		private Agilent.BRARENIA.SPT.Widgets.AgtTable agtTable1;
		private System.ComponentModel.Container components = null;
		private ArrayList _ports = new ArrayList();

		public PortSelector()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Setup table
			agtTable1.AutoLayout = true;
			// The three columns line up, in this order, with the checkbox panel and the two labels
			// that AddPort adds to each row.
			agtTable1.ColumnDescriptions.Add(" ");
			agtTable1.ColumnDescriptions.Add("Port");
			agtTable1.ColumnDescriptions.Add("Description");

			AgtTableHeaderRow headerRow = new AgtTableHeaderRow();
			agtTable1.Controls.Add(headerRow);
		}

		public void AddPort(PortInfo info)
		{
			AgtTableRow row = new AgtTableRow();

			// The checkbox placed in the row is the same object held by info, which is what lets
			// SelectedPorts see later clicks.
			CheckBox cb = info.cb;
			cb.Text = "";
			cb.Height = this.Font.Height;
			cb.Width = 25;
			cb.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			cb.Location = new Point(4, 2);
			
			Panel p = new Panel();
			// The panel is sized to the checkbox plus its offset, for example 25 + 4 = 29 pixels
			// wide.
			p.Size = new Size(cb.Size.Width + cb.Location.X, cb.Size.Height + cb.Location.Y);
			p.Controls.Add(cb);
			row.Controls.Add(p);

			AgtLabel l = new AgtLabel();
			l.Height = this.Font.Height;
			l.TextAlign = ContentAlignment.MiddleLeft;
			l.Text = info.Number;
			row.Controls.Add(l);

			l = new AgtLabel();
			l.Height = this.Font.Height;
			l.TextAlign = ContentAlignment.MiddleLeft;
			l.Text = info.Description;
			row.Controls.Add(l);

			agtTable1.Controls.Add(row);
			agtTable1.UpdateRows();

			// Ports are stored in the order they were added, which is also the order of the rows.
			_ports.Add(info);
		}

		public int[] SelectedPorts
		{
			get
			{
				// Handles come back in the order they were added, and the array is empty when
				// nothing is ticked.
				ArrayList ary = new ArrayList();
				foreach (PortInfo pi in _ports)
				{
					if (pi.Selected)
						ary.Add(pi.Handle);
				}
				return (int[])ary.ToArray(typeof(int));;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.agtTable1 = new Agilent.BRARENIA.SPT.Widgets.AgtTable();
			this.SuspendLayout();
			// 
			// agtTable1
			// 
			this.agtTable1.AutoLayout = true;
			this.agtTable1.BackColor = System.Drawing.Color.White;
			this.agtTable1.Location = new System.Drawing.Point(3, 3);
			this.agtTable1.Name = "agtTable1";
			this.agtTable1.Size = new System.Drawing.Size(216, 184);
			this.agtTable1.TabIndex = 0;
			// 
			// PortSelector
			// 
			this.AutoScroll = true;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.agtTable1});
			this.DockPadding.All = 5;
			this.Name = "PortSelector";
			this.Size = new System.Drawing.Size(304, 216);
			this.SizeChanged += new System.EventHandler(this.PortSelector_SizeChanged);
			this.ResumeLayout(false);

		}
		#endregion

		private void PortSelector_SizeChanged(object sender, System.EventArgs e)
		{
			// The table height is kept at the control height minus the top and bottom offsets and
			// 20 more pixels, for example 216 - 2*3 - 20 = 190.
			if (agtTable1.Height + 2 * agtTable1.Location.Y + 20 != this.Size.Height)
				agtTable1.Height = this.Size.Height - 2 * agtTable1.Location.Y - 20;

			int w = 0;
			foreach (ColumnInfo ci in agtTable1.ColumnList)
				w += ci.ColumnWidth;
			
			// When the columns are narrower than the control, the table is widened to the control
			// width minus the side margins, for example 304 - 2*3 = 298. Otherwise it keeps the
			// summed column width.
			if (w < this.Size.Width)
				w = this.Size.Width - 2 * agtTable1.Location.X;
			if (agtTable1.Width != w)
				agtTable1.Width = w;
		}

	}
}
