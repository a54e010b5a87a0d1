/*
 * Presents a value as the selected index of a drop-down list. The list's entries come from a name
 * list of exactly 2^n items, where n is the number of significant bits, and each entry is shown
 * with its index as an n-digit binary number. A separate integer mask marks bits as default or
 * read/write. The context menu sets it to all default (0) or all read/write (2^n-1), and the mask
 * setter recolours the list and ticks the menu items. The updating flag keeps ValueChanged quiet
 * while the item list is rebuilt, and the constructor wires the selection handler and builds the
 * menu before loading two placeholder names.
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
	/// Summary description for ComboGroupBox.
	/// </summary>
	public class ComboGroupBox : AgtGroupBox
	{
		[CategoryAttribute("Property Changed"), DescriptionAttribute("occures when stored numeric value has changed")]
		public event EventHandler ValueChanged;
		[CategoryAttribute("Property Changed"), DescriptionAttribute("occures when stored mask value has changed")]
		public event EventHandler MaskChanged;
		private System.Windows.Forms.ComboBox comboBox1;
		[CategoryAttribute("Appearance"), DescriptionAttribute("List of values (starting with Bit 0 without gaps), control's significant bits is calculated from count of named values here")]
		public string[] PredefinedValues
		{
			get{return _values;}
			set
			{
				// Rebuilding the items selects index 0, so ValueChanged is suppressed meanwhile; a
				// list whose length is not a power of two throws.
				updating = true;
				initializeValues(value);
				updating = false;
			}
		}
		private int _significantbits;
		[CategoryAttribute("Appearance")]
		public int SignificantBits
		{
			get{return _significantbits;}
			set
			{
				// The _values array is stretched and the combo items and _significantbits are
				// rebuilt from it.
				if(value == _significantbits)
					return;
				// Example: four names set to 3 bits become eight, the last four named "unknown";
				// set to 1 bit, only the first two are kept. Either way the selection returns to
				// index 0.
				updating = true;
				stretchvalues(value);
				initializeValues(_values);
				updating = false;
			}
		}
		private string[] _values = null;

		private Color backcolorrwmask = Color.LightBlue;
		[CategoryAttribute("Appearance")]
		public Color BackColorRWMask
		{
			get { return backcolorrwmask; }
			set { backcolorrwmask = value; }
		}

		private Color backcolormixedmask = Color.Yellow;
		[CategoryAttribute("Appearance")]
		public Color BackColorMixedMask
		{
			get { return backcolormixedmask; }
			set { backcolormixedmask = value; }
		}


		[CategoryAttribute("Appearance"), Description("value the control has")]
		public int Int32Value
		{
			get{return comboBox1.SelectedIndex;}
			set
			{
				// Only the upper bound is checked; negative values go to the combo box unchanged.
				if(value < comboBox1.Items.Count)
					comboBox1.SelectedIndex = value;
				else
					throw new Exception("value out of range of possible values");
			}
		}
		private int _mask = 0;
		[CategoryAttribute("Appearance"), Description("Mask contained in the control")]
		public int Int32Mask
		{
			get{return _mask;}
			set
			{
				// MaskChanged fires only when the value differs, but colour and menu checks are
				// refreshed on every set.
				if(value != _mask)
				{
					_mask = value;
					if(MaskChanged != null)
						MaskChanged(this, new EventArgs());
				}
				// Example with 2 significant bits: 0 is all default, 3 (2^2-1) is all read/write,
				// and 1 or 2 is mixed, which leaves neither menu item checked.
				if(_mask == 0)
				{
					comboBox1.BackColor = SystemColors.Window;
					mi_defaults.Checked = true;
					mi_rws.Checked = false;
				}
				else if(_mask == (int)(Math.Pow(2, this.SignificantBits)-1))
				{
					comboBox1.BackColor = this.BackColorRWMask;
					mi_defaults.Checked = false;
					mi_rws.Checked = true;
				}
				else
				{
					comboBox1.BackColor = this.BackColorMixedMask;
					mi_defaults.Checked = false;
					mi_rws.Checked = false;
				}
			}
		}

		[Category("Behavior"), DefaultValue(0)]
		public int TabIndex
		{
			// The setter applies the index to both the group box and the combo box; the getter
			// reports the combo box's index.
			get {return comboBox1.TabIndex;}
			set 
			{
				base.TabIndex = value;
				comboBox1.TabIndex = value;
			}
		}

		private System.ComponentModel.Container components = null;
		private bool updating = false;
		private MenuItem mi_rws=null;
		private MenuItem mi_defaults=null;
		public ComboGroupBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// DropDownList stops free text, so the user can only pick an existing item.
			comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox1.SelectedIndexChanged +=new EventHandler(comboBox1_index_changed);
			// Must run before anything sets Int32Mask, whose setter writes the menu items' Checked
			// state.
			initializeContextMenu();
			string[] values = {"default","values"};
			initializeValues(values);
		}

		private void initializeContextMenu()
		{
			ContextMenu cm = new ContextMenu();
			mi_defaults = new MenuItem(ValueGroupBox.DEF_MASK_TEXT);
			mi_defaults.Click += new EventHandler(mi_default_click);
			mi_rws = new MenuItem(ValueGroupBox.RW_MASK_TEXT);
			mi_rws.Click += new EventHandler(mi_rw_click);
			cm.MenuItems.Add(mi_rws);
			cm.MenuItems.Add(mi_defaults);
			this.ContextMenu = cm;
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// comboBox1
			// 
			this.comboBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(121, 21);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.Text = "comboBox1";
			// 
			// ComboGroupBox
			// 
			this.Controls.Add(this.comboBox1);
			this.Name = "ComboGroupBox";
			this.Size = new System.Drawing.Size(136, 40);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// event handler for changing all values to defaults
		/// </summary>
		private void mi_default_click(object sender, EventArgs e)
		{
			this.Int32Mask = 0;
		}


		/// <summary>
		/// event handler for changing all values to rw-able values
		/// </summary>
		private void mi_rw_click(object sender, EventArgs e)
		{
			// All significant bits set: 2 bits give 3, and 3 bits give 7.
			this.Int32Mask = (int)(Math.Pow(2, this.SignificantBits)-1);
		}


		/// <summary>
		/// event handler for selection changes in the combobox
		/// </summary>
		private void comboBox1_index_changed(object sender, EventArgs e)
		{
			// Quiet while updating, so only selection changes outside an item rebuild are
			// reported.
			if(this.ValueChanged != null && !updating)
				this.ValueChanged(this, new EventArgs());
		}

		private void initializeValues(string[] values)
		{
			if(values == null)
				throw new Exception("At least one bit has to be set for this control");
			if(values.Length==0)
				throw new Exception("At least one bit has to be set for this control");
			
			// Example: 4 names give log2 = 2 and pass. 3 names round up to 2 bits, and since 2^2 =
			// 4 differs from 3, the list is rejected.
			double numbits = Math.Log(values.Length, 2);
			numbits = Math.Ceiling(numbits);
			if(values.Length != (int)Math.Pow(2, numbits))
				throw new Exception("you have to define 2^n values");

			// The bit count is derived only here; the SignificantBits setter reaches it by calling
			// this method after stretchvalues.
			_significantbits = (int)numbits;
			_values = values;

			string[] cb = new string[values.Length];
			for(int i=0;i<cb.Length;i++)
			{
				// With 2 bits, the third name becomes "name (10b)".
				cb[i] = values[i] + " (" + GlobalFunctions.SetToBitLength(Convert.ToString(i,2), _significantbits) + "b)";
			}

			comboBox1.Items.Clear();
			comboBox1.Items.AddRange(cb);
			// Selecting index 0 raises SelectedIndexChanged, which is why the property setters
			// wrap this call in updating.
			comboBox1.SelectedIndex = 0;
		}

		private void stretchvalues(int sbits)
		{
			// Truncates or pads _values to 2^sbits entries, filling new ones with "unknown";
			// _significantbits is left for initializeValues to recompute.
			int numitems = (int)Math.Pow(2, sbits);
			if(numitems == _values.Length)
				return;
			if(numitems< _values.Length)
			{
				string[] sv = new string[numitems];
				for(int i=0;i<numitems;i++)
					sv[i] = _values[i];
				_values = sv;
			}
			else if(numitems> _values.Length)
			{
				string[] lv = new string[numitems];
				for(int i=0;i<_values.Length;i++)
					lv[i] = _values[i];
				for(int i=_values.Length;i<numitems;i++)
					lv[i] = "unknown";
				_values = lv;
			}
		}

		private void ComboGroupBox_Resize(object sender, System.EventArgs e)
		{
			comboBox1.Location = new System.Drawing.Point(8,14);
			comboBox1.Width = this.Width - 16;
		}
	}
}
