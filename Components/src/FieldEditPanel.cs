using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// Edits the value of one field of a packet: a value box (binary, decimal or hexadecimal,
	/// with the mask chars 'X' and 'Y' for masked bits) and, when the field has known values, a
	/// list to pick one of them from.
	/// </summary>
	public class FieldEditPanel : System.Windows.Forms.UserControl
	{
		public class KnownValueSelectionChangedEventArgs : EventArgs
		{
			private object selectedItem;

			public KnownValueSelectionChangedEventArgs(object selectedItem)
			{
				this.selectedItem = selectedItem;
			}

			public object SelectedItem
			{
				get { return selectedItem; }
			}
		}

		public delegate void KnownValueSelectionChangedEventHandler(object sender, KnownValueSelectionChangedEventArgs e);

		/// <summary>
		/// The user has entered a new value.
		/// </summary>
		public event EventHandler ValueChanged;
		/// <summary>
		/// The user has switched the coding the value is shown in.
		/// </summary>
		public event EventHandler DisplayCodingChanged;
		/// <summary>
		/// The user has picked a known value from the list.
		/// </summary>
		public event KnownValueSelectionChangedEventHandler KnownValueSelectionChanged;

		private NumericValueEditPanel nv_value;
		private ComboBox cb_known;
		private int significantBits = 1;

		public FieldEditPanel()
		{
			nv_value = new NumericValueEditPanel();
			cb_known = new ComboBox();
			this.SuspendLayout();
			nv_value.Dock = DockStyle.Fill;
			nv_value.SupportsMaskChars = true;
			nv_value.ValueChanged += new EventHandler(nv_value_ValueChanged);
			nv_value.DisplayCodingChanged += new EventHandler(nv_value_DisplayCodingChanged);
			cb_known.Dock = DockStyle.Right;
			cb_known.Width = 150;
			cb_known.DropDownStyle = ComboBoxStyle.DropDownList;
			cb_known.Visible = false;
			cb_known.SelectionChangeCommitted += new EventHandler(cb_known_SelectionChangeCommitted);
			this.Controls.Add(nv_value);
			this.Controls.Add(cb_known);
			this.Size = new Size(300, 21);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The field's width in bits.
		/// </summary>
		public int SignificantBits
		{
			get { return significantBits; }
			set
			{
				significantBits = value;
				nv_value.SignificantBits = Math.Max(value, 1);
			}
		}

		public NUMERIC_VALUE_TEXTBOX_CODING DisplayCoding
		{
			get { return nv_value.DisplayCoding; }
			set { nv_value.DisplayCoding = value; }
		}

		/// <summary>
		/// The value as a binary string, with 'X'/'Y' for masked bits.
		/// </summary>
		public string BinaryValue
		{
			get { return nv_value.BinaryValue; }
		}

		/// <summary>
		/// Fills the list of known values of the field.
		/// </summary>
		public FieldInformation FieldInfo
		{
			set
			{
				cb_known.Items.Clear();
				if (value != null && value.KnownValues != null)
				{
					foreach (FieldInformation.KnownValueType kv in value.KnownValues)
						cb_known.Items.Add(new AgtPacketTableRow.KnownValueComboBoxItem(kv));
				}
				cb_known.Visible = (cb_known.Items.Count > 0);
			}
		}

		/// <summary>
		/// Shows the value and mask of a field of a decoded packet.
		/// </summary>
		public DataTransport Field
		{
			set
			{
				string bin = "";
				if (value != null && value.RawValue != null)
				{
					int len = value.RawLength;
					byte[] raw = value.RawValue;
					byte[] mask = value.Mask;
					// The value sits right-aligned in RawValue, most significant bit first.
					int first = (8 - (len % 8)) % 8;
					for (int i = 0; i < len && (first + i) / 8 < raw.Length; i++)
					{
						int pos = first + i;
						char c = (((raw[pos / 8] >> (7 - (pos % 8))) & 1) == 1) ? '1' : '0';
						// The mask has one entry per bit: 1 marks 'X', 2 marks 'Y'.
						if (mask != null && i < mask.Length && (mask[i] & 1) != 0)
							c = GlobalFunctions.MASK_CHAR_NORMAL;
						else if (mask != null && i < mask.Length && (mask[i] & 2) != 0)
							c = GlobalFunctions.MASK_CHAR_DYNAMIC;
						bin += c;
					}
				}
				nv_value.BinaryValue = (bin.Length > 0) ? bin : "0";
				selectKnownValue();
			}
		}

		/// <summary>
		/// Takes a value typed but not yet entered. Returns false if the text is refused (no value
		/// in the coding, or wider than the field); the previous value is shown again then.
		/// </summary>
		public bool ValidateValue()
		{
			return nv_value.commitText();
		}

		/// <summary>
		/// Empties the panel: value 0, no known value picked.
		/// </summary>
		public void Clear()
		{
			nv_value.BinaryValue = "0";
			cb_known.SelectedIndex = -1;
		}

		private string knownValueBits(AgtPacketTableRow.KnownValueComboBoxItem item)
		{
			return GlobalFunctions.KnownValueToBitString(item.KnownValue);
		}

		/// <summary>
		/// Picks the known value that equals the current value, or none.
		/// </summary>
		private void selectKnownValue()
		{
			int index = -1;
			for (int i = 0; i < cb_known.Items.Count && index < 0; i++)
			{
				string bits = knownValueBits((AgtPacketTableRow.KnownValueComboBoxItem)cb_known.Items[i]);
				if (GlobalFunctions.SetToBitLength(bits, Math.Max(significantBits, 1)) == nv_value.BinaryValue)
					index = i;
			}
			cb_known.SelectedIndex = index;
		}

		private void cb_known_SelectionChangeCommitted(object sender, EventArgs e)
		{
			AgtPacketTableRow.KnownValueComboBoxItem item = cb_known.SelectedItem as AgtPacketTableRow.KnownValueComboBoxItem;
			if (item == null)
				return;
			try
			{
				nv_value.BinaryValue = knownValueBits(item);
			}
			catch (ArgumentOutOfRangeException)
			{
				// A known value wider than the field is not taken.
				selectKnownValue();
				return;
			}
			if (KnownValueSelectionChanged != null)
				KnownValueSelectionChanged(this, new KnownValueSelectionChangedEventArgs(item));
		}

		private void nv_value_ValueChanged(object sender, EventArgs e)
		{
			selectKnownValue();
			if (ValueChanged != null)
				ValueChanged(this, e);
		}

		private void nv_value_DisplayCodingChanged(object sender, EventArgs e)
		{
			if (DisplayCodingChanged != null)
				DisplayCodingChanged(this, e);
		}
	}
}
