/*
 * Keeps the model behind a save dialog: a list of save items, each with a checked flag and
 * references to the items it depends on, plus static tables that map each item to a display name
 * and a group. Items enter through AddSaveItem or through AddDependency, which adds a missing
 * dependency with the parent's checked state. The add and check methods end by calling
 * makeValidChecked, which turns on every unchecked dependency of a checked item until nothing
 * changes, so a checked item cannot leave its dependencies unchecked. Query methods return new
 * arrays built from the list in insertion order, which SaveControlView uses to build and refresh
 * its tree.
 */
using System;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// This class describes a control for configuration of saveing. You can configure
	/// what should be saved to a file. There are several items that can be saved. These 
	/// items might depend on others (e.g. need them to be saved to make sense). This control
	/// will display all dependencies and the user can choose what to save.
    /// This class contains the logic while the SaveControlView draws the GUI controls.
	/// </summary>
	public class SaveControl
	{
		#region Static Helper methods
		/// <summary>
		/// TCVCMAPPING_SETUP is reached only through the default branches of the switches below, so
		/// a new item without its own case lands in the mapping group.
		/// </summary>
		public enum SAVEITEMGROUPS
		{
			GENERAL_SETUP, ERROR_SETUP, TCVCMAPPING_SETUP, DECODER_SETUP, CONFIGSPACE_SETUP,
            BLOCK_MEMORY_SETUP, SEND_IMMEDIATE_SETUP, COMPLETION_SETUP, MEMORY_SETUP,
            PROTOCOL_CHECKER_SETUP
		}
		/// <summary>
		/// Several items can share one group: the three BLOCK_MEMORY_HW*_SETUP items map to
		/// BLOCK_MEMORY_SETUP and both completion queues map to COMPLETION_SETUP.
		/// </summary>
		public enum SAVEITEMS
		{
			GENERAL_SETUP, TCVCMAPPING_SETUP, DECODER_SETUP, CONFIGSPACE_SETUP,
			BLOCK_MEMORY_HWA_SETUP, BLOCK_MEMORY_HWB_SETUP, BLOCK_MEMORY_HWC_SETUP,
			SEND_IMMEDIATE_SETUP, COMPLETION_QUEUE_0, COMPLETION_QUEUE_1, ERROR_SETUP, MEMORY_SETUP,
            PROTOCOL_CHECKER_SETUP
		}
		/// <summary>
		/// Lists each SAVEITEMS member in declaration order; a new enum member must be added here
		/// by hand to appear in it.
		/// </summary>
		public static SAVEITEMS[] ALL_SAVEITEMS = 
		{ 
			SAVEITEMS.GENERAL_SETUP, 
			SAVEITEMS.TCVCMAPPING_SETUP, 
			SAVEITEMS.DECODER_SETUP, 
			SAVEITEMS.CONFIGSPACE_SETUP, 
			SAVEITEMS.BLOCK_MEMORY_HWA_SETUP, 
			SAVEITEMS.BLOCK_MEMORY_HWB_SETUP, 
			SAVEITEMS.BLOCK_MEMORY_HWC_SETUP, 
			SAVEITEMS.SEND_IMMEDIATE_SETUP, 
			SAVEITEMS.COMPLETION_QUEUE_0, 
			SAVEITEMS.COMPLETION_QUEUE_1, 
            SAVEITEMS.ERROR_SETUP, 
			SAVEITEMS.MEMORY_SETUP,
            SAVEITEMS.PROTOCOL_CHECKER_SETUP
		};
		/// <summary>
		/// Single-page items take the page name of their display class, while block lines,
		/// completion queues and send-immediate get fixed text; TCVCMAPPING_SETUP falls to the
		/// default and gets the mapping page name.
		/// </summary>
		public static string getNameForSaveItem (SAVEITEMS type)
		{
			switch (type)
			{
				case SAVEITEMS.COMPLETION_QUEUE_0: return "Completerlines of Queue 0";
				case SAVEITEMS.COMPLETION_QUEUE_1: return "Completerlines of Queue 1";
				case SAVEITEMS.CONFIGSPACE_SETUP: return ConfigSpaceDisplay.PAGE_NAME;
				case SAVEITEMS.DECODER_SETUP: return DecoderDisplay.PAGE_NAME;
				case SAVEITEMS.GENERAL_SETUP: return GeneralDisplay.PAGE_NAME;
                case SAVEITEMS.ERROR_SETUP: return ErrorDisplay.PAGE_NAME;
				case SAVEITEMS.MEMORY_SETUP: return MemoryDisplay.PAGE_NAME;
				case SAVEITEMS.BLOCK_MEMORY_HWA_SETUP: return "Blocklines of Hardware Channel A";
				case SAVEITEMS.BLOCK_MEMORY_HWB_SETUP: return "Blocklines of Hardware Channel B";
				case SAVEITEMS.BLOCK_MEMORY_HWC_SETUP: return "Blocklines of Hardware Channel C";
				case SAVEITEMS.SEND_IMMEDIATE_SETUP: return "Send Single Packet - Requests";
				case SAVEITEMS.PROTOCOL_CHECKER_SETUP: return ProtocolCheckerDisplay.PAGE_NAME;
				default: return MappingDisplay.PAGE_NAME;
			}
		}
		/// <summary>
		/// The default branch covers TCVCMAPPING_SETUP, so an item without a case here is nested
		/// under the mapping group in the view.
		/// </summary>
		public static SAVEITEMGROUPS getGroupForSaveItem (SAVEITEMS type)
		{
			switch (type)
			{
				case SAVEITEMS.COMPLETION_QUEUE_0: return SAVEITEMGROUPS.COMPLETION_SETUP ;
				case SAVEITEMS.COMPLETION_QUEUE_1: return SAVEITEMGROUPS.COMPLETION_SETUP;
				case SAVEITEMS.CONFIGSPACE_SETUP: return SAVEITEMGROUPS.CONFIGSPACE_SETUP;
				case SAVEITEMS.DECODER_SETUP: return SAVEITEMGROUPS.DECODER_SETUP;
				case SAVEITEMS.GENERAL_SETUP: return SAVEITEMGROUPS.GENERAL_SETUP;
				case SAVEITEMS.ERROR_SETUP: return SAVEITEMGROUPS.ERROR_SETUP;
				case SAVEITEMS.MEMORY_SETUP: return SAVEITEMGROUPS.MEMORY_SETUP;
				case SAVEITEMS.BLOCK_MEMORY_HWA_SETUP: return SAVEITEMGROUPS.BLOCK_MEMORY_SETUP;
				case SAVEITEMS.BLOCK_MEMORY_HWB_SETUP: return SAVEITEMGROUPS.BLOCK_MEMORY_SETUP;
				case SAVEITEMS.BLOCK_MEMORY_HWC_SETUP: return SAVEITEMGROUPS.BLOCK_MEMORY_SETUP;
				case SAVEITEMS.SEND_IMMEDIATE_SETUP: return SAVEITEMGROUPS.SEND_IMMEDIATE_SETUP;
				case SAVEITEMS.PROTOCOL_CHECKER_SETUP: return SAVEITEMGROUPS.PROTOCOL_CHECKER_SETUP;
				default: return SAVEITEMGROUPS.TCVCMAPPING_SETUP;
			}
		}
		/// <summary>
		/// The block memory and send-immediate groups take separate names from RequestSetupDisplay;
		/// the default gives the mapping page name.
		/// </summary>
		public static string getNameForGroup (SAVEITEMGROUPS group)
		{
			switch (group)
			{
				case SAVEITEMGROUPS.COMPLETION_SETUP : return CompletionSetupDisplay.PAGE_NAME; 
				case SAVEITEMGROUPS.CONFIGSPACE_SETUP : return ConfigSpaceDisplay.PAGE_NAME;
				case SAVEITEMGROUPS.DECODER_SETUP : return DecoderDisplay.PAGE_NAME;
				case SAVEITEMGROUPS.GENERAL_SETUP : return GeneralDisplay.PAGE_NAME;
				case SAVEITEMGROUPS.ERROR_SETUP : return ErrorDisplay.PAGE_NAME;
				case SAVEITEMGROUPS.MEMORY_SETUP : return MemoryDisplay.PAGE_NAME;
				case SAVEITEMGROUPS.BLOCK_MEMORY_SETUP : return RequestSetupDisplay.PAGE_NAME_BLOCK;
				case SAVEITEMGROUPS.SEND_IMMEDIATE_SETUP : return RequestSetupDisplay.PAGE_NAME_SEND_IMMEDIATE;
				case SAVEITEMGROUPS.PROTOCOL_CHECKER_SETUP : return ProtocolCheckerDisplay.PAGE_NAME;
				default: return MappingDisplay.PAGE_NAME;
			}
		}

		/// <summary>
		/// Linear search comparing enum values; an empty list gives false.
		/// </summary>
		public static bool checkForItemInList (SAVEITEMS[] list, SAVEITEMS item)
		{
			foreach (SAVEITEMS i in list)
				if (i == item) return true;
			return false;
		}
		#endregion

		#region Instance members/methods
        /// <summary>
        /// Set only when AddSaveItem or AddDependency actually adds something and cleared by
        /// resetAll; changing check states leaves it alone.
        /// </summary>
        private bool _itemListChanged = false;
		public bool ItemListChanged
		{
			get { return _itemListChanged; }
			set { _itemListChanged = value; }
		}
		/// <summary>
		/// Holds SaveItem objects, one per SAVEITEMS value at most, because AddSaveItem skips types
		/// already present.
		/// </summary>
		private System.Collections.ArrayList saveitems = new System.Collections.ArrayList(10);
		public SaveControl ()
		{
			resetAll ();
		}
		/// <summary>
		/// Returns null for a type never added, which callers use to decide whether to add it.
		/// </summary>
		private SaveItem _getItemFromList (SAVEITEMS item)
		{
			for (int i = 0; i < saveitems.Count; i++)
			{
				if (((SaveItem)saveitems[i]).Type == item)
				{
					return (SaveItem)saveitems[i];
				}
			}
			return null;
		}
		/// <summary>
		/// A repeated call keeps the existing item and ignores check, but propagation still runs.
		/// </summary>
		public void AddSaveItem (SAVEITEMS item, bool check)
		{
			SaveItem i = _getItemFromList(item);
			if (i == null)
			{
				saveitems.Add (new SaveItem (item, check));
   			    _itemListChanged = true;
			}
			makeValidChecked ();
		}

        /// <summary>
        /// Loop flag used only by makeValidChecked: true when the current pass turned some
        /// dependency on.
        /// </summary>
        private bool anyenablechangedtotrue = false;

		/// <summary>
		/// Matches depitem by reference in each Dependencies list and skips exceptitem; with
		/// checkforParentState only checked items count. Both public callers pass null for
		/// exceptitem, so no item is skipped.
		/// </summary>
		private SAVEITEMS[] _getItemsThisItemIsDependencyOf (SaveItem depitem,
			SaveItem exceptitem, bool checkforParentState)
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList(20);
			foreach (SaveItem i in saveitems)
			{
				if ((i != exceptitem) && (i.Dependencies.IndexOf(depitem) != -1) )
				{
					if ( (!checkforParentState) || (i.Check) )
					{
						items.Add (i.Type);
					}
				}
			}
			SAVEITEMS[] toret = new SAVEITEMS[items.Count];
			items.CopyTo (toret);
			return toret;
		}
		/// <summary>
		/// Counts dependents whether checked or not; a type not in the list gives an empty array.
		/// </summary>
		public SAVEITEMS[] getItemsThisItemIsDependencyOf (SAVEITEMS item)
		{
			SaveItem theitem = _getItemFromList (item);
			if (theitem != null)
			{
				return _getItemsThisItemIsDependencyOf(theitem, null, false);
			}
			return new SAVEITEMS[0];
		}

		/// <summary>
		/// Only checked dependents count; the view disables an item's checkbox when this is
		/// non-empty, because propagation would turn the item back on.
		/// </summary>
		public SAVEITEMS[] getItemsThisItemIsDependencyOf_Currently (SAVEITEMS item)
		{
			SaveItem theitem = _getItemFromList (item);
			if (theitem != null)
			{
				return _getItemsThisItemIsDependencyOf(theitem, null, true);
			}
			return new SAVEITEMS[0];
		}
		
		/// <summary>
		/// Flags are only turned on, so this stops after at most one pass per item plus one.
		/// Example with list order C, B, A, where A depends on B, B depends on C and only A is
		/// checked: pass one checks B, pass two checks C, pass three changes nothing and ends the
		/// loop.
		/// </summary>
		private void makeValidChecked ()
		{
			do 
			{
				anyenablechangedtotrue = false;
				foreach (SaveItem i in saveitems)
					if (i.Check)
					{
						foreach (SaveItem depitem in i.Dependencies)
						{
							if (! depitem.Check)
							{
								// Dependent items must be checked too
								depitem.Check = true;
								anyenablechangedtotrue = true;
							}
						}
					}
			} while (anyenablechangedtotrue);
		}

		/// <summary>
		/// Unchecking a group can leave some of its items checked when a checked item elsewhere
		/// depends on them.
		/// </summary>
		public void setSaveGroupChecked (SAVEITEMGROUPS group, bool enable)
		{
			foreach (SaveItem i in saveitems)
			{
				if (getGroupForSaveItem(i.Type) == group)
				{
					_setSaveItemChecked (i.Type, enable);
				}
			}
			makeValidChecked ();
		}

		/// <summary>
		/// True if at least one item of the group is checked, so a partly checked group reads as
		/// checked; false for a group with no items.
		/// </summary>
		public bool getSaveGroupChecked (SAVEITEMGROUPS group)
		{
			foreach (SaveItem i in saveitems)
			{
				if (getGroupForSaveItem(i.Type) == group)
				{
					if (i.Check) return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Does not propagate, so callers must run makeValidChecked afterwards; an unknown type is
		/// ignored.
		/// </summary>
		private void _setSaveItemChecked (SAVEITEMS item, bool check)
		{
			SaveItem i = _getItemFromList (item);
			if (i != null)
			{
				i.Check = check;
			}
		}
		/// <summary>
		/// Unchecking has no effect on an item that a checked item depends on, since propagation
		/// turns it back on.
		/// </summary>
		public void setSaveItemChecked (SAVEITEMS item, bool check)
		{
			_setSaveItemChecked (item, check);
			makeValidChecked ();
		}
		/// <summary>
		/// False both for an unchecked item and for a type not in the list.
		/// </summary>
		public bool getSaveItemChecked (SAVEITEMS item)
		{
			SaveItem i = _getItemFromList (item);
			if ( (i != null) && (i.Check) )
			{
				return true;
			}
			return false;
		}

		public SAVEITEMS[] getAllCheckedItems ()
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList(20);
			foreach (SaveItem i in saveitems)
			{
				if (i.Check)
				{
					// ArrayList.IndexOf compares the boxed enum values, so a repeated type is
					// dropped.
					if (items.IndexOf(i.Type) == -1)
						items.Add (i.Type);
				}
			}
			SAVEITEMS[] toret = new SAVEITEMS[items.Count];
			items.CopyTo (toret);
			return toret;
		}

		public SAVEITEMS[] getAllSaveItemsForGroup (SAVEITEMGROUPS group)
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList(20);
			foreach (SaveItem i in saveitems)
			{
				if (getGroupForSaveItem(i.Type) == group)
				{
					if (items.IndexOf(i.Type) == -1)
						items.Add (i.Type);
				}
			}
			SAVEITEMS[] toret = new SAVEITEMS[items.Count];
			items.CopyTo (toret);
			return toret;
		}

		/// <summary>
		/// Distinct groups in the order of their first item; the view makes one top-level node for
		/// each.
		/// </summary>
		public SAVEITEMGROUPS[] getAllSaveItemGroups ()
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList(20);
			foreach (SaveItem i in saveitems)
			{
				if (items.IndexOf(getGroupForSaveItem(i.Type)) == -1)
					items.Add (getGroupForSaveItem(i.Type));
			}
			SAVEITEMGROUPS[] toret = new SAVEITEMGROUPS[items.Count];
			items.CopyTo (toret);
			return toret;
		}

		/// <summary>
		/// A view built earlier keeps its old arrays until initDisplay runs again.
		/// </summary>
		public void resetAll ()
		{
			saveitems = new System.Collections.ArrayList ();
			_itemListChanged = false;
		}
		/// <summary>
		/// Does nothing if itemwithdep is absent. If depitem is missing it is added first with
		/// itemwithdep's check state, and the recursive call then finds it and links it. Example:
		/// with BLOCK_MEMORY_HWA_SETUP checked and CONFIGSPACE_SETUP absent, CONFIGSPACE_SETUP is
		/// added checked and becomes its dependency.
		/// </summary>
		public void AddDependency (SAVEITEMS itemwithdep, SAVEITEMS depitem)
		{
			if (_getItemFromList (itemwithdep) == null)
			{
				return;
			}
			// check if depitem has been added
			SaveItem depsaveitem = _getItemFromList (depitem);
			if (depsaveitem != null)
			{
				SaveItem ti = _getItemFromList (itemwithdep);
				if (ti.Dependencies.IndexOf (depsaveitem) == -1)
				{
					ti.Dependencies.Add (depsaveitem);
				    _itemListChanged = true;
				}
			}
			else
			{
				SaveItem ti = _getItemFromList (itemwithdep);
				AddSaveItem (depitem, ti.Check);
				AddDependency (itemwithdep, depitem);
			}
			makeValidChecked ();
		}
	
		/// <summary>
		/// Dependencies holds references to other SaveItem objects from the same list, so a change
		/// to a dependency's Check is seen through each item that lists it.
		/// </summary>
		private class SaveItem
		{
			private SAVEITEMS type;
			public SAVEITEMS Type
			{
				get { return type; }
			}
			private bool check = false;
			public bool Check 
			{
				get { return check; }
				set 
				{
					check = value;
				}
			}

			System.Collections.ArrayList dependencies = new System.Collections.ArrayList();
			public System.Collections.ArrayList Dependencies
			{
				get { return dependencies; }
			}

			public SaveItem (SAVEITEMS type, bool check)
			{
				this.type = type;
				this.check = check;
			}
		}
		#endregion
	}
}
