using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Agilent.BRARENIA.SPT.Widgets;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// PacketDecodeViewer is designed to show a nested view of existing protocol data transports, or any
	/// serial protocol in general.
	/// </summary>
	public class PacketDecodeViewer : BaseViewer
	{
		#region DataChangedEvent and Handler declaration

		/// <summary>
		/// Handler method for the DataChangedEvent
		/// </summary>
		public delegate void DataChangedHandler(object sender, int[] byteNumbers);

		/// <summary>
		/// This event is triggered, each time when the data has been changed.
		/// </summary>
		public event DataChangedHandler DataChangedEvent;

		/// <summary>
		/// Fires the DataChangedEvent
		/// </summary>
		/// <param name="byteNumber">The position of the byte that has been modified (0 to Length-1)</param>
		protected void fireDataChangedEvent(int byteNumber)
		{
			// Wraps the single position so both overloads raise the same event with an array
			// payload.
			int[] ints = { byteNumber };
			fireDataChangedEvent(ints);
		}
		/// <summary>
		/// Fires the DataChangedEvent
		/// </summary>
		/// <param name="byteNumbers">An array of the bytes that have been modified (0 to Length-1)</param>
		protected void fireDataChangedEvent(int[] byteNumbers)
		{
			// Subscribers must accept a null array; Clear and parse raise the event with null to
			// mean "everything changed".
			if(DataChangedEvent != null) DataChangedEvent(this, byteNumbers);
		}
		#endregion

		#region FieldDisplayEvent
		/// <summary>
		/// Asked for every field before its row is made; Skip leaves the row out.
		/// </summary>
		public class FieldDisplayEventArgs : EventArgs
		{
			private string fieldName;
			private bool skip = false;

			public FieldDisplayEventArgs(string fieldName)
			{
				this.fieldName = fieldName;
			}

			public string FieldName
			{
				get { return fieldName; }
			}

			public bool Skip
			{
				get { return skip; }
				set { skip = value; }
			}
		}

		public delegate void FieldDisplayEventHandler(object sender, FieldDisplayEventArgs e);

		public event FieldDisplayEventHandler FieldDisplayEvent;
		#endregion

		#region Private Data Members
		/// <summary>
		/// Maps our data transports of interest to their bit position data (to track which parts of the packet the
		/// data transports occupy), used to highlight the bytes of a clicked row.
		/// </summary>
		private Hashtable _fieldBitPositions = new Hashtable();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// ProtocolInterface object representing the loaded protocol
		/// </summary>
		private ProtocolWrapper wrapper = null;

		/// <summary>
		/// Tracks the layer of data transports that this PacketDecodeViewer represents.
		/// This will default to 0, unless overridden.
		/// </summary>
		private int _layer = 0;

		/// <summary>
		/// The index of the packet whose data we're interested in.
		/// <see cref="PacketIdx"/>
		/// </summary>
		private UInt32 _packetIdx = UInt32.MaxValue;

		/// <summary>
		/// The primary display mechanism to display a tree view of nested data transports.
		/// Powered by our AgtTreeView control, which in and of itself can be used as a flexible tree/outline
		/// pane independent and seperate from the PacketDecodeViewer.
		/// </summary>
		AgtTreeView agtTreeView = null;

		/// <summary>
		/// Our AgtTable object that represents our display for manipulating data within the agtTreeView object.
		/// </summary>
		AgtTable agtTable = null;

		/// <summary>
		/// Our data transport's header overview which shows "Field", "Value", and various other descriptions of
		/// the transports.
		/// </summary>
		AgtTableHeaderRow tableHeaderRow = null;

		/// <summary>
		/// Event handler called when a row in the tree view is clicked.
		/// Requests that the hexEdit highlights the location of the field in the packet.
		/// </summary>
		private EventHandler rowClickHandler = null;

		/// <summary>
		/// Keeps track of a data transport's size as we go along, to be used to highlight locations in our hex edit
		/// control
		/// </summary>
		private int bitPosition = 0;

		/// <summary>
		/// Holds whether we have support (as declared in protocol.xml, "SupportsMaskChars = YES"
		/// </summary>
		private bool _supportsMaskChars = false;

		/// <summary>
		/// An array of field names which are not shown in the tree view.
		/// </summary>
		private string[] _hiddenFields = null;

		/// <summary>
		/// Used internally to mark bytes to highlight
		/// </summary>
		private int[] _highlightBytes = null;

		/// <summary>
		/// Delegate to a handler for SerialProtocolSuite.ProtocolWrapper.DataChangedEvent.
		/// </summary>
		private ProtocolWrapper.DataChangedEventHandler
			_wrapper_DataChangedEventHandler = null;

		/// <summary>
		/// Delegate to the handler which is invoked on the control's thread when the wrapper's data changed.
		/// </summary>
		private ProtocolWrapper.DataChangedEventHandler
			_actual_wrapper_DataChangedEventHandler = null;

		/// <summary>
		/// Hex editor used by the default constructor.
		/// </summary>
		private static HexEditor dummyHexEditor = new HexEditor();
		#endregion

		/// <summary>
		/// All default-constructed viewers share one static HexEditor, so highlight requests from
		/// any of them land on the same editor.
		/// </summary>
		public PacketDecodeViewer() : this("Header", dummyHexEditor)
		{
		}

		/// <summary>
		/// A constructor handling the creation of a PacketDecodeViewer that passes up
		/// the required info (header and hexEdit directly, plus Width indirectly) to our base
		/// class, which handles display and overall setting of the PacketDecodeViewer object.
		/// </summary>
		/// <param name="header">"Header" is a good one to use.</param>
		/// <param name="hexEdit">hexEdit is the HexEdit control that will actually have data
		/// manipulated by the PacketDecodeViewer.</param>
		public PacketDecodeViewer(string header, HexEditor hexEdit) : base(header, hexEdit)
		{
			// Both delegates are created once and kept, so the same instance can later be removed
			// from the wrapper's event and passed to BeginInvoke.
			_wrapper_DataChangedEventHandler =
				new ProtocolWrapper.DataChangedEventHandler(
					wrapper_DataChangedEventHandler);
			_actual_wrapper_DataChangedEventHandler =
				new ProtocolWrapper.DataChangedEventHandler(
					actual_Wrapper_DataChangedEventHandler);
			// Set before InitializeComponent and Width, so the base layout computed during
			// construction already uses the inset.
			stringInset = 1;

			InitializeComponent();	//loads the code-genned stuff in InitializeComponent()

			Width = 200;

			rowClickHandler = new EventHandler(RowClickHandler);
		}


		#region properties: set the wrapper, layer, packet_idx and so on to get the data

		/// <summary>
		/// Allows specification of the ProtocolWrapper object to be used to create the data
		/// views.  This also registeres the data access/change events with the ProtocolWrapper.
		/// </summary>
		public ProtocolWrapper Wrapper
		{
			set
			{
				// Unsubscribe from the old wrapper first, so that wrapper no longer keeps this
				// viewer reachable or calls into it.
				if(wrapper != null)
					wrapper.DataChangedEvent -= _wrapper_DataChangedEventHandler;

				wrapper = value;

				if(wrapper != null)
					wrapper.DataChangedEvent += _wrapper_DataChangedEventHandler;
				// Resetting to UInt32.MaxValue makes the next PacketIdx assignment differ from the
				// stored value, so it always reparses against the new wrapper.
				_packetIdx = UInt32.MaxValue;
			}
		}
		/// <summary>
		/// Allows the layer of the packet to be specified.
		/// </summary>
		public int Layer
		{
			// Changing the layer does not reparse; the new layer is used only on the next parse,
			// for example when PacketIdx changes.
			set
			{
				_layer = value;
			}
		}

		/// <summary>
		/// Used to specify the packet index in the wrapper's packet collection.  <em>Implementation Note</em>:
		/// a changed value causes a reset of the data display.
		/// </summary>
		public UInt32 PacketIdx
		{
			set
			{
				// The same index assigned again is ignored and the display is not rebuilt.
				if(value != _packetIdx)
				{
					_packetIdx = value;

					parse();											//call our own method to parse and seed our display
				}
			}
		}

		/// <summary>
		/// Sets or gets whether the data transport should be editable (user can manipulate data or not)
		/// </summary>
		/// <remarks>_Implementation_ (motivation for re-parsing upon change) because upon viewing, Editable was false, so the
		/// agtTable object had no Format column.  When we then get a click of either bits or hex, we need to reparse too, if we're not parsed.
		/// The other way is true aswell (from hex to bits), hence this cover-up.</remarks>
		public override bool Editable
		{
			get{ return base.Editable; }

			set
			{
				// The Format column is added only when the table is first built, so switching
				// Editable has to rebuild the table and rows to match.
				if(editable != value)
				{
					base.Editable = value;
					if(agtTable != null)
					{
						agtTable.Dispose();	//also disposes the tree view it holds
						agtTable = null;
						agtTreeView = null;
					}
					parse();	//reparse
				}
			}
		}

		/// <summary>
		/// Needs to be set to true if our protocol supports mask characters (x or X or *).  Alternatively,
		/// the value is initialized if the protocol might support mask chars, if the value is specified in protocol.xml.
		/// </summary>
		public bool SupportsMaskChars
		{
			get{ return _supportsMaskChars; }
			// Every assignment reparses, even if the value is unchanged, because DATA rows take
			// the mask flag when they are created.
			set{ _supportsMaskChars = value; parse(); }
		}

		/// <summary>
		/// Allows the user to set the fields that should be hidden from the user.
		/// You only to call it once, because the PacketDecodeViewer hides all those
		/// fields which were passed.
		/// </summary>
		public string[] HiddenFields
		{
			get{ return _hiddenFields; }
			// The array is kept by reference and read only during parse, so a change takes effect
			// at the next reparse.
			set{ _hiddenFields = value; }
		}

		/// <summary>
		/// Gets the current data combined into a byte array, built from the bit stream of the underlying ProtocolWrapper.
		/// </summary>
		public byte[] PacketData
		{
			get
			{
				//Using this method, we have direct access to all the data, and not just such a portion of data like with GetField()
				byte[] data = wrapper.CreateBitStream(_packetIdx);
				// The bit stream holds one bit per element and is padded with zero bits to a
				// multiple of 8; 13 bits become 16, giving 2 bytes.
				byte[] datax = new byte[(int)Math.Ceiling(data.Length/8.0) * 8];	//1 number = 1 bit, round up
				byte[] newdata = new byte[datax.Length/8];				//1 number = 1 byte, round 

				data.CopyTo(datax, 0);

				for(int j=0, i=0; i<datax.Length; j++, i+=8)
				{
					// The first bit of each group of 8 is the most significant; bits
					// 1,0,1,1,0,0,0,1 give 0xB1.
					newdata[j] = (byte)(		  (datax[i] << 7) |
												  (datax[i+1] << 6) |
												  (datax[i+2] << 5) |
												  (datax[i+3] << 4) |
												  (datax[i+4] << 3) |
												  (datax[i+5] << 2) |
												  (datax[i+6] << 1) |
												  (datax[i+7]));
				}

				return newdata;
			}
		}

		#endregion
		#region HighlightBytes
		/// <summary>
		/// Public method to store the data bytes to highlight.
		/// </summary>
		/// <param name="byteNumbers">An array of byte ints representing the locations of the data to highlight</param>
		public override void HighlightBytes(int[] byteNumbers)
		{
			// Only stored here; the highlight reaches the hex editor on the next UpdateData call.
			_highlightBytes = byteNumbers;
		}
		#endregion
		#region MarkBytes
		/// <summary>
		/// Public method to broadcast mark/change event to highlight data bytes.
		/// Only writes a note to the console.
		/// </summary>
		/// <param name="byteNumbers">An array of byte ints representing the locations of the data to highlight</param>
		public override void MarkBytes(int[] byteNumbers)
		{
			System.Console.WriteLine("TODO: PacketDecodeViewer.MarkBytes");
		}
		#endregion

		#region Finish override methods
		/// <summary>
		/// Public method to broadcast generic data change event, in this case when a user wants to update with new data.
		/// Highlights the stored bytes in the hex edit control.
		/// </summary>
		/// <param name="newData">A byte array of the new data</param>
		/// <param name="newLineLength">An int representing the new length of the data</param>
		/// <param name="newOffset">An int representing the new data offset</param>
		public override void UpdateData(byte[] newData, int newLineLength, int newOffset)
		{
			// Both overloads ignore the new data and only push the stored highlight to the hex
			// editor.
			if(_highlightBytes != null)
				hexEdit.HighlightItemChanged(this, _highlightBytes);
		}

		/// <summary>
		/// Public method to broadcast generic data change event, in this case when a user wants to update with new data.
		/// Highlights the stored bytes in the hex edit control.
		/// </summary>
		/// <param name="newData">A byte array of the new data</param>
		/// <param name="byteNumbers">An array of the bytes that have been modified</param>
		public override void UpdateData(byte[] newData, int[] byteNumbers)
		{
			if(_highlightBytes != null)
				hexEdit.HighlightItemChanged(this, _highlightBytes);
		}
		#endregion

		#region generic IDisposable Protocol : inherited class must implement IDisposable's Dispose method to make sure the object gets freed off once all references drop to not in use
		/// <summary>
		/// This method causes all our member-data objects to be disposed of as necessary, and calls
		/// the base Dispose method as well.
		/// </summary>
		/// <param name="disposing">True when called from Dispose(), false when called from the finalizer.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The table owns the tree view as a child control, and the tree view is also
				// disposed directly; both are only built by parse.
				if(components != null)
					components.Dispose();

				if(agtTable != null)
					agtTable.Dispose();

				if(agtTreeView != null)
					agtTreeView.Dispose();
			}

			base.Dispose (disposing);
		}
		#endregion

		#region fireHighlightChanged - internal method for highlighting changed bytes
		/// <summary>
		/// Hook method which is called by most methods that want to highlight text (mouse hover events on
		/// tree views, etc")
		/// </summary>
		protected override void fireHighlightChanged()
		{
			if(hexEdit != null)
			{
				// A non-editable viewer clears the editor's highlight instead of setting its own.
				if(!Editable)
				{
					//clear the highlighting in the hex edit control.
					hexEdit.HighlightItemChanged(this, null);
					return;
				}
	
				try
				{
					System.Console.WriteLine("TODO: PacketDecodeViewer.fireHighlightChanged");
				}
				catch(Exception)
				{
				}
			}
		}
		#endregion

		#region wrapper_* data changed event handlers
		/// <summary>
		/// Handler for the ProtocolWrapper's DataChangedEvent.
		/// Passes the call on to the control's thread if necessary.
		/// </summary>
		/// <param name="sender">The object that called the event</param>
		/// <param name="packetIdx">The index of the packet which was updated</param>
		public void wrapper_DataChangedEventHandler(object sender, uint packetIdx)
		{
			// The wrapper can raise its event on a worker thread; BeginInvoke moves handling to
			// the UI thread without blocking the caller.
			if(this.InvokeRequired)
			{
				this.BeginInvoke(_actual_wrapper_DataChangedEventHandler, new object[] { sender, packetIdx });
			}
			else
				_actual_wrapper_DataChangedEventHandler(sender, packetIdx);
		}

		/// <summary>
		/// Handles the ProtocolWrapper's DataChangedEvent on the control's thread: a change of the
		/// packet on show (or of all packets) rebuilds the rows once the current event is done.
		/// </summary>
		/// <param name="sender">The object that called the event</param>
		/// <param name="packetIdx">The index of the packet which was updated</param>
		public void actual_Wrapper_DataChangedEventHandler(object sender, uint packetIdx)
		{
			if((packetIdx == _packetIdx || packetIdx == UInt32.MaxValue) && IsHandleCreated)
				BeginInvoke(new MethodInvoker(parse));
		}

		#endregion

		#region InitializeComponent, ctor, And Initialization help methods

		/// <summary>
		/// The internal helper method to create a label used in our packet representation.
		/// </summary>
		/// <param name="labelText"></param>
		/// <returns></returns>
		private Control createLabel(string labelText)
		{
			System.Windows.Forms.Label lTitel = new Label();
			lTitel.Text		= labelText;
			lTitel.Font		= this.Font;
			lTitel.TextAlign = ContentAlignment.MiddleLeft;
			lTitel.AutoSize = true;
			lTitel.Dock = DockStyle.Fill;
			return lTitel;
		}

		/// <summary>
		/// Put the table, and the tree view inside it, back under this control after emptying both,
		/// so the next rows go into the same containers.
		/// </summary>
		public void Clear()
		{
			this.Controls.Clear();
			if(agtTable != null)
			{
				agtTable.Clear();
				Controls.Add(agtTable);
				if(agtTreeView != null)
				{
					agtTreeView.Clear();
					agtTable.Controls.Add(agtTreeView);
				}

				fireDataChangedEvent(null);
			}
		}

		/// <summary>
		/// Internal protocol packet parsing method to setup our agtTreeView to display a packet correctly, and to invalidate our
		/// widget so it will be redrawn.
		/// This method is responsible for recursively perforimg our parsing of the packet, which should already have been
		/// created.
		/// <see cref="createPacketNodeRepresentation"/>
		/// </summary>
		private void parse()
		{
			// With no wrapper there is nothing to parse and the current display stays as it is;
			// without the packet the rows are removed.
			if(wrapper == null)
				return;
			if(_packetIdx >= wrapper.PacketCount)
			{
				Clear();
				return;
			}

			try
			{
				// The table is removed here and added back after the rows are built, so it is not
				// shown half filled.
				this.Controls.Clear();
				SuspendLayout();

						//add header:
						if(agtTable == null)
						{
							agtTable = new AgtTable();
							agtTable.Location = new System.Drawing.Point(dataRect.X, dataRect.Y);
							agtTable.Size = new System.Drawing.Size(dataRect.Width, dataRect.Height);

							agtTable.ColumnDescriptions.Add("Field");
							agtTable.ColumnDescriptions.Add("Value");
							// The Format column exists only if the table is first created while
							// not editable, which is why Editable reparses when it changes.
							if(!Editable)
								agtTable.ColumnDescriptions.Add("Format");
							agtTable.ColumnDescriptions.Add("Length");
							agtTable.ColumnDescriptions.Add("Error");
							agtTable.ColumnDescriptions.Add("Other");
						}
						else
						{
							agtTable.Clear();
						}

						if(agtTreeView == null)
						{
							agtTreeView = new AgtTreeView();
							agtTreeView.Name = "agtTreeView";
							agtTreeView.TabIndex = 0;
							agtTreeView.BackColor = Color.White;
							agtTreeView.AutoScroll = true;
							agtTreeView.Location = new System.Drawing.Point(0, 0);
							agtTreeView.Dock = DockStyle.Fill;
						}
						else
						{
							agtTreeView.Clear();
						}

						agtTable.Controls.Add(agtTreeView);


						//For workaround code to make this all draw in the correct order, kind of a bug
						tableHeaderRow = new AgtTableHeaderRow();
						tableHeaderRow.Location = new System.Drawing.Point(0, 0);
						tableHeaderRow.BackColor = System.Drawing.Color.White;
						tableHeaderRow.Dock = System.Windows.Forms.DockStyle.Top;

						agtTable.Controls.Add(tableHeaderRow);

						// Layout is suspended while the rows are built and resumed in finally, so
						// an exception during parsing does not leave layout suspended.
						agtTable.SuspendLayout();
						agtTreeView.SuspendLayout();
						tableHeaderRow.SuspendLayout();

				ArrayList nodeObjects = new ArrayList();

				AgtTreeViewNode outernode = new AgtTreeViewNode(createLabel("Packet Data"));
				nodeObjects.Add(outernode);

				//by resetting our bit position to 0, our bit position data is relative to the start of the packet, not the data transport.
				bitPosition = 0;
				_fieldBitPositions.Clear();

				// Rebuilds the map from transport to bit range used by RowClickHandler; rows from
				// an earlier parse find no entry in the cleared map.
				foreach(DataTransport field in wrapper[_packetIdx])
				{
					foreach(AgtTreeViewNode anode in createPacketNodeRepresentation(field))
					{
						outernode.Add(anode);
					}
				}
				foreach(AgtTreeViewNode aNode in nodeObjects)
				{
					agtTreeView.Add(aNode);
				}

				agtTable.SetRequiredColumnWidths();

				Controls.Add(agtTable);
				fireDataChangedEvent(null);
			}
			finally
			{
				// These would throw a NullReferenceException if table or tree creation had failed,
				// hiding the original exception.
				agtTreeView.ResumeLayout(true);
				agtTable.ResumeLayout(true);
				ResumeLayout(true);
			}
		}
		/// <summary>
		/// BitPositionEnd is exclusive: a field occupying bits 8 to 15 stores Start 8 and End 16.
		/// </summary>
		private struct FieldBitpositionInfo
		{
			public int BitPositionStart;
			public int BitPositionEnd;
		}

		/// <summary>
		/// Protocol packet parsing method (recursive call) to setup our agtTreeView to display a packet correctly.
		/// This method is responsible for <em>recursively</em> performing our parsing of the packet's data transport
		/// tree into our nested agtTable display, which represents then the datatransports in tree form.
		/// </summary>
		/// <param name="data">The data transport whose nodes should be created</param>
		private AgtTreeViewNode[] createPacketNodeRepresentation(DataTransport data)
		{
			ArrayList nodes = new ArrayList();

			AgtTreeViewNode lNode				= null;
			ArrayList	 list					= null;
			AgtTableRow row					= null;

			FieldBitpositionInfo temp;			temp = new FieldBitpositionInfo();

			// The field is read as a bit string; its length without spaces gives the number of
			// bits it occupies.
			string dataString = this.wrapper.GetField(_packetIdx, data.ID, DisplayTypes.Binary).Trim();
			if(dataString != null)
			{
			    //remove the spaces between the digits
			    int i = 0;
			    // Spaces are removed in place so that, for example, "1010 0110" counts as 8 bits
			    // and not 9.
			    while(i < dataString.Length)
			    {
				    if(dataString[i] == ' ')
				    {
					    dataString = dataString.Remove(i, 1);
				    }
				    else
				    {
					    ++i;
				    }
			    }
			    // The start is recorded before the children are visited, so a parent's range
			    // covers all of its children. Only fields without children move the position,
			    // since a parent's bits are its children's.
			    temp.BitPositionStart = bitPosition;
			    _fieldBitPositions[data] = temp;
			    if(data.Children.Count == 0)
				    bitPosition = bitPosition + dataString.Length;
			}

			if(_hiddenFields != null)
			{
				foreach(String hiddenField in _hiddenFields)
				{
					// A hidden field still advances the bit position above, so fields after it
					// keep their correct byte offsets.
					if(data.Name == hiddenField)
					return (AgtTreeViewNode[])nodes.ToArray(typeof(AgtTreeViewNode));
				}
			}

			if(FieldDisplayEvent != null)
			{
				FieldDisplayEventArgs fde = new FieldDisplayEventArgs(data.Name);
				FieldDisplayEvent(this, fde);
				if(fde.Skip)
					return (AgtTreeViewNode[])nodes.ToArray(typeof(AgtTreeViewNode));
			}

			if(data.Children.Count > 0)
			{
					// A field with children gets its own row with its children's rows beneath it.
					// FIELD rows are always created read-only and without mask support, whatever
					// Editable is set to.
					row = new AgtPacketTableRow(Font, agtTable, data, wrapper, _packetIdx, false, false);
					row.Click += rowClickHandler;
					lNode = new AgtTreeViewNode(row);

					list = new ArrayList();
					foreach(DataTransport dataElem in data.Children)
					{
						list.AddRange(createPacketNodeRepresentation(dataElem));
					}

					// A FIELD without visible children is left out of the tree even though its bit
					// range was recorded.
					if(list.Count > 0)
					{
						foreach(AgtTreeViewNode node in list)
						{
							lNode.Add(node);
						}
						nodes.Add(lNode);
					}
			}
			else
			{
					// Only DATA rows take the Editable and mask settings, so they are the only
					// rows that can be edited.
					row = new AgtPacketTableRow(Font, agtTable, data, wrapper, _packetIdx,
						this.Editable,
						SupportsMaskChars);
					row.Click += rowClickHandler;
					nodes.Add(new AgtTreeViewNode(row));
			}

			// The end is set after all children have been visited, so it covers the whole subtree.
			if(_fieldBitPositions[data] != null)
			{
				temp = (FieldBitpositionInfo)_fieldBitPositions[data];
				temp.BitPositionEnd = bitPosition;
				_fieldBitPositions[data] = temp;
			}

			return (AgtTreeViewNode[])nodes.ToArray(typeof(AgtTreeViewNode));
		}	//createPacketNodeRepresentation(DataTransport data) { .. }

		#endregion

		#region Hook handlers - OnPaint, RowClickHandler, resetImage
		/// <summary>
		/// Paints the viewer and invalidates the tree view and the table.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			// Invalidating the children on every paint keeps the table and tree in step with the
			// viewer's own redraw.
			if(agtTreeView != null)
				agtTreeView.Invalidate();
			if(agtTable != null)
				agtTable.Invalidate();
		}

		/// <summary>
		/// Internal base-class helper method.  Called when we are passed in a new image, because we're resizing
		/// our widget.
		/// </summary>
		protected override void resetImage()
		{
			base.resetImage();

			paintBorder();

			if(agtTable != null)
			{
				// Follows the new data area, so the table stays inside the border when the viewer
				// is resized.
				agtTable.Location = new System.Drawing.Point(dataRect.X, dataRect.Y);
				agtTable.Size = new System.Drawing.Size(dataRect.Width, dataRect.Height);
			}
		}

		/// <summary>
		/// Event handler for our BaseViewer.Resize event, as defined in BaseViewer::viewer_Resize
		/// Calls the base method.
		/// </summary>
		/// <param name="sender">The object that called the event</param>
		/// <param name="ea">EventArgs</param>
		protected override void viewer_Resize(object sender, EventArgs ea)
		{
			base.viewer_Resize(sender, ea);
		}

		/// <summary>
		/// This method handles clicking a row item in our processed table display page.
		/// 
		/// Gets the field information from our packet, and highlights the bytes in the hex editor control
		/// corresponding to the row/field the user has selected.
		/// </summary>
		/// <param name="sender">This should be an AgtPacketTableRow object</param>
		/// <param name="ea">EventArgs not used in this method.</param>
		private void RowClickHandler(object sender, EventArgs ea)
		{
			if(sender is AgtPacketTableRow)
			{
				AgtPacketTableRow row = (AgtPacketTableRow)sender;
				if(_fieldBitPositions[row.Field] != null)
				{
					FieldBitpositionInfo fbInfo = (FieldBitpositionInfo)_fieldBitPositions[row.Field];
					// Bit ranges are turned into inclusive byte indices: bits 12 to 20 (End 21)
					// become bytes 1 to 2.
					int startPos = fbInfo.BitPositionStart/8;
					int endPos = (fbInfo.BitPositionEnd-1)/8;

					ArrayList bytePosArray = new ArrayList();
					// A zero-length range (Start equal to End) gives an end byte before the start
					// byte, so no bytes are highlighted.
					for(int i=startPos; i<=endPos; ++i)
					{
						bytePosArray.Add(i);
					}
					
					hexEdit.HighlightItemChanged(this, (int[])bytePosArray.ToArray(typeof(int)));
				}
			}
		}

		#endregion

		#region InitializeComponent for our Usercontrol (for designer access and whatnot)
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "PacketDecodeViewer";
		}

		#endregion
	}
}
