/*
 * Shows one packet from a ProtocolWrapper in a HexEditor with error, field-decode and hex columns.
 * The FieldDecodeDataConverter in fddc holds both the wrapper and the index of the current packet.
 * Setting Wrapper resets that index to 0, SetCursorToIndex events move it, and wrapper data-change
 * events for that index or for uint.MaxValue cause UpdateView to be called. The configuration,
 * settings, scale and print members return fixed values and ignore their input.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.Tools;
using Agilent.BRARENIA.SPT.Communication;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	public partial class SingleLineDecodeView : System.Windows.Forms.UserControl, AnalyzerControl, IConfigurable
	{
		private FieldDecodeDataConverter fddc;

        #region IConfigurable implementation
        public event EventHandler ConfigurationChangedEvent;
        /// <summary>
        /// Returns an empty string, and assigned values are discarded.
        /// </summary>
        public string Configuration
        {
            get
            {
                return "";
            }
            set
            {
            }
        }
        #endregion
        private System.ComponentModel.Container components = null;
		private HexEditor hexEditor1;
		private ProtocolWrapper wrapper = null;


		public SingleLineDecodeView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			HexEditor.ColumnSetup[] cols = new HexEditor.ColumnSetup[3];

			cols[0].Converters = new DataConverter[1] { new ErrorDataConverter() };
			cols[0].Header = "Err";
			cols[0].Type = HexEditor.ColumnSetup.ColumnSetupType.DataConverterColumn;
			fddc = new FieldDecodeDataConverter();
			// fddc is kept in a field because the Wrapper setter and the event handlers later
			// change its wrapper and index.
			cols[1].Converters = new DataConverter[1] { fddc };
			cols[1].Header = "Decode";
			cols[1].Type = HexEditor.ColumnSetup.ColumnSetupType.DataConverterColumn;
			cols[2].Converters = new DataConverter[1] { new HexDataConverter() };
			cols[2].Header = "Hex";
			cols[2].Type = HexEditor.ColumnSetup.ColumnSetupType.DataConverterColumn;

			// This runs after InitializeComponent, so it replaces the designer's LineLength of 8
			// with 4.
			this.hexEditor1.LineLength = 4;
			this.hexEditor1.Columns = cols;
		}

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
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.hexEditor1 = new HexEditor();
			this.SuspendLayout();
			// 
			// hexEditor1
			// 
			this.hexEditor1.Data = null;
			this.hexEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.hexEditor1.DockPadding.All = 2;
			this.hexEditor1.LineLength = 8;
			this.hexEditor1.Location = new System.Drawing.Point(0, 0);
			this.hexEditor1.Name = "hexEditor1";
			this.hexEditor1.Size = new System.Drawing.Size(680, 150);
			this.hexEditor1.TabIndex = 0;
			// 
			// SingleLineDecodeView
			// 
			this.Controls.Add(this.hexEditor1);
			this.Name = "SingleLineDecodeView";
			this.Size = new System.Drawing.Size(680, 150);
			this.ResumeLayout(false);

		}
		#endregion
        #region AnalyzerControl Implementation
        public void SendEvent(object sender, AnalyzerControlEventArgs e)
        {
            switch( e.Type )
            {
                case AnalyzerControlEventArgs.AnalyzerControlEventType.SetCursorToIndex:
                    // The event is ignored until a wrapper is set. Arguments must be a boxed uint,
                    // or the unboxing casts throw InvalidCastException. An index is taken only if
                    // it differs from the current one and is below PacketCount; with 10 packets, 9
                    // is accepted and 10 is ignored.
                    if( this.wrapper != null )
                        if( ((uint)e.Arguments != fddc.Index) && 
                            ((uint)e.Arguments < wrapper.PacketCount) )
                        {
                            fddc.Index = (uint)e.Arguments;
                            UpdateView();
                        }
                    break;
            }
        }


        /// <summary>
        /// This is the backing delegate for AnalyzerControlEvent, and its synchronized accessors
        /// serialize add and remove on this instance.
        /// </summary>
        private AnalyzerControlEventHandler ace;
        public event AnalyzerControlEventHandler AnalyzerControlEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                ace += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                ace -= value;
            }
        }

        public ProtocolWrapper Wrapper
        {
            get
            {
                return this.wrapper;
            }
            set
            {
                // Assigning null is ignored and leaves the current wrapper in place.
                if( value != null )
                {
                    wrapper = value;
                    wrapper.DataChangedEvent += new ProtocolWrapper.DataChangedEventHandler(wrapper_DataChangedEvent);
                    fddc.SetWrapper(wrapper);
                    // The index is reset before UpdateView so that the first packet of the new
                    // wrapper is shown.
                    fddc.Index = 0;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// The scale is always 1.0, and assigned values are ignored.
        /// </summary>
        public float ScaleFactor
        {
            get
            {
                return 1.0f;
            }
            set
            {
            }
        }

        /// <summary>
        /// Nothing is drawn, and false is returned for every call.
        /// </summary>
        public bool Print(Graphics graph, int x, int y, int width, int height, PacketExpansionType pExpansion)
        {
            return false;
        }

        public Hashtable GetSettings()
        {
            return new Hashtable();
        }

        public void SetSettings(Hashtable settings)
        {
        }

        /// <summary>
        /// The view itself is the control the host shows.
        /// </summary>
        public Control GetControl()
        {
            return this;
        }

        public void SetPrintRange(uint firstPacket, uint lastPacket)
        {            
        }
        #endregion
        private void wrapper_DataChangedEvent(object sender, uint packetIdx)
        {
            // uint.MaxValue is treated as a change affecting every packet, so the view is
            // refreshed whatever the current index is.
            if( (packetIdx == fddc.Index )||( packetIdx == uint.MaxValue ) )
            {
                UpdateView();
            }
        }
	}
}
