/*
 * A Windows Forms user control that lays a header row with the columns Type, Count and Filter out
 * over a tree view, and serves as both an analyzer control and a configurable control. Assigning
 * Wrapper stores the protocol wrapper, refreshes the tree through UpdateTree and, for a non-null
 * wrapper, runs EnableHandler on the UI thread. DataChanged and wrapper_ParsingStateChanged use
 * the same marshalling pattern: BeginInvoke queues the call when it arrives off the UI thread, and
 * a direct call is made otherwise. Subscribers to the two public events are stored in the fields
 * ad and ae.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;
using Agilent.BRARENIA.SPT.Widgets;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// The alias names share the values of the four base modes, so a switch cannot list both
	/// AnalyzerMode and NORMAL as case labels, and ToString on a value may return any one of its
	/// names.
	/// </summary>
	public enum PacketViewerMode
	{
		AnalyzerMode = 0,
		TriggerMode = 1,
		ExerciserMode = 2,
		SinglePacketMode = 3,
		/// <summary>
		/// The names the viewers' callers use: packets shown for analysis (NORMAL, Record) or
		/// edited for the exerciser (Fixed, Full).
		/// </summary>
		NORMAL = AnalyzerMode,
		Record = AnalyzerMode,
		Fixed = ExerciserMode,
		Full = ExerciserMode
	}

	/// <summary> 
	/// Overview of the traffic by packet type.
	/// </summary>
	public class TrafficOverviewWindow : System.Windows.Forms.UserControl, AnalyzerControl, IConfigurable
	{
		//Control flags
		bool AlreadyInitialized = false;
		bool GlobalDisable;
		/// <summary>
		/// Created in the constructor with a 500 ms interval but not started there. Its Elapsed
		/// event is raised on a thread-pool thread, not the UI thread.
		/// </summary>
		System.Timers.Timer EnableTimer;


		// TreeView data elements
		private class InnerTreeStruct
		{
			public CheckBox Elem;
			public InnerTreeStruct Parent;
			public InnerTreeStruct[] Child;
		};

		/// <summary>
		/// The root node is created empty in the constructor, so its Elem, Parent and Child stay
		/// null until something fills them.
		/// </summary>
		InnerTreeStruct InnerTree;

		// Protocol variables
		private ProtocolWrapper wrapper;

		// Event handling
		AnalyzerControlEventHandler ad;
		/// <summary>
		/// BeginInvoke needs a delegate object, so DataChanged reaches UpdateTree through this type
		/// and the updateTree field.
		/// </summary>
		private delegate void UpdateTreeDelegate (ProtocolWrapper p, InnerTreeStruct it);
		UpdateTreeDelegate updateTree;
		private delegate void EnableDelegate ();

		private Agilent.BRARENIA.SPT.Widgets.AgtTable agtTable1;
		private Agilent.BRARENIA.SPT.Widgets.AgtTableHeaderRow agtTableHeaderRow1;
		private Agilent.BRARENIA.SPT.Widgets.AgtTreeView agtTreeView1;



		#region Required by AnalyzerControl interface

		//--------------------------------------------------------------
		public Hashtable GetSettings()
		{
			// A new empty table is returned on each call, so a caller's changes never reach the
			// control.
			return new Hashtable();
		}


		//--------------------------------------------------------------
		public bool Print(Graphics graph, int x, int startY, int width, int height, PacketExpansionType pExpansion)
		{
			return false; // not implemented
		}


		//--------------------------------------------------------------
		public float ScaleFactor
		{
			set
			{
				// this method is not applicable to this control
			}
			get
			{
				// The setter discards its value, so reading this after any assignment still yields
				// 0.
				return 0; // this method is not applicable to this control
			}
		}


		//--------------------------------------------------------------
		public void SendEvent(Object sender, AnalyzerControlEventArgs e)
		{
		}


		//--------------------------------------------------------------
		public void SetPrintRange(uint firstPacket, uint lastPacket)
		{
			// This method is not applicable to this control
		}
		#endregion


		#region protocol methods

		//--------------------------------------------------------------
		public ProtocolWrapper Wrapper
		{
			set
			{
				wrapper = value;
				// The tree is refreshed before the null check, so UpdateTree also runs for a null
				// wrapper. It runs on the caller's thread without marshalling.
				UpdateTree(wrapper, InnerTree);
				if (wrapper != null)
				{
					if (this.InvokeRequired)
					{
						// BeginInvoke returns at once, so EnableHandler may run after the setter
						// has returned.
						this.BeginInvoke(new EnableDelegate(EnableHandler), new object[]{});
					}
					else
					{
						EnableHandler();
					}
				}
			}

			get
			{
				return wrapper;
			}
		}
		#endregion
		private void UpdateTree(ProtocolWrapper p, InnerTreeStruct it)
		{
		}

		//--------------------------------------------------------------
		private void DataChanged(Object sender, EventArgs e)
		{
			// Data events may arrive on a worker thread, so the refresh is marshalled through
			// updateTree to the UI thread.
			if (this.InvokeRequired)
			{
				// The sender is passed as an object and converted when the delegate is invoked, so
				// it must be a ProtocolWrapper, just as the cast in the direct branch requires.
				this.BeginInvoke(updateTree, new object[]{sender, InnerTree});
			}
			else
			{
				updateTree((ProtocolWrapper)sender, InnerTree);
			}
		}
		#region configurable implementation

		//--------------------------------------------------------------
		public void SetSettings(Hashtable settings)
		{
		}

		//--------------------------------------------------------------
		public string Configuration
		{
			get
			{
				// The getter returns an empty string and the setter ignores its value.
				return "";
			}
			set
			{
			}
		}

		#endregion

		#region Private functions

		private System.ComponentModel.Container components = null;


		//--------------------------------------------------------------
		public TrafficOverviewWindow()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

            EnableTimer = new System.Timers.Timer(500); // initialized milliseconds
            EnableTimer.Elapsed += new ElapsedEventHandler(EnableTimer_Elapsed);
			GlobalDisable = false;
			InnerTree = new InnerTreeStruct();
			// updateTree must be set before any DataChanged call, since that handler invokes it
			// without a null check.
			updateTree = new UpdateTreeDelegate(UpdateTree);
		}

		//--------------------------------------------------------------
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The control's own components are released first, and the base class then disposes
			// the child controls.
			base.Dispose( disposing );
		}


		//--------------------------------------------------------------
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.agtTable1 = new Agilent.BRARENIA.SPT.Widgets.AgtTable();
			this.agtTableHeaderRow1 = new Agilent.BRARENIA.SPT.Widgets.AgtTableHeaderRow();
			this.agtTreeView1 = new Agilent.BRARENIA.SPT.Widgets.AgtTreeView();
			this.agtTable1.SuspendLayout();
			this.SuspendLayout();
			// 
			// agtTable1
			// 
			this.agtTable1.AutoScroll = true;
			this.agtTable1.Controls.Add(this.agtTreeView1);
			this.agtTable1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.agtTable1.Location = new System.Drawing.Point(0, 0);
			this.agtTable1.Name = "agtTable1";
			this.agtTable1.Size = new System.Drawing.Size(292, 273);
			this.agtTable1.TabIndex = 0;
			this.agtTable1.Controls.Add(this.agtTableHeaderRow1);
			this.agtTableHeaderRow1.Dock = System.Windows.Forms.DockStyle.Top;
			this.agtTable1.ColumnDescriptions.AddRange(new string[] {
"Type",
"Count",
"Filter out"});
			// 
			// agtTreeView1
			// 
			this.agtTreeView1.AutoScroll = true;
			this.agtTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.agtTreeView1.Location = new System.Drawing.Point(0, 0);
			this.agtTreeView1.Name = "agtTreeView1";
			this.agtTreeView1.Size = new System.Drawing.Size(292, 273);
			this.agtTreeView1.SortView = false;
			this.agtTreeView1.TabIndex = 1;
			// 
			// TrafficOverviewWindow
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.agtTable1);
			this.Name = "TrafficOverviewWindow";
			this.Size = new System.Drawing.Size(292, 273);
			this.agtTable1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion



		//--------------------------------------------------------------
		private void wrapper_ParsingStateChanged(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EnableDelegate(EnableHandler), new object[]{});
			}
			else
			{
				EnableHandler();
			}
		}
        //--------------------------------------------------------------
        private void EnableHandler()
        {
        }

		#region AnalyzerControl implementation
		//--------------------------------------------------------------
		public Control GetControl()
		{
			// The host receives the control itself and can place it on a form.
			return this;
		}

		#endregion

		//--------------------------------------------------------------
		private void EnableTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
		}

		/// <summary>
		/// Holds the ConfigurationChangedEvent subscribers.
		/// </summary>
		private System.EventHandler ae;
		
		#region AnalyzerControl Members
		
		public event AnalyzerControlEventHandler AnalyzerControlEvent
		{
			// Handlers are combined into the private delegate ad.
			add { ad += value; }
			remove { ad -= value; }
		}

		#endregion

	

		#region IConfigurable Members

		public event EventHandler ConfigurationChangedEvent
		{
			// Handlers are combined into ae.
			add { ae += value; }
			remove { ae -= value; }
		}

		

		#endregion
	}
}
