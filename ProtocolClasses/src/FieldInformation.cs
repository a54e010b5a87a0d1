/*
 * Describes one protocol field for display: where it shows (both locations by default), which
 * display types it supports, whether its value can vary, its length, and a list of known named
 * values that can be sorted by ID and shown by name.
 */
using System;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class FieldInformation
	{
		public enum FieldVariability {Never, Always, User};

		public DisplayLocations Visibility;
		public KnownValueType[] KnownValues;
		public FieldVariability Variability;
		public DisplayTypes[] SupportedDisplayTypes;

	  public ushort Length = 0;

	  public FieldInformation()
		{
			Visibility = DisplayLocations.both;
			// Empty arrays rather than null, so callers can loop over these without checking.
			KnownValues = new KnownValueType[0];
			SupportedDisplayTypes = new DisplayTypes[0];
		}

		public class KnownValueType : IComparable
		{
			private string Name;
			private object number;
			private ushort id;
			private long length;

			public ushort ID
			{
				get{return id;}
			}

			public object Number
			{
				get{return number;}
			}

			public long Length
			{
				get{return length;}
			}

			public KnownValueType(string name, object number, ushort id, long length)
			{
				Name = name;
				this.number = number;
				this.id = id;
				this.length = length;
			}

			/// <summary>
			/// Orders by ID; for null or any other type it returns -1, placing this value first.
			/// </summary>
			public int CompareTo(object o)
			{
				if (o is KnownValueType)
					return ID.CompareTo(((KnownValueType)o).ID);
				else
			{
				return -1;
			}
			}

			public override string ToString()
			{
				return Name;
			}
		}
	}
}
