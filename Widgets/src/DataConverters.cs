/*
 * Turns a raw data buffer into display lines for a viewer, in two read-only forms: a column of
 * hexadecimal DWord addresses, one per line of lineLength bytes, and a grid of K/D labels, one per
 * data element, looked up in a 512-entry table. Each converter's parameterless convertData()
 * clears convertedData and rebuilds it from data, lineLength and offset, tagging each item with
 * the byte numbers it covers. convertData(int[]) then rewrites only the items tagged with a listed
 * byte number, so the full build must have run first. CalcLineWidth sizes a line from the text
 * widths the build produces, and GetByteNumber maps a line and item back to the first byte number
 * stored on it.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets {
    using System;
    using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;

    /// <summary>
    /// Produces one item per line of lineLength bytes, holding the line's start address split into
    /// two 4-digit hex halves; the address advances by lineLength / 4 per line, so it counts 4-byte
    /// words rather than bytes.
    /// </summary>
    public class DWordAddressDataConverter : DataConverter {
        public override string Description {
            get {
                return "DWord Address";
            }
        }
        /// <summary>
        /// Read-only: the address text depends only on line position, offset, lineLength and the
        /// length of data, never on the data values themselves.
        /// </summary>
        public override bool Editable {
            get {
                return false;
            }
        }
        public override bool SpacingBetweenItems {
            get {
                return true;
            }
        }
        /// <summary>
        /// Takes the data assigned to this class and converts it to DWord Addr format.
        /// </summary>
        public override void convertData() {
            ViewerLine vl = null;
            ViewerLine.ViewerLineItem vli = null;

            // Clears earlier lines first, so each call rebuilds convertedData from scratch; with
            // data null the list is simply left empty.
            convertedData.Clear();
            if (this.data != null) {
                // Rounds up so a trailing partial line still gets an address; for example 40 bytes
                // at lineLength 16 gives ceil(2.5) = 3 lines, and empty data gives none.
                int numLines = (int)Math.Ceiling((float)this.data.Length / this.lineLength);
                for (int i = 0; i < numLines; i++) {
                    string dwStr = string.Format("{0:X4} {1:X4}", ((i * (this.lineLength / 4) + this.offset) >> 16), ((i * (this.lineLength / 4) + this.offset) & (ushort)0xffff));
                    
                    vl = new ViewerLine();
                    vli = new ViewerLine.ViewerLineItem(dwStr);
                    // Every byte number on the line is recorded, so a change to any byte of the
                    // line lets convertData(int[]) find this item. The last line lists all
                    // lineLength numbers even when data ends partway through it.
                    vli.ByteNumbers = new int[this.lineLength];
                    for (int j = 0; j < this.lineLength; j++) {
                        vli.ByteNumbers[j] = (i * this.lineLength) + this.offset + j;
                    }
                    vl.AddItem(vli);
                    this.convertedData.Add(vl);
                }
            }
        }

        /// <summary>
        /// Takes the data assigned to this class and converts only the specified values to DWord Addr format.
        /// </summary>
        public override void convertData(int[] byteNumbers) {
            int dataValue;
            // With data null nothing is changed, even if convertedData still holds lines from an
            // earlier build.
            if (this.data != null) {
                bool foundByte;
                // Only updates items already built by convertData(); it adds or removes no lines.
                foreach (ViewerLine vl in this.convertedData) {
                    foreach (ViewerLine.ViewerLineItem vli in vl.ItemList) {
                        foundByte = false;
                        foreach (int j in byteNumbers) {
                            foreach (int k in vli.ByteNumbers) {
                                if (j == k) {
                                    foundByte = true;
                                    break;
                                }
                            }
                            if (foundByte) {
                                // Rebuilds the address from the item's first byte number:
                                // subtracting offset and dividing by lineLength recovers the line
                                // index, which then goes through the same formula as
                                // convertData(). For ByteNumbers[0] 32, offset 0 and lineLength
                                // 16, (32 / 16) * 4 + 0 = 8, giving "0000 0008" again.
                                dataValue = ((vli.ByteNumbers[0] - this.offset) / this.lineLength) * (this.lineLength / 4) + this.offset;
                                vli.Value = string.Format("{0:X4} {1:X4}", dataValue >> 16, dataValue & (ushort)0xffff);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Calculates the pixel width of a line.
        /// </summary>
        /// <param name="charWidth">scaled character width in pixels</param>
        /// <param name="itemSpacing">number of pixels between Dwords</param>
        /// <returns>width of a line in pixels</returns>
        public override int CalcLineWidth(int charWidth, int itemSpacing) {
            int pixWidth = 0;
            // Nine characters is the width of the "hhhh hhhh" address text. Each line has one
            // item, so itemSpacing is not added; a charWidth of 7 gives 63 pixels.
            int numChars = 3 + 1 + 4 + 1;
            
            pixWidth = numChars * charWidth;
            return pixWidth;
        }
        
        /// <summary>
        /// Get the byte number that corresponds to the lineNumber, itemNumber, and charNumber supplied.
        /// </summary>
        /// <param name="lineNumber">index into ViewerLine list</param>
        /// <param name="itemNumber">index into ViewerLineItem list</param>
        /// <param name="charNumber">index into characters</param>
        /// <returns>byte number that was found at specified position</returns>
        public override int GetByteNumber(int lineNumber, int itemNumber, int charNumber) {
            ViewerLine.ViewerLineItem vli;
            
            // charNumber is not used: the item's first byte number, the start of its line, is
            // returned for any character position. Indices are used as given, without range
            // checks.
            vli = ((ViewerLine)this.convertedData[lineNumber]).ItemList[itemNumber];
            return vli.ByteNumbers[0];
        }
    }


    /// <summary>
    /// This class converts raw data into K/D list display.
    /// </summary>
    public class KDCharDataConverter : DataConverter {
        /// <summary>
        /// A 512-entry lookup table indexed by the low 9 bits of a data element. The first 256
        /// entries are D labels and the last 256 are K labels; within each half the entries run
        /// through numbers 00 to 31 for suffix .0, then again for .1 and so on up to .7. So index
        /// 33 gives "D01.1" and index 261 gives "K05.0".
        /// </summary>
        private string[] KDList = {
                                      "D00.0", "D01.0", "D02.0", "D03.0", "D04.0", "D05.0", "D06.0", "D07.0", "D08.0", "D09.0", 
                                      "D10.0", "D11.0", "D12.0", "D13.0", "D14.0", "D15.0", "D16.0", "D17.0", "D18.0", "D19.0", 
                                      "D20.0", "D21.0", "D22.0", "D23.0", "D24.0", "D25.0", "D26.0", "D27.0", "D28.0", "D29.0", 
                                      "D30.0", "D31.0", "D00.1", "D01.1", "D02.1", "D03.1", "D04.1", "D05.1", "D06.1", "D07.1", 
                                      "D08.1", "D09.1", "D10.1", "D11.1", "D12.1", "D13.1", "D14.1", "D15.1", "D16.1", "D17.1", 
                                      "D18.1", "D19.1", "D20.1", "D21.1", "D22.1", "D23.1", "D24.1", "D25.1", "D26.1", "D27.1", 
                                      "D28.1", "D29.1", "D30.1", "D31.1", "D00.2", "D01.2", "D02.2", "D03.2", "D04.2", "D05.2", 
                                      "D06.2", "D07.2", "D08.2", "D09.2", "D10.2", "D11.2", "D12.2", "D13.2", "D14.2", "D15.2", 
                                      "D16.2", "D17.2", "D18.2", "D19.2", "D20.2", "D21.2", "D22.2", "D23.2", "D24.2", "D25.2", 
                                      "D26.2", "D27.2", "D28.2", "D29.2", "D30.2", "D31.2", "D00.3", "D01.3", "D02.3", "D03.3", 
                                      "D04.3", "D05.3", "D06.3", "D07.3", "D08.3", "D09.3", "D10.3", "D11.3", "D12.3", "D13.3", 
                                      "D14.3", "D15.3", "D16.3", "D17.3", "D18.3", "D19.3", "D20.3", "D21.3", "D22.3", "D23.3", 
                                      "D24.3", "D25.3", "D26.3", "D27.3", "D28.3", "D29.3", "D30.3", "D31.3", "D00.4", "D01.4", 
                                      "D02.4", "D03.4", "D04.4", "D05.4", "D06.4", "D07.4", "D08.4", "D09.4", "D10.4", "D11.4", 
                                      "D12.4", "D13.4", "D14.4", "D15.4", "D16.4", "D17.4", "D18.4", "D19.4", "D20.4", "D21.4", 
                                      "D22.4", "D23.4", "D24.4", "D25.4", "D26.4", "D27.4", "D28.4", "D29.4", "D30.4", "D31.4", 
                                      "D00.5", "D01.5", "D02.5", "D03.5", "D04.5", "D05.5", "D06.5", "D07.5", "D08.5", "D09.5", 
                                      "D10.5", "D11.5", "D12.5", "D13.5", "D14.5", "D15.5", "D16.5", "D17.5", "D18.5", "D19.5", 
                                      "D20.5", "D21.5", "D22.5", "D23.5", "D24.5", "D25.5", "D26.5", "D27.5", "D28.5", "D29.5", 
                                      "D30.5", "D31.5", "D00.6", "D01.6", "D02.6", "D03.6", "D04.6", "D05.6", "D06.6", "D07.6", 
                                      "D08.6", "D09.6", "D10.6", "D11.6", "D12.6", "D13.6", "D14.6", "D15.6", "D16.6", "D17.6", 
                                      "D18.6", "D19.6", "D20.6", "D21.6", "D22.6", "D23.6", "D24.6", "D25.6", "D26.6", "D27.6", 
                                      "D28.6", "D29.6", "D30.6", "D31.6", "D00.7", "D01.7", "D02.7", "D03.7", "D04.7", "D05.7", 
                                      "D06.7", "D07.7", "D08.7", "D09.7", "D10.7", "D11.7", "D12.7", "D13.7", "D14.7", "D15.7", 
                                      "D16.7", "D17.7", "D18.7", "D19.7", "D20.7", "D21.7", "D22.7", "D23.7", "D24.7", "D25.7", 
                                      "D26.7", "D27.7", "D28.7", "D29.7", "D30.7", "D31.7", "K00.0", "K01.0", "K02.0", "K03.0", 
                                      "K04.0", "K05.0", "K06.0", "K07.0", "K08.0", "K09.0", "K10.0", "K11.0", "K12.0", "K13.0", 
                                      "K14.0", "K15.0", "K16.0", "K17.0", "K18.0", "K19.0", "K20.0", "K21.0", "K22.0", "K23.0", 
                                      "K24.0", "K25.0", "K26.0", "K27.0", "K28.0", "K29.0", "K30.0", "K31.0", "K00.1", "K01.1", 
                                      "K02.1", "K03.1", "K04.1", "K05.1", "K06.1", "K07.1", "K08.1", "K09.1", "K10.1", "K11.1", 
                                      "K12.1", "K13.1", "K14.1", "K15.1", "K16.1", "K17.1", "K18.1", "K19.1", "K20.1", "K21.1", 
                                      "K22.1", "K23.1", "K24.1", "K25.1", "K26.1", "K27.1", "K28.1", "K29.1", "K30.1", "K31.1", 
                                      "K00.2", "K01.2", "K02.2", "K03.2", "K04.2", "K05.2", "K06.2", "K07.2", "K08.2", "K09.2", 
                                      "K10.2", "K11.2", "K12.2", "K13.2", "K14.2", "K15.2", "K16.2", "K17.2", "K18.2", "K19.2", 
                                      "K20.2", "K21.2", "K22.2", "K23.2", "K24.2", "K25.2", "K26.2", "K27.2", "K28.2", "K29.2", 
                                      "K30.2", "K31.2", "K00.3", "K01.3", "K02.3", "K03.3", "K04.3", "K05.3", "K06.3", "K07.3", 
                                      "K08.3", "K09.3", "K10.3", "K11.3", "K12.3", "K13.3", "K14.3", "K15.3", "K16.3", "K17.3", 
                                      "K18.3", "K19.3", "K20.3", "K21.3", "K22.3", "K23.3", "K24.3", "K25.3", "K26.3", "K27.3", 
                                      "K28.3", "K29.3", "K30.3", "K31.3", "K00.4", "K01.4", "K02.4", "K03.4", "K04.4", "K05.4", 
                                      "K06.4", "K07.4", "K08.4", "K09.4", "K10.4", "K11.4", "K12.4", "K13.4", "K14.4", "K15.4", 
                                      "K16.4", "K17.4", "K18.4", "K19.4", "K20.4", "K21.4", "K22.4", "K23.4", "K24.4", "K25.4", 
                                      "K26.4", "K27.4", "K28.4", "K29.4", "K30.4", "K31.4", "K00.5", "K01.5", "K02.5", "K03.5", 
                                      "K04.5", "K05.5", "K06.5", "K07.5", "K08.5", "K09.5", "K10.5", "K11.5", "K12.5", "K13.5", 
                                      "K14.5", "K15.5", "K16.5", "K17.5", "K18.5", "K19.5", "K20.5", "K21.5", "K22.5", "K23.5", 
                                      "K24.5", "K25.5", "K26.5", "K27.5", "K28.5", "K29.5", "K30.5", "K31.5", "K00.6", "K01.6", 
                                      "K02.6", "K03.6", "K04.6", "K05.6", "K06.6", "K07.6", "K08.6", "K09.6", "K10.6", "K11.6", 
                                      "K12.6", "K13.6", "K14.6", "K15.6", "K16.6", "K17.6", "K18.6", "K19.6", "K20.6", "K21.6", 
                                      "K22.6", "K23.6", "K24.6", "K25.6", "K26.6", "K27.6", "K28.6", "K29.6", "K30.6", "K31.6", 
                                      "K00.7", "K01.7", "K02.7", "K03.7", "K04.7", "K05.7", "K06.7", "K07.7", "K08.7", "K09.7", 
                                      "K10.7", "K11.7", "K12.7", "K13.7", "K14.7", "K15.7", "K16.7", "K17.7", "K18.7", "K19.7", 
                                      "K20.7", "K21.7", "K22.7", "K23.7", "K24.7", "K25.7", "K26.7", "K27.7", "K28.7", "K29.7", 
                                      "K30.7", "K31.7"
                                      };

        public override string Description {
            get {
                return "K/D character view";
            }
        }
        /// <summary>
        /// Reports the view as read-only, matching HandleChar below, which declines every
        /// character.
        /// </summary>
        public override bool Editable {
            get {
                return false;
            }
        }
        public override bool SpacingBetweenItems {
            get {
                return true;
            }
        }

        /// <summary>
        /// Takes the data assigned to this class and converts it to K/D character view.
        /// </summary>
        public override void convertData() {
            ViewerLine vl = null;
            ViewerLine.ViewerLineItem vli = null;

            convertedData.Clear();
            int count = 0;
            // With data null, convertedData stays empty after the Clear above.
            if (this.data != null) {
                vl = new ViewerLine();
                for (int i = 0; i < this.data.Length; i++) {
                    // Masking with 0x01ff keeps the index in 0..511, inside KDList's 512 entries,
                    // whatever the upper bits hold.
                    ushort qwIndex = (ushort)(this.data[i] & 0x01ff);
                    // The current line is closed only when another item arrives after lineLength
                    // items, so no empty line follows a full last line; with lineLength 8, 20
                    // elements give lines of 8, 8 and 4 items.
                    if (count >= lineLength) {
                        count = 0;
                        this.convertedData.Add(vl);
                        vl = new ViewerLine();
                    }
                    count++;
                    // When bit 0x4000 is set the element shows "N/A" instead of a label, and the
                    // table lookup is skipped.
                    if ((this.data[i] & 0x4000) == 0) {
                        string str = KDList[qwIndex];
                        vli = new ViewerLine.ViewerLineItem(str);
                    }
                    else {
                        vli = new ViewerLine.ViewerLineItem("N/A");
                    }
                    // Each item covers exactly one data element, whose index plus offset is its
                    // byte number.
                    vli.ByteNumbers = new int[] { i + this.offset};
                    vl.AddItem(vli);
                }
                // Adds the last line, whether partly or fully filled; with empty data count stays
                // 0 and the unused line object is dropped.
                if (count > 0) {
                    this.convertedData.Add(vl);
                }
            }
        }

        /// <summary>
        /// Takes the data assigned to this class and converts only the specified values to K/D character view.
        /// </summary>
        public override void convertData(int[] byteNumbers) {
            if (this.data != null) {
                bool foundByte;
                ushort qwIndex;

                // Walks the lines from the last full build rather than rebuilding them, so
                // convertData() must have run on the same data and offset first; items whose byte
                // number is not listed keep their text.
                foreach (ViewerLine vl in this.convertedData) {
                    foreach (ViewerLine.ViewerLineItem vli in vl.ItemList) {
                        foundByte = false;
                        foreach (int j in byteNumbers) {
                            foreach (int k in vli.ByteNumbers) {
                                if (j == k) {
                                    foundByte = true;
                                    break;
                                }
                            }
                            if (foundByte) {
                                // The stored byte number less offset is the index into data,
                                // so the lookup and the 0x4000 check must match those in
                                // convertData().
                                qwIndex = (ushort)(this.data[vli.ByteNumbers[0] - this.offset] & 0x01ff);
                                if ((this.data[vli.ByteNumbers[0] - this.offset] & 0x4000) == 0) {
                                    vli.Value = KDList[qwIndex];
                                }
                                else {
                                    vli.Value = "N/A";
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Handle text entry.  Character input is not consumed by this view.
        /// </summary>
        /// <param name="c">character entered</param>
        /// <param name="lineNumber">line the character is being entered at</param>
        /// <param name="itemNumber">item (K/D char) the character is being entered at</param>
        /// <param name="charNumber">position in the item the character is being entered at</param>
        /// <returns>true if event is consumed, false otherwise</returns>
        public override bool HandleChar(char c, int lineNumber, int itemNumber, int charNumber) {
            return false;
        }
        /// <summary>
        /// Calculates the pixel width of a line.
        /// </summary>
        /// <param name="charWidth">scaled character width in pixels</param>
        /// <param name="itemSpacing">number of pixels between K/D characters</param>
        /// <returns>width of a line in pixels</returns>
        public override int CalcLineWidth(int charWidth, int itemSpacing) {
            int pixWidth = 0;
            int numItems = this.lineLength;
            // Five characters is the length of every KDList label; "N/A" is shorter and fits
            // within it.
            int numChars = 4 + 1;
            
            // Every line is sized for lineLength items, including a shorter final line, with
            // itemSpacing between each pair. With lineLength 8, charWidth 7 and itemSpacing 4: 8 *
            // 5 * 7 = 280, plus 7 * 4 = 28, gives 308 pixels.
            pixWidth = numItems * numChars * charWidth;
            pixWidth += ((numItems - 1) * itemSpacing);
            return pixWidth;
        }
        
        /// <summary>
        /// Get the byte number that corresponds to the lineNumber, itemNumber, and charNumber supplied.
        /// </summary>
        /// <param name="lineNumber">index into ViewerLine list</param>
        /// <param name="itemNumber">index into ViewerLineItem list</param>
        /// <param name="charNumber">index into characters</param>
        /// <returns>byte number that was found at specified position</returns>
        public override int GetByteNumber(int lineNumber, int itemNumber, int charNumber) {
            ViewerLine.ViewerLineItem vli;
            
            // Each K/D item holds a single byte number, so charNumber does not change the result;
            // indices are used without range checks.
            vli = ((ViewerLine)this.convertedData[lineNumber]).ItemList[itemNumber];
            return vli.ByteNumbers[0];
        }
    }
}
