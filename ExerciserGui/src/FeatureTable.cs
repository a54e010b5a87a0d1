/*
 * Keeps per-mode tables of flags that decide which GUI features are enabled and visible, plus
 * column and limit settings for the completion and request setup views. FeatureTable builds four
 * ten-entry tables (user, expert, master, debug) once, in a lazily created single instance, and
 * points the current table at the master one. FeatureMode switches the current table and reports
 * which one it is by reference comparison. getFeature indexes the current table with a FEATURES
 * value, so callers downcast the result to the subclass stored at that index.
 */
using System;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	//**************************************************************************
	//* All feature table items
	//**************************************************************************
	public class FeatureTableItem
	{
        /// <summary>
        /// Both flags are fixed at construction and have no setters, so a table entry never changes
        /// after FeatureTable builds it.
        /// </summary>
        private bool enabled = false;
        private bool visible = false;

		public FeatureTableItem(bool enabled, bool visible)
		{
            this.enabled = enabled;
            this.visible = visible;
		}

		public bool isEnabled()
		{
			return this.enabled;
		}

		public bool isVisible()
		{
			return this.visible;
		}
	}

	/// <summary>
	/// Completion setup settings: columns lists the grid column names and hiddenfields the names to
	/// hide; maxcompletions is 1 in the user table and 512 in the other three.
	/// </summary>
	public class CompletionSetupFeatureTableItem : FeatureTableItem
	{
		private string[] columns = null;
		private string[] hiddenfields = null;
		private bool supportAllQueues = false;
		private int maxcompletions = 1;

		/// <summary>
		/// The arrays are stored as given, not copied, so changes a caller makes to a returned
		/// array show up in the table entry.
		/// </summary>
		public CompletionSetupFeatureTableItem(bool enabled, bool visible, string[] columns, string[] hiddenfields, bool supportAllQueues, int maxcompletions): base(enabled, visible) 
		{
			this.columns = columns;
			this.hiddenfields = hiddenfields;
			this.supportAllQueues = supportAllQueues;
			this.maxcompletions = maxcompletions;
		}

		/// <summary>
		/// Returns the stored array itself; every table passes the same three names here, and every
		/// table passes an empty hidden-fields array.
		/// </summary>
		public string[] getColumns()
		{
			return this.columns;
		}

		public string[] getHiddenFields()
		{
			return this.hiddenfields;
		}

		public bool getSupportAllQueues()
		{
			return this.supportAllQueues;
		}

		public int getMaxCompletions()
		{
			return this.maxcompletions;
		}
	}

	/// <summary>
	/// Adds nothing to FeatureTableItem; only its type sets the CONFIGSPACE_SETUP entry (index 8)
	/// apart.
	/// </summary>
	public class ConfigspaceSetupFeatureTableItem : FeatureTableItem
	{
		public ConfigspaceSetupFeatureTableItem(bool enable, bool visible) : base(enable, visible) 
		{
		}
	}

	/// <summary>
	/// Static access over one lazily built instance; every public member goes through getInstance,
	/// so the first access builds all four tables.
	/// </summary>
	public class FeatureTable
	{
		//***********************************************************************
		//* static implementation
		//***********************************************************************
		private static FeatureTable _featuretable = null;

		/// <summary>
		/// Creates the instance on the first call and returns the same one afterwards; the
		/// constructor ends by selecting the master table, so a fresh instance starts in MASTER
		/// mode.
		/// </summary>
		private static FeatureTable getInstance() 
		{
			if(_featuretable == null)
			{
				_featuretable = new FeatureTable();
			}
			return _featuretable;
		}

		/// <summary>
		/// Entries 0 to 9 of whichever table FeatureMode last selected.
		/// </summary>
		private static FeatureTableItem[] CurrentTable
		{
			get
			{
				return getInstance()._currentfeaturetable;
			}
		}

		//***********************************************************************
		//* dynamic implementation
		//***********************************************************************
		private FeatureTableItem[] _currentfeaturetable = null;
		/// <summary>
		/// User table: features 0, 1 and 9 are shown but disabled; 2, 7 and 8 are hidden and
		/// disabled; 5 is enabled but hidden. Completions are limited to 1 without all-queue
		/// support, and request behaviour hides Priority, Gap, Automatic Tag and Tag with lock mode
		/// X_REQ_1_BEH.
		/// </summary>
		private FeatureTableItem[] user_featuretable = null;
		private FeatureTableItem[] expert_featuretable = null;
		private FeatureTableItem[] master_featuretable = null;
		private FeatureTableItem[] debug_featuretable = null;

		//***********************************************************************
		//* Constructor
		//***********************************************************************
		private FeatureTable()
		{
			//****************************************************************************************************
			//* create feature tables
			//****************************************************************************************************
            user_featuretable = new FeatureTableItem[10] {
                /*
                * true := feature is enabled
                * true := feature is visible
                */
                new FeatureTableItem(false, true),
                new FeatureTableItem(false, true),
                new FeatureTableItem(false, false),
                new CompletionSetupFeatureTableItem(true, true, 
                    new string[3]{"Line No", "Completion Status", "Errors"}, 
                    new string[0], 
                    false, 
                    1),
                new RequestSetupFeatureTableItem(true, true,
                    new string[4]{"Line No", "Fmt", "Type", "Data"},
                    new string[1]{"Reserved"},
                    new string[4]{"Line No", "Chunk Length Of Payload", "Repeat", "Errors"},
                    new string[4]{"Priority", "Gap", "Automatic Tag", "Tag"},
                    true,
                    RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_1_BEH
                    ),
                new FeatureTableItem(true, false),
                new FeatureTableItem(true, true),
                new MappingSetupFeatureTableItem(false, false),
                new ConfigspaceSetupFeatureTableItem(false, false),
                new FeatureTableItem(false, true)
            };

			// Expert table: every feature is enabled and visible except 5, which is enabled but
			// hidden. It allows up to 512 completions with all-queue support, and request
			// behaviour still hides Priority and Gap but uses X_REQ_Y_BEH.
			expert_featuretable = new FeatureTableItem[10]
			{
                    new FeatureTableItem(true, true),
                    new FeatureTableItem(true, true),
                    new FeatureTableItem(true, true),
                    new CompletionSetupFeatureTableItem(true, true, 
                    new string[3]{"Line No", "Completion Status", "Errors"}, 
                    new string[0], 
                    true, 
                    512),
                    new RequestSetupFeatureTableItem(true, true,
                    new string[4]{"Line No", "Fmt", "Type", "Data"},
                    new string[1]{"Reserved"},
                    new string[4]{"Line No", "Chunk Length Of Payload", "Repeat", "Errors"},
                    new string[2]{"Priority", "Gap"},
                    true,
                    RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_Y_BEH
                    ),
                    new FeatureTableItem(true, false),
                    new FeatureTableItem(true, true),
                    new MappingSetupFeatureTableItem(true, true),
                    new ConfigspaceSetupFeatureTableItem(true, true),
                    new FeatureTableItem(true, true)
			};

			// Master table, selected by default: like the expert table, but it hides no behaviour
			// fields.
			master_featuretable = new FeatureTableItem[10]
			{
                    new FeatureTableItem(true, true),
                    new FeatureTableItem(true, true),
                    new FeatureTableItem(true, true),
                    new CompletionSetupFeatureTableItem(true, true, 
                    new string[3]{"Line No", "Completion Status", "Errors"}, 
                    new string[0], 
                    true, 
                    512),
                    new RequestSetupFeatureTableItem(true, true,
                    new string[4]{"Line No", "Fmt", "Type", "Data"},
                    new string[1]{"Reserved"},
                    new string[4]{"Line No", "Chunk Length Of Payload", "Repeat", "Errors"},
                    new string[0],
                    true,
                    RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_Y_BEH
                    ),
                    new FeatureTableItem(true, false),
                    new FeatureTableItem(true, true),
                    new MappingSetupFeatureTableItem(true, true),
                    new ConfigspaceSetupFeatureTableItem(true, true),
                    new FeatureTableItem(true, true)
			};

            // Debug table: identical to the master table except that entry 5 (RESCOURCE_MEM_CMP)
            // is visible too, so it is the only table where every feature is enabled and visible.
            debug_featuretable = new FeatureTableItem[10]
			{
                    new FeatureTableItem(true, true),
                    new FeatureTableItem(true, true),
                    new FeatureTableItem(true, true),
                    new CompletionSetupFeatureTableItem(true, true, 
                    new string[3]{"Line No", "Completion Status", "Errors"}, 
                    new string[0], 
                    true, 
                    512),
                    new RequestSetupFeatureTableItem(true, true,
                    new string[4]{"Line No", "Fmt", "Type", "Data"},
                    new string[1]{"Reserved"},
                    new string[4]{"Line No", "Chunk Length Of Payload", "Repeat", "Errors"},
                    new string[0],
                    true,
                    RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_Y_BEH
                    ),
                    new FeatureTableItem(true, true),
                    new FeatureTableItem(true, true),
                    new MappingSetupFeatureTableItem(true, true),
                    new ConfigspaceSetupFeatureTableItem(true, true),
                    new FeatureTableItem(true, true)
			};
            
            //****************************************************************************************************
            //* create feature
            //****************************************************************************************************
			_currentfeaturetable = master_featuretable;
		}

		//****************************************************************************************************
		//* public enum
		//****************************************************************************************************
		public enum FEATURES
		{
            //
            // order is important here, because we directly access it by index
            //
			DECODER_BASEADDRESS		= 0x00,
			DECODER_QUEUE			= 0x01,
			GENERAL_LANESKEW		= 0x02,
			COMPLETION_SETUP		= 0x03,
			REQUEST_SETUP			= 0x04,
            RESCOURCE_MEM_CMP       = 0x05,
            RESCOURCE_GEN           = 0x06,
            MAPPING_SETUP           = 0x07,
            CONFIGSPACE_SETUP       = 0x08,
            /// <summary>
            /// Last index, 9; each table holds exactly ten entries. A new feature needs a new value
            /// here and a matching entry at the same position in all four tables, or getFeature
            /// throws IndexOutOfRangeException.
            /// </summary>
            LINKWIDTH_1             = 0x09
		}

		/// <summary>
		/// FeatureTable never uses these numeric values; modes map to tables only through the
		/// switch in FeatureMode.
		/// </summary>
		public enum FEATURE_MODES
		{
			USER	= 0, 
			EXPERT	= 1,
            MASTER  = 2,
            DEBUG   = 3
		}

		//*********************************************************************
		//* Public Interface FeatureMode
		//*********************************************************************
		public static FEATURE_MODES FeatureMode
		{
			// Identifies the mode by comparing array references with each stored table, not
			// contents, so master and debug are told apart even though their entries are nearly
			// alike; USER is returned when none of expert, master or debug matches.
			get
			{
				FeatureTable ft = getInstance();
				if(ft._currentfeaturetable == ft.expert_featuretable)
				{
					return FEATURE_MODES.EXPERT;
				}
				else if(ft._currentfeaturetable == ft.master_featuretable)
				{
					return FEATURE_MODES.MASTER;
				}
                else if (ft._currentfeaturetable == ft.debug_featuretable)
                {
                    return FEATURE_MODES.DEBUG;
                }
                return FEATURE_MODES.USER;
            }
            // Any value outside the four named modes, such as (FEATURE_MODES)7, falls to the
            // default branch and selects the user table.
            set
            {
                FeatureTable ft = getInstance();
                switch (value)
                {
                    case FEATURE_MODES.DEBUG:
                        ft._currentfeaturetable = ft.debug_featuretable;
                        break;
                    case FEATURE_MODES.EXPERT:
                        ft._currentfeaturetable = ft.expert_featuretable;
                        break;
                    case FEATURE_MODES.MASTER:
                        ft._currentfeaturetable = ft.master_featuretable;
                        break;
                    case FEATURE_MODES.USER:
                    default:
                        ft._currentfeaturetable = ft.user_featuretable;
                        break;
                }
                return;
            }
		}

		//*********************************************************************
		//* Public Access
		//*********************************************************************
		public static FeatureTableItem getFeature(FEATURES feature) 
		{
			// Example: in master mode getFeature(FEATURES.REQUEST_SETUP) returns entry 4 of
			// master_featuretable, a RequestSetupFeatureTableItem, which the caller must cast to
			// read its columns. Casting an entry to the wrong subclass throws
			// InvalidCastException.
			return CurrentTable[(int)feature];
		}
	}

	/// <summary>
	/// Adds nothing to FeatureTableItem; only its type sets the MAPPING_SETUP entry (index 7)
	/// apart.
	/// </summary>
	public class MappingSetupFeatureTableItem : FeatureTableItem
	{
		public MappingSetupFeatureTableItem(bool enable, bool visible) : base(enable, visible) 
		{
			
		}
	}

	public class RequestSetupFeatureTableItem : FeatureTableItem
	{
        /// <summary>
        /// X_REQ_1_BEH is used in the user table and X_REQ_Y_BEH in the other three. The field
        /// defaults to X_REQ_1_BEH, but the constructor always overwrites it.
        /// </summary>
        public enum REQUEST_BEHAVIOR_LOCK
        {
            X_REQ_1_BEH, X_REQ_Y_BEH
        }

		private string[] behavior_columns = null;
		private string[] behavior_hiddenfields = null;
		private string[] request_columns = null;
		private string[] request_hiddenfields = null;
		private bool supportAllHWChannels = false;
        private REQUEST_BEHAVIOR_LOCK lockmode = REQUEST_BEHAVIOR_LOCK.X_REQ_1_BEH;

		/// <summary>
		/// Parameter order is request columns, request hidden fields, behavior columns, behavior
		/// hidden fields. The tables pass "Line No", "Fmt", "Type", "Data" as request columns and
		/// "Chunk Length Of Payload" among the behavior columns, so swapping the pairs would hand
		/// each view the other's column names.
		/// </summary>
		public RequestSetupFeatureTableItem(bool enabled, bool visible,
			string[] request_columns, string[] request_hiddenfields,
			string[] behavior_columns, string[] behavior_hiddenfields,
			bool supportAllHWChannels, REQUEST_BEHAVIOR_LOCK lock_mode): base(enabled, visible) 
		{
			// Assigned in a different order from the parameter list, but each field takes the
			// parameter with its own name.
			this.behavior_columns = behavior_columns;
			this.behavior_hiddenfields = behavior_hiddenfields;
			this.request_columns = request_columns;
			this.request_hiddenfields = request_hiddenfields;
			this.supportAllHWChannels =supportAllHWChannels;
            this.lockmode = lock_mode;
		}

		public string[] getBehaviorColumns()
		{
			return this.behavior_columns;
		}
		
		public string[] getBehaviorHiddenFields()
		{
			return this.behavior_hiddenfields;
		}

		public string[] getRequestColumns()
		{
			return this.request_columns;
		}

		public string[] getRequestHiddenFields()
		{
			return this.request_hiddenfields;
		}

		/// <summary>
		/// True in every table.
		/// </summary>
		public bool getSupportAllHWChannels()
		{
			return this.supportAllHWChannels;
		}

        public REQUEST_BEHAVIOR_LOCK getLockMode()
        {
            return lockmode;
        }
	}
}
