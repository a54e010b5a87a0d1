using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// Used in the AgtTreeView class. Contains the data your interested in and additional information
	/// such as the list of child nodes.
	/// </summary>
	public class AgtTreeViewNode : System.Object, IComparable
	{
		// helper control (for child update message handling)
		internal Control control = null;
		// base.Controls is not public so save seperate.. 
		internal ArrayList innernodes = new ArrayList(20);
		/// <summary>
		/// layer, control and plusminus are internal so that the owning tree view can lay out the
		/// nodes.
		/// </summary>
		internal int layer = 0;
		internal PlusMinusPanel plusminus = null;

		// internal update message handling 
		private ArrayList addHandler = new ArrayList(20); 
		/// <summary>
		/// These handler lists run in step with innernodes: entry pos belongs to the child at pos,
		/// so Remove can unsubscribe that exact delegate.
		/// </summary>
		private ArrayList removeHandler = new ArrayList(20); 
		private ArrayList expandChangeHandler = new ArrayList(20); 
		internal event EventHandler iChildNodeAdded;
		internal event EventHandler iChildNodeRemoved;
		internal event EventHandler iChildNodeExpandChanged;

		private bool expanded = true;

		// external user update message handling
		public event EventHandler NodeExpanded;

		// inner control exchange (since innerControl is not that simple to replace..)
		public Control InnerControl 
		{
			get{return control;}
			set
			{
				if(value != control)
				{
					control = value;
					// iChildNodeAdded is reused to ask for a relayout after the control is
					// swapped.
					if(iChildNodeAdded != null) 
						iChildNodeAdded(this, new EventArgs());
				}
			}
		}

		
		[Category("Behavior"), Description("Gets or sets the state the node is displayed (expanded or collapsed).")]
		public bool Expanded
		{
			get{return expanded;}
			set
			{
				if(expanded != value)
				{
					expanded = value;
					updatePlusMinus();
					// Raises the internal event itself so that the parents pass the change up the
					// tree.
					childNodeExpandChanged_Handler(this, new EventArgs());
					if(NodeExpanded != null)
						NodeExpanded(this,new EventArgs());
				}
			}
		}





		private void updatePlusMinus()
		{
			plusminus.Plus = !expanded;
		}




		// CONSTRUCTORS ///////////////////////
		/// <summary>
		/// Standard constructor.
		/// This constructor is used by the deserializing process and also for the rootnode which
		/// is used to hold all other nodes.
		/// </summary>
		public AgtTreeViewNode()
		{
			// The empty label gives the root or a deserialized node a control with Text, which
			// CompareTo needs.
			control = new Label();
			control.Text = "";
			initPlusMinus();
		}



		/// <summary>
		/// You should always use this constructor!
		/// </summary>
		public AgtTreeViewNode(Control control)
		{
			this.control = control;
			initPlusMinus();
		}


		/// <summary>
		/// prepares the plusminus control for immediate use
		/// </summary>
		private void initPlusMinus()
		{
			plusminus = new PlusMinusPanel();
			// Stays hidden until the first child is added.
			plusminus.Visible = false;
			plusminus.Click += new EventHandler(PlusMinusClickHandler);
			updatePlusMinus();
		}



		/// <summary>
		/// Use this method if you want to add nodes at once.
		/// E.g displaying the sub directory and file lists.
		/// </summary>
		public void AddRange(AgtTreeViewNode[] childs)
		{
			if(childs == null)return;
			foreach(AgtTreeViewNode child in childs)
				Add(child, false);
			// Raises one event for the whole batch instead of one per child.
			if(iChildNodeAdded != null) 
				iChildNodeAdded(this, new EventArgs());
		}



		/// <summary>
		/// Use this method to add a single subnode to this treenode.
		/// </summary>
		public void Add(AgtTreeViewNode child)
		{
			Add(child, true);
		}

		private void Add(AgtTreeViewNode child, bool update_after_add)
		{
			innernodes.Add(child);
			addHandler.Add(new EventHandler(iChildNodeAdded_Handler));
			removeHandler.Add(new EventHandler(iChildNodeRemoved_Handler));
			expandChangeHandler.Add(new EventHandler(childNodeExpandChanged_Handler));
			// The child's events pass through this node, so a change anywhere reaches the root.
			child.iChildNodeAdded += (EventHandler) addHandler[addHandler.Count-1];
			child.iChildNodeRemoved += (EventHandler) removeHandler[removeHandler.Count-1];
			child.iChildNodeExpandChanged += (EventHandler) expandChangeHandler[expandChangeHandler.Count-1];
			plusminus.Visible = true;
			if(update_after_add)
				if(iChildNodeAdded != null) 
					iChildNodeAdded(this, new EventArgs());
		}


		/// <summary>
		/// Use this method to remove a single subnode from this treenode.
		/// </summary>
		public void Remove(AgtTreeViewNode child)
		{
			Remove(child, true);
		}



		private void Remove(AgtTreeViewNode child, bool update_after_remove)
		{
			int pos = innernodes.IndexOf(child);
			// A node that is not a child is ignored.
			if(pos == -1)return;
			innernodes.Remove(child);
			child.iChildNodeAdded -= (EventHandler) addHandler[pos];
			child.iChildNodeRemoved -= (EventHandler) removeHandler[pos];
			child.iChildNodeExpandChanged -= (EventHandler) expandChangeHandler[pos];
			addHandler.RemoveAt(pos);
			removeHandler.RemoveAt(pos);
			expandChangeHandler.RemoveAt(pos);
			this.plusminus.Visible = (innernodes.Count > 0);
			if(update_after_remove)
				if(iChildNodeRemoved != null) 
					iChildNodeRemoved(this, new EventArgs());
		}





		/// <summary>
		/// Use this method to remove all subnodes from this treenode.
		/// </summary>
		public void Clear()
		{
			// Goes backwards because Remove shifts the later entries of innernodes and the handler
			// lists.
			for(int i=innernodes.Count-1;i>=0;i--)
				Remove((AgtTreeViewNode)innernodes[i], false);
			if(iChildNodeRemoved != null) 
				iChildNodeRemoved(this, new EventArgs());
		}


		private void iChildNodeAdded_Handler(object sender, EventArgs e)
		{
			if(iChildNodeAdded != null)iChildNodeAdded(sender, e);
		}


		private void iChildNodeRemoved_Handler(object sender, EventArgs e)
		{
			if(iChildNodeRemoved != null)iChildNodeRemoved(sender, e);
		}

		private void childNodeExpandChanged_Handler(object sender, EventArgs e)
		{
			if(iChildNodeExpandChanged != null)iChildNodeExpandChanged(sender, e);
		}


		private void PlusMinusClickHandler(object sender, EventArgs e)
		{
			this.Expanded = !this.Expanded;
		}



		internal void sort()
		{
			// Sorts by control Text through CompareTo, then sorts each child's subtree.
			innernodes.Sort();
			foreach(AgtTreeViewNode t in innernodes)
				t.sort();
		}



		public virtual int CompareTo(object obj) 
		{ 
			// Nodes of different runtime types cannot be compared, which is why a subclass mixed
			// with the base type throws.
			if(obj.GetType() != this.GetType())
				throw new ArgumentException("object of different types not supported to be compared.");
			return this.control.Text.CompareTo(((AgtTreeViewNode)obj).control.Text);
		}






		/// <summary>
		/// helper class to show a plus/minus button in front of a node
		/// only call this class when there are childnodes or at least one childnode
		/// may come during the runtime...
		/// disabled: thats why it is located in the parent panel in layer - 1...
		/// </summary>
		internal class PlusMinusPanel : Panel
		{

			public bool Plus
			{
				get{return plus;}
				set
				{
					if(plus != value)
					{
						plus = value;
						this.Invalidate();
					}
				}
			}




			private bool plus = false;


			public PlusMinusPanel()
			{
				this.Width = 9;
				this.Height = 9;
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				e.Graphics.DrawLine(Pens.DarkGray, 0,0, this.ClientSize.Width-1, 0);
				e.Graphics.DrawLine(Pens.DarkGray, 0,0,0,this.ClientSize.Height-1);
				e.Graphics.DrawLine(Pens.DarkGray, this.ClientSize.Width-1, 0, this.ClientSize.Width-1, this.ClientSize.Height-1);
				e.Graphics.DrawLine(Pens.DarkGray, 0, 
					this.ClientSize.Height-1, 
					this.ClientSize.Width-1, 
					this.ClientSize.Height-1);
				// The fixed coordinates assume the 9x9 size set in the constructor.
				e.Graphics.DrawLine(Pens.Black, 2,4,6,4);
				if (plus)
					e.Graphics.DrawLine(Pens.Black, 4,2,4,6);
			}


		}

	}
}
