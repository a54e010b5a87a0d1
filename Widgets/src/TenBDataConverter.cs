/*
 * Turns an array of 16-bit symbol values into rows of ten-character text items for a read-only
 * viewer, one item per value. convertData() rebuilds convertedData from scratch as ViewerLines of
 * at most lineLength items, and each item records its position in data plus offset.
 * convertData(int[]) then rewrites the text of only those items whose recorded positions are
 * listed, so it depends on a layout already built by convertData() from the same data and offset.
 * A value with bit 14 clear is looked up in TenBCodes by its low nine bits and bit 9; with bit 14
 * set, the value's own bits are printed instead. CalcLineWidth and GetByteNumber answer layout and
 * position questions from the same lineLength and recorded positions.
 */
using System.Text;
using System.Windows.Forms;

using Agilent.BRARENIA.SPT.Widgets;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// Reads data, offset and lineLength from DataConverter and writes only convertedData; every
	/// entry it adds is a ViewerLine whose items each carry one recorded position, which the other
	/// methods read back by line and item index.
	/// </summary>
	public class TenBDataConverter : DataConverter
	{
		/// <summary>
		/// Lists the two digits that the bit-strings shown in this view are written with.
		/// </summary>
		private const string validCharString = "01";

		public override string Description
		{
			get
			{
				return "10B View";
			}
		}

		/// <summary>
		/// Reports the view as read-only; HandleChar below keeps to the same rule by turning down
		/// every character.
		/// </summary>
		public override bool Editable
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Asks for a gap between neighbouring items, which CalcLineWidth counts as lineLength
		/// minus one spacings per line.
		/// </summary>
		public override bool SpacingBetweenItems
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Rebuilds the whole view from data in one ordered pass, filling each ViewerLine with up
		/// to lineLength items before starting the next. Null data leaves convertedData empty, and
		/// an empty array does too, because the first line is stored only once it holds an item.
		/// </summary>
		public override void convertData()
		{
            // Declared outside the branch so the same variables carry the current line and item
            // across loop passes.
            ViewerLine viewerLine = null;
            ViewerLine.ViewerLineItem viewerLineItem = null;

            // Counts items on the current line; it decides when a line is full and whether a last
            // line exists to store after the loop.
            int charsOnLine = 0;

            // Cleared first so a repeated call replaces the previous lines instead of appending to
            // them, even when data is now null.
            convertedData.Clear();

            // initialize the lineItem and line variables.
            if (data != null)
            {
                // The line exists before the first item so the loop can always add to viewerLine;
                // it is stored in convertedData only when full or at the end.
                viewerLine = new ViewerLine();

                // convert each value to a dataViewer item and place it on a line
                for (int i = 0; i < data.Length; i++)
                {
                    // assign a value needed to build the ViewerLineItem
                    ushort value = data[i];

                    // A line is flushed lazily, when the next value finds it full, so the final
                    // line is left for the check after the loop. Example: lineLength 4 and 10
                    // values flush items 0-3 at i = 4 and items 4-7 at i = 8, and items 8-9 are
                    // stored after the loop. With lineLength zero or less, the empty first line is
                    // flushed at i = 0 and every later line holds one item.
                    if (charsOnLine >= lineLength)
                    {
                        // The counter is reset and the full line stored before a fresh line
                        // replaces it, so no item is lost and the next item counts as the first of
                        // the new line.
                        charsOnLine = 0;
                        convertedData.Add(viewerLine);
                        viewerLine = new ViewerLine();
                    }

                    // Counted before the item is built, so the flush test on the next pass already
                    // includes this item.
                    charsOnLine++;

                    // Bit 14 (0x4000) picks the rendering. When it is clear, the low nine bits
                    // (0x1FF, 0-511) choose a row of TenBCodes and bit 9 chooses which of the
                    // row's two strings is shown; bit 8 moves the lookup into the upper 256 rows.
                    // Example: 0x0000 gives row 0, first string "1001110100"; 0x0200 gives row 0,
                    // second string "0110001011". Bits 10-13 and 15 do not affect a table symbol.
                    if ((value & 0x4000) == 0)
                    {
                        // normal symbol
                        viewerLineItem = new ViewerLine.ViewerLineItem(TenBCodes[(value & 0x1FF)][((value >> 9) & 0x1)]);
                    }
                    else
                    {
                        // violation symbol
                        StringBuilder stringOut = new StringBuilder(10);

                        // With bit 14 set, the text is built from the value's own bits, ten
                        // characters, leftmost first, which is why the builder's capacity is 10.
                        // Each pass reads bit 10 and then shifts left by one, so the passes read
                        // the original bits 10, 9, ..., 1 in turn. Example: 0x4401 has bit 10 set
                        // and bits 9-1 clear, giving "1000000000"; its bit 0 does not appear in
                        // the text.
                        for (int j = 0; j < 10; j++)
                        {
                            stringOut.Append(((value >> 10) & 0x1).ToString());
                            // The compound shift on a ushort is narrowed back to 16 bits, so high
                            // bits such as bit 14 fall off; only bit 10 is ever read, so the
                            // output does not change. value is a local copy, so data itself is not
                            // altered.
                            value <<= 1;
                        }
                        viewerLineItem = new ViewerLine.ViewerLineItem(stringOut.ToString());
                    }
                    // The item stores i plus offset, not i; convertData(int[]) subtracts offset
                    // again to find the source value, and GetByteNumber returns this number
                    // unchanged. Example: with offset 100, data[3] is recorded as 103.
                    viewerLineItem.ByteNumbers = new int[1] { i + offset };
                    // Items go in in data order, so when lineLength is positive, item k of line L
                    // came from data[L * lineLength + k].
                    viewerLine.AddItem(viewerLineItem);
                }

                // Stores the last line whether it is partial or exactly full; with an empty data
                // array charsOnLine is still zero and the unused first line is dropped.
                if (charsOnLine > 0)
                {
                    convertedData.Add(viewerLine);
                }
            }
        }

        /// <summary>
        /// Rewrites in place the text of items already laid out by convertData() whose recorded
        /// positions appear in byteNumbers. It adds and removes no lines or items, and positions
        /// that match no item are ignored. The work grows with items times entries in byteNumbers.
        /// </summary>
        public override void convertData(int[] byteNumbers)
        {
            // With null data nothing is touched, and every item keeps its previous text.
            if (data != null)
            {
                // Shared by every decode below; value is read fresh from data before each use, and
                // a new StringBuilder is made for each bit-string.
                ushort value;
                StringBuilder stringOut;

                // Items are found by comparing recorded positions, so every item on every line is
                // visited even when byteNumbers holds a single entry.
                foreach (ViewerLine line in convertedData)
                {
                    foreach (ViewerLine.ViewerLineItem item in line.ItemList)
                    {
                        // Once set, setItem stays true for the remaining entries of byteNumbers,
                        // so the item is decoded again on each of those passes; the result is the
                        // same each time because it depends only on data and the item's first
                        // position.
                        bool setItem = false;
                        // A null byteNumbers throws a NullReferenceException here as soon as at
                        // least one item exists.
                        foreach (int byteNumber in byteNumbers)
                        {
                            // Items built by convertData() record exactly one position, so this
                            // loop runs once per pair, and break ends it at the first match.
                            foreach (int itemByte in item.ByteNumbers)
                            {
                                if (byteNumber == itemByte)
                                {
                                    setItem = true;
                                    break;
                                }
                            }

                            // The data read that follows throws IndexOutOfRangeException if data
                            // or offset has changed since the layout was built so that the
                            // computed index falls outside data.
                            if (setItem)
                            {
                                // The item's recorded position, less the converter's offset, is the
                                // index into data, and it is decoded with the same rules as the full
                                // conversion so both paths show identical text.
                                value = data[item.ByteNumbers[0] - offset];
                                if ((value & 0x4000) == 0)
                                {
                                    item.Value = TenBCodes[(value & 0x1FF)][((value >> 9) & 0x1)];
                                }
                                else
                                {
                                    stringOut = new StringBuilder(10);
                                    // Same ten-pass read as the full conversion: bit 10 is read
                                    // and the value then shifts left, emitting the original bits
                                    // 10 down to 1.
                                    for (int i = 0; i < 10; i++)
                                    {
                                        stringOut.Append(((value >> 10) & 0x1).ToString());
                                        value <<= 1;
                                    }
                                    // Writing Value changes the existing item object, which its
                                    // line still references, so the new text shows without
                                    // rebuilding the line list.
                                    item.Value = stringOut.ToString();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns down every character at any line, item or position and leaves data as it is, in
        /// step with Editable returning false.
        /// </summary>
        public override bool HandleChar(char c, int lineNumber, int itemNumber, int charNumber)
        {
            return false;
        }

        /// <summary>
        /// Sizes a full line as lineLength items of ten characters each, plus one spacing between
        /// each neighbouring pair. Example: lineLength 8, charWidth 7 and itemSpacing 5 give 8 * 10
        /// * 7 = 560 plus 7 * 5 = 35, for 595.
        /// </summary>
        public override int CalcLineWidth(int charWidth, int itemSpacing)
        {
            int width = 0;
            // Uses the configured items per line rather than the count on any actual line, so the
            // width is the same for a partial last line and for items showing N/A.
            int items = lineLength;
            // Ten is the length of every table entry other than N/A and of every bit-string built
            // for a value with bit 14 set.
            int numChars = 10;

            // do the character widths
            width = items * numChars * charWidth;

            // do the spacing
            width += (items - 1) * itemSpacing;
            // No minimum is applied; with lineLength 0 the result is minus itemSpacing.
            return width;
        }

        /// <summary>
        /// Maps a line and item index back to the position convertData() recorded, offset included.
        /// charNumber is not used, so every character of an item maps to the same position, and the
        /// indexes are not range-checked here.
        /// </summary>
        public override int GetByteNumber(int lineNumber, int itemNumber, int charNumber)
        {
            // The cast holds for every entry convertData() adds, since each is a ViewerLine.
            ViewerLine line = (ViewerLine)convertedData[lineNumber];
            ViewerLine.ViewerLineItem item = line.ItemList[itemNumber];
            // Only the first recorded position is returned; items built by this class hold exactly
            // one.
            return item.ByteNumbers[0];
        }

        /// <summary>
        /// Lookup table of 512 rows, each a pair of ten-character strings, indexed by the low nine
        /// bits of a value, with bit 9 choosing the string within the pair. Rows 0-255 run from
        /// D00.0 to D31.7 as their comments label them; the later rows are N/A except those
        /// labelled as K codes. Because value &amp; 0x1FF never exceeds 511, every lookup falls
        /// inside the table.
        /// </summary>
        private string[][] TenBCodes = new string[][]{
      new string[]{"1001110100", "0110001011"},  // D00.0
      new string[]{"0111010100", "1000101011"},  // D01.0
      new string[]{"1011010100", "0100101011"},  // D02.0
      new string[]{"1100011011", "1100010100"},  // D03.0
      new string[]{"1101010100", "0010101011"},  // D04.0
      new string[]{"1010011011", "1010010100"},  // D05.0
      new string[]{"0110011011", "0110010100"},  // D06.0
      new string[]{"1110001011", "0001110100"},  // D07.0
      new string[]{"1110010100", "0001101011"},  // D08.0
      new string[]{"1001011011", "1001010100"},  // D09.0
      new string[]{"0101011011", "0101010100"},  // D10.0
      new string[]{"1101001011", "1101000100"},  // D11.0
      new string[]{"0011011011", "0011010100"},  // D12.0
      new string[]{"1011001011", "1011000100"},  // D13.0
      new string[]{"0111001011", "0111000100"},  // D14.0
      new string[]{"0101110100", "1010001011"},  // D15.0
      new string[]{"0110110100", "1001001011"},  // D16.0
      new string[]{"1000111011", "1000110100"},  // D17.0
      new string[]{"0100111011", "0100110100"},  // D18.0
      new string[]{"1100101011", "1100100100"},  // D19.0
      new string[]{"0010111011", "0010110100"},  // D20.0
      new string[]{"1010101011", "1010100100"},  // D21.0
      new string[]{"0110101011", "0110100100"},  // D22.0
      new string[]{"1110100100", "0001011011"},  // D23.0
      new string[]{"1100110100", "0011001011"},  // D24.0
      new string[]{"1001101011", "1001100100"},  // D25.0
      new string[]{"0101101011", "0101100100"},  // D26.0
      new string[]{"1101100100", "0010011011"},  // D27.0
      new string[]{"0011101011", "0011100100"},  // D28.0
      new string[]{"1011100100", "0100011011"},  // D29.0
      new string[]{"0111100100", "1000011011"},  // D30.0
      new string[]{"1010110100", "0101001011"},  // D31.0
      new string[]{"1001111001", "0110001001"},  // D00.1
      new string[]{"0111011001", "1000101001"},  // D01.1
      new string[]{"1011011001", "0100101001"},  // D02.1
      new string[]{"1100011001", "1100011001"},  // D03.1
      new string[]{"1101011001", "0010101001"},  // D04.1
      new string[]{"1010011001", "1010011001"},  // D05.1
      new string[]{"0110011001", "0110011001"},  // D06.1
      new string[]{"1110001001", "0001111001"},  // D07.1
      new string[]{"1110011001", "0001101001"},  // D08.1
      new string[]{"1001011001", "1001011001"},  // D09.1
      new string[]{"0101011001", "0101011001"},  // D10.1
      new string[]{"1101001001", "1101001001"},  // D11.1
      new string[]{"0011011001", "0011011001"},  // D12.1
      new string[]{"1011001001", "1011001001"},  // D13.1
      new string[]{"0111001001", "0111001001"},  // D14.1
      new string[]{"0101111001", "1010001001"},  // D15.1
      new string[]{"0110111001", "1001001001"},  // D16.1
      new string[]{"1000111001", "1000111001"},  // D17.1
      new string[]{"0100111001", "0100111001"},  // D18.1
      new string[]{"1100101001", "1100101001"},  // D19.1
      new string[]{"0010111001", "0010111001"},  // D20.1
      new string[]{"1010101001", "1010101001"},  // D21.1
      new string[]{"0110101001", "0110101001"},  // D22.1
      new string[]{"1110101001", "0001011001"},  // D23.1
      new string[]{"1100111001", "0011001001"},  // D24.1
      new string[]{"1001101001", "1001101001"},  // D25.1
      new string[]{"0101101001", "0101101001"},  // D26.1
      new string[]{"1101101001", "0010011001"},  // D27.1
      new string[]{"0011101001", "0011101001"},  // D28.1
      new string[]{"1011101001", "0100011001"},  // D29.1
      new string[]{"0111101001", "1000011001"},  // D30.1
      new string[]{"1010111001", "0101001001"},  // D31.1
      new string[]{"1001110101", "0110000101"},  // D00.2
      new string[]{"0111010101", "1000100101"},  // D01.2
      new string[]{"1011010101", "0100100101"},  // D02.2
      new string[]{"1100010101", "1100010101"},  // D03.2
      new string[]{"1101010101", "0010100101"},  // D04.2
      new string[]{"1010010101", "1010010101"},  // D05.2
      new string[]{"0110010101", "0110010101"},  // D06.2
      new string[]{"1110000101", "0001110101"},  // D07.2
      new string[]{"1110010101", "0001100101"},  // D08.2
      new string[]{"1001010101", "1001010101"},  // D09.2
      new string[]{"0101010101", "0101010101"},  // D10.2
      new string[]{"1101000101", "1101000101"},  // D11.2
      new string[]{"0011010101", "0011010101"},  // D12.2
      new string[]{"1011000101", "1011000101"},  // D13.2
      new string[]{"0111000101", "0111000101"},  // D14.2
      new string[]{"0101110101", "1010000101"},  // D15.2
      new string[]{"0110110101", "1001000101"},  // D16.2
      new string[]{"1000110101", "1000110101"},  // D17.2
      new string[]{"0100110101", "0100110101"},  // D18.2
      new string[]{"1100100101", "1100100101"},  // D19.2
      new string[]{"0010110101", "0010110101"},  // D20.2
      new string[]{"1010100101", "1010100101"},  // D21.2
      new string[]{"0110100101", "0110100101"},  // D22.2
      new string[]{"1110100101", "0001010101"},  // D23.2
      new string[]{"1100110101", "0011000101"},  // D24.2
      new string[]{"1001100101", "1001100101"},  // D25.2
      new string[]{"0101100101", "0101100101"},  // D26.2
      new string[]{"1101100101", "0010010101"},  // D27.2
      new string[]{"0011100101", "0011100101"},  // D28.2
      new string[]{"1011100101", "0100010101"},  // D29.2
      new string[]{"0111100101", "1000010101"},  // D30.2
      new string[]{"1010110101", "0101000101"},  // D31.2
      new string[]{"1001110011", "0110001100"},  // D00.3
      new string[]{"0111010011", "1000101100"},  // D01.3
      new string[]{"1011010011", "0100101100"},  // D02.3
      new string[]{"1100011100", "1100010011"},  // D03.3
      new string[]{"1101010011", "0010101100"},  // D04.3
      new string[]{"1010011100", "1010010011"},  // D05.3
      new string[]{"0110011100", "0110010011"},  // D06.3
      new string[]{"1110001100", "0001110011"},  // D07.3
      new string[]{"1110010011", "0001101100"},  // D08.3
      new string[]{"1001011100", "1001010011"},  // D09.3
      new string[]{"0101011100", "0101010011"},  // D10.3
      new string[]{"1101001100", "1101000011"},  // D11.3
      new string[]{"0011011100", "0011010011"},  // D12.3
      new string[]{"1011001100", "1011000011"},  // D13.3
      new string[]{"0111001100", "0111000011"},  // D14.3
      new string[]{"0101110011", "1010001100"},  // D15.3
      new string[]{"0110110011", "1001001100"},  // D16.3
      new string[]{"1000111100", "1000110011"},  // D17.3
      new string[]{"0100111100", "0100110011"},  // D18.3
      new string[]{"1100101100", "1100100011"},  // D19.3
      new string[]{"0010111100", "0010110011"},  // D20.3
      new string[]{"1010101100", "1010100011"},  // D21.3
      new string[]{"0110101100", "0110100011"},  // D22.3
      new string[]{"1110100011", "0001011100"},  // D23.3
      new string[]{"1100110011", "0011001100"},  // D24.3
      new string[]{"1001101100", "1001100011"},  // D25.3
      new string[]{"0101101100", "0101100011"},  // D26.3
      new string[]{"1101100011", "0010011100"},  // D27.3
      new string[]{"0011101100", "0011100011"},  // D28.3
      new string[]{"1011100011", "0100011100"},  // D29.3
      new string[]{"0111100011", "1000011100"},  // D30.3
      new string[]{"1010110011", "0101001100"},  // D31.3
      new string[]{"1001110010", "0110001101"},  // D00.4
      new string[]{"0111010010", "1000101101"},  // D01.4
      new string[]{"1011010010", "0100101101"},  // D02.4
      new string[]{"1100011101", "1100010010"},  // D03.4
      new string[]{"1101010010", "0010101101"},  // D04.4
      new string[]{"1010011101", "1010010010"},  // D05.4
      new string[]{"0110011101", "0110010010"},  // D06.4
      new string[]{"1110001101", "0001110010"},  // D07.4
      new string[]{"1110010010", "0001101101"},  // D08.4
      new string[]{"1001011101", "1001010010"},  // D09.4
      new string[]{"0101011101", "0101010010"},  // D10.4
      new string[]{"1101001101", "1101000010"},  // D11.4
      new string[]{"0011011101", "0011010010"},  // D12.4
      new string[]{"1011001101", "1011000010"},  // D13.4
      new string[]{"0111001101", "0111000010"},  // D14.4
      new string[]{"0101110010", "1010001101"},  // D15.4
      new string[]{"0110110010", "1001001101"},  // D16.4
      new string[]{"1000111101", "1000110010"},  // D17.4
      new string[]{"0100111101", "0100110010"},  // D18.4
      new string[]{"1100101101", "1100100010"},  // D19.4
      new string[]{"0010111101", "0010110010"},  // D20.4
      new string[]{"1010101101", "1010100010"},  // D21.4
      new string[]{"0110101101", "0110100010"},  // D22.4
      new string[]{"1110100010", "0001011101"},  // D23.4
      new string[]{"1100110010", "0011001101"},  // D24.4
      new string[]{"1001101101", "1001100010"},  // D25.4
      new string[]{"0101101101", "0101100010"},  // D26.4
      new string[]{"1101100010", "0010011101"},  // D27.4
      new string[]{"0011101101", "0011100010"},  // D28.4
      new string[]{"1011100010", "0100011101"},  // D29.4
      new string[]{"0111100010", "1000011101"},  // D30.4
      new string[]{"1010110010", "0101001101"},  // D31.4
      new string[]{"1001111010", "0110001010"},  // D00.5
      new string[]{"0111011010", "1000101010"},  // D01.5
      new string[]{"1011011010", "0100101010"},  // D02.5
      new string[]{"1100011010", "1100011010"},  // D03.5
      new string[]{"1101011010", "0010101010"},  // D04.5
      new string[]{"1010011010", "1010011010"},  // D05.5
      new string[]{"0110011010", "0110011010"},  // D06.5
      new string[]{"1110001010", "0001111010"},  // D07.5
      new string[]{"1110011010", "0001101010"},  // D08.5
      new string[]{"1001011010", "1001011010"},  // D09.5
      new string[]{"0101011010", "0101011010"},  // D10.5
      new string[]{"1101001010", "1101001010"},  // D11.5
      new string[]{"0011011010", "0011011010"},  // D12.5
      new string[]{"1011001010", "1011001010"},  // D13.5
      new string[]{"0111001010", "0111001010"},  // D14.5
      new string[]{"0101111010", "1010001010"},  // D15.5
      new string[]{"0110111010", "1001001010"},  // D16.5
      new string[]{"1000111010", "1000111010"},  // D17.5
      new string[]{"0100111010", "0100111010"},  // D18.5
      new string[]{"1100101010", "1100101010"},  // D19.5
      new string[]{"0010111010", "0010111010"},  // D20.5
      new string[]{"1010101010", "1010101010"},  // D21.5
      new string[]{"0110101010", "0110101010"},  // D22.5
      new string[]{"1110101010", "0001011010"},  // D23.5
      new string[]{"1100111010", "0011001010"},  // D24.5
      new string[]{"1001101010", "1001101010"},  // D25.5
      new string[]{"0101101010", "0101101010"},  // D26.5
      new string[]{"1101101010", "0010011010"},  // D27.5
      new string[]{"0011101010", "0011101010"},  // D28.5
      new string[]{"1011101010", "0100011010"},  // D29.5
      new string[]{"0111101010", "1000011010"},  // D30.5
      new string[]{"1010111010", "0101001010"},  // D31.5
      new string[]{"1001110110", "0110000110"},  // D00.6
      new string[]{"0111010110", "1000100110"},  // D01.6
      new string[]{"1011010110", "0100100110"},  // D02.6
      new string[]{"1100010110", "1100010110"},  // D03.6
      new string[]{"1101010110", "0010100110"},  // D04.6
      new string[]{"1010010110", "1010010110"},  // D05.6
      new string[]{"0110010110", "0110010110"},  // D06.6
      new string[]{"1110000110", "0001110110"},  // D07.6
      new string[]{"1110010110", "0001100110"},  // D08.6
      new string[]{"1001010110", "1001010110"},  // D09.6
      new string[]{"0101010110", "0101010110"},  // D10.6
      new string[]{"1101000110", "1101000110"},  // D11.6
      new string[]{"0011010110", "0011010110"},  // D12.6
      new string[]{"1011000110", "1011000110"},  // D13.6
      new string[]{"0111000110", "0111000110"},  // D14.6
      new string[]{"0101110110", "1010000110"},  // D15.6
      new string[]{"0110110110", "1001000110"},  // D16.6
      new string[]{"1000110110", "1000110110"},  // D17.6
      new string[]{"0100110110", "0100110110"},  // D18.6
      new string[]{"1100100110", "1100100110"},  // D19.6
      new string[]{"0010110110", "0010110110"},  // D20.6
      new string[]{"1010100110", "1010100110"},  // D21.6
      new string[]{"0110100110", "0110100110"},  // D22.6
      new string[]{"1110100110", "0001010110"},  // D23.6
      new string[]{"1100110110", "0011000110"},  // D24.6
      new string[]{"1001100110", "1001100110"},  // D25.6
      new string[]{"0101100110", "0101100110"},  // D26.6
      new string[]{"1101100110", "0010010110"},  // D27.6
      new string[]{"0011100110", "0011100110"},  // D28.6
      new string[]{"1011100110", "0100010110"},  // D29.6
      new string[]{"0111100110", "1000010110"},  // D30.6
      new string[]{"1010110110", "0101000110"},  // D31.6
      new string[]{"1001110001", "0110001110"},  // D00.7
      new string[]{"0111010001", "1000101110"},  // D01.7
      new string[]{"1011010001", "0100101110"},  // D02.7
      new string[]{"1100011110", "1100010001"},  // D03.7
      new string[]{"1101010001", "0010101110"},  // D04.7
      new string[]{"1010011110", "1010010001"},  // D05.7
      new string[]{"0110011110", "0110010001"},  // D06.7
      new string[]{"1110001110", "0001110001"},  // D07.7
      new string[]{"1110010001", "0001101110"},  // D08.7
      new string[]{"1001011110", "1001010001"},  // D09.7
      new string[]{"0101011110", "0101010001"},  // D10.7
      new string[]{"1101001110", "1101001000"},  // D11.7
      new string[]{"0011011110", "0011010001"},  // D12.7
      new string[]{"1011001110", "1011001000"},  // D13.7
      new string[]{"0111001110", "0111001000"},  // D14.7
      new string[]{"0101110001", "1010001110"},  // D15.7
      new string[]{"0110110001", "1001001110"},  // D16.7
      new string[]{"1000110111", "1000110001"},  // D17.7
      new string[]{"0100110111", "0100110001"},  // D18.7
      new string[]{"1100101110", "1100100001"},  // D19.7
      new string[]{"0010110111", "0010110001"},  // D20.7
      new string[]{"1010101110", "1010100001"},  // D21.7
      new string[]{"0110101110", "0110100001"},  // D22.7
      new string[]{"1110100001", "0001011110"},  // D23.7
      new string[]{"1100110001", "0011001110"},  // D24.7
      new string[]{"1001101110", "1001100001"},  // D25.7
      new string[]{"0101101110", "0101100001"},  // D26.7
      new string[]{"1101100001", "0010011110"},  // D27.7
      new string[]{"0011101110", "0011100001"},  // D28.7
      new string[]{"1011100001", "0100011110"},  // D29.7
      new string[]{"0111100001", "1000011110"},  // D30.7
      new string[]{"1010110001", "0101001110"},  // D31.7
      new string[]{"N/A", "N/A"},  // No more values assigned for D.x.x below this point
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"0011110100", "1100001011"},  //K28.0, 1C
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"0011111001", "1100000110"},  //K28.1, 3C
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"0011110101", "1100001010"},  //K28.2, 5C
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"0011110011", "1100001100"},  //K28.3, 7C
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"0011110010", "1100001101"},  //K28.4, 9C
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"0011111010", "1100000101"},  //K28.5, BC
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"0011110110", "1100001001"},  //K28.6, DC
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"1110101000", "0001010111"},  //K23.7, F7
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"N/A", "N/A"},
      new string[]{"1101101000", "0010010111"},  //K27.7, FB
      new string[]{"0011111000", "1100000111"},  //K28.7, FC
      new string[]{"1011101000", "0100010111"},  //K29.7, FD
      new string[]{"0111101000", "1000010111"},  //K30.7, FE
      new string[]{"N/A", "N/A"}};
    }
}
