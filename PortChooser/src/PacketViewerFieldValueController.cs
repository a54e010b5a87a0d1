using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;

using Agilent.BRARENIA.SPT.Serial_Protocol_Suite;
using Agilent.BRARENIA.SPT.CoreComponents;
using Agilent.BRARENIA.SPT.Components;
using ProtocolInterface;

namespace Agilent.BRARENIA.SPT.Serial_Protocol_Suite
{
	#region PacketViewerFieldValueController Class
	// PacketViewerFieldValueController

    /// <summary>
    /// Panel that lets the user view and edit the value of a selected packet field, or the direction of a packet.
    /// </summary>
	public class PacketViewerFieldValueController: GroupBox, AnalyzerControl
	{
		#region Class Members

		/// <summary>
		/// I am what I am!
		/// Unique identifier for this class
		/// </summary>
		public const int LEVEL = 1;
		
		/// <summary>
		/// Event that informs about field value changes
		/// </summary>
		public event fieldValueChangedEventHandler fieldValueChanged;

		/// <summary>
		/// Event that informs about direction changes
		/// </summary>
		public event directionValueChangedEventHandler directionValueChanged;

		/// <summary>
		/// Event that informs about AnalyzerControl changes
		/// </summary>
        public event AnalyzerControlEventHandler AnalyzerControlEvent;
		
		/// <summary>
		/// Pointer to the current ProtocolWrapper object complete reconfiguration in this case
		/// </summary>
		private ProtocolWrapper currentWrapper = null;

        //Indicator, whether the field value is editable by selecting known values
        private bool exerciserMode = false;

		private Agilent.BRARENIA.SPT.Components.FieldEditPanel ep_FieldValue;

        public System.Windows.Forms.Button b_FieldEditSet;
        private System.Windows.Forms.ComboBox cb_Direction = new System.Windows.Forms.ComboBox();

		private const string CBFIELDVALUE_OTHER_ITEM = "Enter value -->";
		private const string CBFIELDVALUE_DONTCARE_ITEM = "Don't care";
		
		/// <summary>
		/// Pointer to the field, that is currently configured for editing
		/// </summary>
		private PacketViewerFieldValueController.EditFieldInformation currentEditField = null;
		
		/// <summary>
		/// Field editing location information; avaliable to access after a right click event
		/// </summary>
		private PacketViewer.FieldPosition fieldposition;
		
		
		private Hashtable _settings = new Hashtable();

        bool ignoreSelectedIndexChangedEvents = false;

        /// <summary>
        /// Gets the protocol wrapper currently used to process data within this domain.
        /// </summary>
        /// <returns>A reference to the protocol wrapper used to access underlying protocol dissector services.</returns>
        public ProtocolWrapper CurrentProtocolWrapper
        {
            get { return currentWrapper; }
        }

        ProtocolWrapper.DataChangedEventHandler _wrapper_DataChangedEventHandler = null;
        #endregion

		#region Constructor

		/// <summary>
		/// Constructs a new ProtocolViewFieldValueController object, initializes all components
		/// </summary>
        public PacketViewerFieldValueController()
		{
            // Held in a field so that SetWrapper detaches the same handler it attached to the
            // previous wrapper.
            _wrapper_DataChangedEventHandler = new ProtocolWrapper.DataChangedEventHandler(this.wrapper_DataChangedEventHandler);

		    currentWrapper = null;

			ep_FieldValue = new Agilent.BRARENIA.SPT.Components.FieldEditPanel();
            ep_FieldValue.DisplayCodingChanged += new EventHandler(ep_FieldValue_DisplayCodingChanged);
            ep_FieldValue.KnownValueSelectionChanged += new Agilent.BRARENIA.SPT.Components.FieldEditPanel.KnownValueSelectionChangedEventHandler(ep_FieldValue_KnownValueSelectionChanged);


            b_FieldEditSet = new System.Windows.Forms.Button();

            System.Windows.Forms.Panel rootPanel = new System.Windows.Forms.Panel();
            rootPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            rootPanel.DockPadding.Left = 1;
            rootPanel.DockPadding.Right = 1;
            rootPanel.DockPadding.Top = 1;
            rootPanel.DockPadding.Bottom = 1;
            this.Controls.Add(rootPanel);

            this.Size = new Size(370,40);


            ep_FieldValue.Location = new System.Drawing.Point(5, 0);
            ep_FieldValue.Dock = System.Windows.Forms.DockStyle.None;
            ep_FieldValue.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);

            // Shares its location with ep_FieldValue. Only one of the two is visible: field clicks
            // show the edit panel and direction clicks show this combo box.
            cb_Direction.Location = new System.Drawing.Point(5, 0);
            cb_Direction.Dock = System.Windows.Forms.DockStyle.None;
            cb_Direction.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            cb_Direction.Visible = false;

			b_FieldEditSet.Location = new System.Drawing.Point(300, 0);
			b_FieldEditSet.Name = "b_FieldEditSet";
			b_FieldEditSet.Size = new System.Drawing.Size(60, 20);
			b_FieldEditSet.TabIndex = 0;
			b_FieldEditSet.Text = "Set";
            b_FieldEditSet.Dock = System.Windows.Forms.DockStyle.None;
            b_FieldEditSet.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			
			rootPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                               ep_FieldValue,
                                                                               cb_Direction,
																			   b_FieldEditSet
																		   });
			
            b_FieldEditSet.Click += new System.EventHandler(this.buFieldEditSet_Click);
            cb_Direction.SelectedIndexChanged += new EventHandler(cb_Direction_SelectedIndexChanged);
            
			// Disable the control until something can be shown
            this.Enabled = false;
            
            setDefaultCaption();
		}
		#endregion

		#region private functions

		/// <summary>
		/// Set the caption to it's default
		/// </summary>
        private void setDefaultCaption()
		{
            this.Text = "";
		}

   		/// <summary>
		/// Returns the DataTransport object for a specified field id
		/// </summary>
		/// <param name="data">the root DataTransport object</param>
		/// <param name="fieldID">Field ID</param>
        /// <returns>A DataTransport representing the field corresponding to the provided fieldId</returns>
        private DataTransport findField(DataTransport data, ulong fieldID)
		{
			DataTransport found = null;
			if (data.ID == fieldID)
			{
				found = data;
			}
			else if (data.ChildElems != null)
			{
				foreach (DataTransport child in data.ChildElems)
				{
					found = findField(child, fieldID);
					if (found != null)
					{
						break;
					}
				}
			}
			return found;
		}
		#endregion

		#region Implementation of PacketViewerFieldValueController interface


        public bool ExerciserMode
        {
            get
            {
                return this.exerciserMode;
            }

            set
            {
                this.exerciserMode = value;
            }
        }

        /// <summary>
        /// Loads the clicked field into the edit panel. With no wrapper set, the panel is cleared
        /// and disabled.
        /// </summary>
        public void packetviewer_FieldClicked(object sender, PacketViewer.FieldPosition fp)
        {
            ep_FieldValue.Visible = true;
            cb_Direction.Visible = false;
            try
            {
                this.SuspendLayout(); 
                ignoreSelectedIndexChangedEvents = true; //prevent setting the field value, while programatically updating the packetviewer_FieldClicked

                if (currentWrapper == null)
                {
                    setDefaultCaption();
                    this.Enabled = false;
                    this.ResumeLayout(false);
                    return;
                }

                // Kept so that a commit or a wrapper data change can notify about and reload the
                // same field.
                fieldposition = fp;


                string fieldValue = currentWrapper.GetField(fp.PacketIdx, fp.FieldID);
                ProtocolInterface.FieldInformation fieldInfo = currentWrapper.GetFieldType(fp.FieldID);

                this.Text = fp.Name;

                //store the information needed for modifying the field value
                currentEditField = new EditFieldInformation(fp.Name, fp.PacketIdx, fp.FieldID, fp.Layer, fieldValue, fieldInfo);

                // NO fieldInfo and/or trying to configure a master layer field
                try
                {
                    /* before we do anything with the panel, configure its properties from the field information */

                    ep_FieldValue.FieldInfo = fieldInfo;
                    // A null fieldInfo throws here, before the panel is touched, and ends in the
                    // NullReferenceException handler below.
                    ep_FieldValue.SignificantBits = (int)fieldInfo.Length;
                    
                    ProtocolInterface.DisplayTypes currentFieldDisplayMode = currentWrapper.GetDisplayFormat(fp.Name, fp.Layer);
                    // Any display mode other than ASCII or HEX is shown as binary.
                    // ep_FieldValue_DisplayCodingChanged maps the codings back the other way.
                    switch (currentFieldDisplayMode)
                    {
                        default:
                            ep_FieldValue.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.BINARY_CODING;
                            break;
                        case ProtocolInterface.DisplayTypes.ASCII:
                            ep_FieldValue.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.ASCII_CODING;
                            break;
                        case ProtocolInterface.DisplayTypes.HEX:
                            ep_FieldValue.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX_CODING;
                            break;
                    }

                    ep_FieldValue.Field = this.findField(currentWrapper.GetPacket(fp.PacketIdx, fp.Layer), fp.FieldID);
                    
                    // The Set button is only for free entry. Choosing a known value commits at
                    // once through ep_FieldValue_KnownValueSelectionChanged.
                    if (ep_FieldValue.SelectedKnownValue == null)
                    {
                        b_FieldEditSet.Enabled = true;
                    }
                    else
                    {
                        b_FieldEditSet.Enabled = false;
                    }
                }
                catch (NullReferenceException)
                {
                    setDefaultCaption();
                    this.Enabled = false;
                    this.ResumeLayout(false);
                    return; //exit the try
                }

                // Enable the control
                this.Enabled = true;
            }
            finally
            {
                // Reset in finally so that an exception cannot leave selection events suppressed.
                ignoreSelectedIndexChangedEvents = false;
                this.ResumeLayout(false);
            }            

            return;
        }

        /// <summary>
        /// Switches the panel to direction editing for a packet. Direction is always read and
        /// written on layer 1.
        /// </summary>
        public void packetViewer_DirectionClickHandler(object sender, uint packetIdx)
        {
            try
            {
                this.SuspendLayout();
                ignoreSelectedIndexChangedEvents = true; //prevent setting the field value, while programatically updating the packetviewer_FieldClicked

                ep_FieldValue.Visible = false;
                cb_Direction.Visible = true;
                
                if (currentWrapper == null)
                {
                    setDefaultCaption();
                    this.Enabled = false;
                    return; //exit the try
                }
                
                Direction direction = currentWrapper.GetDirection(packetIdx, 1);

                this.Enabled = true;
                this.Text = "Direction";

                // Create the EditFieldInformation object
                this.currentEditField = new EditFieldInformation("Direction", packetIdx, 0, 1, null, null);
                currentEditField.isDirection = true;

                // Item order and text are relied on: indexes 0 to 2 match the cases below, and
                // setCurrentFieldValue maps the item text back to a Direction.
                cb_Direction.Items.Clear();
                cb_Direction.Items.Add("Upstream");
                cb_Direction.Items.Add("Downstream");
                cb_Direction.Items.Add("Both");

                // A direction outside these three cases leaves Value null and nothing selected.
                switch(direction)
                {
                    case Direction.APPLIED_LINK:
                        currentEditField.Value = this.cb_Direction.Items[0].ToString();
                        cb_Direction.SelectedIndex = 0;
                        break;
                    case Direction.LINK_PARTNER:
                        currentEditField.Value = this.cb_Direction.Items[1].ToString();
                        cb_Direction.SelectedIndex = 1;
                        break;

                    case Direction.BOTH:
                        currentEditField.Value = this.cb_Direction.Items[2].ToString();
                        cb_Direction.SelectedIndex = 2;
                        break;
                }            

            }
            finally
            {
                ignoreSelectedIndexChangedEvents = false;
                this.ResumeLayout(true);
            }            

            return;        
        }


		/// <summary>
		/// Writes the edited value or direction to the wrapper. Returns false when there is nothing
		/// to edit, when validation fails, or on an ArgumentException, which is shown to the user
		/// as a warning.
		/// </summary>
		private bool setCurrentFieldValue()
		{
            if (currentEditField == null || currentWrapper == null)
            {
                this.Enabled = false;
                setDefaultCaption();
                return false;
            }

            bool returnvalue = false;
			this.SuspendLayout();
			
			string manipvalue = null;
            try
            {
                
                if (currentEditField.isDirection)
                {
                    // Any selection other than Upstream or Downstream is written as BOTH.
                    Direction direction = Direction.BOTH;
                    if (cb_Direction.SelectedItem.ToString() == "Upstream")
                    {
                        direction = Direction.APPLIED_LINK;
                    }
                    else if (cb_Direction.SelectedItem.ToString() == "Downstream")
                    {
                        direction = Direction.LINK_PARTNER;
                    }

                    this.currentWrapper.SetDirection(currentEditField.PacketNr, 1, direction);

                    // Listeners are notified only when the selection differs from the value read
                    // at load time. The reload, which refreshes Value, also runs only when someone
                    // is subscribed.
                    if (currentEditField.Value != this.cb_Direction.SelectedItem.ToString() && this.directionValueChanged != null)
                    {
                        directionValueChanged(this, new DirectionValueChangedArgs(currentEditField.PacketNr));

                        packetViewer_DirectionClickHandler(this, currentEditField.PacketNr);
                    }
                }
                else
                {
                    byte[] fieldData = null;
                    // A failed validation returns without a message box; the finally block still
                    // resumes layout.
                    if (ep_FieldValue.ValidateValue() == false)
                    {
                        return false;
                    }

                    manipvalue = ep_FieldValue.BinaryValue;

                    if (manipvalue != null)
                    {
                        /* Convert and configure the field added value */
                        int significantBits = ep_FieldValue.SignificantBits;
                        bool[] maskValue = new bool[significantBits];
                        bool[] compareValue = new bool[significantBits];

                        // One edited string yields three arrays of significantBits entries: data
                        // bits, the 'X' mask and the 'Y' compare mask.
                        fieldData = GlobalFunctions.BinStringToBitArray(manipvalue, (uint)(ushort)significantBits);
                        maskValue = GlobalFunctions.BinStringToMaskArray(manipvalue, 'X', (ushort)significantBits);
                        compareValue = GlobalFunctions.BinStringToMaskArray(manipvalue, 'Y', (ushort)significantBits);
                        /* We cannot edit a variable field parameter if it is not completely masked out */
                        if (this.ExerciserMode == false && this.currentEditField.FieldInfo.Variability == FieldVariability.VARIABLE)
                        {
                            // The exception is caught below, so nothing is written for such a
                            // field and the user sees a warning.
                            foreach (bool maskBits in maskValue)
                            {
                                if (!maskBits)
                                {
                                    throw new System.ArgumentException("Field \"" + this.currentEditField.Name +
                                        "\" can only contain completely masked (" + 'X' + ") values!");
                                }
                            }
                        }

                        currentWrapper.SetFieldValue(currentEditField.FieldID, currentEditField.PacketNr,
                            currentEditField.Layer, fieldData, maskValue, compareValue);
                    }

                    /* Notify the listeners only if the field changed as part of the current operation */
                    string pattern = "^(.*\\()?" + currentEditField.Value + "\\)?$";
                    // Counts as unchanged when the new text equals Value or ends in Value in
                    // parentheses. For example, with Value "0101", both "0101" and "Name (0101)"
                    // match.
                    if (!Regex.IsMatch(manipvalue, pattern) && !currentEditField.Value.Equals(manipvalue))
                    {
                        if (fieldValueChanged != null)
                        {
                            fieldValueChanged(this, new FieldValueChangedArgs(fieldposition));                        
                        }

                        // The reload replaces currentEditField, so the next commit compares
                        // against the new value.
                        packetviewer_FieldClicked(this, fieldposition);
                    }
                }

                returnvalue = true;
            }
            catch (ArgumentException ae)
            {
                string messageBoxCaption = "Invalid Value!";
                string messageBoxText = "The entered value is invalid! (" + ae.Message + ")";
                MessageBox.Show(Form.ActiveForm, messageBoxText, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                returnvalue = false;
            }
            finally
            {
                this.ResumeLayout();
            }

            return returnvalue;
		}
		#endregion

		#region event handler

		/// <summary>
		/// After a successful commit the panel returns to field mode and is disabled until the next
		/// click, even if the commit itself reloaded it.
		/// </summary>
		private void buFieldEditSet_Click(object sender, System.EventArgs e)
		{
			if(this.setCurrentFieldValue())
			{
                ep_FieldValue.Visible = true;
                cb_Direction.Visible = false;

				// Deactivate the own buttons and text box
				this.Enabled = false;

				// Set the private members to null
                setDefaultCaption();
                ep_FieldValue.Clear();
                this.currentEditField = null;
			}
		}
		#endregion


        /// <summary>
        /// A user's choice in the direction combo box commits at once. Programmatic changes made
        /// while loading are skipped by the flag.
        /// </summary>
        private void cb_Direction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.currentEditField != null && this.currentEditField.isDirection && this.cb_Direction.SelectedItem != null)
            {
                if (ignoreSelectedIndexChangedEvents) return;
                this.b_FieldEditSet.Enabled = false; //cant change the value, until the ComboBox value is committed
                setCurrentFieldValue();
            }
        }

        #region Implementation of PacketViewerFieldValueController interface

		/// <summary>
		/// Also removes the direction items; the next direction click rebuilds them.
		/// </summary>
		public void ClearValues()
		{
            this.Enabled = false;
			this.setDefaultCaption();
            this.ep_FieldValue.Clear(); 
            this.cb_Direction.Items.Clear();
            currentEditField = null;
		}
		#endregion

		#region EditFieldInformation

		/// <summary>
		/// Internal class. Data class that is used to make the properties of the field that is currently being edited available
		/// </summary>
		private class EditFieldInformation
		{
			/// <summary>
			/// Name of the field we are editing
			/// </summary>
			public string Name = null;

			/// <summary>
			/// Packet nr the field we are currently editing resides in
			/// </summary>
			public UInt32 PacketNr = 0;

			/// <summary>
			/// Unique ID of the edited field to identify it in the packet structure...
			/// </summary>
			public ulong FieldID = 0;

			/// <summary>
			/// Layer the field is configured in
			/// </summary>
			public int Layer = 0;

			/// <summary>
			/// value of the viewed field
			/// </summary>
			public string Value = null;

			/// <summary>
			/// Field information of the field 
			/// </summary>
            public ProtocolInterface.FieldInformation FieldInfo = null;

            /// <summary>
            /// When true, Value holds the combo box text and FieldInfo is null.
            /// </summary>
            public bool isDirection = false;

			/// <summary>
			/// Creates a new EditFieldInformation object based on the specified properties
			/// </summary>
			/// <param name="name">name of the field to modify</param>
			/// <param name="packetNr">packet nr the field is in</param>
			/// <param name="fieldID">id of the field to modify</param>
			/// <param name="layer">layer the field resides in</param>
			/// <param name="val">field value</param>
			/// <param name="fieldInfo">FieldInformation object of the field</param>
            public EditFieldInformation(string name, UInt32 packetNr, ulong fieldID, int layer, string val, ProtocolInterface.FieldInformation fieldInfo)
			{
				this.Name = name;
				this.PacketNr = packetNr;
				this.FieldID = fieldID;
				this.Layer = layer;
				this.Value = val;
				this.FieldInfo = fieldInfo;
			}
		} //class EditFieldInformation
		#endregion

		#region FieldValueChangedArgs

		/// <summary>
		/// Arguments that are passed when the fieldValueChanged event is fired
		/// The FieldPosition property provides the name, packet number and layer of the field that was changed
		/// </summary>
		public class FieldValueChangedArgs:EventArgs
		{
			/// <summary>
            /// Field positioning information that is passed trough when raising the fieldValueChanged event
			/// </summary>
			private PacketViewer.FieldPosition fieldposition;

			/// <summary>
			/// The field position contains the name, packet number and layer of the field that was changed
			/// </summary>
			public PacketViewer.FieldPosition FieldPosition
			{
				get 
                { 
                    return fieldposition; 
                }
			}

			/// <summary>
			/// Creates a new FieldValueChangedArgs object
			/// </summary>
			/// <param name="fp">field position</param>
			public FieldValueChangedArgs(PacketViewer.FieldPosition fp)
			{
				fieldposition = fp;
			}
		}

        /// <summary>
        /// Carries the packet index of a direction change, widened from the uint used elsewhere.
        /// </summary>
        public class DirectionValueChangedArgs : EventArgs
        {
            private UInt64 packetNr;
            public UInt64 PacketNr
            {
                get 
                {
                    return packetNr;
                }
            }

            
            public DirectionValueChangedArgs(UInt64 pnr)
            {
                this.packetNr = pnr;
            }
        }
        #endregion

        public delegate void fieldValueChangedEventHandler(object sender, FieldValueChangedArgs e);
        public delegate void directionValueChangedEventHandler(object sender, DirectionValueChangedArgs e);

        #region ScaleFactor

        /// <summary>
        /// Fixed at 1.0; assigned values are ignored.
        /// </summary>
        public float ScaleFactor 
        {
            get 
            {
                return 1.0f;
            }
            set
            {
            }
        }
        #endregion

        #region Print

        /// <summary>
        /// This panel prints nothing and reports false.
        /// </summary>
        public bool Print(System.Drawing.Graphics graph, int x, int y, int width, int height, PacketExpansionType pExpansion)
        {
            return false;
        }
        #endregion
        #region SetPrintRange

        public void SetPrintRange(uint firstPacket, uint lastPacket)
        {
        }
        #endregion
        #region GetSettings

        /// <summary>
        /// Settings are not persisted: a new empty table is returned on each call, and SetSettings
        /// ignores its argument.
        /// </summary>
        public Hashtable GetSettings()
        {
            return new Hashtable();
        }
        #endregion
        #region SetSettings

        public void SetSettings(Hashtable settings)
        {
        }
        #endregion
        #region GetControl

        public System.Windows.Forms.Control GetControl()
        {
            return this;
        }
        #endregion
        #region SetWrapper

        /// <summary>
        /// Detaches from the old wrapper before attaching to the new one, so setting the same
        /// wrapper twice still leaves one subscription. The wrapper must not be null. The panel
        /// stays disabled until the next click.
        /// </summary>
        public void SetWrapper(ProtocolWrapper wrapper)
        {
            if (currentWrapper != null)
            {
                currentWrapper.DataChangedEvent -= this._wrapper_DataChangedEventHandler;
            }
            
            currentWrapper = wrapper;
            currentWrapper.DataChangedEvent += this._wrapper_DataChangedEventHandler;
            currentEditField = null;
            this.Enabled = false;
        }

        #endregion
        #region SendEvent
        public void SendEvent(object sender, AnalyzerControlEventArgs e)
        {
            /* do nothing */
        }
        #endregion

        #region wrapper_DataChangedEventHandler

        /// <summary>
        /// Reacts only to the current wrapper and only while the panel is enabled. packetIdx is not
        /// checked, so any data change reloads the last clicked field.
        /// </summary>
        public void wrapper_DataChangedEventHandler(object sender, uint packetIdx)
        {
            if (sender == this.currentWrapper)
            {
                if (this.Enabled)
                {
                    this.packetviewer_FieldClicked(this, this.fieldposition);
                }
            }
        }
        #endregion

        #region GUI events

        /// <summary>
        /// Stores the chosen coding in the wrapper, keyed by field name and layer. A field must be
        /// loaded for this to work.
        /// </summary>
        private void ep_FieldValue_DisplayCodingChanged(object sender, EventArgs e)
        {
            DisplayTypes newDisplayType = DisplayTypes.Binary;

            switch (ep_FieldValue.DisplayCoding)
            {
                default:
                case NUMERIC_VALUE_TEXTBOX_CODING.BINARY_CODING:
                    newDisplayType = DisplayTypes.Binary;
                    break;
                case NUMERIC_VALUE_TEXTBOX_CODING.ASCII_CODING:
                    newDisplayType = DisplayTypes.ASCII;
                    break;
                case NUMERIC_VALUE_TEXTBOX_CODING.HEX_CODING:
                    newDisplayType = DisplayTypes.HEX;
                    break;
            }

            currentWrapper.SetDisplayFormat(currentEditField.Name, newDisplayType, currentEditField.Layer);
        }
        #endregion

        /// <summary>
        /// Events from other senders are ignored. Known values commit immediately (except while
        /// loading); any other entry needs the Set button.
        /// </summary>
        private void ep_FieldValue_KnownValueSelectionChanged(object sender, FieldEditPanel.KnownValueSelectionChangedEventArgs e)
        {
            if (sender == this.ep_FieldValue)
            {
                if (e.SelectedItem is AgtPacketTableRow.KnownValueComboBoxItem)
                {
                    this.b_FieldEditSet.Enabled = false; //cant change the value, until the ComboBox value is committed
                    if (!ignoreSelectedIndexChangedEvents)
                    {
                        setCurrentFieldValue();
                    }
                }
                else
                {
                    this.b_FieldEditSet.Enabled = true;
                }
            }
        }

	} //Class PacketViewerFieldValueController

	#endregion
}
