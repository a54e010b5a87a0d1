/*
 * Offers a choice between request generation modes as large picture buttons and reports the picked
 * mode to subscribers. Each click handler first raises SetupChanged with its own mode. It then
 * paints its button red and restores the other two to the color saved at construction, so the red
 * button marks the last choice made. The Algorithmic Data button is built hidden and disabled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.RequestSetupDialogs;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.RequestSetupDialogs
{
	/// <summary>
	/// Selects the current Generation Mode
	/// </summary>
	public class RequestSetupOverview : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Values run 0 to 3 in declared order; the click handlers here raise only BLOCK_SETUP,
        /// SI_SETUP and ALGORITHMIC_SETUP, never NO_SETUP.
        /// </summary>
        public enum SETUP_MODES { ALGORITHMIC_SETUP = 0, BLOCK_SETUP, SI_SETUP, NO_SETUP};

        public delegate void SetupChangedHandler(object sender, SETUP_MODES new_setup);
        /// <summary>
        /// Subscriptions go to the private m_onSetupChanged delegate, which each click handler
        /// checks for null before invoking.
        /// </summary>
        public event SetupChangedHandler SetupChanged
        {
            add { m_onSetupChanged += value; }
            remove { m_onSetupChanged -= value; }
        }

        private System.Windows.Forms.ImageList imageList1;
        private Agilent.BRARENIA.SPT.Widgets.PictureButton b_block;
        private Agilent.BRARENIA.SPT.Widgets.PictureButton b_si;
        private System.ComponentModel.IContainer components;
        private Agilent.BRARENIA.SPT.Widgets.PictureButton b_algor;
        private System.Windows.Forms.Panel panel1;

        // Event Definition
        private SetupChangedHandler m_onSetupChanged = null;

        /// <summary>
        /// Default text color, read from the block button after layout, used to un-highlight the
        /// buttons that were not clicked.
        /// </summary>
        private System.Drawing.Color def_b_f;

		public RequestSetupOverview()
		{
			InitializeComponent();
            b_block.Enabled = true;
            // The algorithmic button is also made invisible in InitializeComponent, so it can be
            // neither seen nor clicked.
            b_algor.Enabled = false;
            def_b_f = b_block.ForeColor;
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RequestSetupOverview));
            this.b_block = new Agilent.BRARENIA.SPT.Widgets.PictureButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.b_si = new Agilent.BRARENIA.SPT.Widgets.PictureButton();
            this.b_algor = new Agilent.BRARENIA.SPT.Widgets.PictureButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // b_block
            // 
            this.b_block.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_block.Font2 = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_block.ImageIndex = 0;
            this.b_block.ImageList = this.imageList1;
            this.b_block.Location = new System.Drawing.Point(16, 112);
            this.b_block.Name = "b_block";
            this.b_block.Size = new System.Drawing.Size(470, 80);
            this.b_block.TabIndex = 4;
            this.b_block.Text = "Block Transfer Memory";
            this.b_block.Click += new System.EventHandler(this.b_block_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(116, 74);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // b_si
            // 
            this.b_si.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_si.Font2 = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_si.ImageIndex = 1;
            this.b_si.ImageList = this.imageList1;
            this.b_si.Location = new System.Drawing.Point(16, 16);
            this.b_si.Name = "b_si";
            this.b_si.Size = new System.Drawing.Size(470, 80);
            this.b_si.TabIndex = 5;
            this.b_si.Text = "Single Packet";
            this.b_si.Click += new System.EventHandler(this.b_si_Click);
            // 
            // b_algor
            // 
            this.b_algor.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_algor.Font2 = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_algor.ImageIndex = 2;
            this.b_algor.ImageList = this.imageList1;
            this.b_algor.Location = new System.Drawing.Point(16, 208);
            this.b_algor.Name = "b_algor";
            this.b_algor.Size = new System.Drawing.Size(470, 80);
            this.b_algor.TabIndex = 6;
            this.b_algor.Text = "Algorithmic Data";
            this.b_algor.Visible = false;
            this.b_algor.Click += new System.EventHandler(this.b_algor_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.b_si,
																				 this.b_block,
																				 this.b_algor});
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 472);
            this.panel1.TabIndex = 7;
            // 
            // RequestSetupOverview
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1});
            this.Name = "RequestSetupOverview";
            this.Size = new System.Drawing.Size(592, 472);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void b_block_Click(object sender, System.EventArgs e)
        {
            // Subscribers run before the highlight changes, so a handler that throws leaves the
            // previously chosen button red.
            if (m_onSetupChanged != null)
                m_onSetupChanged(this, SETUP_MODES.BLOCK_SETUP);
            b_block.ForeColor = System.Drawing.Color.Red;
            b_si.ForeColor = def_b_f;
            b_algor.ForeColor = def_b_f;
        }

        private void b_si_Click(object sender, System.EventArgs e)
        {
            if (m_onSetupChanged != null)
                m_onSetupChanged(this, SETUP_MODES.SI_SETUP);
            b_block.ForeColor = def_b_f;
            b_algor.ForeColor = def_b_f;
            b_si.ForeColor = System.Drawing.Color.Red;
        }

        private void b_algor_Click(object sender, System.EventArgs e)
        {
            if (m_onSetupChanged != null)
                m_onSetupChanged(this, SETUP_MODES.ALGORITHMIC_SETUP);
            b_block.ForeColor = def_b_f;
            b_si.ForeColor = def_b_f;
            b_algor.ForeColor = System.Drawing.Color.Red;
        }
    }
}
