using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;


namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// Our own treeview
	/// </summary>
	public class AgtTreeView : System.Windows.Forms.UserControl
	{
		private const int control_plusminus_y_dist = 3;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private bool		sortview = false;
		/// <summary>
		/// addHandler, removeHandler and expandChangeHandler are kept parallel to innernodes; the
		/// same index identifies the handlers of one child.
		/// </summary>
		private ArrayList	innernodes = new ArrayList(20);
		private ArrayList	addHandler = new ArrayList(20);
		private ArrayList	removeHandler = new ArrayList(20);
		private ArrayList	expandChangeHandler = new ArrayList(20);
		private ArrayList	lines = new ArrayList(100);
		private bool		ShowRootLines = true;

		private int			level_x_dist = 16;
		private int			control_y_dist = 0;

		private int			top_y_pos = 2;//start at 2 pixels from TOP

		/// <summary>
		/// Constructor (and overload)
		/// </summary>
		public AgtTreeView()
		{
			InitializeComponent();

			this.SetStyle(ControlStyles.DoubleBuffer,true);
			this.SetStyle(ControlStyles.ResizeRedraw,true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			this.SetStyle(ControlStyles.UserPaint,true);
			this.SetStyle(ControlStyles.StandardClick,true);
			this.SetStyle(ControlStyles.StandardDoubleClick,true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.Name = "AgtTreeView";
			this.Size = new Size(664, 440);
		}
		#endregion

		/// <summary>
		/// If true, the tree view will sort its nodes comparing the childs of all nodes. For further information see AgtTreeViewNode.Compare().
		/// </summary>
		[Category("Behavior"), Description("Sort nodes comparing all childs to display them.")]
		public bool SortView
		{
			get
			{
				return sortview;
			}
			set
			{
				sortview = value;
			}
		}

		/// <summary>
		/// Adds childs to this treeview
		/// </summary>
		/// <param name="childs"></param>
		public void AddRange(AgtTreeViewNode[] childs)
		{
			if(childs == null)
				return;
			foreach(AgtTreeViewNode child in childs)
			{
				Add(child,false);
			}
			// Adding with no per-child update, then updating once, lays the tree out a single time
			// for the whole range.
			iChildNodeAdded_Handler(this, null);
		}

		/// <summary>
		/// Adds a child to this treeview
		/// </summary>
		public void Add(AgtTreeViewNode child)
		{
			Add(child, true);
		}

		/// <summary>
		/// Removes a child from this treeview
		/// </summary>
		/// <param name="child"></param>
		public void Remove(AgtTreeViewNode child)
		{
			Remove(child, true);
		}

		private void Add(AgtTreeViewNode child, bool update_after_add)
		{
			innernodes.Add(child);

			//put all the added Events of the childs into an Collection which is parallel to innernodes!!!
			addHandler.Add(new System.EventHandler(this.iChildNodeAdded_Handler));
			removeHandler.Add(new System.EventHandler(this.iChildNodeRemoved_Handler));
			expandChangeHandler.Add(new System.EventHandler(this.childNodeExpandChanged_Handler));
			child.iChildNodeAdded += (System.EventHandler)addHandler[addHandler.Count-1];
			child.iChildNodeRemoved += (System.EventHandler)removeHandler[removeHandler.Count-1];
			child.iChildNodeExpandChanged += (System.EventHandler)expandChangeHandler[expandChangeHandler.Count-1];

			if(update_after_add)
				iChildNodeAdded_Handler(this, null);
		}

		private void Remove(AgtTreeViewNode child, bool update_after_remove)
		{
			// The index is taken before removal because the parallel handler lists are addressed
			// by it.
			int index = innernodes.IndexOf(child);
			if(index == (-1))
				return;

			innernodes.Remove(child);
			
			//unregister the event-handlers
			child.iChildNodeAdded -= (EventHandler)addHandler[index];
			child.iChildNodeRemoved -= (EventHandler)removeHandler[index];
			child.iChildNodeExpandChanged -= (EventHandler)expandChangeHandler[index];

			//don't forget to remove them from the collection, because we dont need it anymore.
			addHandler.RemoveAt(index);
			removeHandler.RemoveAt(index);
			expandChangeHandler.RemoveAt(index);

			if(update_after_remove)
				iChildNodeRemoved_Handler(this, null);
		}

		/// <summary>
		/// Clears the tree view.
		/// </summary>
		public void Clear()
		{
			// Removes from the end, so the indices of the entries not yet removed stay valid.
			for(int index = innernodes.Count-1;index>=0;--index)
				Remove((AgtTreeViewNode)innernodes[index],false);
		
			iChildNodeRemoved_Handler(this, null);
		}

		/// <summary>
		/// Gets fired if a childnode adds a childnode
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void iChildNodeAdded_Handler(object sender, EventArgs e)
		{
			updateDisplay();
		}
			
		/// <summary>
		/// Gets fired if a childnode removes a childnode
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void iChildNodeRemoved_Handler(object sender, EventArgs e)
		{
			// Removing all child controls first drops the controls of removed nodes; drawNodes
			// adds the current ones back.
			Controls.Clear();
			updateDisplay();
		}

		/// <summary>
		/// Gets fired if a childnode expands its childnodes,
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void childNodeExpandChanged_Handler(object sender, EventArgs e)
		{
			// An expand or collapse only moves and shows or hides existing controls; nothing is
			// added or removed here.
			int yPos = top_y_pos;// start at the 2 pixels (upper border)
			int  beginGroupToDraw;
			drawNodes(innernodes, 0, ref yPos, out beginGroupToDraw, true);
		}

		/// <summary>
		/// drawNodes draws the childnodes and treviewlines.
		/// </summary>
		/// <param name="innernodes">childs to draw</param>
		/// <param name="level">current level (0 == root)</param>
		/// <param name="ypos">ypos of the last control. End ypos is written into it</param>
		/// <param name="lastchildpos">ypos of the last drawn child</param>
		/// <param name="add_or_show">true when we want to add the controls (in the first run). false when we hide the controls</param>
		private void drawNodes(ArrayList innernodes, int level, ref int ypos, out int lastchildpos, bool add_or_show)
		{
			// The line list is rebuilt on every full pass from the root; nested calls add to it.
			if(level == 0)
				lines.Clear();
		
			int _ypos_begin = ypos;// needed to draw the root-treeline
			lastchildpos = 0;
			// Each level indents by 16 pixels plus a 5 pixel margin: level 0 at x 21, level 1 at x
			// 37.
			int level_x_pos = (level_x_dist * (level+1)) + 5;

			foreach(AgtTreeViewNode node in innernodes)
			{
				//ypos of begin of the childs
				int _ypos_childnode_begin = ypos;

				//first, set the location
				node.control.Location = new Point(level_x_pos + base.AutoScrollPosition.X, ypos + base.AutoScrollPosition.Y);
				node.layer = level;
				node.plusminus.Location = new Point(level_x_pos- 14  + AutoScrollPosition.X, ypos + control_plusminus_y_dist + AutoScrollPosition.Y);

				if(add_or_show)
				{
					//needed to draw treelines
					lastchildpos = ypos;

					//add the control to the Control-Container
					if (Controls.IndexOf(node.control) ==-1)
					{
						Controls.Add(node.control);
						Controls.Add(node.plusminus);
					}
					
					//ensure visibility
					node.control.Visible = true;
					//plusminus icon only if needed
					if(node.innernodes.Count > 0)
						node.plusminus.Visible = true;

					#region draw treeview-lines

					//right side of plus-minus is level_x_pos-14+4,
					//left side of control is from level_x_pos to level_x_pos + control.Width
					if(ShowRootLines || level > 0)//draw lines only if its not the root, or when showingrootlines
					{
						lines.Add(new Point(level_x_pos - 14 + 4, ypos+4+control_plusminus_y_dist));	//begin of line with 4 pixels descent
						lines.Add(new Point(level_x_pos, ypos+4+control_plusminus_y_dist));								//end of line at left side of control
					}

					#endregion
					//move our current position below the control for the next node and the children
					ypos += node.control.Height + control_y_dist;
				}
				else
				{
					//hide the nodes, will of course also affect the childs of childs. no problem.
					node.control.Visible = false;
					node.plusminus.Visible = false;
				}
				
				//now try to add or to show the childnodes of this node
				int childnode_ypos_end;
				// Children are drawn only when this node is expanded and is itself being shown;
				// otherwise the whole subtree is hidden.
				drawNodes(node.innernodes, level+1, ref ypos, out childnode_ypos_end, node.Expanded && add_or_show);

				// draw lines only if we drew at least a single child
				if(childnode_ypos_end > _ypos_childnode_begin)
				{
					lines.Add(new Point(level_x_pos + 6, _ypos_childnode_begin));
					lines.Add(new Point(level_x_pos + 6, childnode_ypos_end + 4+control_plusminus_y_dist)); //plus 4 pixels indent
				}
			}

			if(ShowRootLines && level == 0 && innernodes.Count > 0)//only draw treeviewlines if needed, when were drawing the root and root has childnodes
			{
				int offset = level_x_pos-14+4;

				lines.Add(new Point(offset, _ypos_begin + 4 + control_plusminus_y_dist));
				// The scroll offset is subtracted back out because the line points are stored
				// unscrolled and OnPaint adds it again.
				lines.Add(new Point(offset, ((AgtTreeViewNode)innernodes[innernodes.Count-1]).control.Location.Y + 4 + control_plusminus_y_dist - AutoScrollPosition.Y));
			}

			if(level == 0)
				Invalidate();
		}

		/// <summary>
		/// updateDisplay refrehes the treeview
		/// </summary>
		private void updateDisplay()
		{
			if(SortView)
			{
				// Sorting uses the nodes' IComparable implementation and is applied again before
				// every redraw.
				innernodes.Sort();
				foreach(AgtTreeViewNode node in innernodes)
				{
					node.sort();
				}
			}
			this.SuspendLayout();
			int yPos = top_y_pos;// start at the two pixels (upper border)
			int beginGroupToDraw;
			drawNodes(innernodes, 0, ref yPos, out beginGroupToDraw, true);
			this.ResumeLayout(true);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
			// A partial repaint that does not begin at the top is turned into a full invalidate,
			// because lines are drawn only in one full pass.
			if(e.ClipRectangle.Y > 0)
			{
				Invalidate(false);
				return;
			}
			Pen pen = new Pen(Color.DarkGray);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			int i;

			//tweak against unlikely NullPointerExceptions:
			try
			{
				// Points are stored in pairs, start then end, so each step of 2 draws one segment.
				for(i = 0; i<lines.Count;i+=2)
				{
					e.Graphics.DrawLine(
						pen,
						((Point)lines[i]).X+base.AutoScrollPosition.X,
						((Point)lines[i]).Y+base.AutoScrollPosition.Y,
						((Point)lines[i+1]).X+ base.AutoScrollPosition.X,
						((Point)lines[i+1]).Y + base.AutoScrollPosition.Y);
				}
			}
			catch(Exception)
			{
			}
			pen.Dispose();
		}
	}
}
