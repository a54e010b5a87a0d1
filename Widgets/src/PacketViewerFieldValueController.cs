/*
 * A GroupBox that edits one value of the current ProtocolWrapper: either a packet field, through a
 * FieldEditPanel, or a packet's direction, through a combo box. Only one of the two editors is
 * visible at a time. The packet viewer click handlers load the selection into currentEditField and
 * into the editors. User edits then reach setCurrentFieldValue, which writes back to the wrapper
 * and raises fieldValueChanged or directionValueChanged. The wrapper's DataChangedEvent reloads
 * the last clicked field. Two flags, ignoreSelectedIndexChangedEvents and inSetCurrentFieldValue,
 * keep editor events raised during loading or reloading from being written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections;
using Agilent.BRARENIA.SPT.Widgets;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	public class PacketViewerFieldValueController : GroupBox, AnalyzerControl, IConfigurable
	{
		/// <summary>
		/// Constants
		/// </summary>
		private const string CBFIELDVALUE_OTHER_ITEM = "Enter value -->";
		private const string CBFIELDVALUE_DONTCARE_ITEM = "Don't care";

		/// <summary>
		/// EventArgs for FieldValueChanged event
		/// </summary>
		public class FieldValueChangedArgs : EventArgs
		{
			private PacketViewer.FieldPosition fieldposition;
			public PacketViewer.FieldPosition FieldPosition { get { return fieldposition; } }

			public FieldValueChangedArgs(PacketViewer.FieldPosition fp)
			{
				fieldposition = fp;
			}
		} //END FieldValueChangedArgs CLASS

		public class DirectionValueChangedArgs : EventArgs
		{
			private uint packetIdx;
			public uint PacketIdx { get { return packetIdx; } }

			public DirectionValueChangedArgs(uint pidx)
			{
				packetIdx = pidx;
			}
		} //END DirectionValueChangedArgs CLASS


		/// <summary>
		/// Delegate Definition for FieldChanged Event
		/// </summary>
		public delegate void fieldValueChangedEventHandler(object sender, FieldValueChangedArgs e);
		/// <summary>
		/// Raised by setCurrentFieldValue when the written binary string differs from the value
		/// loaded at click time. It is raised after the panel has been reloaded from the wrapper.
		/// </summary>
		public event fieldValueChangedEventHandler fieldValueChanged;


		/// <summary>
		/// Delegate Definition for DirectionChanged Event
		/// </summary>
		public delegate void directionValueChangedEventHandler(object sender, DirectionValueChangedArgs e);
		/// <summary>
		/// Raised only when the chosen direction text differs from the one loaded at click time.
		/// </summary>
		public event directionValueChangedEventHandler directionValueChanged;


		private ProtocolWrapper currentWrapper = null;
		/// <summary>
		/// Last clicked field position, reused to reload the editor after a write or after a
		/// wrapper data change.
		/// </summary>
		PacketViewer.FieldPosition fieldposition;
		/// <summary>
		/// When true, fields whose variability is Always may take values that are not fully masked.
		/// </summary>
		private bool exerciserMode = false;

		public bool ExerciserMode
		{
			get { return exerciserMode; }
			set { exerciserMode = value; }
		}

		/// <summary>
		/// What is being edited, including the value as loaded, which later decides whether a
		/// change event is raised. Null means there is nothing to write.
		/// </summary>
		private EditFieldInformation currentEditField = null;
		private Hashtable _settings = new Hashtable();
		/// <summary>
		/// Set while code fills the editors, so the selection events this raises are not treated as
		/// user edits.
		/// </summary>
		private bool ignoreSelectedIndexChangedEvents = false;

		FieldEditPanel ep_FieldValue;
		ComboBox cb_Direction = new ComboBox();

		/// <summary>
		/// Kept so the Wrapper setter can unsubscribe from the previous wrapper.
		/// </summary>
		private ProtocolWrapper.DataChangedEventHandler _wrapper_DataChangedEventHandler = null;

		public PacketViewerFieldValueController()
		{
			_wrapper_DataChangedEventHandler = new ProtocolWrapper.DataChangedEventHandler(wrapper_DataChangedEventHandler);

			currentWrapper = null;

			ep_FieldValue = new FieldEditPanel();
			ep_FieldValue.DisplayCodingChanged += new EventHandler(ep_FieldValue_DisplayCodingChanged);
			ep_FieldValue.KnownValueSelectionChanged += new FieldEditPanel.KnownValueSelectionChangedEventHandler(ep_FieldValue_KnownValueSelectionChanged);
			ep_FieldValue.ValueChanged += new EventHandler(ep_FieldValue_ValueChanged);

			// pd is only used to get a right and bottom padding for the controls in the
			// group box because the GroupBox leaves only 4 pixels clearance at top and
			// bottom in its client area. This also solves the issue that the radio
			// buttons are always too close together.
			Panel pd = new Panel();
			pd.Dock = DockStyle.Fill;
			pd.DockPadding.Left = 1;
			pd.DockPadding.Right = 1;
			pd.DockPadding.Top = 0;
			pd.DockPadding.Bottom = 3;
			this.Controls.Add(pd);

			this.Size = new Size(370, 44);

			ep_FieldValue.Dock = DockStyle.Fill;
			cb_Direction.Dock = DockStyle.Left;
			cb_Direction.Visible = false;
			pd.Controls.AddRange(new Control[] { ep_FieldValue, cb_Direction });

			cb_Direction.SelectedIndexChanged += new EventHandler(cb_Direction_SelectedIndexChanged);

			// Stays disabled until a field or direction is clicked while a wrapper is set.
			this.Enabled = false;

			setDefaultCaption();
		}

		private void setDefaultCaption()
		{
			this.Text = "";
		}


		#region Packet Viewer Event Handlers
		/// <summary>
		/// Loads the clicked field's string value, its type info and its DataTransport from the
		/// wrapper into the editor. SignificantBits comes from RawLength, and the stored display
		/// format picks the coding.
		/// </summary>
		public void packetviewer_FieldClicked(object sender, PacketViewer.FieldPosition fp)
		{
			ep_FieldValue.Visible = true;
			cb_Direction.Visible = false;

			try
			{
				this.SuspendLayout();

				ignoreSelectedIndexChangedEvents = true;

				if (currentWrapper == null)
				{
					setDefaultCaption();
					this.Enabled = false;
					this.ResumeLayout(false);
					return;
				}

				fieldposition = fp;
				// The string value is kept in currentEditField and later compared with the edited
				// binary string.
				string val = currentWrapper.GetField(fp.PacketIdx, fp.FieldID);
				FieldInformation fInfo = (FieldInformation)currentWrapper.GetFieldType(fp.FieldID);
				DataTransport dt = currentWrapper[fp.PacketIdx].GetField(fp.FieldID);

				this.Text = fp.Name;

				currentEditField = new EditFieldInformation(fp.Name, fp.PacketIdx, fp.FieldID, val, fInfo);

				try
				{
					ep_FieldValue.FieldInfo = fInfo;
					ep_FieldValue.SignificantBits = dt.RawLength;

					// A field stored as Hex opens in HEX, Binary opens in BIN, and every other
					// format opens in DEC.
					switch ((uint)currentWrapper.GetDisplayFormat(fp.Name))
					{
						case (uint)DisplayTypes.Binary:
							ep_FieldValue.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.BIN;
							break;
						case (uint)DisplayTypes.Hex:
							ep_FieldValue.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
							break;
						default:
							ep_FieldValue.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.DEC;
							break;
					}

					// Detaching ValueChanged while Field is assigned keeps the load itself from
					// being handled as an edit and written back.
					ep_FieldValue.ValueChanged -= new EventHandler(ep_FieldValue_ValueChanged);
					ep_FieldValue.Field = dt;
					ep_FieldValue.ValueChanged += new EventHandler(ep_FieldValue_ValueChanged);
				}
				catch (System.NullReferenceException)
				{	// this can happen if no field-info is available or we don't have a sort-object set...
					setDefaultCaption();
					this.Enabled = false;
					this.ResumeLayout(false);
					return;
				}
				Enabled = true;
			}
			finally
			{
				// This also runs when setCurrentFieldValue calls this method mid-write, so its
				// reentry flag is already cleared when fieldValueChanged is raised afterwards.
				inSetCurrentFieldValue = false;
				ignoreSelectedIndexChangedEvents = false;
				this.ResumeLayout(false);
			}
		}

		/// <summary>
		/// Shows the direction editor for a packet. Port byte 1 selects Upstream, 2 selects
		/// Downstream and 0 selects Both. Any other byte leaves no selection and a null loaded
		/// value.
		/// </summary>
		public void packetViewer_DirectionClickHandler(object sender, uint packetIdx)
		{
			try
			{
				this.SuspendLayout();

				ignoreSelectedIndexChangedEvents = true;

				ep_FieldValue.Visible = false;
				cb_Direction.Visible = true;
								
				// Returns with the combo box visible but the panel disabled.
				if (currentWrapper == null)
				{
					setDefaultCaption();
					this.Enabled = false;
					return;
				}
				byte dir = currentWrapper.GetPort(packetIdx);

				this.Enabled = true;
				this.Text = "Direction";
				// Direction edits carry FieldID 0 and no value or field info. The isDirection flag
				// routes setCurrentFieldValue to the port branch.
				currentEditField = new EditFieldInformation("Direction", packetIdx, 0, null, null);
				currentEditField.isDirection = true;
				cb_Direction.Items.Clear();
				cb_Direction.Items.Add("Upstream");
				cb_Direction.Items.Add("Downstream");
				cb_Direction.Items.Add("Both");
				switch (dir)
				{
					case 1:
						currentEditField.Value = cb_Direction.Items[0].ToString();
						cb_Direction.SelectedIndex = 0;
						break;
					case 2:
						currentEditField.Value = cb_Direction.Items[1].ToString();
						cb_Direction.SelectedIndex = 1;
						break;
					case 0:
						currentEditField.Value = cb_Direction.Items[2].ToString();
						cb_Direction.SelectedIndex = 2;
						break;
				}
			}
			finally
			{
				ignoreSelectedIndexChangedEvents = false;
				this.ResumeLayout(true);
			}
		}

		/// <summary>
		/// Returns true if the value was changed, false otherwise.
		/// </summary>
		/// <returns></returns>
		bool setCurrentFieldValue()
		{
			// Reloading the editor raises editor events whose handlers call back into this method,
			// so a nested call does nothing.
			if (inSetCurrentFieldValue) return false;
			if (currentEditField == null || currentWrapper == null)
			{
				this.Enabled = false;
				setDefaultCaption();
				return false;
			}

			inSetCurrentFieldValue = true;
			this.SuspendLayout();

			string binString = null;
			bool success = false;


			try
			{
				// Set the new value
				if (currentEditField.isDirection)
				{
					// Both, and any other text, maps to port 0, the reverse of the mapping in
					// packetViewer_DirectionClickHandler.
					byte portDir = 0;
					if (cb_Direction.SelectedItem.ToString() == "Upstream")
					{
						portDir = 1;
					}
					else if (cb_Direction.SelectedItem.ToString() == "Downstream")
					{
						portDir = 2;
					}

					// The port is written even when the selection equals the loaded one.
					currentWrapper.SetPort(currentEditField.PacketIdx, portDir);

					// On a change, and only if someone is subscribed, the event is raised and the
					// direction editor is reloaded from the wrapper.
					if (currentEditField.Value != cb_Direction.SelectedItem.ToString())
					{
						if (directionValueChanged != null)
						{
							directionValueChanged(this, new DirectionValueChangedArgs(currentEditField.PacketIdx));
							this.packetViewer_DirectionClickHandler(this, currentEditField.PacketIdx);
						}
					}
				}
				else
				{
					byte[] data = null;

					// Invalid editor content aborts the write. The finally block still clears the
					// reentry flag.
					if (!ep_FieldValue.ValidateValue()) return false;
					binString = ep_FieldValue.BinaryValue;

					bool msgValue = false;
					if (binString != null)
					{
						int numbits = ep_FieldValue.SignificantBits;
						bool[] mask = new bool[numbits];
						bool[] bitMask = new bool[numbits];

						// The value, the 'X' mask and the 'Y' mask are all sized to the field's
						// significant bit count.
						// Masked bits ('X', 'Y') are 0 in the value; the masks below carry them.
						data = GlobalFunctions.BinStringToBitArray(binString.ToUpper().Replace(GlobalFunctions.MASK_CHAR_NORMAL, '0').Replace(GlobalFunctions.MASK_CHAR_DYNAMIC, '0'), Convert.ToUInt16(numbits));
						mask = GlobalFunctions.BinStringToMaskArray(binString, 'X', Convert.ToUInt16(numbits));
						bitMask = GlobalFunctions.BinStringToMaskArray(binString, 'Y', Convert.ToUInt16(numbits));

						// Check if variability allows for a non-masked (with XXXXXX) to be set
						if (!ExerciserMode && currentEditField.FieldInfo.Variability == FieldInformation.FieldVariability.Always)
						{
							foreach (bool b in mask)
							{
								if (b == false) throw new ArgumentException("Field \"" + currentEditField.Name + "\" can only contain completely masked (" + 'X' + ") values!");
							}
						}

						// Matches when the loaded value is the whole string, optionally preceded
						// by text ending in an opening parenthesis and followed by a closing one.
						// For example, a loaded value of 1010 matches both 1010 and A(1010).
						string pattern = "^(.*\\()?" + currentEditField.Value + "\\)?$";
						if (!Regex.IsMatch(binString, pattern) && !currentEditField.Value.Equals(binString))
						{
							msgValue = true;
						}	

						byte[] msk = null;

						if (mask != null)
						{
							msk = new byte[mask.Length];
							for (int i = 0; i < mask.Length; i++)
							{
								// Per-bit mask code: X adds 1 and Y adds 2. An X-only bit gives 1,
								// a Y-only bit gives 2, a bit with both gives 3, and an unmasked
								// bit gives 0.
								msk[i] = (byte)((mask[i] ? 1 : 0) + (bitMask[i] ? 2 : 0));
							}
						}
						// The value and masks are written whether or not they changed.
						currentWrapper[currentEditField.PacketIdx].GetField(currentEditField.FieldID).SetField(data, msk, 0);
					}
					if (msgValue)
					{
						// The reload runs before notification, so the panel shows the stored value
						// when subscribers see the position.
						packetviewer_FieldClicked(this, fieldposition);

						if (fieldValueChanged != null)
							fieldValueChanged(this, new FieldValueChangedArgs(fieldposition));
					}
				}

				success = true;	// indicates that there were no exceptions
			}
			finally
			{
				inSetCurrentFieldValue = false;
				this.ResumeLayout(false);
			}

			return success;
		}
		#endregion


		/// <summary>
		/// User selections write immediately. Selections made while the direction editor is being
		/// filled are skipped.
		/// </summary>
		private void cb_Direction_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (currentEditField != null && currentEditField.isDirection && cb_Direction.SelectedItem != null)
			{
				if (ignoreSelectedIndexChangedEvents) return;

				setCurrentFieldValue();
			}
		}

		/// <summary>
		/// Resets the panel to its empty, disabled state. A new click is needed before anything can
		/// be written.
		/// </summary>
		public void ClearValues()
		{
			this.Enabled = false;
			setDefaultCaption();
			ep_FieldValue.Clear();
			cb_Direction.Items.Clear();

			currentEditField = null;
		}

		#region AnalyzerControl Members
		public void SendEvent(object sender, AnalyzerControlEventArgs e)
		{
			//not implemented
		}

		public event AnalyzerControlEventHandler AnalyzerControlEvent;

		public ProtocolWrapper Wrapper
		{
			get { return currentWrapper; }
			// Moves the data-change subscription from the old wrapper to the new one. It then
			// drops the current edit and disables the panel, because the edit referred to the old
			// wrapper.
			set
			{
				if (currentWrapper != null)
				{
					currentWrapper.DataChangedEvent -= _wrapper_DataChangedEventHandler;
				}
				currentWrapper = value;
				currentWrapper.DataChangedEvent += _wrapper_DataChangedEventHandler;
				currentEditField = null;
				this.Enabled = false;
			}
		}

		public event EventHandler ConfigurationChangedEvent;
		/// <summary>
		/// The Configuration and ScaleFactor members return constants and ignore assignments.
		/// </summary>
		public string Configuration
		{
			get { return ""; }
			set {}
		}

		public float ScaleFactor
		{
			get { return 1; }
			set {}
		}

		public bool Print(Graphics graph, int x, int y, int width, int height, PacketExpansionType pExpansion)
		{
			return false;
		}

		public void SetPrintRange(uint firstPacket, uint lastPacket) {}

		public Hashtable GetSettings()
		{
			return new Hashtable();
		}

		public void SetSettings(Hashtable settings) {}

		public System.Windows.Forms.Control GetControl()
		{
			return this;
		}
		#endregion

		public void wrapper_DataChangedEventHandler(object sender, uint packetIdx)
		{
			// Reloads only for the wrapper being edited and only while the panel is enabled, using
			// the last clicked field position; the field of a removed packet is no longer edited.
			if (sender == currentWrapper && this.Enabled)
			{
				// The packet index is checked against the current packet count before the last
				// clicked position is reused.
				if (fieldposition.PacketIdx < currentWrapper.PacketCount)
					packetviewer_FieldClicked(this, fieldposition);
				else
					ClearValues();
			}
		}

		private bool inSetCurrentFieldValue = false;

		/// <summary>
		/// Snapshot of the edited item, taken at click time and filled in the constructor, except
		/// for isDirection.
		/// </summary>
		private class EditFieldInformation
		{
			public string Name = null;
			public uint PacketIdx = 0;
			public ulong FieldID = 0;
			public string Value = null;
			public FieldInformation FieldInfo = null;
			public bool isDirection = false;

			public EditFieldInformation(string name, uint packetIdx, ulong fieldID, string val, FieldInformation fieldInfo)
			{
				Name = name;
				PacketIdx = packetIdx;
				FieldID = fieldID;
				Value = val;
				FieldInfo = fieldInfo;
			}
		} //END EditFieldInformation CLASS

		#region Handlers for display coding etc.
		/// <summary>
		/// Stores the chosen coding in the wrapper under the edited field's name, so the next load
		/// of that field opens with it. This needs both a wrapper and a current edit field.
		/// </summary>
		private void ep_FieldValue_DisplayCodingChanged(object sender, EventArgs e)
		{
			// Codings other than BIN and HEX are stored as Decimal. When a field is loaded, formats
			// other than Binary and Hex are shown as DEC.
			DisplayTypes displayType = DisplayTypes.Decimal;
			switch (ep_FieldValue.DisplayCoding)
			{
				case NUMERIC_VALUE_TEXTBOX_CODING.BIN:
					displayType = DisplayTypes.Binary;
					break;
				case NUMERIC_VALUE_TEXTBOX_CODING.HEX:
					displayType = DisplayTypes.Hex;
					break;
				default:
					displayType = DisplayTypes.Decimal;
					break;
			}

			currentWrapper.SetDisplayFormat(currentEditField.Name, displayType);
		}

		private void ep_FieldValue_KnownValueSelectionChanged(object sender, FieldEditPanel.KnownValueSelectionChangedEventArgs e)
		{
			// need to exclude the case that the event is thrown because the field value was changed and 
			// the item did not fit to the string...
			if (sender == ep_FieldValue && e.SelectedItem is AgtPacketTableRow.KnownValueComboBoxItem && !ignoreSelectedIndexChangedEvents)
			{
				// Only choosing a known-value item writes; other selection changes are ignored.
				setCurrentFieldValue();
			}
		}

		/// <summary>
		/// After a successful write, the panel is cleared and disabled, so further edits need a new
		/// click on a field.
		/// </summary>
		private void ep_FieldValue_ValueChanged(object sender, EventArgs e)
		{
			if (setCurrentFieldValue())
			{
				ep_FieldValue.Visible = true;
				cb_Direction.Visible = false;
				this.Enabled = false;
				setDefaultCaption();
				ep_FieldValue.Clear();
				currentEditField = null;
			}
		}
		#endregion
	}
}
