using System.Collections;
using System.Drawing;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
    /// <summary>
    /// Contains a collection of ViewerLineItems.
    /// Implements a container that can store colored strings.
    /// </summary>
    public class ViewerLine
    {
        /// <summary>
        /// Holds only ViewerLineItem instances, because AddItem is the only way in; the typed
        /// ToArray cast in ItemList depends on this.
        /// </summary>
        private ArrayList itemList = new ArrayList();

        /// <summary>
        /// Empty constructor.
        /// </summary>
        public ViewerLine()
        {
        }

        /// <summary>
        /// Adds a ViewerLineItem to the list.
        /// </summary>
        /// <param name="newItem">The item to add.</param>
        public void AddItem(ViewerLineItem newItem)
        {
            // Null items are dropped silently, so every element of ItemList is a real
            // ViewerLineItem and callers need no null check.
            if (newItem != null)
                itemList.Add(newItem);
        }

        /// <summary>
        /// The collection of line items.
        /// </summary>
        public ViewerLine.ViewerLineItem[] ItemList
        {
            get
            {
                // ToArray copies into a new typed array on every read, so changing that array's
                // slots does not change the line; the items themselves are shared, not copied.
                // With no items the result is an empty array, never null.
                return (ViewerLineItem[])itemList.ToArray(typeof(ViewerLineItem));
            }
        }

        /// <summary>
        /// Encapsulates a simple string and color value.
        /// </summary>
        public class ViewerLineItem
        {
            private Rectangle rect = new Rectangle();
            private string s_value = "";
            private Color color = Color.Black;
            private Color backColor = Color.White;
            /// <summary>
            /// Stays null until ByteNumbers is set, so a piece shown with no frame bytes reports
            /// null rather than an empty array.
            /// </summary>
            private int[] byteNumbers = null;

            /// <summary>
            /// Constructor that takes in just a string.
            /// </summary>
            /// <param name="value">The string value.</param>
            public ViewerLineItem(string value)
            {
                // A null value is stored as given and replaces the empty default.
                s_value = value;
            }

            /// <summary>
            /// Gets or sets the display rectangle for the item.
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
            /// Gets and sets the string value.
            /// </summary>
            public string Value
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
            /// Gets the color of the text.
            /// </summary>
            public Color Color
            {
                // The text colour has no setter and is fixed once the item is built; to change it,
                // build a new item.
                get { return color; }
            }

            /// <summary>
            /// Gets and sets the color of the area behind the text.
            /// </summary>
            public Color BackColor
            {
                get
                {
                    return backColor;
                }
                set
                {
                    backColor = value;
                }
            }

            /// <summary>
            /// Gets and sets the byte numbers in the actual live frame.
            /// </summary>
            public int[] ByteNumbers 
            {
                get
                {
                    // Returns the stored array itself, so a caller changing its elements changes
                    // this item's byte numbers.
                    return byteNumbers;
                }
                set
                {
                    byteNumbers = value;
                }
            }

            /// <summary>
            /// Constructor that takes a string and a corresponding color.
            /// </summary>
            /// <param name="value">The string.</param>
            /// <param name="color">The color to use when displaying the string.</param>
            public ViewerLineItem(string value, Color color)
                : this(value)
            {
                this.color = color;
            }

            /// <summary>
            /// Constructor that takes a string and its display color and also the background color.
            /// </summary>
            /// <param name="value">The string.</param>
            /// <param name="color">The color to use when displaying the string.</param>
            /// <param name="backColor">The color to use for the bacjground color.</param>
            public ViewerLineItem(string value, Color color, Color backColor)
                : this(value, color)
            {
                // Runs after the two-argument constructor, so the item ends up with the given
                // text, text colour and background colour.
                this.backColor = backColor; ;
            }
        }

    }
}
