using System;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data
{
	public partial class TLPPattern
	{
		/// <summary>
		/// Counterpart of getPatternValue. Takes groups of five numbers: byte index, mask of the
		/// bits the byte keeps, mask of the value bits taken, right shift of those bits, and left
		/// shift into the byte. Data goes into the pattern bytes, Mask into the mask bytes.
		/// Indexes past the end of the array are skipped. Example: (2,0xFC,0x300,8,0,
		/// 3,0x00,0xFF,0,0) writes 0x120 as byte 2 = 0x01 (upper six bits kept), byte 3 = 0x20.
		/// </summary>
		private void setPatternValue(PatternValue value, params long[] paramList)
		{
			if (paramList.Length % 5 != 0)
			{
				throw new ArgumentException("paramList has wrong number of arguments (" + paramList.Length +
					"), must be multiple of 5!");
			}
			int i = 0;
			while (paramList.Length > i + 4)
			{
				int idx = (int)paramList[i++];
				long keep = paramList[i++];
				long mask = paramList[i++];
				int offset = (int)paramList[i++];
				int shift = (int)paramList[i++];
				if (idx < patternData.Length)
				{
					patternData[idx] = (byte)((patternData[idx] & keep) | (((value.Data & mask) >> offset) << shift));
					patternMask[idx] = (byte)((patternMask[idx] & keep) | (((value.Mask & mask) >> offset) << shift));
				}
			}
		}
	}
}
