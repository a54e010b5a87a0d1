/*
 * Caches the live status of one exerciser port and tells listeners when it changes. State enters
 * two ways: refreshContent polls the hardware through readHWStatus and then raises UpdatedEvent,
 * while the exerciser's status and protocol-error callbacks update single fields and raise
 * UpdatedEvent themselves. bindToPort must run first with a non-null exerciser, since it wires
 * those callbacks and sets the port handle every read uses. Property-change callbacks are only
 * filtered by port and passed on through ExerciserPropChanged.
 */
using System;
using AgtPCIE;
using System.Timers;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	public class HardwareStatusContainer
	{
	    #region DataMembers

	    private AgtPCIE.AgtPCIEExerciser _exerciser = null;
	    /// <summary>
	    /// -1 while no exerciser is bound; bindToPort sets it together with _exerciser.
	    /// </summary>
	    private int _porthandle = -1;
	    /// <summary>
	    /// The three delegates are created once in the constructor and kept, so bindToPort removes
	    /// exactly the instances it added.
	    /// </summary>
	    private IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler _exerciserStatusChangedEventHandler;
	    private IAgtPCIEExerciserEvents_ExerciserChangedEventHandler _exerciserChangedEventHandler;
	    private IAgtPCIEExerciserEvents_ProtErrInternalGUIStatusChangedEventHandler _protErrInternalGUIStatusChangedEventHandler;
	    #endregion // DataMembers

	    #region Events

		public event System.EventHandler UpdatedEvent;

		public event System.EventHandler ExerciserChangedEvent;
		#endregion // Events
        
        /// <summary>
        /// These numbers differ from the hardware codes, which use 0 for inactive, 1 for init and 2
        /// for active, so codes are translated through a switch rather than cast.
        /// </summary>
        public enum LINK_STATE 
        { 
            LINK_ACTIVE = 0,
            LINK_INIT = 1,
            LINK_INACTIVE = 2
        }

		private LINK_STATE linkstate = LINK_STATE.LINK_INACTIVE;

		private int linkwidth = 0;

		/// <summary>
		/// One flag per lane, with bit i of the hardware value giving lane i; eight lanes are
		/// tracked.
		/// </summary>
		private bool[] rx_polarity_reversal = new bool[8];

		public LINK_STATE LinkState
		{
			get { return this.linkstate; }
		}

		public int LinkWidth
		{
			get { return this.linkwidth; }
		}

		/// <summary>
		/// Returns the field's own array, which updates rewrite in place, so a caller holding it
		/// sees later values without fetching it again.
		/// </summary>
		public bool[] RX_Polarity_Reversal
		{
			get { return this.rx_polarity_reversal; }
		}

		/// <summary>
		/// Per-channel hardware states, set either from three separate status reads or unpacked
		/// from one packed event value.
		/// </summary>
		private EPCIEHWChannelStateVal hwa_status;
		private EPCIEHWChannelStateVal hwb_status;
		private EPCIEHWChannelStateVal hwc_status;

		public EPCIEHWChannelStateVal HWA_Status
		{
			get { return this.hwa_status; }
		}

		public EPCIEHWChannelStateVal HWB_Status
		{
			get { return this.hwb_status; }
		}
		
		public EPCIEHWChannelStateVal HWC_Status
		{
			get { return this.hwc_status; }
		}

		private int outstanding_requests;
		public int OutstandingRequests
		{
			get { return this.outstanding_requests; }
		}

		/// <summary>
		/// Filled word by word in refreshFlowControl, one uint per 4 returned bytes.
		/// </summary>
		private uint[] flowcontrol_status_hwa;
		public uint[] Flowcontrol_Status_HWA
		{
			get { return this.flowcontrol_status_hwa; }
		}

		private uint[] flowcontrol_status_hwb;
		public uint[] Flowcontrol_Status_HWB
		{
			get { return this.flowcontrol_status_hwb; }
		}

		/// <summary>
		/// Public fields rather than properties; true means a nonzero state was reported (for the
		/// protocol checker, a nonzero first error).
		/// </summary>
		public bool ProtocolChecker_Status;
		public bool DataGenerator_Status;
		public bool MemoryCompare_Status;

		/// <summary>
		/// Goes to the hardware on every get and set, with no cached value and no null check, so it
		/// needs a bound exerciser.
		/// </summary>
		public int ActPatternTerms 
		{
			get
			{
				return this._exerciser.ExerciserGet(this._porthandle, EPCIEExerciser.EPCIEExerciser_ActPatternTerms);
			}
			set
			{
				this._exerciser.ExerciserSet(this._porthandle, EPCIEExerciser.EPCIEExerciser_ActPatternTerms, value);
			}
		}

		/// <summary>
		/// Skips raising when nothing is subscribed; handlers run synchronously on whichever thread
		/// called, whether a refresh or a callback.
		/// </summary>
		private void fireUpdateEvent()
		{
			if(this.UpdatedEvent != null)
			{
				this.UpdatedEvent(this, new EventArgs());
			}
		}

		#region Event Callback
		
		public event IAgtPCIEExerciserEvents_ExerciserChangedEventHandler ExerciserPropChanged;
		/// <summary>
		/// Passes on only notifications for the bound port, and only when something has subscribed
		/// to ExerciserPropChanged.
		/// </summary>
		private void _exerciser_ExerciserChanged(int portHandle, EPCIEExerciser prop, int status)
		{            
			if(this.ExerciserPropChanged != null)
			{
				if(portHandle == this._porthandle)
				{
					this.ExerciserPropChanged(portHandle, prop, status);
				}
			}
		}

		/// <summary>
		/// Ignores other ports, then updates only the fields the notification names. Any exception
		/// inside is caught and dropped, so that notification raises no UpdatedEvent.
		/// </summary>
		private void _exerciser_ExerciserStatusChanged(int portHandle, EPCIEExerciserStatusEvent prop, int status)
		{
			if(portHandle != this._porthandle)
				return;
            try
            {
                int i;

                switch (prop)
                {
                    case EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_DetectedRxPolarityInversion:
                        // Example: status 0x05 marks lanes 0 and 2 as reversed and the other six
                        // as not reversed.
                        for (i = 0; i < 8; i++)
                        {
                            this.rx_polarity_reversal[i] = (((status >> i) & 1) == 1);
                        }
                        this.fireUpdateEvent();
                        break;
                    case EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_LinkWidthDetected:
                        this.linkwidth = status;
                        this.fireUpdateEvent();
                        break;
                    // Values other than 0, 1 or 2 leave linkstate unchanged, but UpdatedEvent
                    // still fires.
                    case EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_DataLinkStateChanged:
                        switch (status)
                        {
                            case 0:
                                this.linkstate = LINK_STATE.LINK_INACTIVE;
                                break;
                            case 1:
                                this.linkstate = LINK_STATE.LINK_INIT;
                                break;
                            case 2:
                                this.linkstate = LINK_STATE.LINK_ACTIVE;
                                break;
                        }
                        this.fireUpdateEvent();
                        break;
                    case EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_HardwareStatusChanged:
                        // The value packs three 2-bit states: bits 0-1 for channel A, bits 2-3 for
                        // B and bits 4-5 for C. For example, 0x1B (binary 011011) gives A=3, B=2,
                        // C=1.
                        this.hwa_status = (EPCIEHWChannelStateVal)(status & 0x3);
                        this.hwb_status = (EPCIEHWChannelStateVal)((status & (0x3 << 2)) >> 2);
                        this.hwc_status = (EPCIEHWChannelStateVal)((status & (0x3 << 4)) >> 4);
                        this.fireUpdateEvent();
                        break;
                    case EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_MemoryCompareStateChanged:
                        this.MemoryCompare_Status = !(status == 0);
                        this.fireUpdateEvent();
                        break;
                    case EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_DataGeneratorStateChanged:
                        this.DataGenerator_Status = !(status == 0);
                        this.fireUpdateEvent();
                        break;
                    // These three notifications are accepted but change nothing and raise no
                    // event.
                    case EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_ProtocolCheckerSparseMemoryOverflowChanged:
                        break;
                    case EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_ProtocolCheckerLastEntryExistsChanged:
                        break; 
                    case EPCIEExerciserStatusEvent.EPCIEExerciserStatusEvent_ProtocolCheckerTLPConstraintSparseMemoryOverflowChanged:
                        break;
                }                
            }
            catch(Exception)
            {
            }
		}
		#endregion

		/// <summary>
		/// Polls everything the callbacks report, and more; returns silently when unbound, leaving
		/// the last values in place.
		/// </summary>
		private void readHWStatus()
		{
			if(this._exerciser == null)
				return;

			int linkstate = this._exerciser.DataLinkStateRead(this._porthandle);
			switch(linkstate)
			{
				case 0:
					this.linkstate = LINK_STATE.LINK_INACTIVE;
					break;
				case 1:
					this.linkstate = LINK_STATE.LINK_INIT;
					break;
				case 2:
					this.linkstate = LINK_STATE.LINK_ACTIVE;
					break;
			}

			this.linkwidth = (int)this._exerciser.LinkWidthStatusRead(this._porthandle);

			int rpolrev = this._exerciser.ExerciserStatusRead(this._porthandle, EPCIEExerciserStatus.EPCIEExerciser_DetectedRxPolarityInversion);

            for (int i = 0; i < 8; i++)
            {
                this.rx_polarity_reversal[i] = (((rpolrev >> i) & 1) == 1);
            }

			// The poll reads each channel's state separately, unlike the packed event value.
			this.hwa_status = (EPCIEHWChannelStateVal)this._exerciser.ExerciserStatusRead(this._porthandle, EPCIEExerciserStatus.EPCIEExerciserStatus_HardwareStatus) ;
			this.hwb_status = (EPCIEHWChannelStateVal)this._exerciser.ExerciserStatusRead(this._porthandle, EPCIEExerciserStatus.EPCIEExerciserStatus_HardwareStatusB);
			this.hwc_status = (EPCIEHWChannelStateVal)this._exerciser.ExerciserStatusRead(this._porthandle, EPCIEExerciserStatus.EPCIEExerciserStatus_HardwareStatusC);

			// Order: the outstanding-request count, then the flow-control snapshot, then the
			// performance snapshot, then the protocol-checker scan.
			this.refreshOustandingRequests();
			this.refreshFlowControl();
			this.refreshPerformance();

			this.readProtocolCheckerStatus();

			this.DataGenerator_Status = !(this._exerciser.ExerciserStatusRead(this._porthandle, EPCIEExerciserStatus.EPCIEExerciser_DataGeneratorState) == 0);
			this.MemoryCompare_Status = !(this._exerciser.ExerciserStatusRead(this._porthandle, EPCIEExerciserStatus.EPCIEExerciser_MemoryCompareState) == 0);
		}

		/// <summary>
		/// Entry point for a full poll; listeners get one UpdatedEvent after all fields are read.
		/// </summary>
		public void refreshContent()
		{
			this.readHWStatus();
			this.fireUpdateEvent();
		}

		public void refreshOustandingRequests()
		{
			if(this._exerciser == null)
				return;

			//
			// read total count of outstanding requests
			//
			this.outstanding_requests = this._exerciser.ExerciserStatusRead(this._porthandle, EPCIEExerciserStatus.EPCIEExerciserStatus_OutstandingRequests);
		}

		public void refreshFlowControl()
		{
			if(this._exerciser == null)
				return;

			System.Array hwaresult = null, hwbresult = null;
			//
			// unneeded here
			//
			int trash = 0, trash2 = 0;
            
			this._exerciser.HWChannelStatusSnapshot(this._porthandle);

			// The int outputs (trash, trash2) are discarded; only the returned arrays are used.
			this._exerciser.HWChannelStatusArrayRead(this._porthandle, EPCIEHwChannel.EPCIEHwChannel_A, ref trash, ref hwaresult);
			this._exerciser.HWChannelStatusArrayRead(this._porthandle, EPCIEHwChannel.EPCIEHwChannel_B, ref trash2, ref hwbresult);

			// Copies the returned array into a byte[] so its bytes can be indexed; Array.Copy
			// throws if the element type cannot be stored as byte.
			byte[] read = new byte[hwaresult.Length];
			Array.Copy(hwaresult, read, hwaresult.Length);
			// Integer division drops any trailing bytes that do not fill a whole word. A new array
			// replaces the old one on every call, so earlier references keep the old values.
			this.flowcontrol_status_hwa = new uint[read.Length / 4];
			
			for(int i = 0; i < read.Length / 4; i++)
			{
				// Little-endian assembly: bytes 0x01, 0x02, 0x03, 0x04 give 0x04030201.
				this.flowcontrol_status_hwa[i] = 
					(uint)(read[(4 * i)+0] + 
				    (uint)(read[(4 * i)+1] << 8) + 
					(uint)(read[(4 * i)+2] << 16) + 
					(uint)(read[(4 * i)+3] << 24));
			}

			read = new byte[hwbresult.Length];
			Array.Copy(hwbresult, read, hwbresult.Length);
			this.flowcontrol_status_hwb = new uint[read.Length / 4];

			for(int i = 0; i < read.Length / 4; i++)
			{
				this.flowcontrol_status_hwb[i] = 
				(uint)(read[(4 * i)+0] + 
				(uint)(read[(4 * i)+1] << 8) + 
				(uint)(read[(4 * i)+2] << 16) + 
				(uint)(read[(4 * i)+3] << 24));
			}

		}

		/// <summary>
		/// Only takes a snapshot; values are read later, one at a time, through readPerformance.
		/// There is no null check, so it needs a bound exerciser.
		/// </summary>
		public void refreshPerformance()
		{
			this._exerciser.PerformanceCounterStatusSnapshot(this._porthandle);
		}

		/// <summary>
		/// Needs a bound exerciser, as there is no null check.
		/// </summary>
		public void resetPerformance()
		{
			this._exerciser.PerformanceCounterStatusReset(this._porthandle);
		}

		/// <summary>
		/// Clears the flag, then sets it and stops at the first rule in
		/// ProtocolCheckerDisplay.AllRules whose first-error value is nonzero.
		/// </summary>
		public void readProtocolCheckerStatus()
		{
			if(this._exerciser == null)
				return;
			
			//
			// check for a firstError != 0, this indicates that
			// a error has occured
			// when all rules were read, there was no error
			//
			this.ProtocolChecker_Status = false;
			foreach(EPCIEProtRule rule in ProtocolCheckerDisplay.AllRules)
			{
				if(this._exerciser.ProtocolErrorFirstRead(this._porthandle, rule) != 0)
				{
					this.ProtocolChecker_Status = true;
					return;
				}
			}
		}

		/// <summary>
		/// Passes the call to the exerciser for the bound port, with index, prop and hi unchanged.
		/// </summary>
		public int readPerformance(int index, EPCIEPerformanceCounterStatus prop, int hi)
		{
			return this._exerciser.PerformanceCounterStatusRead(this._porthandle, index, prop, hi);
		}

		/// <summary>
		/// Sets the flag from firstError alone; accuError and mask are not used.
		/// </summary>
		private void _exerciser_ProtErrInternalGUIStatusChanged(int portHandle, int firstError, int accuError, int mask)
		{
			if(firstError == 0)
			{
				this.ProtocolChecker_Status = false;
			}
			else
			{
				this.ProtocolChecker_Status = true;
			}
			this.fireUpdateEvent();
		}

		/// <summary>
		/// Creates the delegates but subscribes nothing; the container stays unbound, with port -1,
		/// until bindToPort runs.
		/// </summary>
		public HardwareStatusContainer()
		{
			this._exerciserStatusChangedEventHandler = new IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler(this._exerciser_ExerciserStatusChanged);
			this._exerciserChangedEventHandler = new IAgtPCIEExerciserEvents_ExerciserChangedEventHandler(this._exerciser_ExerciserChanged);
			this._protErrInternalGUIStatusChangedEventHandler = new IAgtPCIEExerciserEvents_ProtErrInternalGUIStatusChangedEventHandler(this._exerciser_ProtErrInternalGUIStatusChanged);
		}

		/// <summary>
		/// The exerciser this container reads; null while the test is offline.
		/// </summary>
		public AgtPCIE.AgtPCIEExerciser Exerciser
		{
			get { return this._exerciser; }
		}

		/// <summary>
		/// Hands the container the exerciser and port of its test (null when the test goes
		/// offline): moves the event subscriptions from the old exerciser to the new one and
		/// raises ExerciserChangedEvent.
		/// </summary>
		public void bindToPort(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle)
		{
			// Detaches from the previous exerciser first, so it no longer feeds this container.
			// Rebinding the same exerciser removes and re-adds the handlers, which leaves one
			// subscription.
			if(this._exerciser != null)
			{
				this._exerciser.ExerciserStatusChanged -= this._exerciserStatusChangedEventHandler;
				this._exerciser.ExerciserChanged -= this._exerciserChangedEventHandler;
				this._exerciser.ProtErrInternalGUIStatusChanged -= this._protErrInternalGUIStatusChangedEventHandler;
			}
			this._exerciser = exerciser;
			// A null exerciser sets the port handle to -1 and subscribes nothing;
			// ExerciserChangedEvent fires in both cases.
			if(exerciser != null)
			{
				this._porthandle = porthandle;
				exerciser.ExerciserStatusChanged += this._exerciserStatusChangedEventHandler;
				exerciser.ExerciserChanged += this._exerciserChangedEventHandler;
				exerciser.ProtErrInternalGUIStatusChanged += this._protErrInternalGUIStatusChangedEventHandler;
			}
			else
			{
				this._porthandle = -1;
			}
			if(this.ExerciserChangedEvent != null)
			{
				this.ExerciserChangedEvent(this, new EventArgs());
			}
		}
	}
}
