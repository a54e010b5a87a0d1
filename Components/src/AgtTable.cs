using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// Width and title of one column of an AgtTable.
	/// </summary>
	public class ColumnInfo
	{
		internal string description;
		internal int width;

		internal ColumnInfo(string description, int width)
		{
			this.description = description;
			this.width = width;
		}

		public int ColumnWidth
		{
			get { return width; }
		}
	}

	/// <summary>
	/// Table of rows (AgtTableRow) whose cells line up in columns. The columns are named by
	/// ColumnDescriptions; an AgtTableHeaderRow added to the table shows them and lets the user
	/// drag the column widths. Rows may be children of the table or of a control inside it (e.g.
	/// an AgtTreeView); the first cell of an indented row is narrowed by its indent.
	/// </summary>
	public class AgtTable : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Space left and right of the text in a column.
		/// </summary>
		internal const int CELL_PADDING = 4;

		private ArrayList columnDescriptions = new ArrayList();
		private ArrayList columns = new ArrayList();
		private bool autoLayout = false;

		public AgtTable()
		{
			this.Name = "AgtTable";
			this.Size = new Size(200, 100);
		}

		/// <summary>
		/// If true, UpdateRows places the rows that are children of the table one below the other,
		/// under the header.
		/// </summary>
		public bool AutoLayout
		{
			get { return autoLayout; }
			set { autoLayout = value; }
		}

		/// <summary>
		/// The column titles, one string per column.
		/// </summary>
		public ArrayList ColumnDescriptions
		{
			get { return columnDescriptions; }
		}

		/// <summary>
		/// The columns, one for each entry of ColumnDescriptions.
		/// </summary>
		public ColumnInfo[] ColumnList
		{
			get
			{
				syncColumns();
				return (ColumnInfo[])columns.ToArray(typeof(ColumnInfo));
			}
		}

		/// <summary>
		/// Sets the width of one column and lays out the rows again.
		/// </summary>
		public void ColumnWidthSet(int column, int width)
		{
			syncColumns();
			((ColumnInfo)columns[column]).width = Math.Max(width, 1);
			layoutRows();
		}

		/// <summary>
		/// Gives each column the width its title and its widest cell need.
		/// </summary>
		public void SetRequiredColumnWidths()
		{
			syncColumns();
			for (int i = 0; i < columns.Count; i++)
			{
				ColumnInfo ci = (ColumnInfo)columns[i];
				ci.width = titleWidth(ci.description);
			}
			foreach (AgtTableRow row in Rows)
			{
				int offset = rowOffset(row);
				for (int i = 0; i < row.Controls.Count && i < columns.Count; i++)
				{
					Control cell = row.Controls[i];
					int w = ((cell is Label) ? ((Label)cell).PreferredWidth : cell.Width) + ((i == 0) ? offset : 0);
					if (w > ((ColumnInfo)columns[i]).width)
						((ColumnInfo)columns[i]).width = w;
				}
			}
			layoutRows();
		}

		/// <summary>
		/// Lays out the cells of every row in the columns and, with AutoLayout, places the rows.
		/// </summary>
		public void UpdateRows()
		{
			this.SuspendLayout();
			layoutRows();
			if (autoLayout)
			{
				int y = 0;
				// A header counts while the table is not shown yet, too.
				foreach (Control c in Controls)
				{
					if (c is AgtTableHeaderRow)
						y += c.Height;
				}
				foreach (Control c in Controls)
				{
					if (c is AgtTableRow)
					{
						c.Location = new Point(AutoScrollPosition.X, y + AutoScrollPosition.Y);
						y += c.Height;
					}
				}
			}
			this.ResumeLayout(true);
		}

		/// <summary>
		/// Removes every control (rows, header and anything else) from the table; with dispose
		/// true they are disposed as well, otherwise they may be added again.
		/// </summary>
		public void Clear(bool dispose)
		{
			Control[] all = new Control[Controls.Count];
			Controls.CopyTo(all, 0);
			Controls.Clear();
			if (dispose)
			{
				foreach (Control c in all)
					c.Dispose();
			}
		}

		public void Clear()
		{
			Clear(false);
		}

		/// <summary>
		/// The form's scaling scales the cells as well; they are put back into their columns.
		/// </summary>
		protected override void ScaleCore(float dx, float dy)
		{
			base.ScaleCore(dx, dy);
			layoutRows();
		}

		#region Layout helpers
		/// <summary>
		/// Keeps one ColumnInfo per column description; existing widths are kept by index.
		/// </summary>
		private void syncColumns()
		{
			while (columns.Count > columnDescriptions.Count)
				columns.RemoveAt(columns.Count - 1);
			for (int i = 0; i < columnDescriptions.Count; i++)
			{
				string d = Convert.ToString(columnDescriptions[i]);
				if (i < columns.Count)
					((ColumnInfo)columns[i]).description = d;
				else
					columns.Add(new ColumnInfo(d, titleWidth(d)));
			}
		}

		private int titleWidth(string title)
		{
			return TextRenderer.MeasureText(title, Font).Width + 2 * CELL_PADDING;
		}

		/// <summary>
		/// All rows in the table, also those inside child controls.
		/// </summary>
		internal ArrayList Rows
		{
			get
			{
				ArrayList rows = new ArrayList();
				collectRows(this, rows);
				return rows;
			}
		}

		private static void collectRows(Control parent, ArrayList rows)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is AgtTableRow)
					rows.Add(c);
				else
					collectRows(c, rows);
			}
		}

		/// <summary>
		/// How far right of the table's left edge a row starts (its indent inside child controls).
		/// </summary>
		private int rowOffset(Control row)
		{
			int offset = 0;
			for (Control c = row; c != null && c != this; c = c.Parent)
				offset += c.Left;
			return offset - AutoScrollPosition.X;
		}

		private void layoutRows()
		{
			syncColumns();
			int[] widths = new int[columns.Count];
			for (int i = 0; i < widths.Length; i++)
				widths[i] = ((ColumnInfo)columns[i]).width;
			foreach (AgtTableRow row in Rows)
				row.layoutCells(widths, rowOffset(row));
			foreach (Control c in Controls)
			{
				if (c is AgtTableHeaderRow)
					c.Invalidate();
			}
		}
		#endregion
	}

	/// <summary>
	/// One row of an AgtTable: its child controls are the cells, in column order. A click on a
	/// cell is a click on the row.
	/// </summary>
	public class AgtTableRow : System.Windows.Forms.Control
	{
		/// <summary>
		/// Places the cells in the columns; the first cell is narrowed by the row's indent.
		/// </summary>
		internal void layoutCells(int[] widths, int offset)
		{
			this.SuspendLayout();
			int x = 0;
			int height = this.Height;
			for (int i = 0; i < Controls.Count && i < widths.Length; i++)
			{
				Control cell = Controls[i];
				int w = (i == 0) ? Math.Max(widths[i] - offset, 1) : widths[i];
				cell.Location = new Point(x, 0);
				cell.Width = w;
				x += w;
				if (cell.Height > height)
					height = cell.Height;
			}
			this.Size = new Size(Math.Max(x, 1), height);
			this.ResumeLayout(false);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.Click += new EventHandler(cell_Click);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			e.Control.Click -= new EventHandler(cell_Click);
			base.OnControlRemoved(e);
		}

		private void cell_Click(object sender, EventArgs e)
		{
			OnClick(e);
		}
	}

	/// <summary>
	/// Header of an AgtTable: shows the column titles at the column widths; dragging a column's
	/// right border changes its width.
	/// </summary>
	public class AgtTableHeaderRow : System.Windows.Forms.Control
	{
		private const int GRIP = 3;
		private int dragColumn = -1;
		private int dragStartX = 0;
		private int dragStartWidth = 0;

		public AgtTableHeaderRow()
		{
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.Height = this.Font.Height + 6;
		}

		private AgtTable Table
		{
			get
			{
				Control c = Parent;
				while (c != null && !(c is AgtTable))
					c = c.Parent;
				return (AgtTable)c;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			AgtTable table = Table;
			if (table == null)
				return;
			int x = 0;
			Brush textBrush = new SolidBrush(ForeColor);
			foreach (ColumnInfo ci in table.ColumnList)
			{
				Rectangle r = new Rectangle(x, 0, ci.ColumnWidth, Height - 1);
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Center;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				sf.FormatFlags = StringFormatFlags.NoWrap;
				e.Graphics.DrawString(ci.description, Font, textBrush,
					new RectangleF(r.X + AgtTable.CELL_PADDING, r.Y, Math.Max(r.Width - 2 * AgtTable.CELL_PADDING, 1), r.Height), sf);
				e.Graphics.DrawLine(SystemPens.ControlDark, r.Right - 1, 0, r.Right - 1, Height - 1);
				x += ci.ColumnWidth;
			}
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
			textBrush.Dispose();
		}

		/// <summary>
		/// The column whose right border lies at x, or -1.
		/// </summary>
		private int borderAt(int x)
		{
			AgtTable table = Table;
			if (table == null)
				return -1;
			ColumnInfo[] cols = table.ColumnList;
			int right = 0;
			for (int i = 0; i < cols.Length; i++)
			{
				right += cols[i].ColumnWidth;
				if (Math.Abs(x - right) <= GRIP)
					return i;
			}
			return -1;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			dragColumn = (e.Button == MouseButtons.Left) ? borderAt(e.X) : -1;
			if (dragColumn >= 0)
			{
				dragStartX = e.X;
				dragStartWidth = Table.ColumnList[dragColumn].ColumnWidth;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (dragColumn >= 0)
				Table.ColumnWidthSet(dragColumn, Math.Max(dragStartWidth + e.X - dragStartX, 2 * GRIP));
			else
				Cursor = (borderAt(e.X) >= 0) ? Cursors.VSplit : Cursors.Default;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			dragColumn = -1;
		}
	}
}
