using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using AgtPCIE;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.DecoderSetup
{
	/// <summary>
	/// The base-address decoders of the exerciser (BAR 0..5 and the expansion ROM): per decoder
	/// enable, type (32 bit memory, 64 bit memory, I/O), size (2^n bytes) and prefetchable.
	/// Edits stay pending until writeDecoderSetupToHardware; a 64 bit BAR takes the next BAR,
	/// which then shows a UsedBarHelperPanel.
	/// </summary>
	public class CfgSpaceBars : System.Windows.Forms.UserControl
	{
		private const int DECODERS = 7;
		private const int EXPROM = 6;
		// index of a setting in the applied table, the device property it is written to
		private const int ENABLE = 0, SIZE = 1, LOCATION = 2, PREFETCHABLE = 3;
		private static readonly EPCIEDecProp[] PROPS = {
			EPCIEDecProp.epcieDecPropEnable, EPCIEDecProp.epcieDecPropSize,
			EPCIEDecProp.epcieDecPropLocation, EPCIEDecProp.epcieDecPropPrefetchable };
		private static readonly EPCIEDec[] DECS = {
			EPCIEDec.epcieDecBar0, EPCIEDec.epcieDecBar1, EPCIEDec.epcieDecBar2, EPCIEDec.epcieDecBar3,
			EPCIEDec.epcieDecBar4, EPCIEDec.epcieDecBar5, EPCIEDec.epcieDecExpRom };
		// location values
		private const int LOCATION_MEM32 = 0, LOCATION_MEM64 = 1, LOCATION_IO = 2;

		/// <summary>
		/// The settings last written to (or read from) the exerciser.
		/// </summary>
		private int[,] applied = new int[DECODERS, 4];
		private bool writing = false;

		private GroupBox[] gb_bars = new GroupBox[DECODERS];
		private CheckBox[] cb_enable = new CheckBox[DECODERS];
		private ComboBox[] cmb_location = new ComboBox[DECODERS];
		private ComboBox[] cmb_size = new ComboBox[DECODERS];
		private CheckBox[] cb_prefetchable = new CheckBox[DECODERS];
		private UsedBarHelperPanel[] p_used = new UsedBarHelperPanel[DECODERS];

		/// <summary>
		/// Raised when a shown setting or the applied settings change (ChangedStatus may differ).
		/// </summary>
		public event EventHandler changed;

		public CfgSpaceBars()
		{
			InitializeComponent();
			updateDisplay();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			for (int i=0; i<DECODERS; i++)
			{
				gb_bars[i] = new GroupBox();
				gb_bars[i].Text = (i == EXPROM) ? "Expansion ROM" : "BAR " + i;
				gb_bars[i].Location = new Point(8, 8 + i*152);
				gb_bars[i].Size = new Size(600, 144);
				gb_bars[i].TabStop = false;

				cb_enable[i] = new CheckBox();
				cb_enable[i].Text = "Enabled";
				cb_enable[i].Location = new Point(16, 24);
				cb_enable[i].Size = new Size(120, 20);
				cb_enable[i].CheckedChanged += new EventHandler(setting_Changed);

				Label l_location = new Label();
				l_location.Text = "Type:";
				l_location.Location = new Point(16, 56);
				l_location.Size = new Size(80, 20);
				cmb_location[i] = new ComboBox();
				cmb_location[i].DropDownStyle = ComboBoxStyle.DropDownList;
				cmb_location[i].Location = new Point(96, 52);
				cmb_location[i].Size = new Size(160, 21);
				cmb_location[i].Items.Add("Memory, 32 bit");
				// the last BAR has no next one to take the upper address half
				if (i < EXPROM - 1)
					cmb_location[i].Items.Add("Memory, 64 bit");
				if (i < EXPROM)
					cmb_location[i].Items.Add("I/O");
				cmb_location[i].Enabled = (i != EXPROM);
				cmb_location[i].SelectedIndexChanged += new EventHandler(setting_Changed);

				Label l_size = new Label();
				l_size.Text = "Size:";
				l_size.Location = new Point(16, 88);
				l_size.Size = new Size(80, 20);
				cmb_size[i] = new ComboBox();
				cmb_size[i].DropDownStyle = ComboBoxStyle.DropDownList;
				cmb_size[i].Location = new Point(96, 84);
				cmb_size[i].Size = new Size(160, 21);
				for (int bits=0; bits<64; bits++)
					cmb_size[i].Items.Add(sizeText(bits));
				cmb_size[i].SelectedIndexChanged += new EventHandler(setting_Changed);

				cb_prefetchable[i] = new CheckBox();
				cb_prefetchable[i].Text = "Prefetchable";
				cb_prefetchable[i].Location = new Point(296, 52);
				cb_prefetchable[i].Size = new Size(160, 20);
				cb_prefetchable[i].Enabled = (i != EXPROM);
				cb_prefetchable[i].CheckedChanged += new EventHandler(setting_Changed);

				p_used[i] = new UsedBarHelperPanel();
				p_used[i].Visible = false;

				gb_bars[i].Controls.Add(p_used[i]);
				gb_bars[i].Controls.Add(cb_enable[i]);
				gb_bars[i].Controls.Add(l_location);
				gb_bars[i].Controls.Add(cmb_location[i]);
				gb_bars[i].Controls.Add(l_size);
				gb_bars[i].Controls.Add(cmb_size[i]);
				gb_bars[i].Controls.Add(cb_prefetchable[i]);
				this.Controls.Add(gb_bars[i]);
			}
			this.Name = "CfgSpaceBars";
			this.Size = new Size(616, 1096);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Window size of 2^bits bytes as text.
		/// </summary>
		private static string sizeText(int bits)
		{
			string[] units = { "Byte", "KByte", "MByte", "GByte", "TByte", "PByte", "EByte" };
			return (1L << (bits % 10)) + " " + units[bits / 10];
		}

		#region values shown
		private int shownValue(int dec, int setting)
		{
			switch (setting)
			{
				case ENABLE:
					return cb_enable[dec].Checked ? 1 : 0;
				case SIZE:
					return Math.Max(cmb_size[dec].SelectedIndex, 0);
				case LOCATION:
					return locationFromIndex(dec, cmb_location[dec].SelectedIndex);
				default:
					return cb_prefetchable[dec].Checked ? 1 : 0;
			}
		}

		private void showValue(int dec, int setting, int value)
		{
			switch (setting)
			{
				case ENABLE:
					cb_enable[dec].Checked = (value != 0);
					break;
				case SIZE:
					cmb_size[dec].SelectedIndex = Math.Min(Math.Max(value, 0), 63);
					break;
				case LOCATION:
					cmb_location[dec].SelectedIndex = indexFromLocation(dec, value);
					break;
				default:
					cb_prefetchable[dec].Checked = (value != 0);
					break;
			}
		}

		private int locationFromIndex(int dec, int index)
		{
			if (index <= 0)
				return LOCATION_MEM32;
			// BAR 5 lists no 64 bit entry, so its second entry is I/O
			if (cmb_location[dec].Items.Count == 2)
				return LOCATION_IO;
			return index;
		}

		private int indexFromLocation(int dec, int location)
		{
			if (location == LOCATION_MEM32 || dec == EXPROM)
				return 0;
			if (cmb_location[dec].Items.Count == 2)
				return (location == LOCATION_IO) ? 1 : 0;
			return Math.Min(location, 2);
		}

		/// <summary>
		/// A decoder after an enabled 64 bit BAR is taken by it and shows the note instead.
		/// Tells the page that the shown settings have changed.
		/// </summary>
		private void setting_Changed(object sender, EventArgs e)
		{
			bool used = false;
			for (int i=1; i<EXPROM; i++)
			{
				used = !used && cb_enable[i-1].Checked && shownValue(i-1, LOCATION) == LOCATION_MEM64;
				p_used[i].Visible = used;
			}
			if (changed != null)
				changed(this, new EventArgs());
		}
		#endregion

		/// <summary>
		/// True while the shown settings differ from those last written to the exerciser.
		/// </summary>
		public bool ChangedStatus
		{
			get
			{
				for (int dec=0; dec<DECODERS; dec++)
					for (int setting=0; setting<4; setting++)
						if (shownValue(dec, setting) != applied[dec, setting])
							return true;
				return false;
			}
		}

		/// <summary>
		/// True during writeDecoderSetupToHardware: DecoderChanged events then are its own echo.
		/// </summary>
		public bool isWritingDecoderSettingToHardware
		{
			get { return writing; }
		}

		/// <summary>
		/// Shows the settings last written to or read from the exerciser.
		/// </summary>
		public void updateDisplay()
		{
			for (int dec=0; dec<DECODERS; dec++)
				for (int setting=0; setting<4; setting++)
					showValue(dec, setting, applied[dec, setting]);
			setting_Changed(this, new EventArgs());
		}

		public void cancelDecChanges()
		{
			updateDisplay();
		}

		/// <summary>
		/// Writes the shown settings to the exerciser (offline they are only taken as the
		/// settings of the test).
		/// </summary>
		public void writeDecoderSetupToHardware(AgtPCIEExerciser exerciser, int porthandle)
		{
			int[,] shown = new int[DECODERS, 4];
			for (int dec=0; dec<DECODERS; dec++)
				for (int setting=0; setting<4; setting++)
					shown[dec, setting] = shownValue(dec, setting);
			if (exerciser != null)
			{
				writing = true;
				try
				{
					for (int dec=0; dec<DECODERS; dec++)
						for (int setting=0; setting<4; setting++)
							exerciser.DecoderSet(porthandle, DECS[dec], PROPS[setting], shown[dec, setting]);
				}
				catch (Exception ex)
				{
					System.Runtime.InteropServices.COMException com_ex = ex as System.Runtime.InteropServices.COMException;
					if (com_ex != null && com_ex.ErrorCode == -2147220975)
						MessageBox.Show(this.ParentForm, "Unable to write Decoder Settings to Hardware" + "\n" + "Decoder Settings cannot be written while Exerciser is running!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					else if (com_ex != null && com_ex.ErrorCode == -2147220982)
						MessageBox.Show(this.ParentForm, "Unable to write Decoder Settings to Hardware" + "\n" + "Clock is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					else
						MessageBox.Show(this.ParentForm, "Unable to write Decoder Settings to Hardware!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				finally
				{
					writing = false;
				}
			}
			applied = shown;
			if (changed != null)
				changed(this, new EventArgs());
		}

		/// <summary>
		/// Reads all decoder settings from the exerciser and shows them.
		/// </summary>
		public void readDecoderSetupFromHardware(AgtPCIEExerciser exerciser, int porthandle)
		{
			if (exerciser == null)
				return;
			for (int dec=0; dec<DECODERS; dec++)
				readDecoder(exerciser, porthandle, dec);
			updateDisplay();
		}

		private void readDecoder(AgtPCIEExerciser exerciser, int porthandle, int dec)
		{
			for (int setting=0; setting<4; setting++)
				applied[dec, setting] = exerciser.DecoderGet(porthandle, DECS[dec], PROPS[setting]);
		}

		/// <summary>
		/// Reads back the decoder a DecoderChanged event named (all of them when events were lost)
		/// and shows it.
		/// </summary>
		public void doDecoderUpdate(AgtPCIEExerciser exerciser, int porthandle, EPCIEDec decoder, int lostEvents)
		{
			if (exerciser == null)
				return;
			if (lostEvents != 0)
			{
				readDecoderSetupFromHardware(exerciser, porthandle);
				return;
			}
			int dec = Array.IndexOf(DECS, decoder);
			readDecoder(exerciser, porthandle, dec);
			for (int setting=0; setting<4; setting++)
				showValue(dec, setting, applied[dec, setting]);
			setting_Changed(this, new EventArgs());
		}

		#region setup file
		/// <summary>
		/// The applied settings as &lt;bars&gt; with one &lt;bar nr="n"&gt; per decoder
		/// (0..5 = BAR 0..5, 6 = expansion ROM).
		/// </summary>
		public string getContentAsXML()
		{
			StringBuilder xml = new StringBuilder(2000);
			xml.Append("<bars>\n");
			for (int dec=0; dec<DECODERS; dec++)
			{
				xml.Append("<bar nr=\"" + dec + "\">\n");
				xml.Append("<enable>" + applied[dec, ENABLE] + "</enable>\n");
				xml.Append("<size>" + applied[dec, SIZE] + "</size>\n");
				xml.Append("<location>" + applied[dec, LOCATION] + "</location>\n");
				xml.Append("<prefetchable>" + applied[dec, PREFETCHABLE] + "</prefetchable>\n");
				xml.Append("</bar>\n");
			}
			xml.Append("</bars>");
			return xml.ToString();
		}

		/// <summary>
		/// Shows the settings of a &lt;bars&gt; element (the reader stands on it) as pending
		/// edits; reads up to its end.
		/// </summary>
		public void setContentFromXML(XmlValidatingReader reader)
		{
			if (reader.IsEmptyElement)
				return;
			int dec = 0;
			bool read = true;
			while (read ? reader.Read() : !reader.EOF)
			{
				read = true;
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						switch (reader.Name)
						{
							case "bar":
								dec = Convert.ToInt32(reader.GetAttribute("nr"));
								break;
							case "enable":
								showValue(dec, ENABLE, Convert.ToInt32(reader.ReadElementString()));
								read = false;
								break;
							case "size":
								showValue(dec, SIZE, Convert.ToInt32(reader.ReadElementString()));
								read = false;
								break;
							case "location":
								showValue(dec, LOCATION, Convert.ToInt32(reader.ReadElementString()));
								read = false;
								break;
							case "prefetchable":
								showValue(dec, PREFETCHABLE, Convert.ToInt32(reader.ReadElementString()));
								read = false;
								break;
						}
						break;
					case XmlNodeType.EndElement:
						if (reader.Name == "bars")
						{
							setting_Changed(this, new EventArgs());
							return;
						}
						break;
				}
			}
		}
		#endregion
	}
}
