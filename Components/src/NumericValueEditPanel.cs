using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// The number base a NumericValueEditPanel shows and reads its value in.
	/// </summary>
	public enum NUMERIC_VALUE_TEXTBOX_CODING
	{
		BIN,
		DEC,
		HEX
	}

	/// <summary>
	/// Text box for a value of SignificantBits bits, entered and shown in binary, decimal or
	/// hexadecimal. The value is kept as a binary string, one character per bit (MSB first);
	/// with SupportsMaskChars the characters 'X' (masked) and 'Y' (dynamically masked) may stand
	/// for a bit. A value wider than the significant bits is refused.
	/// ValueChanged fires only for the user's entries, not when the value is set in code.
	/// </summary>
	public class NumericValueEditPanel : System.Windows.Forms.UserControl
	{
		[CategoryAttribute("Property Changed"), DescriptionAttribute("occures when the user has changed the value")]
		public event EventHandler ValueChanged;
		/// <summary>
		/// Raised when the user switches the coding with the coding button.
		/// </summary>
		internal event EventHandler DisplayCodingChanged;

		private TextBox tb_value;
		private Button b_coding;

		private string binvalue = new string('0', 32);
		private long significantbits = 32;
		private NUMERIC_VALUE_TEXTBOX_CODING coding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
		private bool supportsmaskchars = false;

		public NumericValueEditPanel()
		{
			tb_value = new TextBox();
			b_coding = new Button();
			this.SuspendLayout();
			tb_value.Dock = DockStyle.Fill;
			tb_value.KeyPress += new KeyPressEventHandler(tb_value_KeyPress);
			tb_value.KeyDown += new KeyEventHandler(tb_value_KeyDown);
			tb_value.Leave += new EventHandler(tb_value_Leave);
			b_coding.Dock = DockStyle.Right;
			b_coding.Width = 22;
			b_coding.TabStop = false;
			b_coding.Click += new EventHandler(b_coding_Click);
			this.Controls.Add(tb_value);
			this.Controls.Add(b_coding);
			this.Size = new Size(120, 21);
			this.ResumeLayout(false);
			updateText();
		}

		#region Properties
		[CategoryAttribute("Appearance"), Description("Number of bits of the value")]
		public long SignificantBits
		{
			get { return significantbits; }
			set
			{
				if (value < 1)
					throw new ArgumentOutOfRangeException("SignificantBits", "at least one bit is needed");
				significantbits = value;
				// The value keeps its low bits: it is cut or padded with zeros to the new width.
				binvalue = fitToWidth(binvalue, (int)value);
				updateText();
			}
		}

		[CategoryAttribute("Appearance")]
		public NUMERIC_VALUE_TEXTBOX_CODING DisplayCoding
		{
			get { return coding; }
			set
			{
				coding = value;
				updateText();
			}
		}

		[CategoryAttribute("Behavior")]
		public bool SupportsMaskChars
		{
			get { return supportsmaskchars; }
			set { supportsmaskchars = value; }
		}

		/// <summary>
		/// False makes the value read-only for the user.
		/// </summary>
		[CategoryAttribute("Behavior")]
		public bool InputEnabled
		{
			get { return !tb_value.ReadOnly; }
			set { tb_value.ReadOnly = !value; }
		}

		/// <summary>
		/// Shows the button that switches the coding (binary, decimal, hexadecimal) of the value.
		/// </summary>
		[CategoryAttribute("Appearance")]
		public bool ShowCalculatorButton
		{
			get { return b_coding.Visible; }
			set { b_coding.Visible = value; }
		}

		/// <summary>
		/// The value as a binary string of SignificantBits characters.
		/// </summary>
		[CategoryAttribute("Appearance")]
		public string BinaryValue
		{
			get { return binvalue; }
			set
			{
				binvalue = parse(value, NUMERIC_VALUE_TEXTBOX_CODING.BIN);
				updateText();
			}
		}

		/// <summary>
		/// The value as a string in the current DisplayCoding.
		/// </summary>
		[CategoryAttribute("Appearance")]
		public string Value
		{
			get { return format(binvalue, coding); }
			set
			{
				binvalue = parse(value, coding);
				updateText();
			}
		}

		[Browsable(false)]
		public uint UInt32Value
		{
			get { return (uint)toULong(binvalue); }
			set { BinaryValue = Convert.ToString((long)value, 2); }
		}

		[Browsable(false)]
		public ulong ULong64Value
		{
			get { return toULong(binvalue); }
			set { BinaryValue = ULONG64ToBin(value); }
		}

		public override Color BackColor
		{
			get { return (tb_value != null) ? tb_value.BackColor : base.BackColor; }
			set
			{
				if (tb_value != null)
					tb_value.BackColor = value;
				else
					base.BackColor = value;
			}
		}
		#endregion

		public static string UINT32ToBin(uint value)
		{
			return Convert.ToString((long)value, 2).PadLeft(32, '0');
		}

		public static string ULONG64ToBin(ulong value)
		{
			return Convert.ToString((long)value, 2).PadLeft(64, '0');
		}

		#region Conversion
		private static bool isMaskChar(char c)
		{
			return c == 'X' || c == 'Y';
		}

		/// <summary>
		/// Cuts (from the front) or pads with zeros a binary string to width characters.
		/// </summary>
		private static string fitToWidth(string bin, int width)
		{
			if (bin.Length >= width)
				return bin.Substring(bin.Length - width);
			return bin.PadLeft(width, '0');
		}

		/// <summary>
		/// Reads text in the given coding into a binary string of SignificantBits characters.
		/// Throws FormatException for text that is no number in that coding and
		/// ArgumentOutOfRangeException for a value wider than the significant bits.
		/// </summary>
		private string parse(string text, NUMERIC_VALUE_TEXTBOX_CODING c)
		{
			if (text == null)
				throw new FormatException("no value given");
			string t = text.Trim().ToUpper();
			string bin = "";
			switch (c)
			{
				case NUMERIC_VALUE_TEXTBOX_CODING.BIN:
					foreach (char ch in t)
					{
						if (ch == '0' || ch == '1' || (supportsmaskchars && isMaskChar(ch)))
							bin += ch;
						else
							throw new FormatException("\"" + text + "\" is no binary value");
					}
					break;
				case NUMERIC_VALUE_TEXTBOX_CODING.HEX:
					if (t.StartsWith("0X"))
						t = t.Substring(2);
					foreach (char ch in t)
					{
						if (supportsmaskchars && isMaskChar(ch))
							bin += new string(ch, 4);
						else if (Uri.IsHexDigit(ch))
							bin += Convert.ToString(Convert.ToInt32(ch.ToString(), 16), 2).PadLeft(4, '0');
						else
							throw new FormatException("\"" + text + "\" is no hexadecimal value");
					}
					break;
				case NUMERIC_VALUE_TEXTBOX_CODING.DEC:
					ulong v;
					if (t.Length == 0 || t[0] == '+' || !ulong.TryParse(t, System.Globalization.NumberStyles.None, null, out v))
						throw new FormatException("\"" + text + "\" is no decimal value");
					bin = Convert.ToString((long)v, 2);
					break;
			}
			if (bin.Length == 0)
				throw new FormatException("no value given");
			// Leading zeros beyond the width are allowed; any other bit there is refused.
			int excess = bin.Length - (int)significantbits;
			if (excess > 0 && bin.Substring(0, excess).TrimStart('0').Length > 0)
				throw new ArgumentOutOfRangeException("value", "\"" + text + "\" does not fit into " + significantbits + " bits");
			return fitToWidth(bin, (int)significantbits);
		}

		/// <summary>
		/// Shows a binary string in the given coding. Hex digits are padded to the width; a digit
		/// whose bits are one mask char shows that char, a digit mixing mask chars and bits shows '$'.
		/// Decimal shows '$' for a value with mask chars (or the mask char if all bits carry it).
		/// </summary>
		private static string format(string bin, NUMERIC_VALUE_TEXTBOX_CODING c)
		{
			switch (c)
			{
				case NUMERIC_VALUE_TEXTBOX_CODING.BIN:
					return bin;
				case NUMERIC_VALUE_TEXTBOX_CODING.HEX:
					string padded = bin.PadLeft((bin.Length + 3) / 4 * 4, '0');
					string hex = "";
					for (int i = 0; i < padded.Length; i += 4)
					{
						string nibble = padded.Substring(i, 4);
						// The bits of the nibble without the zeros padded in front of the value.
						string own = (i == 0) ? nibble.Substring(padded.Length - bin.Length) : nibble;
						if (nibble.IndexOfAny(new char[] {'X', 'Y'}) < 0)
							hex += Convert.ToString(Convert.ToInt32(nibble, 2), 16).ToUpper();
						else if (own == new string(own[0], own.Length))
							hex += own[0];
						else
							hex += '$';
					}
					return hex;
				default:
					if (bin.IndexOfAny(new char[] {'X', 'Y'}) < 0)
						return toULong(bin).ToString();
					if (bin == new string(bin[0], bin.Length))
						return bin[0].ToString();
					return "$";
			}
		}

		private static ulong toULong(string bin)
		{
			// Mask chars count as 0; bits above 64 are cut.
			string b = bin.Replace('X', '0').Replace('Y', '0');
			if (b.Length > 64)
				b = b.Substring(b.Length - 64);
			return Convert.ToUInt64(b, 2);
		}
		#endregion

		#region User entry
		private void updateText()
		{
			tb_value.Text = format(binvalue, coding);
			switch (coding)
			{
				case NUMERIC_VALUE_TEXTBOX_CODING.BIN: b_coding.Text = "b"; break;
				case NUMERIC_VALUE_TEXTBOX_CODING.DEC: b_coding.Text = "d"; break;
				default: b_coding.Text = "h"; break;
			}
		}

		/// <summary>
		/// Takes the typed text as the new value. A text that is no value in the coding or is
		/// wider than the significant bits is refused: the previous value is shown again.
		/// Returns false when the text was refused.
		/// </summary>
		internal bool commitText()
		{
			string shown = format(binvalue, coding);
			if (tb_value.Text == shown)
				return true;
			string newbin;
			try
			{
				newbin = parse(tb_value.Text, coding);
			}
			catch (Exception)
			{
				tb_value.Text = shown;
				return false;
			}
			bool changed = (newbin != binvalue);
			binvalue = newbin;
			updateText();
			if (changed && ValueChanged != null)
				ValueChanged(this, new EventArgs());
			return true;
		}

		private void tb_value_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (char.IsControl(e.KeyChar))
				return;
			char ch = char.ToUpper(e.KeyChar);
			bool ok;
			switch (coding)
			{
				case NUMERIC_VALUE_TEXTBOX_CODING.BIN: ok = (ch == '0' || ch == '1'); break;
				case NUMERIC_VALUE_TEXTBOX_CODING.DEC: ok = char.IsDigit(ch); break;
				default: ok = Uri.IsHexDigit(ch); break;
			}
			if (!ok && supportsmaskchars && coding != NUMERIC_VALUE_TEXTBOX_CODING.DEC && isMaskChar(ch))
				ok = true;
			e.Handled = !ok;
		}

		private void tb_value_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				commitText();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				updateText();
				e.Handled = true;
			}
		}

		private void tb_value_Leave(object sender, EventArgs e)
		{
			commitText();
		}

		private void b_coding_Click(object sender, EventArgs e)
		{
			commitText();
			switch (coding)
			{
				case NUMERIC_VALUE_TEXTBOX_CODING.HEX: DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.DEC; break;
				case NUMERIC_VALUE_TEXTBOX_CODING.DEC: DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.BIN; break;
				default: DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX; break;
			}
			if (DisplayCodingChanged != null)
				DisplayCodingChanged(this, new EventArgs());
		}
		#endregion
	}
}
