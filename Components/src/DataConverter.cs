using System;
using System.Collections;
using System.Drawing;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// Turns the HexEditor data (one ushort per byte, the byte in the low 8 bits) into lines of
	/// text items for one column of the editor. Each item knows the byte numbers it shows.
	/// </summary>
	public abstract class DataConverter
	{
		protected ArrayList convertedData = new ArrayList();
		protected ushort[] data = null;
		protected int lineLength = 8;
		protected int offset = 0;

		public abstract string Description { get; }
		public virtual bool Editable { get { return false; } }
		public virtual bool SpacingBetweenItems { get { return true; } }

		/// <summary>
		/// Rebuilds convertedData from data.
		/// </summary>
		public abstract void convertData();

		/// <summary>
		/// Updates only the items showing the given bytes.
		/// </summary>
		public virtual void convertData(int[] byteNumbers)
		{
			convertData();
		}

		/// <summary>
		/// A character typed on an item; returns true if the data was changed.
		/// </summary>
		public virtual bool HandleChar(char c, int lineNumber, int itemNumber, int charNumber)
		{
			return false;
		}

		public abstract int CalcLineWidth(int charWidth, int itemSpacing);
		public abstract int GetByteNumber(int lineNumber, int itemNumber, int charNumber);

		/// <summary>
		/// Hands new data to the converter and converts it.
		/// </summary>
		public void SetData(ushort[] data, int lineLength, int offset)
		{
			this.data = data;
			this.lineLength = lineLength;
			this.offset = offset;
			convertData();
		}

		public virtual int LineCount
		{
			get { return convertedData.Count; }
		}

		public virtual ViewerLine GetLine(int lineNumber)
		{
			return (ViewerLine)convertedData[lineNumber];
		}

		public override string ToString()
		{
			return Description;
		}
	}

	/// <summary>
	/// Shows every byte as two hex digits; typing hex digits changes the byte. Lines are built
	/// when they are drawn, so large memories need no converted copy.
	/// </summary>
	public class HexDataConverter : DataConverter
	{
		public override string Description { get { return "Hex"; } }
		public override bool Editable { get { return true; } }

		public override void convertData()
		{
			convertedData.Clear();
		}

		public override int LineCount
		{
			get { return data == null ? 0 : (data.Length + lineLength - 1) / lineLength; }
		}

		public override ViewerLine GetLine(int lineNumber)
		{
			ViewerLine vl = new ViewerLine();
			for (int j = 0; j < lineLength; j++)
			{
				int b = lineNumber * lineLength + j;
				if (b >= data.Length)
					break;
				ViewerLine.ViewerLineItem vli = new ViewerLine.ViewerLineItem(string.Format("{0:X2}", data[b] & 0xff));
				vli.ByteNumbers = new int[] { b + offset };
				vl.AddItem(vli);
			}
			return vl;
		}

		public override bool HandleChar(char c, int lineNumber, int itemNumber, int charNumber)
		{
			int nibble = Uri.IsHexDigit(c) ? Convert.ToInt32(c.ToString(), 16) : -1;
			int b = lineNumber * lineLength + itemNumber;
			if (nibble < 0 || data == null || b >= data.Length)
				return false;
			if (charNumber == 0)
				data[b] = (ushort)((data[b] & 0x0f) | (nibble << 4));
			else
				data[b] = (ushort)((data[b] & 0xf0) | nibble);
			return true;
		}

		public override int CalcLineWidth(int charWidth, int itemSpacing)
		{
			return lineLength * 2 * charWidth + (lineLength - 1) * itemSpacing;
		}

		public override int GetByteNumber(int lineNumber, int itemNumber, int charNumber)
		{
			return lineNumber * lineLength + itemNumber + offset;
		}
	}

	/// <summary>
	/// Shows the byte address of each line's first byte.
	/// </summary>
	public class AddressDataConverter : DataConverter
	{
		public override string Description { get { return "Address"; } }

		public override void convertData()
		{
			convertedData.Clear();
		}

		public override int LineCount
		{
			get { return data == null ? 0 : (data.Length + lineLength - 1) / lineLength; }
		}

		public override ViewerLine GetLine(int lineNumber)
		{
			ViewerLine vl = new ViewerLine();
			ViewerLine.ViewerLineItem vli = new ViewerLine.ViewerLineItem(string.Format("{0:X8}", lineNumber * lineLength + offset));
			vli.ByteNumbers = new int[] { lineNumber * lineLength + offset };
			vl.AddItem(vli);
			return vl;
		}

		public override int CalcLineWidth(int charWidth, int itemSpacing)
		{
			return 8 * charWidth;
		}

		public override int GetByteNumber(int lineNumber, int itemNumber, int charNumber)
		{
			return lineNumber * lineLength + offset;
		}
	}
}
