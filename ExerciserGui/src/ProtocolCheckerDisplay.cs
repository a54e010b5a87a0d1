/*
 * Shows the protocol checker rules of one exerciser port as a table, with a mask checkbox and a
 * violation indicator per rule, and keeps that table in step with the device. ProtocolCheckerData
 * owns the row controls: it fills them from the device with one row per EPCIEProtRule value,
 * writes their masks back, and converts them to and from XML. A checkbox click raises the row's
 * Changed event, which the data object forwards to the page, which enables Apply. Apply writes the
 * masks, clears the device status and then copies the rows into a snapshot, which Cancel restores.
 * Live status callbacks from the exerciser set the rows' flags from bitmasks, and the table's
 * column widths are kept in the registry as a small XML string.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AgtPCIE;
using Agilent.BRARENIA.SPT.Widgets;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Xml;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Test page for the protocol checker; the page name and ID come from the static PAGE_NAME and
	/// the TEST_PAGE_PROTOCOL_CHECKER value.
	/// </summary>
	public class ProtocolCheckerDisplay : System.Windows.Forms.UserControl, TestPage
	{
		/// <summary>
		/// Ordered list of rule rows; the bitmask setters read bit i for row i, and
		/// ReadFromHardware adds the rows in the order of the enum values.
		/// </summary>
		private class ProtocolCheckerData
		{
            /// <summary>
            /// Rule names are the enum value's name with its first 14 characters dropped;
            /// ReadFromHardware and WriteToHardware cut at the same index, so their names match.
            /// </summary>
            private const int ruleNameSubstringIndex = 14;
            /// <summary>
            /// Compared against COMException.ErrorCode in WriteToHardware to choose a specific
            /// error message.
            /// </summary>
            private const int ERROR_CLOCK_RUNNING = -2147220975;
            private const int ERROR_CLOCK_INVALID = -2147220982;

            /// <summary>
            /// True only while WriteToHardware runs its mask loop; its finally block resets it even
            /// when a write throws.
            /// </summary>
            public  bool isWritingProtocolCheckerSettingToHardware = false;
            /// <summary>
            /// Reset at the start of every WriteToHardware call, so a null exerciser ends the call
            /// with this false.
            /// </summary>
            public bool lastWriteFailed = false;
            public ArrayList rules = new ArrayList();

			public ProtocolCheckerData()
			{}

			/// <summary>
			/// Sets row i to violated when bit i of the value is set; for example, 5 (binary 101)
			/// with three rows marks rows 0 and 2 and clears row 1.
			/// </summary>
			public int AccuError
			{
				set
				{
					for (int i = 0; i < rules.Count; i++)
					{
						ProtocolCheckerDisplay.AgtProtocolCheckerTableRow t = (ProtocolCheckerDisplay.AgtProtocolCheckerTableRow)rules[i];
						t.Violated = ((value & (1 << i)) != 0);
					}
				}
			}

			/// <summary>
			/// Same bit-per-row mapping as AccuError, applied to the first-violation flag.
			/// </summary>
			public int FirstError
			{
				set
				{
					for (int i = 0; i < rules.Count; i++)
					{
						ProtocolCheckerDisplay.AgtProtocolCheckerTableRow t = (ProtocolCheckerDisplay.AgtProtocolCheckerTableRow)rules[i];
						t.FirstViolated = ((value & (1 << i)) != 0);
					}
				}
			}

			/// <summary>
			/// Same bit-per-row mapping; the row's Masked setter suppresses its Changed event, so a
			/// mask from the device does not mark the page as changed.
			/// </summary>
			public int Mask
			{
				set
				{
					for (int i = 0; i < rules.Count; i++)
					{
						ProtocolCheckerDisplay.AgtProtocolCheckerTableRow t = (ProtocolCheckerDisplay.AgtProtocolCheckerTableRow)rules[i];
						t.Masked = ((value & (1 << i)) != 0);
					}
				}
			}

			/// <summary>
			/// Builds a new array on every read; the loop in updateDisplay reads it once per
			/// iteration.
			/// </summary>
			public AgtProtocolCheckerTableRow[] Rules
			{
				get
				{
					return (AgtProtocolCheckerTableRow[])rules.ToArray(
                        typeof(AgtProtocolCheckerTableRow));
				}
			}

			public void ClearRules()
			{
				rules.Clear();
			}

			/// <summary>
			/// Subscribes the row after its initial values are set; those setters raise no Changed
			/// anyway, so a newly added row never marks the page as changed.
			/// </summary>
			public void AddRule(string name, string description,
				bool violated, bool firstViolated, bool masked)
			{
				AgtProtocolCheckerTableRow ptr = new AgtProtocolCheckerTableRow(name, description);

				ptr.Violated = violated;
				ptr.FirstViolated = firstViolated;
				ptr.Masked = masked;
				ptr.Changed += new EventHandler(rule_Changed);
				rules.Add(ptr);
			}

			/// <summary>
			/// Joins the names with a space after each one, so the result ends with a space and is
			/// empty when no rule is violated.
			/// </summary>
			public string ViolatedRules()
			{
				string r = "";

				foreach (AgtProtocolCheckerTableRow ptr in rules)
				{
					if (ptr.Violated)
						r += (ptr.RuleName + " ");
				}

				return r;
			}

			public string FirstViolatedRules()
			{
				string r = "";

				foreach (AgtProtocolCheckerTableRow ptr in rules)
				{
					if (ptr.FirstViolated)
						r += (ptr.RuleName + " ");
				}

				return r;
			}

			/// <summary>
			/// The rows' Masked setters suppress their own events, so a single Changed event is
			/// raised after the loop instead of one per row.
			/// </summary>
			public void MaskAll()
			{
				foreach (AgtProtocolCheckerTableRow ptr in rules)
				{
					ptr.Masked = true;
				}

				if (Changed != null)
					Changed(this, null);
			}

			public void UnmaskAll()
			{
				foreach (AgtProtocolCheckerTableRow ptr in rules)
				{
					ptr.Masked = false;
				}

				if (Changed != null)
					Changed(this, null);
			}

			/// <summary>
			/// Does nothing without an exerciser, which is the case while offline.
			/// </summary>
			public void ClearStatus(AgtPCIEExerciser exerciser, int porthandle)
			{
				if (exerciser == null)
					return;

				exerciser.ProtocolErrorStatusClear(porthandle);
			}

			/// <summary>
			/// Rebuilds the target with new row objects that carry the same name, description and
			/// flags. The target object keeps its identity, so event handlers on its Changed event
			/// stay attached. The new rows subscribe to the target's rule_Changed.
			/// </summary>
			public void CopyTo(ref ProtocolCheckerData cpto)
			{
				cpto.ClearRules();
				foreach (AgtProtocolCheckerTableRow ptr in rules)
				{
					cpto.AddRule(ptr.RuleName, ptr.Description,
						ptr.Violated, ptr.FirstViolated, ptr.Masked);
				}
			}

			/// <summary>
			/// For each row, scans every enum value and writes the mask of the one whose cut name
			/// equals the row name; a row with no matching value is skipped. The first exception
			/// stops the loop, so rows after it are not written.
			/// </summary>
			public void WriteToHardware(AgtPCIEExerciser exerciser, int porthandle)
			{
				lastWriteFailed = false;
				if (exerciser == null)
					return;

				try
				{
					isWritingProtocolCheckerSettingToHardware = true;
					foreach (AgtProtocolCheckerTableRow ptr in rules)
					{
						foreach (EPCIEProtRule er in AllRules)
						{
							// Compares the enum name with the same prefix cut that
							// ReadFromHardware used to build the row name.
							if (er.ToString().Substring(ruleNameSubstringIndex).Equals(ptr.RuleName))
							{
								exerciser.ProtocolErrorMaskSet(porthandle, er, ptr.Masked ? 1 : 0);
							}
						}
					}
				}
				catch (Exception ex)
				{
					bool handled = false;
					lastWriteFailed = true;

					// Errors are reported to the user and not rethrown. Callers such as Apply
					// check lastWriteFailed to stop before clearing status and taking a snapshot.
					if (ex is COMException)
					{
						COMException comexception = (COMException)ex;

						// Only COM errors carrying one of the two known codes get their own
						// message; every other exception falls through to the generic message
						// below.
						if (comexception.ErrorCode == ERROR_CLOCK_RUNNING)
						{
                            MessageBox.Show(Form.ActiveForm,
							    "Unable to write Protocol Checker Settings to Hardware\n"
							    + "Protocol Checker Settings cannot be written while Exerciser is running!",
							    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

							handled = true;
						}
                        else if (comexception.ErrorCode == ERROR_CLOCK_INVALID)
                        {
                            MessageBox.Show(Form.ActiveForm,
                                "Unable to write Protocol Checker Settings to Hardware\n" 
                                + "Clock is invalid!", "Error", 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                            handled = true;
                        }
					}

					if (!handled)
					{
                        MessageBox.Show(Form.ActiveForm,
							"Unable to write Protocol Checker Settings to Hardware!",
							"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				finally
				{
					isWritingProtocolCheckerSettingToHardware = false;
				}
			}

			public event EventHandler Changed;

			/// <summary>
			/// Clears the rows and then makes four device calls per enum value: the description,
			/// the mask, the accumulated flag and the first flag. If a call throws, the rows read
			/// so far remain and a message is shown.
			/// </summary>
			public void ReadFromHardware(AgtPCIEExerciser exerciser, int porthandle)
			{
				if (exerciser == null)
					return;

				try
				{
					ClearRules();
					foreach (EPCIEProtRule er in AllRules)
					{
						string description = exerciser.ProtocolErrorStringGet(porthandle, er);
						string name = er.ToString();
						name = name.Substring(ruleNameSubstringIndex);

                        bool masked = (exerciser.ProtocolErrorMaskGet(porthandle, er) != 0);
						bool violated = (exerciser.ProtocolErrorAccuRead(porthandle, er) != 0);
						bool firstViolated = (exerciser.ProtocolErrorFirstRead(porthandle, er) != 0);

						AddRule(name, description, violated, firstViolated, masked);
					}
				}
				catch (Exception)
				{
                    MessageBox.Show(Form.ActiveForm, "Unable to read Protocol Checker Settings from Hardware!",
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			/// <summary>
			/// Writes one rule element per row, with the name and description escaped; the booleans
			/// are written in lower case because ReadFromXML compares against the exact string
			/// "true".
			/// </summary>
			public string WriteToXML()
			{
				StringBuilder sb = new StringBuilder(10000);

				foreach (AgtProtocolCheckerTableRow ptr in rules)
				{
					sb.Append("<rule name=\"" + System.Security.SecurityElement.Escape(ptr.RuleName) + "\">\n");
					sb.Append("<description>" + System.Security.SecurityElement.Escape(ptr.Description) + "</description>\n");
					sb.Append("<violated>" + ptr.Violated.ToString().ToLower() + "</violated>\n");
					sb.Append("<firstViolated>" + ptr.FirstViolated.ToString().ToLower() + "</firstViolated>\n");
					sb.Append("<masked>" + ptr.Masked.ToString().ToLower() + "</masked>\n");
					sb.Append("</rule>\n");
				}

				return sb.ToString();
			}

			/// <summary>
			/// Consumes the reader until the end tag of ProtocolCheckerSetup. The current rows are
			/// cleared only when the first rule element arrives, so a setup with no rules leaves
			/// them as they are. When PROTOCOL_CHECKER_SETUP is not in itemstoload, elements are
			/// skipped but reading still runs to that end tag.
			/// </summary>
			public void ReadFromXML(XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload)
			{
				bool clearTheRulesBeforeAddNew = false;

				while (reader.Read())
				{
					string s;

					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
							if (SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.PROTOCOL_CHECKER_SETUP))
							{
								switch (reader.Name)
								{
									case "rule":
										s = reader.GetAttribute("name");
										string description = "";
										bool violated = false;
										bool firstViolated = false;
										bool masked = false;

										// Reads the child elements up to this rule's end tag;
										// unknown children are ignored, and a missing child leaves
										// its default of "" or false.
										while (reader.Read())
										{
											if (reader.NodeType == XmlNodeType.Element)
											{
												switch (reader.Name)
												{
													case "description":
														description = reader.ReadElementString();
														break;
													case "violated":
														violated = (reader.ReadElementString() == "true");
														break;
													case "firstViolated":
														firstViolated = (reader.ReadElementString() == "true");
														break;
													case "masked":
														masked = (reader.ReadElementString() == "true");
														break;
												}
											}
											else if (reader.NodeType == XmlNodeType.EndElement
												&& reader.Name == "rule")
											{
												break;
											}
										}

										// Clears once per load, before the first rule, so the
										// rules that follow accumulate.
										if (!clearTheRulesBeforeAddNew)
										{
											ClearRules();
											clearTheRulesBeforeAddNew = true;
										}
										AddRule(s, description, violated, firstViolated, masked);
										break;
								}
							}
							break;

						case XmlNodeType.EndElement:
							if (reader.Name == "ProtocolCheckerSetup")
							{
								return;
							}
							break;
					}
				}
			}

			/// <summary>
			/// Forwards a row's change with the data object as sender, so the page needs only one
			/// subscription.
			/// </summary>
			private void rule_Changed(object sender, EventArgs e)
			{
				if (Changed != null)
					Changed(this, null);
			}
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel p_view;
		private System.Windows.Forms.Panel p_apply;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button b_help;
		private System.Windows.Forms.Button b_apply;
		private System.Windows.Forms.Button b_discard;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.GroupBox gb_Status;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label l_violated_rules;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label l_first_violated;
		private System.Windows.Forms.Panel p_Rules;
		private System.Windows.Forms.Panel p_action;
		private System.Windows.Forms.Button b_mask_all;
		private System.Windows.Forms.Button b_unmask_all;
		private System.Windows.Forms.Button b_clear_status;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button b_refresh_status;

		/// <summary>
		/// A table row with a name label, a mask checkbox and a violation label, added in the same
		/// order as the table's column descriptions. Its state lives in the child controls
		/// themselves.
		/// </summary>
		private class AgtProtocolCheckerTableRow : AgtTableRow
		{
			private AgtLabel l_name;
			private System.Windows.Forms.CheckBox cb_mask;
			private AgtLabel l_violated;

			public string RuleName
			{
				get
				{
					return l_name.Text;
				}
			}

			public string Description
			{
				get
				{
                    return description;
				}
			}

            string description = "";

			/// <summary>
			/// True while the Masked setter changes the checkbox, so only user clicks raise
			/// Changed.
			/// </summary>
			private bool ignoreCheckedStateChangedEvent = false;

			private bool firstViolated = false;

			/// <summary>
			/// Violated is read back by comparing the label colour with this value, so the colour
			/// is the stored state.
			/// </summary>
			private Color VIOLATED_COLOR = Color.Red;
			private Color NOT_VIOLATED_COLOR = Color.LightGreen;
			private string VIOLATED_STRING = "Violated";
			private string NOT_VIOLATED_STRING = "Not violated";

		    ToolTip toolTip = null;

			/// <summary>
			/// Wraps the tooltip text by inserting a newline at the first space at or after every
			/// 100th character. For example, in a 250-character text whose first space after
			/// position 100 is at 104, a newline goes in there and the search continues from 200 in
			/// the text, which is now one character longer. IndexOf returns -1 when no space
			/// follows, and the j &gt; 0 check skips the insert.
			/// </summary>
			public AgtProtocolCheckerTableRow(string name, string description)
			{
				InitializeComponents();

				l_name.Text = name;
				this.description = description;

				string tooltipText = description;
				for (int i = 100; i < tooltipText.Length; i += 100)
				{
					int j = tooltipText.IndexOf(" ", i);
					if (j > 0)
						tooltipText = tooltipText.Insert(j, "\n");
				}

                // The delays are in milliseconds, so the tip appears after 1 second and stays for
                // 15 seconds.
                toolTip = new System.Windows.Forms.ToolTip();
                toolTip.AutoPopDelay = 15000;
                toolTip.InitialDelay = 1000;
                toolTip.ReshowDelay = 500;
                toolTip.ShowAlways = true;

				// Set on the row and on each child, because WinForms shows a tooltip only for the
				// control under the cursor.
				toolTip.SetToolTip(this, tooltipText);
				toolTip.SetToolTip(l_name, tooltipText);
				toolTip.SetToolTip(cb_mask, tooltipText);
				toolTip.SetToolTip(l_violated, tooltipText);
			}

			/// <summary>
			/// The setter changes the checkbox only when the value differs, and the finally block
			/// clears the suppression flag even if the assignment throws.
			/// </summary>
			public bool Masked
			{
				get
				{
					return cb_mask.Checked;
				}
				set
				{
					if (cb_mask.Checked != value)
					{
						try
						{
							ignoreCheckedStateChangedEvent = true;
							cb_mask.Checked = value;
						}
						finally
						{
							ignoreCheckedStateChangedEvent = false;
						}
					}
				}
			}

			public bool Violated
			{
				get
				{
					return (l_violated.BackColor == VIOLATED_COLOR);
				}
				set
				{
					// The text and the colour change together; the getter relies only on the
					// colour.
					l_violated.BackColor = value ? VIOLATED_COLOR : NOT_VIOLATED_COLOR;
					l_violated.Text = value ? VIOLATED_STRING : NOT_VIOLATED_STRING;
				}
			}

			/// <summary>
			/// Stored only and not shown in the row; FirstViolatedRules and the status label read
			/// it.
			/// </summary>
			public bool FirstViolated
			{
				get
				{
					return firstViolated;
				}
				set
				{
					firstViolated = value;
				}
			}

			public event EventHandler Changed;

			private AgtLabel createLabel(string labelText)
			{
				AgtLabel lbl = new AgtLabel();
				
				// A null text becomes empty.
				if (labelText == null)
					labelText = "";

				lbl.Text = labelText;
				lbl.Font = this.Font;

				lbl.SetRequiredSize();

				lbl.Location = new Point(0,0);

				return lbl;
			}

			/// <summary>
			/// Sets the height to the font height, turns off the third state and routes every state
			/// change through cb_CheckStateChanged.
			/// </summary>
			private System.Windows.Forms.CheckBox createCheckBox(string text, CheckState state)
			{
				System.Windows.Forms.CheckBox cb = new System.Windows.Forms.CheckBox();
				
				if (text == null)
					text = "";

				cb.Text = text;
				cb.Font = this.Font;
				cb.Height = this.Font.Height;

				cb.Location = new Point(0,0);

				cb.CheckAlign = ContentAlignment.MiddleCenter;
				cb.ThreeState = false;
				cb.CheckState = state;

				cb.CheckStateChanged += new EventHandler(cb_CheckStateChanged);

				return cb;
			}

			private void InitializeComponents()
			{
				l_name = createLabel("");
				cb_mask = createCheckBox("", CheckState.Unchecked);
				l_violated = createLabel(NOT_VIOLATED_STRING);
				l_violated.BackColor = NOT_VIOLATED_COLOR;

				this.Controls.Add(l_name);
				this.Controls.Add(cb_mask);
				this.Controls.Add(l_violated);
			}

			/// <summary>
			/// Raises Changed only for changes not made through the Masked setter.
			/// </summary>
			private void cb_CheckStateChanged(object sender, EventArgs e)
			{
				if (Changed != null && !ignoreCheckedStateChangedEvent)
					Changed(this, null);
			}
		}

		private ExerciserTest _testfather = null;

		/// <summary>
		/// InitializeComponent must run before ChangedStatus is set, because that setter enables or
		/// disables b_apply.
		/// </summary>
		public ProtocolCheckerDisplay(ExerciserTest test)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
			helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/Protocol_Checker.htm");
			helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

			protocolCheckerData.Changed += new EventHandler(protocolCheckerData_Changed);

			// Attach this class to the AgtExerciser object
			_testfather = test;
            test.modeStatusChanged += new ExerciserTest.modeStatusChangedHandler(testFatherModeChangedHandler);
            
            ChangedStatus = false;

			try
			{
				// Default widths; a valid registry entry replaces them.
				savedColumnWidths = new int[] {190, 40, 80};

                RegistryKey key = Registry.CurrentUser.OpenSubKey(HelperFunctions.RegKeyName, false);

				if (key != null)
				{
					XmlDocument doc = new XmlDocument();
					// A missing registry value yields "", and LoadXml throws on it, so the default
					// widths stay.
					doc.LoadXml(key.GetValue("ProtocolChecker", "").ToString());

					if (doc.GetElementsByTagName("ColumnWidths").Count > 0
						&& doc.GetElementsByTagName("ColumnWidths")[0].InnerText != "")
					{
						ArrayList al = new ArrayList();
						// The stored form is comma-separated, such as "190,40,80", which gives
						// {190, 40, 80}.
						al.AddRange(Regex.Split(doc.GetElementsByTagName("ColumnWidths")[0].InnerText, ","));

						// If int.Parse throws partway through, the catch below keeps this new
						// array with the entries parsed so far and zeros after them.
						savedColumnWidths = new int[al.Count];
						for (int i = 0; i < savedColumnWidths.Length; i++)
						{
							savedColumnWidths[i] = int.Parse(al[i].ToString());
						}
					}
				}
			} 
			catch (Exception)
			{
				// yeah whatever, doesn't matter at all
			}
		}

		/// <summary>
		/// Stores the current column widths as
		/// &lt;ProtocolChecker&gt;&lt;ColumnWidths&gt;a,b,c&lt;/ColumnWidths&gt;&lt;/ProtocolChecker&gt;
		/// under the current user's key, creating the key if it is missing. Nothing is written if
		/// the table was never built.
		/// </summary>
		private void saveSettingsToRegistry()
		{
			// Write the data to the registry
			XmlDocument doc = new XmlDocument();

			XmlElement ptr = doc.CreateElement("ColumnWidths");

			if (agtTable == null)
				return;

            int i = 0;
			for (i = 0; i < agtTable.ColumnList.Length; i++)
			{
				ptr.InnerText += Convert.ToString(agtTable.ColumnList[i].ColumnWidth);
				if (i < agtTable.ColumnList.Length - 1)
					ptr.InnerText += ",";
			}

			XmlElement ptr2 = doc.CreateElement("ProtocolChecker");
			ptr2.AppendChild(ptr);
			doc.AppendChild(ptr2);

			MemoryStream outstream = new MemoryStream();
			doc.Save(outstream);

            RegistryKey key = Registry.CurrentUser.OpenSubKey(HelperFunctions.RegKeyName, true);

			if (key == null)
				key = Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName);

            // The saved XML stream is turned into a string with ASCII before it is stored.
            key.SetValue("ProtocolChecker", 
				ASCIIEncoding.ASCII.GetString(outstream.ToArray()));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Runs before the components and the base control are disposed, so the column widths
			// are read while the table still exists.
			saveSettingsToRegistry();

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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof(ProtocolCheckerDisplay));
			this.p_apply = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.b_help = new System.Windows.Forms.Button();
			this.b_apply = new System.Windows.Forms.Button();
			this.b_discard = new System.Windows.Forms.Button();
			this.p_view = new System.Windows.Forms.Panel();
			this.p_Rules = new System.Windows.Forms.Panel();
			this.p_action = new System.Windows.Forms.Panel();
			this.b_mask_all = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.b_unmask_all = new System.Windows.Forms.Button();
			this.b_clear_status = new System.Windows.Forms.Button();
			this.gb_Status = new System.Windows.Forms.GroupBox();
			this.l_first_violated = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.l_violated_rules = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.b_refresh_status = new System.Windows.Forms.Button();
			this.p_apply.SuspendLayout();
			this.panel1.SuspendLayout();
			this.p_view.SuspendLayout();
			this.p_action.SuspendLayout();
			this.gb_Status.SuspendLayout();
			this.SuspendLayout();
			// 
			// p_apply
			// 
			this.p_apply.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.p_apply.Controls.Add(this.panel1);
			this.p_apply.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.p_apply.Location = new System.Drawing.Point(0, 552);
			this.p_apply.Name = "p_apply";
			this.p_apply.Size = new System.Drawing.Size(736, 32);
			this.p_apply.TabIndex = 6;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.b_help);
			this.panel1.Controls.Add(this.b_apply);
			this.panel1.Controls.Add(this.b_discard);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(462, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(272, 30);
			this.panel1.TabIndex = 4;
			// 
			// b_help
			// 
			this.b_help.Location = new System.Drawing.Point(176, 4);
			this.b_help.Name = "b_help";
			this.b_help.Size = new System.Drawing.Size(80, 23);
			this.b_help.TabIndex = 2;
			this.b_help.Text = "Help";
			this.b_help.Click += new System.EventHandler(this.b_help_Click);
			// 
			// b_apply
			// 
			this.b_apply.Location = new System.Drawing.Point(0, 4);
			this.b_apply.Name = "b_apply";
			this.b_apply.Size = new System.Drawing.Size(80, 23);
			this.b_apply.TabIndex = 1;
			this.b_apply.Text = "Apply";
			this.b_apply.Click += new System.EventHandler(this.b_apply_Click);
			// 
			// b_discard
			// 
			this.b_discard.Location = new System.Drawing.Point(88, 4);
			this.b_discard.Name = "b_discard";
			this.b_discard.Size = new System.Drawing.Size(80, 23);
			this.b_discard.TabIndex = 2;
			this.b_discard.Text = "Cancel";
			this.b_discard.Click += new System.EventHandler(this.b_discard_Click);
			// 
			// p_view
			// 
			this.p_view.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.p_view.Controls.Add(this.p_Rules);
			this.p_view.Controls.Add(this.p_action);
			this.p_view.Controls.Add(this.gb_Status);
			this.p_view.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_view.Location = new System.Drawing.Point(0, 0);
			this.p_view.Name = "p_view";
			this.p_view.Size = new System.Drawing.Size(736, 552);
			this.p_view.TabIndex = 5;
			// 
			// p_Rules
			// 
			this.p_Rules.AutoScroll = true;
			this.p_Rules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_Rules.Location = new System.Drawing.Point(48, 80);
			this.p_Rules.Name = "p_Rules";
			this.p_Rules.Size = new System.Drawing.Size(686, 470);
			this.p_Rules.TabIndex = 0;
			// 
			// p_action
			// 
			this.p_action.Controls.Add(this.b_refresh_status);
			this.p_action.Controls.Add(this.b_mask_all);
			this.p_action.Controls.Add(this.b_unmask_all);
			this.p_action.Controls.Add(this.b_clear_status);
			this.p_action.Dock = System.Windows.Forms.DockStyle.Left;
			this.p_action.Location = new System.Drawing.Point(0, 80);
			this.p_action.Name = "p_action";
			this.p_action.Size = new System.Drawing.Size(48, 470);
			this.p_action.TabIndex = 2;
			// 
			// b_mask_all
			// 
			this.b_mask_all.ImageIndex = 1;
			this.b_mask_all.ImageList = this.imageList1;
			this.b_mask_all.Location = new System.Drawing.Point(8, 8);
			this.b_mask_all.Name = "b_mask_all";
			this.b_mask_all.Size = new System.Drawing.Size(32, 32);
			this.b_mask_all.TabIndex = 12;
			this.toolTip1.SetToolTip(this.b_mask_all, "Mask All");
			this.b_mask_all.Click += new System.EventHandler(this.b_mask_all_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(20, 20);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// b_unmask_all
			// 
			this.b_unmask_all.ImageIndex = 2;
			this.b_unmask_all.ImageList = this.imageList1;
			this.b_unmask_all.Location = new System.Drawing.Point(8, 48);
			this.b_unmask_all.Name = "b_unmask_all";
			this.b_unmask_all.Size = new System.Drawing.Size(32, 32);
			this.b_unmask_all.TabIndex = 12;
			this.toolTip1.SetToolTip(this.b_unmask_all, "Unmask All");
			this.b_unmask_all.Click += new System.EventHandler(this.b_unmask_all_Click);
			// 
			// b_clear_status
			// 
			this.b_clear_status.ImageIndex = 0;
			this.b_clear_status.ImageList = this.imageList1;
			this.b_clear_status.Location = new System.Drawing.Point(8, 88);
			this.b_clear_status.Name = "b_clear_status";
			this.b_clear_status.Size = new System.Drawing.Size(32, 32);
			this.b_clear_status.TabIndex = 12;
			this.toolTip1.SetToolTip(this.b_clear_status, "Clear Status");
			this.b_clear_status.Click += new System.EventHandler(this.b_clear_status_Click);
			// 
			// gb_Status
			// 
			this.gb_Status.Controls.Add(this.l_first_violated);
			this.gb_Status.Controls.Add(this.label3);
			this.gb_Status.Controls.Add(this.l_violated_rules);
			this.gb_Status.Controls.Add(this.label1);
			this.gb_Status.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_Status.Location = new System.Drawing.Point(0, 0);
			this.gb_Status.Name = "gb_Status";
			this.gb_Status.Size = new System.Drawing.Size(734, 80);
			this.gb_Status.TabIndex = 0;
			this.gb_Status.TabStop = false;
			this.gb_Status.Text = "Status";
			// 
			// l_first_violated
			// 
			this.l_first_violated.AutoSize = true;
			this.l_first_violated.Location = new System.Drawing.Point(104, 48);
			this.l_first_violated.Name = "l_first_violated";
			this.l_first_violated.Size = new System.Drawing.Size(40, 16);
			this.l_first_violated.TabIndex = 3;
			this.l_first_violated.Text = "x None";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "First violated:";
			// 
			// l_violated_rules
			// 
			this.l_violated_rules.AutoSize = true;
			this.l_violated_rules.Location = new System.Drawing.Point(104, 24);
			this.l_violated_rules.Name = "l_violated_rules";
			this.l_violated_rules.Size = new System.Drawing.Size(40, 16);
			this.l_violated_rules.TabIndex = 1;
			this.l_violated_rules.Text = "x None";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Violated Rules:";
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// b_refresh_status
			// 
			this.b_refresh_status.ImageIndex = 3;
			this.b_refresh_status.ImageList = this.imageList1;
			this.b_refresh_status.Location = new System.Drawing.Point(8, 128);
			this.b_refresh_status.Name = "b_refresh_status";
			this.b_refresh_status.Size = new System.Drawing.Size(32, 32);
			this.b_refresh_status.TabIndex = 13;
			this.toolTip1.SetToolTip(this.b_refresh_status, "Refresh Status");
			this.b_refresh_status.Click += new System.EventHandler(this.b_refresh_status_Click);
			// 
			// ProtocolCheckerDisplay
			// 
			this.Controls.Add(this.p_view);
			this.Controls.Add(this.p_apply);
			this.Name = "ProtocolCheckerDisplay";
			this.Size = new System.Drawing.Size(736, 584);
			this.p_apply.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.p_view.ResumeLayout(false);
			this.p_action.ResumeLayout(false);
			this.gb_Status.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public ExerciserTest TestFather
		{
			get
			{
				return _testfather;
			}
		}

		public object[] getFriendInformation(object[] request)
		{
			return null;
		}

		public void unregisterCallbacksFromExerciser()
		{
		}

        public static string PAGE_NAME = "Protocol Checker";

		public string PageName
		{
			get
			{
				return PAGE_NAME;
			}
		}

        public ExerciserTest.TEST_PAGE PageID
		{
			get
			{
				return ExerciserTest.TEST_PAGE.TEST_PAGE_PROTOCOL_CHECKER;
			}
		}

		
		public MainWindow.MenuItemTransporter[] getMenuItems()
		{
			return new MainWindow.MenuItemTransporter[0];
		}

		public Crownwood.DotNetMagic.Controls.Command.CommandBase[] getToolBarButtons()
		{
			return null;
		}

		#region ProtocolCheckerData

		/// <summary>
		/// updatingDisplay stops updateDisplay from re-entering itself; ignoreChangedEvent makes
		/// the exerciser status callback return early while Apply is running.
		/// </summary>
		private bool updatingDisplay = false;
		private bool ignoreChangedEvent = false;

		private bool _changed = false;
		/// <summary>
		/// Every assignment also enables or disables the Apply button, so the button always matches
		/// the dirty state.
		/// </summary>
		private bool ChangedStatus
		{
			get
			{
				return _changed;
			}
			set
			{
				_changed = value;
				b_apply.Enabled = _changed;
			}
		}

	    AgtTable agtTable = null;
	    AgtTableHeaderRow agtTableHeaderRow = null;
        /// <summary>
        /// The edited rows; the table shows these row objects directly.
        /// </summary>
        ProtocolCheckerData protocolCheckerData = new ProtocolCheckerData();
        /// <summary>
        /// Snapshot taken at the last Apply or refresh; Cancel copies it back.
        /// </summary>
        ProtocolCheckerData protocolCheckerData_copy = new ProtocolCheckerData();
        /// <summary>
        /// Consumed by updateDisplay and then set to null, so on each later rebuild the current
        /// widths are captured before the columns are reset and restored after the rows are added.
        /// </summary>
        private int[] savedColumnWidths = null;

		private static EPCIEProtRule[] _allRules = null;

        /// <summary>
        /// Every value of the rule enum, fetched once and cached.
        /// </summary>
        public static EPCIEProtRule[] AllRules
        {
            get
            {
                if (_allRules == null)
                {
                    _allRules = (EPCIEProtRule[])
                        System.Enum.GetValues(typeof(EPCIEProtRule));
                }

                return _allRules;
            }
        }

		#endregion

		/// <summary>
		/// Rebuilds the whole table on each call: it creates the table once, captures the widths,
		/// resets the columns, clears the rows, replaces the header, adds the current rows and
		/// restores the widths. Exceptions raised while building are swallowed, and the status
		/// labels are set before the build starts.
		/// </summary>
		private void updateDisplay()
		{
			if (updatingDisplay)
				return;

			updatingDisplay = true;
			this.SuspendLayout();

			l_violated_rules.Text = protocolCheckerData.ViolatedRules();
			l_first_violated.Text = protocolCheckerData.FirstViolatedRules();

			try
			{
				try
				{
					if (agtTable == null)
					{
						agtTable = new AgtTable();
						agtTable.BackColor = System.Drawing.Color.White;
						agtTable.Location = new Point(0,0);
						agtTable.Dock = DockStyle.Fill;
						agtTable.AutoLayout = true;

						agtTable.ColumnDescriptions.AddRange(new string[]
						{
							"Rule Name",
							"Enabled",
							"Violation"
						});

						p_Rules.Controls.Add(agtTable);
					}

					// Empty after a previous build, so the current widths are saved here and
					// survive the column reset below.
					if (savedColumnWidths == null || savedColumnWidths.Length == 0)
					{
						savedColumnWidths = new int[agtTable.ColumnList.Length];

						for (int i = 0; i < agtTable.ColumnList.Length; i++)
						{
							savedColumnWidths[i] = agtTable.ColumnList[i].ColumnWidth;
						}
					}

					agtTable.ColumnDescriptions.Clear();

					agtTable.ColumnDescriptions.AddRange(new string[]
						{
							"Rule Name",
							"Enabled",
							"Violation"
						});

					// Row objects can change identity after CopyTo or a read from the device, so
					// the rows are cleared and added again on every call.
					agtTable.Clear(false);

					if (agtTableHeaderRow != null && !agtTableHeaderRow.IsDisposed)
					{
						p_view.Controls.Remove(agtTableHeaderRow);
						agtTableHeaderRow.Dispose();
					}

					agtTableHeaderRow = new AgtTableHeaderRow();

					agtTableHeaderRow.Location = new Point(0,0);
					agtTableHeaderRow.BackColor = Color.White;

					agtTableHeaderRow.Size = new Size(
						agtTable.Width, agtTableHeaderRow.Height);
	                agtTableHeaderRow.Dock = DockStyle.Top;

					agtTable.Controls.Add(agtTableHeaderRow);

                    agtTable.SuspendLayout();
                    agtTableHeaderRow.SuspendLayout();

                    for (int i = 0; i < protocolCheckerData.Rules.Length;
                        i++)
                    {
                        AgtProtocolCheckerTableRow ptr = protocolCheckerData.Rules[i];
                        agtTable.Controls.Add(ptr);
                    }

                    // For example, with saved widths {190, 40, 80}, a column whose width differs
                    // is set to its saved value; the loop stops at the shorter of the two lengths.
                    if (savedColumnWidths != null && savedColumnWidths.Length > 0)
                    {
                        for (int i = 0; i < savedColumnWidths.Length && i < agtTable.ColumnList.Length; i++)
                        {
                            if (agtTable.ColumnList[i].ColumnWidth != savedColumnWidths[i])
                            {
                                agtTable.ColumnWidthSet(i, savedColumnWidths[i]);
                            }
                        }

                        savedColumnWidths = null;
                    }
                    else
                        agtTable.SetRequiredColumnWidths();

                    agtTable.UpdateRows();
				}
				catch (Exception)
				{
				}
			}
			finally
			{
                agtTableHeaderRow.ResumeLayout(true);
                agtTable.ResumeLayout(true);
				this.ResumeLayout(true);
			}

			updatingDisplay = false;
		}

		/// <summary>
		/// Restores the snapshot taken at the last Apply or refresh. Rows are recreated, so the table must be
		/// rebuilt.
		/// </summary>
		private void b_discard_Click(object sender, System.EventArgs e)
        {
            // CopyTo keeps the protocolCheckerData object, so the page's Changed subscription
            // stays; the new rows make the table rebuild necessary.
            protocolCheckerData_copy.CopyTo(ref protocolCheckerData);
            ChangedStatus = false;
            updateDisplay();
        }

		/// <summary>
		/// The order matters: masks are written first, and on failure the method returns before the
		/// status is cleared or the snapshot taken, leaving Apply enabled. Only after a successful
		/// write is the status cleared and the state copied into the snapshot, and only then is the
		/// page marked clean.
		/// </summary>
		private void b_apply_Click(object sender, System.EventArgs e)
		{
			try
			{
				ignoreChangedEvent = true;
                // When offline the exerciser is null, so WriteToHardware returns without a failure
                // and Apply continues with the snapshot.
                protocolCheckerData.WriteToHardware(TestFather.Exerciser, TestFather.PortHandle);
				if (protocolCheckerData.lastWriteFailed)
					return;
				protocolCheckerData.ClearStatus(TestFather.Exerciser, TestFather.PortHandle);
                protocolCheckerData.CopyTo(ref protocolCheckerData_copy);
				// Processes queued window messages while ignoreChangedEvent is still true.
				Application.DoEvents();
				updateDisplay();
				ChangedStatus = false;
			}
			finally
			{
				ignoreChangedEvent = false;
			}
		}

		public bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode)
		{
			return true;
		}

		public bool applyChangesNeeded()
		{
			return (ChangedStatus == true);
		}

		/// <summary>
		/// Returns true when there is nothing to apply, or when the user chose to apply or discard;
		/// any other dialog result returns false.
		/// </summary>
		public bool applyChanges()
		{
			if (ChangedStatus == true)
			{
				
				switch (UniDialogs.showApplyDialog())
				{
				case DialogResult.Yes:
					b_apply_Click(null, null);
					return true;
							
				case DialogResult.No:
					b_discard_Click(null, null);
					return true;
				}
				return false;
			}
			return true;
		}

		public void InvalidateContent()
		{
			updateDisplay();
		}

		public void updateSaveControl(ref SaveControl savecontrol)
		{
			savecontrol.AddSaveItem(SaveControl.SAVEITEMS.PROTOCOL_CHECKER_SETUP, false);
		}

        public string getContentAsXML(SaveControl.SAVEITEMS[] itemstosave)
        {
            if (!SaveControl.checkForItemInList(itemstosave, SaveControl.SAVEITEMS.PROTOCOL_CHECKER_SETUP))
                return "";

            StringBuilder xmlstr = new StringBuilder();

            // The wrapper's end tag is where ReadFromXML stops reading.
            xmlstr.Append("<ProtocolCheckerSetup>\n");

            xmlstr.Append(protocolCheckerData.WriteToXML());

            xmlstr.Append("</ProtocolCheckerSetup>");

            return xmlstr.ToString();
        }

		/// <summary>
		/// Marks the loaded rules as changed and applies them at once, which writes them to the
		/// device when an exerciser is present.
		/// </summary>
		public void setContentFromXML(XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload)
		{
            protocolCheckerData.ReadFromXML(reader, itemstoload);

            ChangedStatus = true;
            
            b_apply_Click(this, new EventArgs());
		}

		private void b_help_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this,
				helpProvider1.HelpNamespace,
				helpProvider1.GetHelpNavigator(this),
				helpProvider1.GetHelpKeyword(this));
		}

		public void CopyToClipBoard()
		{
		}

		public void PasteFromClipBoard(string content)
		{
		}

		private void b_mask_all_Click(object sender, System.EventArgs e)
		{
            protocolCheckerData.MaskAll();
		}

		private void b_unmask_all_Click(object sender, System.EventArgs e)
		{
            protocolCheckerData.UnmaskAll();
		}

		/// <summary>
		/// Only clears while an exerciser is bound (online), then rereads status so the table reflects the
		/// cleared state.
		/// </summary>
		private void b_clear_status_Click(object sender, System.EventArgs e)
		{
			if (TestFather.TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
            {
                protocolCheckerData.ClearStatus(TestFather.Exerciser,
                    TestFather.PortHandle);
                // Reads the rules back from the device and refreshes the snapshot and the table.
                b_refresh_status_Click(this, new EventArgs());
            }
		}

		#region Copy Paste Regions
		public bool SupportsCopy
		{
			get
			{
				return false;
			}
		}

		public bool SupportsPaste
		{
			get
			{
				return false;
			}
		}

		#endregion

        private void protocolCheckerData_Changed(object sender, EventArgs e)
        {
            ChangedStatus = true;
        }

		/// <summary>
		/// Applies the device's bitmasks to the rows by index and updates the status labels. The
		/// lock serialises overlapping callbacks. Setting the masks this way raises no row events,
		/// so the page stays clean.
		/// </summary>
		private void Exerciser_ProtErrInternalGUIStatusChanged(int portHandle,
			int firstError, int accuError, int mask)
		{
			if (ignoreChangedEvent)
				return;

			lock (this)
			{
				protocolCheckerData.FirstError = firstError;
				protocolCheckerData.AccuError = accuError;
				protocolCheckerData.Mask = mask;

				l_violated_rules.Text = protocolCheckerData.ViolatedRules();
				l_first_violated.Text = protocolCheckerData.FirstViolatedRules();
			}

		}

		/// <summary>
		/// AddRule raises no Changed events, so a refresh does not dirty the page; the snapshot is
		/// updated to match what was read.
		/// </summary>
		private void b_refresh_status_Click(object sender, System.EventArgs e)
		{
			protocolCheckerData.ReadFromHardware(TestFather.Exerciser, TestFather.PortHandle);
			protocolCheckerData.CopyTo(ref protocolCheckerData_copy);
			updateDisplay();
		}

		private void testFatherModeChangedHandler(
            ExerciserTest sender, ExerciserTest.TEST_MODES newmode)
        {
			// Going online reads the rules and their status back from the device.
			if (newmode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
			{
				TestFather.ProgressF.nextStep("Reading Protocol Checker Settings From Hardware");
				b_refresh_status_Click(this, new EventArgs());
				// A read from the device has just replaced the rows, so any earlier unsaved edits
				// are gone and the page is marked clean.
				ChangedStatus = false;
			}
        }

		private AgtPCIEExerciser _exerciser = null;

		/// <summary>
		/// Moves the status event subscription from the previous exerciser to the new one.
		/// </summary>
		public AgtPCIEExerciser Exerciser
		{
			// Unsubscribes from the previous exerciser before subscribing to the new one, so only
			// one source drives the status callback; null detaches it.
			set
			{
				if (_exerciser != null)
					_exerciser.ProtErrInternalGUIStatusChanged -= Exerciser_ProtErrInternalGUIStatusChanged;
				_exerciser = value;
				if (_exerciser != null)
					_exerciser.ProtErrInternalGUIStatusChanged += Exerciser_ProtErrInternalGUIStatusChanged;
			}
		}
    }
}
