using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// An AgtTable row for one field of a decoded packet: name, value, [format,] length, error and
	/// value description, in the table's column order. An editable row takes the value as bits
	/// ('X' for a masked bit where mask characters are supported) and writes it into the packet.
	/// </summary>
	public class AgtPacketTableRow : AgtTableRow
	{
		/// <summary>
		/// A known value of a field, as offered in a value list.
		/// </summary>
		public class KnownValueComboBoxItem
		{
			private FieldInformation.KnownValueType knownValue;

			public KnownValueComboBoxItem(FieldInformation.KnownValueType knownValue)
			{
				this.knownValue = knownValue;
			}

			public FieldInformation.KnownValueType KnownValue
			{
				get { return knownValue; }
			}

			public override string ToString()
			{
				return knownValue.ToString();
			}
		}

		private DataTransport field;
		private ProtocolWrapper wrapper;
		private uint packetIdx;
		private bool supportsMaskChars;
		private TextBox valueBox = null;

		public AgtPacketTableRow(Font font, AgtTable table, DataTransport field, ProtocolWrapper wrapper, uint packetIdx, bool editable, bool supportsMaskChars)
		{
			this.Font = font;
			this.field = field;
			this.wrapper = wrapper;
			this.packetIdx = packetIdx;
			this.supportsMaskChars = supportsMaskChars;
			this.Height = font.Height + 6;

			Controls.Add(cell(field.Name));
			if (editable && field.Children.Count == 0)
			{
				valueBox = new TextBox();
				valueBox.Font = font;
				valueBox.BorderStyle = BorderStyle.None;
				valueBox.Text = BitString();
				valueBox.KeyDown += new KeyEventHandler(valueBox_KeyDown);
				valueBox.Leave += new EventHandler(valueBox_Leave);
				Controls.Add(valueBox);
			}
			else
				Controls.Add(cell(field.Value));
			if (table.ColumnDescriptions.Contains("Format"))
				Controls.Add(cell(field.DisplayType.ToString()));
			Controls.Add(cell(field.RawLength.ToString()));
			Controls.Add(cell(field.Error));
			Controls.Add(cell(field.ValueDescription));
		}

		/// <summary>
		/// The DataTransport this row shows.
		/// </summary>
		public object Field
		{
			get { return field; }
		}

		private Label cell(string text)
		{
			Label l = new Label();
			l.Text = text;
			l.Font = Font;
			l.AutoSize = false;
			l.TextAlign = ContentAlignment.MiddleLeft;
			l.Height = Height;
			return l;
		}

		/// <summary>
		/// The field's bits, most significant first; masked bits as 'X' where supported.
		/// </summary>
		private string BitString()
		{
			string bits = GlobalFunctions.StringFromField(field.RawValue, field.RawLength, field.Mask, DisplayTypes.Binary).Replace(" ", "");
			if (!supportsMaskChars || field.Mask == null)
				return bits;
			StringBuilder sb = new StringBuilder(bits);
			for (int i = 0; i < sb.Length && i < field.Mask.Length; i++)
				if ((field.Mask[i] & 1) != 0)
					sb[i] = GlobalFunctions.MASK_CHAR_NORMAL;
			return sb.ToString();
		}

		private void Commit()
		{
			string s = valueBox.Text.Trim().ToUpper();
			if (s == BitString())
				return;
			int len = field.RawLength;
			string bits = s.Replace(GlobalFunctions.MASK_CHAR_NORMAL, '0');
			if (bits.Length == 0 || !GlobalFunctions.ValueIsBin(bits) || (!supportsMaskChars && bits != s))
			{
				valueBox.Text = BitString();
				return;
			}
			byte[] data = GlobalFunctions.BinStringToBitArray(bits, len);
			bool[] mask = GlobalFunctions.BinStringToMaskArray(s, GlobalFunctions.MASK_CHAR_NORMAL, (ushort)len);
			byte[] msk = new byte[len];
			for (int i = 0; i < len && i < mask.Length; i++)
				msk[i] = (byte)(mask[i] ? 1 : 0);
			// Re-decodes the packet; the wrapper then reports the change and the viewer is rebuilt.
			wrapper[packetIdx].GetField(field.ID).SetField(data, msk, 0);
		}

		private void valueBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				Commit();
			}
			else if (e.KeyCode == Keys.Escape)
				valueBox.Text = BitString();
		}

		private void valueBox_Leave(object sender, EventArgs e)
		{
			if (!valueBox.IsDisposed)
				Commit();
		}
	}
}
