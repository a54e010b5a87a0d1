/*
 * Builds an AgtTable with a header row and two label rows, lays it out, and checks several layout
 * results. Rows stack under the header, and each cell starts at the summed widths of the columns
 * before it. Setting a column width moves the cells after it, and Clear removes the rows,
 * disposing them only when asked to.
 */
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.Widgets;
using Xunit;

// Windows Forms under Mono is not thread-safe: run the widget tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Widgets.Tests
{
	public class AgtTableTests
	{
		private static AgtTableRow row(params string[] cells)
		{
			AgtTableRow r = new AgtTableRow();
			foreach (string c in cells)
			{
				AgtLabel l = new AgtLabel();
				l.Text = c;
				// Each label is sized to its text before it joins a row, so the column widths can
				// cover the widest cell.
				l.SetRequiredSize();
				r.Controls.Add(l);
			}
			return r;
		}

		[Fact]
		public void RowsAreAddedInColumnsAndRemoved()
		{
			AgtTable t = new AgtTable();
			t.AutoLayout = true;
			t.ColumnDescriptions.AddRange(new string[] { "Name", "Enabled", "State" });
			AgtTableHeaderRow h = new AgtTableHeaderRow();
			t.Controls.Add(h);
			AgtTableRow r1 = row("A much longer rule name", "x", "Violated");
			AgtTableRow r2 = row("B", "y", "Not violated");
			t.Controls.Add(r1);
			t.Controls.Add(r2);
			// The column widths are set before UpdateRows places the rows and their cells.
			t.SetRequiredColumnWidths();
			t.UpdateRows();

			ColumnInfo[] cols = t.ColumnList;
			Assert.Equal(3, cols.Length);
			Assert.True(cols[0].ColumnWidth >= ((Label)r1.Controls[0]).PreferredWidth);
			Assert.Equal(h.Height, r1.Top);
			Assert.Equal(r1.Bottom, r2.Top);
			Assert.Equal(cols[0].ColumnWidth, r2.Controls[1].Left);
			Assert.Equal(cols[0].ColumnWidth + cols[1].ColumnWidth, r2.Controls[2].Left);

			t.ColumnWidthSet(0, 200);
			Assert.Equal(200, r1.Controls[1].Left);

			t.Clear(false);
			Assert.Empty(t.Controls);
			Assert.False(r2.IsDisposed);
			t.Controls.Add(r2);
			t.UpdateRows();
			// With the header gone, r2 is the first row and sits at top 0.
			Assert.Equal(0, r2.Top);
			t.Clear(true);
			Assert.True(r2.IsDisposed);
		}
	}
}
