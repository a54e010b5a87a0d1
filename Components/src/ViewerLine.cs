using System;
using System.Collections;
using System.Drawing;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	// This class encapsulates a possibly multi-colored line of viewer data
	/// <summary>
	/// A viewerline class that bundles up single items for viewing
	/// </summary>
	public class ViewerLine
	{
		// An item of viewer line, which has the data and the color
		/// <summary>
		/// Helper-class to save up line items, which is used by its external class.
		/// Holds the item's text, its color, its draw area and its byte positions.
		/// </summary>
		public class ViewerLineItem
		{
			/// <summary>
			/// The default value is the empty string and the default colour is black until set
			/// through the constructor.
			/// </summary>
			private string	s_value = "";
			private Color	color = Color.Black;

			/// <summary>
			/// Draw item's rectangle size
			/// </summary>
			private Rectangle rect = new Rectangle();
			
			/// <summary>
			/// Byte positions of data bytes
			/// </summary>
			private int[] byteNumbers = null;
			
			/// <summary>
			/// Item's constructor
			/// </summary>
			/// <param name="value">string representing the item's value</param>
			public ViewerLineItem(string value)
			{
				s_value = value;
			}

			// Public Properties
			/// <summary>
			/// The item's draw area
			/// </summary>
			public Rectangle Rect
			{
				get
				{
					return rect;
				}

				set
				{
					rect = value;
				}
			}

			/// <summary>
			/// The positions of the data bytes which the item represents.
			/// </summary>
			public int[] ByteNumbers
			{
				get
				{
					return byteNumbers;
				}
				set
				{
					byteNumbers = value;
				}
			}

			/// <summary>
			/// The object's value
			/// </summary>
			public string Value				// The data to be displayed
			{
				get
				{
					return s_value;
				}

				set
				{
					s_value = value;
				}
			}

			/// <summary>
			/// The object's color
			/// </summary>
			public Color Color
			{
				// The colour can only be set by the constructor and is read-only afterwards.
				get
				{
					return color;
				}
			}

			/// <summary>
			/// An overloaded value,color constructor
			/// </summary>
			/// <param name="value">Our object's string that represents its value</param>
			/// <param name="color">The color in which the item is drawn</param>
			public ViewerLineItem(string value, Color color) : this(value)
			{
				this.color = color; 
			}
		}
		/// <summary>
		/// Holds only ViewerLineItem objects; AddItem ignores null, so the ItemList cast never
		/// meets a foreign type.
		/// </summary>
		private ArrayList itemList = new ArrayList();		// An array list of line items

		/// <summary>
		/// The items of this line
		/// </summary>
		public ViewerLineItem[] ItemList
		{
			get
			{
				// Returns a fresh array on every call; changing the array does not change the
				// line.
				return (ViewerLineItem[])itemList.ToArray(typeof(ViewerLineItem));
			}
		}

		//Public Methods
		/// <summary>
		/// The viewer line's default ctor
		/// </summary>
		public ViewerLine()
		{
		}
		
		/// <summary>
		/// Add an item into this line.  Justification is catching upon null item (adding null shouldn't be allowed)
		/// </summary>
		public void AddItem(ViewerLineItem newItem)
		{
			if(newItem != null)
				itemList.Add(newItem);
		}
	}	// End of ViewerLine Class
}
