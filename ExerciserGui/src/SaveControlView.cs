/*
 * Shows a SaveControl as a tree of checkboxes, one node per group with a child per item, and keeps
 * tree and model in step. super_save_control must be set, then initDisplay builds the nodes and
 * updateDisplay copies the model's states onto them. A click on any checkbox is forwarded to the
 * model as an item or group change, after which updateDisplay redraws everything, including states
 * changed by dependency propagation. The arrays groups, group_nodes, items and item_nodes share
 * indices, which is how a sender checkbox is traced back to its model entry.
 */
using System;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// This class draws the GUI controls of a SaveControl instance. You will have to
	/// set "super_save_control" to a valid SaveControl class instance and then invoke
	/// "initDisplay () and updateDisplay ()".
	/// </summary>
	public class SaveControlView : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		#region Display variables
		private Agilent.BRARENIA.SPT.Widgets.AgtTreeView agtTreeView1;
		private System.Windows.Forms.Panel panel2;
		#endregion

		/// <summary>
		/// groups[i] is the model group shown by group_nodes[i].
		/// </summary>
		private SaveControl.SAVEITEMGROUPS[] groups = null;
		private Agilent.BRARENIA.SPT.Widgets.AgtTreeViewNode[] group_nodes = null;
		/// <summary>
		/// items[i][j] is the item shown by item_nodes[i][j]; these arrays stay null until
		/// initDisplay runs.
		/// </summary>
		private SaveControl.SAVEITEMS[][] items = null;
		private Agilent.BRARENIA.SPT.Widgets.AgtTreeViewNode[][] item_nodes = null;
		
		public SaveControl super_save_control = null;
		/// <summary>
		/// Set during updateDisplay so the CheckStateChanged events raised by its own assignments
		/// are not sent back to the model.
		/// </summary>
		bool updating_display = false;
		public SaveControlView()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.agtTreeView1 = new Agilent.BRARENIA.SPT.Widgets.AgtTreeView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// agtTreeView1
			// 
			this.agtTreeView1.AutoScroll = true;
			this.agtTreeView1.BackColor = System.Drawing.SystemColors.Window;
			this.agtTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.agtTreeView1.Name = "agtTreeView1";
			this.agtTreeView1.Size = new System.Drawing.Size(308, 252);
			this.agtTreeView1.SortView = true;
			this.agtTreeView1.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.agtTreeView1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(312, 256);
			this.panel2.TabIndex = 5;
			// 
			// SaveControlView
			// 
			this.Controls.Add(this.panel2);
			this.Name = "SaveControlView";
			this.Size = new System.Drawing.Size(312, 256);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Needs super_save_control set. Groups with one item or none start collapsed. Items added
		/// to the model later are not shown until this runs again, because updateDisplay only walks
		/// the stored arrays.
		/// </summary>
		public void initDisplay ()
		{
			agtTreeView1.Clear();
			groups = super_save_control.getAllSaveItemGroups();
			group_nodes = new Agilent.BRARENIA.SPT.Widgets.AgtTreeViewNode[groups.Length];
			items = new SaveControl.SAVEITEMS[groups.Length][];
			item_nodes = new Agilent.BRARENIA.SPT.Widgets.AgtTreeViewNode[groups.Length][];
			for (int i = 0; i < group_nodes.Length; i++)
			{
				CheckBox t = new CheckBox();
				t.Width = 200;
				t.Height = 16;
				t.CheckStateChanged +=new EventHandler(CheckBoxCheckStateChanged);
				t.Text = SaveControl.getNameForGroup(groups[i]);
				group_nodes[i] = new Agilent.BRARENIA.SPT.Widgets.AgtTreeViewNode(t);
				agtTreeView1.Add(group_nodes[i]);
			}
			for (int i = 0; i < groups.Length; i++)
			{
				items[i] = super_save_control.getAllSaveItemsForGroup(groups[i]);
				if (items[i].Length <= 1)
				{
					group_nodes[i].Expanded = false;
				}
				else
				{
					group_nodes[i].Expanded = true;
				}
				item_nodes[i] = new Agilent.BRARENIA.SPT.Widgets.AgtTreeViewNode[items[i].Length];
				for (int j = 0; j < item_nodes[i].Length; j++)
				{
					CheckBox t = new CheckBox();
					t.Width = 200;
					t.Height = 16;
					t.CheckStateChanged +=new EventHandler(CheckBoxCheckStateChanged);
					t.Text = SaveControl.getNameForSaveItem(items[i][j]);
					item_nodes[i][j] = new Agilent.BRARENIA.SPT.Widgets.AgtTreeViewNode(t);
					group_nodes[i].Add(item_nodes[i][j]);
				}
			}
		}
		/// <summary>
		/// Searches item checkboxes first, then group checkboxes, sends the sender's Checked value
		/// to the model for the matching entry and redraws.
		/// </summary>
		private void CheckBoxCheckStateChanged(object sender,System.EventArgs e)
		{
			if (updating_display) return;
			for (int i = 0; i < item_nodes.Length; i++)
			{
				for (int j = 0; j < item_nodes[i].Length;j++)
				{
					if (item_nodes[i][j].InnerControl == sender)
					{
						super_save_control.setSaveItemChecked (items[i][j] , ((CheckBox)sender).Checked);
						updateDisplay();
						return;
					}
				}
			}

			for (int i = 0; i < group_nodes.Length; i++)
			{
					if (group_nodes[i].InnerControl == sender)
					{
						super_save_control.setSaveGroupChecked (groups[i] , ((CheckBox)sender).Checked);
						updateDisplay();
						return;
					}
			}
		}
		/// <summary>
		/// An item with a checked dependent is disabled, and its group box too when that dependent
		/// is in another group. Group state follows the checked count: 3 items with 1 checked give
		/// Indeterminate, and a group with no items gives Checked because 0 equals its length.
		/// </summary>
		public void updateDisplay ()
		{
			updating_display = true;
			for (int i = 0; i < item_nodes.Length; i++)
			{
				((CheckBox)group_nodes[i].InnerControl).Enabled = true;
				int enable_count = 0;
				for (int j = 0; j < item_nodes[i].Length;j++)
				{
					if (super_save_control.getSaveItemChecked (items[i][j]))
					{
						((CheckBox)item_nodes[i][j].InnerControl).Checked = true;
						enable_count++;
					}
					else
					{
						((CheckBox)item_nodes[i][j].InnerControl).Checked = false;
					}

					SaveControl.SAVEITEMS[] dependent_items = 
						super_save_control.getItemsThisItemIsDependencyOf_Currently (items[i][j]);
					if (dependent_items.Length > 0)
					{
						((CheckBox)item_nodes[i][j].InnerControl).Enabled = false;
						foreach (SaveControl.SAVEITEMS item in dependent_items)
						{
							if (SaveControl.getGroupForSaveItem(item) != groups[i])
							{
								((CheckBox)group_nodes[i].InnerControl).Enabled = false;
							}
						}
					}
					else
					{
						((CheckBox)item_nodes[i][j].InnerControl).Enabled = true;
					}
				}

				if (enable_count == item_nodes[i].Length)
				{
					((CheckBox)group_nodes[i].InnerControl).CheckState = CheckState.Checked;
				}
				else if (enable_count == 0)
				{
					((CheckBox)group_nodes[i].InnerControl).CheckState = CheckState.Unchecked;
				}
				else
				{
					((CheckBox)group_nodes[i].InnerControl).CheckState = CheckState.Indeterminate;
				}
			}
			updating_display = false;
		}
		/// <summary>
		/// Runs the view alone in a form with a model of five items, two of them checked and
		/// without dependencies.
		/// </summary>
		[STAThread]
		static void Main ()
		{
			SaveControlView formx = new SaveControlView();
			SaveControl sc1 = new SaveControl ();
			formx.super_save_control = sc1;
			sc1.AddSaveItem (SaveControl.SAVEITEMS.CONFIGSPACE_SETUP, true);
			sc1.AddSaveItem (SaveControl.SAVEITEMS.BLOCK_MEMORY_HWA_SETUP, true);
			sc1.AddSaveItem (SaveControl.SAVEITEMS.BLOCK_MEMORY_HWB_SETUP, false);
			sc1.AddSaveItem (SaveControl.SAVEITEMS.BLOCK_MEMORY_HWC_SETUP, false);
			sc1.AddSaveItem (SaveControl.SAVEITEMS.SEND_IMMEDIATE_SETUP, false);
			// initDisplay must come before updateDisplay, which indexes the arrays it creates.
			formx.initDisplay ();
			formx.updateDisplay ();
			formx.Dock = DockStyle.Fill;
			Form t = new Form();
			t.Controls.Add(formx);
			Application.Run(t);
		}
	}
}
