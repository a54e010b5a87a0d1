/*
 * Checks NumericValueEditPanel, which holds a value of SignificantBits bits and shows it in hex,
 * decimal or binary. Also checks FieldEditPanel, which edits a DataTransport field that has masked
 * bits. Entries that are too wide or malformed are refused and leave the value unchanged.
 */
using System;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
using Agilent.BRARENIA.SPT.Widgets;
using Xunit;

namespace Widgets.Tests
{
	public class NumericValueEditPanelTests
	{
		[Fact]
		public void ValueIsReadAndShownInEachCoding()
		{
			NumericValueEditPanel p = new NumericValueEditPanel();
			p.SignificantBits = 9;
			p.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			// Hex 1bc is 444, which is 110111100 in nine bits, and it reads back in upper case.
			p.Value = "1bc";
			Assert.Equal(0x1BCu, p.UInt32Value);
			Assert.Equal("110111100", p.BinaryValue);
			Assert.Equal("1BC", p.Value);
			p.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.DEC;
			Assert.Equal("444", p.Value);
			p.Value = "7";
			// Binary output is padded to the nine significant bits, and hex output to three digits
			// (see the check after the switch back to hex).
			Assert.Equal("000000111", p.BinaryValue);
			p.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.BIN;
			p.Value = "101";
			Assert.Equal(5u, p.UInt32Value);
			p.UInt32Value = 3;
			Assert.Equal("000000011", p.Value);
			p.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			Assert.Equal("003", p.Value);
		}

		[Fact]
		public void ValueWiderThanSignificantBitsIsRefused()
		{
			NumericValueEditPanel p = new NumericValueEditPanel();
			p.SignificantBits = 9;
			p.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.DEC;
			// 511 is the largest nine-bit value. Hex 2FF is 767, so it is refused just like 512
			// and 0x200.
			p.Value = "511";
			Assert.Throws<ArgumentOutOfRangeException>(() => p.Value = "512");
			Assert.Throws<ArgumentOutOfRangeException>(() => p.UInt32Value = 0x200);
			p.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			p.Value = "0FF";
			Assert.Throws<ArgumentOutOfRangeException>(() => p.Value = "2FF");
			Assert.Throws<FormatException>(() => p.Value = "1G");
			Assert.Equal(0xFFu, p.UInt32Value);
		}

		[Fact]
		public void FieldEditPanelShowsFieldWithMaskAndRefusesWideEntry()
		{
			FieldEditPanel f = new FieldEditPanel();
			f.SignificantBits = 4;
			DataTransport dt = new DataTransport(1, "Type", DisplayLocations.both, DisplayAlignment.Left);
			dt.RawLength = 4;
			// Mask bit 2 shows as X over the value 1010 (0x0A).
			dt.Mask = new byte[] { 0, 0, 1, 0 };
			dt.RawValue = new byte[] { 0x0A };
			f.Field = dt;
			Assert.Equal("10X0", f.BinaryValue);

			int changes = 0;
			f.ValueChanged += delegate { changes++; };
			f.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			TextBox tb = (TextBox)((Control)f.Controls[0]).Controls[0];
			tb.Text = "1F";
			// Hex 1F is 31, too wide for four bits. The entry is refused, the value and mask are
			// kept, and no ValueChanged is raised.
			Assert.False(f.ValidateValue());
			Assert.Equal("10X0", f.BinaryValue);
			Assert.Equal(0, changes);
			// Hex c is 1100. Accepting it clears the X and raises ValueChanged once.
			tb.Text = "c";
			Assert.True(f.ValidateValue());
			Assert.Equal("1100", f.BinaryValue);
			Assert.Equal(1, changes);
		}
	}
}
