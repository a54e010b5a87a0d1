/*
 * Draws a category navigation bar itself and turns mouse and drag input into selection and click
 * events. Buttons, categories and the two collections form a chain of back-references: changing
 * how a button or category looks, or adding or removing an item in either collection, calls
 * contentChanged on the owning bar. contentChanged fixes the selected category, sizes the scroll
 * bar and repaints. Layout is computed on demand from the selected category's index, the font
 * height and the image size. Painting and hit testing through itemAt use the same rectangles, so
 * what is hit matches what is drawn.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace OutlookBar
{
	/// <summary>
	/// Navigation bar: a stack of categories, each a title bar with a list of buttons (picture
	/// from ImageList and text). The title bars up to the selected category stand at the top,
	/// the others at the bottom; between them the buttons of the selected category are shown.
	/// A click on a title bar selects that category (SelectedCategoryChanging may refuse it);
	/// a click on a button raises LeftButtonClick or NonLeftButtonClick. While something is
	/// dragged over the bar, a button under the mouse is clicked unless DragOverSelectContinue
	/// cancels it.
	/// </summary>
	public class OutlookBar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// A handler sets cancel to true to keep the button under a drag from being clicked.
		/// </summary>
		public delegate void DragOverSelectContinueEventHandler(object sender, OutlookBarButton newbutton, ref bool cancel);
		public delegate void SelectedCategoryChangingEventHandler(OutlookBarSelectionChangingEventArgs e);
		public delegate void SelectedCategoryChangedEventHandler();
		public delegate void LeftButtonClickEventHandler(object sender, OutlookBarButtonClickEventArgs e);
		public delegate void NonLeftButtonClickEventHandler(object sender, OutlookBarButtonClickEventArgs e);

		public event DragOverSelectContinueEventHandler DragOverSelectContinue;
		public event SelectedCategoryChangingEventHandler SelectedCategoryChanging;
		public event SelectedCategoryChangedEventHandler SelectedCategoryChanged;
		public event LeftButtonClickEventHandler LeftButtonClick;
		public event NonLeftButtonClickEventHandler NonLeftButtonClick;

		private OutlookBarCategoryCollection categories;
		private OutlookBarCategory selectedCategory = null;
		private ImageList imageList = null;
		private ToolTip toolTipProvider = null;
		private string toolTipText = null;
		private int animationSpeed = 0;
		private VScrollBar scrollBar;

		/// <summary>
		/// The category or button under the mouse at the last press. A release fires only over this
		/// same item, so pressing on one item and releasing on another does nothing.
		/// </summary>
		private object mouseDownItem = null;
		private OutlookBarButton hoverButton = null;
		/// <summary>
		/// The button last seen under a drag, so each button fires at most one click while the drag
		/// stays on it.
		/// </summary>
		private OutlookBarButton dragOverButton = null;

		public OutlookBar()
		{
			categories = new OutlookBarCategoryCollection(this);
			scrollBar = new VScrollBar();
			scrollBar.Visible = false;
			scrollBar.ValueChanged += new EventHandler(scrollBar_ValueChanged);
			this.Controls.Add(scrollBar);
			// The bar paints itself completely; double buffering and painting only in WM_PAINT
			// avoid flicker, and ResizeRedraw repaints on every resize because the bottom title
			// bars move with the height.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}

		#region Properties
		public OutlookBarCategoryCollection Categories
		{
			get { return categories; }
		}

		/// <summary>
		/// The category whose buttons are shown. Setting it raises SelectedCategoryChanged.
		/// </summary>
		public OutlookBarCategory SelectedCategory
		{
			get { return selectedCategory; }
			set
			{
				if (value == selectedCategory)
					return;
				selectedCategory = value;
				// The scroll position is reset before contentChanged so the new category's buttons
				// start at the top. contentChanged replaces a category that is not in Categories
				// with the first one, or with null when there are none.
				scrollBar.Value = 0;
				contentChanged();
				if (SelectedCategoryChanged != null)
					SelectedCategoryChanged();
			}
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; contentChanged(); }
		}

		/// <summary>
		/// Shows the buttons' tool tips.
		/// </summary>
		public ToolTip ToolTipProvider
		{
			get { return toolTipProvider; }
			set { toolTipProvider = value; }
		}

		/// <summary>
		/// Tool tip of the bar where no button has one of its own.
		/// </summary>
		public string ToolTipText
		{
			get { return toolTipText; }
			set { toolTipText = value; }
		}

		/// <summary>
		/// Speed of the category change in ms; the change is shown at once, the value is kept.
		/// </summary>
		public int AnimationSpeed
		{
			get { return animationSpeed; }
			set { animationSpeed = value; }
		}
		#endregion

		#region Layout
		/// <summary>
		/// With a font height of 13, a title bar is 21 pixels high.
		/// </summary>
		private int headerHeight
		{
			get { return Font.Height + 8; }
		}

		private Size imageSize
		{
			get { return (imageList != null) ? imageList.ImageSize : new Size(32, 32); }
		}

		/// <summary>
		/// Image height, one text line and margins: with no ImageList and a font height of 13, a
		/// button is 32 + 13 + 14 = 59 pixels high.
		/// </summary>
		private int buttonHeight
		{
			get { return imageSize.Height + Font.Height + 14; }
		}

		private Rectangle inner
		{
			get { return DisplayRectangle; }
		}

		/// <summary>
		/// Title bar of the category at index.
		/// </summary>
		private Rectangle headerRect(int index)
		{
			// Title bars up to and including the selected one stack down from the top, later ones
			// up from the bottom. With 4 categories, the second selected and 21-pixel headers,
			// indexes 0 and 1 sit at Y and Y+21, index 2 at Bottom-42 and index 3 at Bottom-21.
			// With no selection, IndexOf gives -1 and every title bar goes to the bottom.
			Rectangle r = inner;
			int sel = categories.IndexOf(selectedCategory);
			if (index <= sel)
				return new Rectangle(r.X, r.Y + index * headerHeight, r.Width, headerHeight);
			int fromBottom = categories.Count - index;
			return new Rectangle(r.X, r.Bottom - fromBottom * headerHeight, r.Width, headerHeight);
		}

		/// <summary>
		/// The area between the title bars where the selected category's buttons are shown.
		/// </summary>
		private Rectangle buttonArea
		{
			get
			{
				Rectangle r = inner;
				int sel = categories.IndexOf(selectedCategory);
				// In the example above, the area runs from Y+42 to Bottom-42. A control too short
				// for all title bars gives a height of 0 rather than a negative one.
				int top = r.Y + (sel + 1) * headerHeight;
				int bottom = r.Bottom - (categories.Count - sel - 1) * headerHeight;
				return new Rectangle(r.X, top, r.Width, Math.Max(bottom - top, 0));
			}
		}

		private Rectangle buttonRect(int index)
		{
			Rectangle a = buttonArea;
			int width = a.Width - (scrollBar.Visible ? scrollBar.Width : 0);
			// Buttons stack down from the area's top, shifted up by the scroll position; the width
			// leaves room for a visible scroll bar.
			return new Rectangle(a.X, a.Y + index * buttonHeight - scrollBar.Value, width, buttonHeight);
		}

		/// <summary>
		/// The category (title bar) or button at a point, or null.
		/// </summary>
		private object itemAt(Point p)
		{
			// Title bars are tested first, and buttons only count inside buttonArea, so a button
			// scrolled out of view under a title bar is never hit.
			for (int i = 0; i < categories.Count; i++)
			{
				if (headerRect(i).Contains(p))
					return categories[i];
			}
			if (selectedCategory != null && buttonArea.Contains(p))
			{
				for (int i = 0; i < selectedCategory.Buttons.Count; i++)
				{
					if (buttonRect(i).Contains(p))
						return selectedCategory.Buttons[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Called when categories, buttons or their looks change.
		/// </summary>
		internal void contentChanged()
		{
			// A selected category that was removed is dropped and the first category takes over,
			// so the selection is null only when Categories is empty. This change does not raise
			// SelectedCategoryChanged.
			if (selectedCategory != null && !categories.Contains(selectedCategory))
				selectedCategory = null;
			if (selectedCategory == null && categories.Count > 0)
				selectedCategory = categories[0];
			Rectangle a = buttonArea;
			int needed = (selectedCategory != null) ? selectedCategory.Buttons.Count * buttonHeight : 0;
			scrollBar.Bounds = new Rectangle(a.Right - scrollBar.Width, a.Y, scrollBar.Width, a.Height);
			// The scroll bar shows only when the buttons are taller than the area. With 5 buttons
			// of 59 pixels (295) and an area 200 high it shows, and a scroll position above 95 is
			// pulled back to 95 so no blank space follows the last button.
			scrollBar.Visible = needed > a.Height && a.Height > 0;
			if (scrollBar.Visible)
			{
				scrollBar.Maximum = needed;
				scrollBar.LargeChange = Math.Max(a.Height, 1);
				scrollBar.SmallChange = buttonHeight;
				if (scrollBar.Value > needed - a.Height)
					scrollBar.Value = Math.Max(needed - a.Height, 0);
			}
			else
				scrollBar.Value = 0;
			Invalidate();
		}

		/// <summary>
		/// Every layout pass, such as a resize, checks the scroll bar again against the new height.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			contentChanged();
		}

		private void scrollBar_ValueChanged(object sender, EventArgs e)
		{
			Invalidate();
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			StringFormat center = new StringFormat();
			center.Alignment = StringAlignment.Center;
			center.LineAlignment = StringAlignment.Center;
			center.Trimming = StringTrimming.EllipsisCharacter;
			center.FormatFlags = StringFormatFlags.NoWrap;

			if (selectedCategory != null)
			{
				Rectangle area = buttonArea;
				// Clipping keeps scrolled buttons from drawing into the title bars, which are
				// painted afterwards on top.
				g.SetClip(area);
				Size isz = imageSize;
				for (int i = 0; i < selectedCategory.Buttons.Count; i++)
				{
					OutlookBarButton b = selectedCategory.Buttons[i];
					Rectangle r = buttonRect(i);
					if (!r.IntersectsWith(area))
						continue;
					Rectangle ir = new Rectangle(r.X + (r.Width - isz.Width) / 2, r.Y + 4, isz.Width, isz.Height);
					// A pushed button gets a highlighted, sunken frame around its picture;
					// otherwise an enabled button under the mouse gets a raised frame.
					if (b.Pushed)
					{
						g.FillRectangle(SystemBrushes.Highlight, Rectangle.Inflate(ir, 3, 3));
						ControlPaint.DrawBorder3D(g, Rectangle.Inflate(ir, 3, 3), Border3DStyle.SunkenOuter);
					}
					else if (b == hoverButton && b.Enabled)
						ControlPaint.DrawBorder3D(g, Rectangle.Inflate(ir, 3, 3), Border3DStyle.RaisedInner);
					// An ImageIndex outside the list draws no picture, only the text.
					if (imageList != null && b.ImageIndex >= 0 && b.ImageIndex < imageList.Images.Count)
					{
						if (b.Enabled)
							imageList.Draw(g, ir.X, ir.Y, b.ImageIndex);
						else
							ControlPaint.DrawImageDisabled(g, imageList.Images[b.ImageIndex], ir.X, ir.Y, BackColor);
					}
					Rectangle tr = new Rectangle(r.X, ir.Bottom + 4, r.Width, Font.Height + 2);
					Brush tb = new SolidBrush(b.Enabled ? ForeColor : SystemColors.GrayText);
					g.DrawString(b.Text, Font, tb, tr, center);
					tb.Dispose();
				}
				g.ResetClip();
			}

			for (int i = 0; i < categories.Count; i++)
			{
				Rectangle r = headerRect(i);
				g.FillRectangle(SystemBrushes.Control, r);
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised);
				g.DrawString(categories[i].Text, Font, SystemBrushes.ControlText, r, center);
			}
			center.Dispose();
		}
		#endregion

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			mouseDownItem = itemAt(new Point(e.X, e.Y));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			object item = itemAt(new Point(e.X, e.Y));
			object down = mouseDownItem;
			mouseDownItem = null;
			// Nothing happens unless press and release hit the same item. Only a left click
			// selects a category, and a disabled button ignores every click.
			if (item == null || item != down)
				return;
			if (item is OutlookBarCategory)
			{
				if (e.Button == MouseButtons.Left)
					selectByUser((OutlookBarCategory)item);
			}
			else
			{
				OutlookBarButton b = (OutlookBarButton)item;
				if (!b.Enabled)
					return;
				if (e.Button == MouseButtons.Left)
				{
					if (LeftButtonClick != null)
						LeftButtonClick(this, new OutlookBarButtonClickEventArgs(b));
				}
				else
				{
					if (NonLeftButtonClick != null)
						NonLeftButtonClick(this, new OutlookBarButtonClickEventArgs(b));
					// Any mouse button other than the left raises NonLeftButtonClick and then
					// opens the button's context menu at the mouse.
					if (b.ContextMenu != null)
						b.ContextMenu.Show(this, new Point(e.X, e.Y));
				}
			}
		}

		/// <summary>
		/// Selects a category the user chose, if SelectedCategoryChanging accepts it.
		/// </summary>
		private void selectByUser(OutlookBarCategory category)
		{
			if (category == selectedCategory)
				return;
			// accept starts true, so with no handler, or with handlers that leave it alone, the
			// change goes ahead; the setter then raises SelectedCategoryChanged.
			OutlookBarSelectionChangingEventArgs args = new OutlookBarSelectionChangingEventArgs();
			if (SelectedCategoryChanging != null)
				SelectedCategoryChanging(args);
			if (args.accept)
				SelectedCategory = category;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			OutlookBarButton b = itemAt(new Point(e.X, e.Y)) as OutlookBarButton;
			// The bar repaints and resets the tool tip only when the hovered button changes, not
			// on every move. Over no button, or over a button without text of its own, the bar's
			// ToolTipText is used.
			if (b == hoverButton)
				return;
			hoverButton = b;
			Invalidate();
			if (toolTipProvider != null)
				toolTipProvider.SetToolTip(this, (b != null && b.ToolTipText != null) ? b.ToolTipText : toolTipText);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Clearing the hover removes the raised frame once the mouse has gone.
			hoverButton = null;
			Invalidate();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!scrollBar.Visible)
				return;
			// One wheel notch scrolls one button height, up for a positive Delta. The upper bound
			// is the highest value the scroll bar itself can reach, Maximum - LargeChange + 1.
			int v = scrollBar.Value - Math.Sign(e.Delta) * buttonHeight;
			scrollBar.Value = Math.Max(0, Math.Min(v, scrollBar.Maximum - scrollBar.LargeChange + 1));
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			// Drag coordinates are screen coordinates, hence PointToClient. Dragging over a title
			// bar asks SelectedCategoryChanging to select that category; selectByUser returns at
			// once for the category already selected.
			object item = itemAt(PointToClient(new Point(e.X, e.Y)));
			if (item is OutlookBarCategory)
				selectByUser((OutlookBarCategory)item);
			OutlookBarButton b = item as OutlookBarButton;
			if (b == dragOverButton)
				return;
			// Moving onto a title bar or empty space resets dragOverButton, so returning to the
			// same button clicks it again. A disabled button is remembered but not clicked.
			dragOverButton = b;
			if (b == null || !b.Enabled)
				return;
			bool cancel = false;
			if (DragOverSelectContinue != null)
				DragOverSelectContinue(this, b, ref cancel);
			if (!cancel && LeftButtonClick != null)
				LeftButtonClick(this, new OutlookBarButtonClickEventArgs(b));
		}

		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);
			// A later drag that enters again clicks the button under it, even if that button was
			// the last one clicked.
			dragOverButton = null;
		}
		#endregion
	}

	/// <summary>
	/// One category of an OutlookBar: a title and its buttons.
	/// </summary>
	public class OutlookBarCategory
	{
		private string text = "";
		private OutlookBarButtonCollection buttons;
		/// <summary>
		/// Set by OutlookBarCategoryCollection while the category is in a bar. While it is null,
		/// changes reach no bar.
		/// </summary>
		internal OutlookBar bar = null;

		public OutlookBarCategory()
		{
			buttons = new OutlookBarButtonCollection(this);
		}

		public string Text
		{
			get { return text; }
			set { text = value; changed(); }
		}

		public OutlookBarButtonCollection Buttons
		{
			get { return buttons; }
		}

		/// <summary>
		/// Forwards a change to the bar, so a new title is laid out and painted.
		/// </summary>
		internal void changed()
		{
			if (bar != null)
				bar.contentChanged();
		}
	}

	/// <summary>
	/// One button of an OutlookBarCategory. Pushed marks it as the current one.
	/// </summary>
	public class OutlookBarButton
	{
		private string text = "";
		private int imageIndex = -1;
		private bool pushed = false;
		private bool enabled = true;
		private object tag = null;
		private string toolTipText = null;
		private ContextMenu contextMenu = null;
		internal OutlookBarCategory category = null;

		public string Text
		{
			get { return text; }
			set { text = value; changed(); }
		}

		public int ImageIndex
		{
			get { return imageIndex; }
			set { imageIndex = value; changed(); }
		}

		/// <summary>
		/// Pushed is only drawn; clicking a button does not set it.
		/// </summary>
		public bool Pushed
		{
			get { return pushed; }
			set { pushed = value; changed(); }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; changed(); }
		}

		/// <summary>
		/// Tag, ToolTipText and ContextMenu are only read when needed, so their setters skip
		/// changed().
		/// </summary>
		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public string ToolTipText
		{
			get { return toolTipText; }
			set { toolTipText = value; }
		}

		/// <summary>
		/// Shown on a right click on the button.
		/// </summary>
		public ContextMenu ContextMenu
		{
			get { return contextMenu; }
			set { contextMenu = value; }
		}

		/// <summary>
		/// Passes the change up through the category to the bar; a button that is in no category
		/// only stores the value.
		/// </summary>
		private void changed()
		{
			if (category != null)
				category.changed();
		}
	}

	public class OutlookBarCategoryCollection : CollectionBase
	{
		private OutlookBar bar;

		internal OutlookBarCategoryCollection(OutlookBar bar)
		{
			this.bar = bar;
		}

		public OutlookBarCategory this[int index]
		{
			get { return (OutlookBarCategory)List[index]; }
		}

		public int Add(OutlookBarCategory category)
		{
			return List.Add(category);
		}

		public void Remove(OutlookBarCategory category)
		{
			List.Remove(category);
		}

		public bool Contains(OutlookBarCategory category)
		{
			return List.Contains(category);
		}

		public int IndexOf(OutlookBarCategory category)
		{
			return List.IndexOf(category);
		}

		/// <summary>
		/// Setting the back-reference before contentChanged lets later changes to the category
		/// reach this bar.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			((OutlookBarCategory)value).bar = bar;
			bar.contentChanged();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((OutlookBarCategory)value).bar = null;
			bar.contentChanged();
		}

		/// <summary>
		/// OnClear runs before the list is emptied, the only point where the categories can still
		/// be reached to drop their back-references; a clear does not call OnRemoveComplete.
		/// </summary>
		protected override void OnClear()
		{
			foreach (OutlookBarCategory c in List)
				c.bar = null;
		}

		protected override void OnClearComplete()
		{
			bar.contentChanged();
		}
	}

	public class OutlookBarButtonCollection : CollectionBase
	{
		private OutlookBarCategory category;

		internal OutlookBarButtonCollection(OutlookBarCategory category)
		{
			this.category = category;
		}

		public OutlookBarButton this[int index]
		{
			get { return (OutlookBarButton)List[index]; }
		}

		public int Add(OutlookBarButton button)
		{
			return List.Add(button);
		}

		public int IndexOf(OutlookBarButton button)
		{
			return List.IndexOf(button);
		}

		/// <summary>
		/// The same chain one level down: adding or removing a button updates its category, which
		/// updates the bar.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			((OutlookBarButton)value).category = category;
			category.changed();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((OutlookBarButton)value).category = null;
			category.changed();
		}

		protected override void OnClear()
		{
			foreach (OutlookBarButton b in List)
				b.category = null;
		}

		protected override void OnClearComplete()
		{
			category.changed();
		}
	}

	public class OutlookBarButtonClickEventArgs : EventArgs
	{
		private OutlookBarButton button;

		public OutlookBarButtonClickEventArgs(OutlookBarButton button)
		{
			this.button = button;
		}

		public OutlookBarButton Button
		{
			get { return button; }
		}
	}

	/// <summary>
	/// Asks whether the selected category may change; a handler sets accept to false to refuse.
	/// </summary>
	public class OutlookBarSelectionChangingEventArgs : EventArgs
	{
		public bool accept = true;
	}
}
