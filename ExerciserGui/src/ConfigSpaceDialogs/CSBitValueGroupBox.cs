using System;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs
{
	/// <summary>
	/// CSValueGroupBox that shows each bit of its field with a name.
	/// </summary>
	public class CSBitValueGroupBox : CSValueGroupBox
	{
		private string[] bitdescription = null;

		/// <summary>
		/// Names of the field's bits, listed from the highest bit down to bit 0 (as a register
		/// table reads); the width of the value is the number of names.
		/// </summary>
		public new string[] BitDescription
		{
			get { return bitdescription; }
			set
			{
				bitdescription = value;
				string[] lowfirst = (string[])value.Clone();
				Array.Reverse(lowfirst);
				base.BitDescription = lowfirst;
			}
		}

		/// <summary>
		/// The width comes from BitDescription; the mask only gives the first bit's number.
		/// </summary>
		protected override void setBitCount(int count, int startbit)
		{
			this.DisplayStartBitNr = startbit;
		}
	}
}
