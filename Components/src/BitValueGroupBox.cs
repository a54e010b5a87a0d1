/*
 * Shows one numeric value twice: as text in a NumericValueEditPanel and as one checkbox per named
 * bit. It also keeps a per-bit mask that marks each bit as read/write ('1') or default ('0'). An
 * edit in the text panel refreshes the checkboxes and is passed on as ValueChanged; clicking a
 * checkbox writes its bit back into the panel's binary value and raises ValueChanged too. The mask
 * is held as a binary string fitted to the bit count, and changing it recolours the checkboxes and
 * the panel and ticks the matching context-menu item. initializeBits rebuilds the checkboxes,
 * menus and mask, so InitializeComponent must have run before it.
 */
namespace Agilent.BRARENIA.SPT.Components
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
	using Agilent.BRARENIA.SPT.Widgets;

	/// <summary>
	/// Summary description for BitValueGroupBox.
	/// </summary>
	public class BitValueGroupBox : AgtGroupBox
	{
		[CategoryAttribute("Property Changed"), DescriptionAttribute("occures when stored numeric value has changed")]
		public event EventHandler ValueChanged;
		[CategoryAttribute("Property Changed"), DescriptionAttribute("occures when stored mask value has changed")]
		public event EventHandler MaskChanged;
		//control definitions
		private NumericValueEditPanel ncb_value;
		private System.Windows.Forms.Panel p_bits;
		/// <summary>
		/// bitcb[i] stands for bit i of the value. Binary strings here are most significant first,
		/// so bit i sits at string index Length-1-i throughout this class.
		/// </summary>
		private CheckBox[] bitcb = null;
		/// <summary>
		/// Per-bit context-menu items, indexed like bitcb; only their Checked state is kept in step
		/// with the mask.
		/// </summary>
		private MenuItem[] mi_defaults = null;
		private MenuItem[] mi_rws = null;
		[CategoryAttribute("Appearance"), DescriptionAttribute("List of named Bits (starting with Bit 0 without gaps), control's significant bits is calculated from count of named bits here")]
		public string[] BitDescription
		{
			get{return _bitdescription;}
			// Setting this rebuilds every checkbox and menu and resets the mask to all default; a
			// null or empty list throws.
			set{ initializeBits(value); }
		}
		[CategoryAttribute("Appearance")]
		public Color BackColorRWMask
		{
			get { return backcolorrwmask; }
			set { backcolorrwmask = value; }
		}
		private string[] _bitdescription = null;
		private Color backcolorrwmask = Color.LightBlue;
		[CategoryAttribute("Appearance")]
		public Color BackColorMixedMask
		{
			get { return backcolormixedmask; }
			set { backcolormixedmask = value; }
		}
		private Color backcolormixedmask = Color.Yellow;
		/// <summary>
		/// Describes the position of the first bit that can be set in external context (just for displaying correct bitposition)
		/// </summary>
		[Category("Appearance"), Description("Describes the position of the first bit that can be set in external context (just for displaying correct bitposition)"), DefaultValue(0)]
		public int DisplayStartBitNr
		{
			get{return _displayStartBitNr;}
			set
			{
				_displayStartBitNr = value;
				// Relabels the checkboxes by rebuilding them from the current descriptions, which
				// also resets the mask to all default bits.
				initializeBits(_bitdescription);
			}
		}
		private int _displayStartBitNr = 0;
		[CategoryAttribute("Appearance"), Description("Value contained in the control (in binary or hex format)")]
		public string Value
		{
			get{return ncb_value.Value;}
			set
			{
				ncb_value.Value = value;
				// The checkboxes are refreshed here directly, whether or not the panel raises its
				// own ValueChanged for this set.
				updateCheckBoxes();
			}
		}


		public UInt32 UInt32Value
		{
			get{return ncb_value.UInt32Value;}
			set
			{
				ncb_value.UInt32Value = value;
				updateCheckBoxes();
			}
		}


		public UInt64 ULong64Value
		{
			get{return ncb_value.ULong64Value;}
			set
			{
				ncb_value.ULong64Value = value;
				updateCheckBoxes();
			}
		}

		[CategoryAttribute("Appearance"), Description("Mask contained in the control")]
		public string Mask
		{
			// Always reads back as a binary string, while the setter parses the text by the
			// current DisplayCoding.
			get{return this.BinMask;}
			set{BinMask = value;}
		}


		public UInt32 UInt32Mask
		{
			// Parsed as base 2 because _binmask only ever holds binary digits.
			get{return Convert.ToUInt32(BinMask, 2);}
			// Skips the DisplayCoding check and hands the binary form straight to setBinaryMask.
			set{setBinaryMask(NumericValueEditPanel.UINT32ToBin(value));}
		}


		public UInt64 ULong64Mask
		{
			get{return Convert.ToUInt64(BinMask, 2);}
			set{setBinaryMask(NumericValueEditPanel.ULONG64ToBin(value));}
		}


		private string _binmask = "0";
		private string BinMask
		{
			get{return _binmask;}
			set
			{
				// Each coding accepts only its own digit form. A failed check leaves newBinMask
				// null, and that, like an exception from a conversion helper, becomes a
				// FormatException that leaves the stored mask unchanged.
				string newBinMask = null;
				try
				{
					switch(ncb_value.DisplayCoding)
					{
						case NUMERIC_VALUE_TEXTBOX_CODING.BIN:
							if(GlobalFunctions.ValueIsBin(value))
								newBinMask = value;
							break;
						case NUMERIC_VALUE_TEXTBOX_CODING.HEX:
							if(GlobalFunctions.ValueIsHex(value))
								newBinMask = GlobalFunctions.HexStringToBinaryString(value);
							break;
						case NUMERIC_VALUE_TEXTBOX_CODING.DEC:
							if(GlobalFunctions.ValueIsDec(value))
								newBinMask = GlobalFunctions.DecStringToBinaryString(value);
							break;
					}
					if(newBinMask == null)
						throw new Exception();
				}
				catch(Exception)
				{
					throw new FormatException("illegal format for a mask use 10101b or 0x1234");
				}
				setBinaryMask(newBinMask);
			}
		}

	
		/// <summary>
		/// stores a mask given as a binary string, whatever the display coding is
		/// </summary>
		private void setBinaryMask(string newBinMask)
		{
			// Fits the mask to the checkbox count, because updateCheckBoxesMask indexes it once
			// for every bit.
			newBinMask = GlobalFunctions.SetToBitLength(newBinMask, bitcb.Length);
			// MaskChanged fires only on a real change, but colours and menu checks are refreshed
			// every time.
			if(_binmask.CompareTo(newBinMask) != 0)
			{
				_binmask = newBinMask;
				if(MaskChanged != null)
					MaskChanged(this, new EventArgs());
			}
			updateCheckBoxesMask();
		}

		[CategoryAttribute("Appearance")]
		public NUMERIC_VALUE_TEXTBOX_CODING DisplayCoding
		{
			get{return ncb_value.DisplayCoding;}
			set{ncb_value.DisplayCoding = value;}
		}

		[Category("Behavior"), DefaultValue(0)]
		public int TabIndex
		{
			get {return ncb_value.TabIndex;}
			set 
			{
				// Sets the index on both the group box and the edit panel, while the getter
				// reports only the panel's index.
				base.TabIndex = value;
				ncb_value.TabIndex = value;
			}
		}

		private System.ComponentModel.Container components = null;

		public BitValueGroupBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// A single placeholder bit, because initializeBits rejects an empty list and
			// setBinaryMask and the update routines need bitcb to exist.
			string[] tmp_bits = {"default bit created"};
			initializeBits(tmp_bits);
			// Subscribed only after initializeBits, since updateCheckBoxes dereferences bitcb,
			// which is still null while InitializeComponent sets the panel's first value.
			ncb_value.ValueChanged += new EventHandler(ncb_valueChanged);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			ncb_value = new NumericValueEditPanel();
			p_bits = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// ncb_value
			// 
			ncb_value.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.BIN;
			ncb_value.Dock = System.Windows.Forms.DockStyle.Top;
			ncb_value.Name = "ncb_value";
			ncb_value.Size = new System.Drawing.Size(280, 21);
			ncb_value.TabIndex = 0;
			ncb_value.Value = "00000000000000000000000000000000";
			// 
			// p_bits
			// 
			p_bits.AutoScroll = true;
			p_bits.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			p_bits.Dock = System.Windows.Forms.DockStyle.Fill;
			p_bits.DockPadding.Left = 8;
			p_bits.DockPadding.Top = 8;
			p_bits.Location = new System.Drawing.Point(0, 21);
			p_bits.Name = "p_bits";
			p_bits.Size = new System.Drawing.Size(280, 91);
			p_bits.TabIndex = 1;
			// 
			// BitValueGroupBox
			// 
			this.Controls.Add(p_bits);
			this.Controls.Add(ncb_value);
			this.Name = "BitValueGroupBox";
			this.Size = new System.Drawing.Size(280, 112);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// event handler for value changes in the numeric edit box part of the control
		/// updates the checkboxes and forwards the event
		/// </summary>
		private void ncb_valueChanged(object sender, EventArgs e)
		{
			updateCheckBoxes();
			if(ValueChanged != null)
				ValueChanged(this, new EventArgs());
		}

		/// <summary>
		/// Set while updateCheckBoxes writes Checked states, so checkbox_change ignores those
		/// CheckedChanged events instead of writing each bit back into the panel.
		/// </summary>
		private bool updating = false;
		/// <summary>
		/// update checkboxes to displayed hex-value
		/// </summary>
		private void updateCheckBoxes()
		{
			updating = true;
			string binvalue = ncb_value.BinaryValue;
			for(int i=0;i<bitcb.Length;i++)
			{
				// The string is read from its start, so it needs at least bitcb.Length characters.
				// Example: with three bits and "101", bitcb[2] and bitcb[0] are checked and
				// bitcb[1] is cleared.
				bitcb[bitcb.Length-1-i].Checked = (binvalue[i]=='1');
			}
			updating = false;
		}

		/// <summary>
		/// update checkbox colors and menu checks to the current mask
		/// </summary>
		private void updateCheckBoxesMask()
		{
			string binmask = BinMask;
			int rwcounter = 0;
			int defaultcounter = 0;
			int j = 0;
			for(int i=0;i<bitcb.Length;i++)
			{
				j = bitcb.Length-1-i;
				// Example: mask "110" gives bits 2 and 1 the read/write colour and bit 0 the
				// default colour.
				if(binmask[i]=='1')
				{
					bitcb[j].BackColor = BackColorRWMask;
					mi_defaults[j].Checked = false;
					mi_rws[j].Checked = true;
					rwcounter = rwcounter + 1;
				}
				else
				{
					bitcb[j].BackColor = SystemColors.Control;
					mi_defaults[j].Checked = true;
					mi_rws[j].Checked = false;
					defaultcounter = defaultcounter + 1;
				}
			}
			// All default keeps the normal window colour, all read/write takes BackColorRWMask,
			// and any mix, such as "110", takes BackColorMixedMask.
			if((rwcounter == 0)&&(defaultcounter>0))
			{
				ncb_value.BackColor = SystemColors.Window;
			}
			else if((defaultcounter == 0)&&(rwcounter>0))
			{
				ncb_value.BackColor = this.BackColorRWMask;
			}
			else
			{
				ncb_value.BackColor = this.BackColorMixedMask;
			}
		}


		/// <summary>
		/// event handler for state changes of a bit checkbox
		/// writes the bit into the value and forwards the event
		/// </summary>
		private void checkbox_change(object sender, EventArgs e)
		{
			// Skips the events that updateCheckBoxes causes itself.
			if(updating)
				return;
			for(int i=0;i<bitcb.Length;i++)
			{
				if(sender == bitcb[i])
				{
					char[] displayVal = ncb_value.BinaryValue.ToCharArray();
					// Indexed from the end of the string, so checking bit 0 turns "100" into
					// "101".
					displayVal[displayVal.Length-1-i] = (bitcb[i].Checked)?'1':'0';
					ncb_value.BinaryValue = new string(displayVal);
					if(this.ValueChanged != null)
						this.ValueChanged(this, new EventArgs());
				}
			}
		}


		/// <summary>
		/// event handler for setting default items
		/// </summary>
		private void mi_default_click(object sender, EventArgs e)
		{
			for(int i=0;i<mi_defaults.Length;i++)
			{
				if(sender == mi_defaults[i])
				{
					char[] mask = this.BinMask.ToCharArray();
					// Clearing the bit in the mask goes through setBinaryMask, which raises
					// MaskChanged and redraws.
					mask[mask.Length-1-i] = '0';
					setBinaryMask(new string(mask));
				}
			}
		}



		/// <summary>
		/// event handler for setting rw-able items
		/// </summary>
		private void mi_rw_click(object sender, EventArgs e)
		{
			for(int i=0;i<mi_rws.Length;i++)
			{
				if(sender == mi_rws[i])
				{
					char[] mask = this.BinMask.ToCharArray();
					// Example: with four bits and mask "0000", choosing read/write on bit 1 gives
					// "0010".
					mask[mask.Length-1-i] = '1';
					setBinaryMask(new string(mask));
				}
			}
		}



		/// <summary>
		/// creates and initializes controls used for every bit; 
		/// order : 0padded num-text|checkbox1|checkbox2|....
		/// </summary>
		private void initializeBits(string[] bits)
		{
			// Null and empty lists are refused, since the mask and value routines assume at least
			// one bit.
			if(bits == null)
				throw new Exception("At least one bit has to be set for this control");
			if(bits.Length==0)
				throw new Exception("At least one bit has to be set for this control");

			p_bits.SuspendLayout();
			
			_bitdescription = bits;
			bitcb = new CheckBox[bits.Length];
			mi_defaults = new MenuItem[bits.Length];
			mi_rws = new MenuItem[bits.Length];

			// Old checkboxes are removed here; the arrays above already refer to the new ones.
			p_bits.Controls.Clear();

			for(int i=0;i<bits.Length;i++)
			{
				bitcb[i] = new CheckBox();
				// Only the label is shifted by DisplayStartBitNr; the index into the value and the
				// mask stays i.
				bitcb[i].Text = bits[i] + " (Bit " + (i+DisplayStartBitNr) + ")";
				bitcb[i].Size = new System.Drawing.Size(50, 16);
				bitcb[i].Dock = DockStyle.Top;
				bitcb[i].TabStop = false;
				ContextMenu cm = new ContextMenu();
				mi_defaults[i] = new MenuItem(ValueGroupBox.DEF_MASK_TEXT);
				mi_defaults[i].Click += new EventHandler(mi_default_click);
				mi_rws[i] = new MenuItem(ValueGroupBox.RW_MASK_TEXT);
				mi_rws[i].Click += new EventHandler(mi_rw_click);
				cm.MenuItems.Add(mi_rws[i]);
				cm.MenuItems.Add(mi_defaults[i]);
				bitcb[i].ContextMenu = cm;
				bitcb[i].CheckedChanged += new EventHandler(checkbox_change);
				p_bits.Controls.Add(bitcb[i]);
			}

			// Must follow the array setup, because setBinaryMask fits the mask to bitcb.Length.
			// "0" is then widened into an all-default mask for the new bit count.
			this.BinMask = "0";
			// Sizes the edit panel's binary value to one digit per checkbox.
			ncb_value.SignificantBits = bits.Length;

			p_bits.ResumeLayout(true);
		}

	}
}
