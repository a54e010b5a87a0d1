/*
 * Shows either an offline notice or a hardware status displayer, depending on the test assigned
 * through the Test property. The constructor builds the designer controls, then adds the displayer
 * in code, sets the help file (which can open a file picker when none is recorded), and assigns a
 * null test so the first view follows the feature mode. Performance counter settings pass straight
 * through to the displayer.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Summary description for Hardware_Status.
	/// </summary>
	public class HardwareStatusWindow : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.HelpProvider helpProvider1;

        #region Test
        private ExerciserTest _test = null;
		public ExerciserTest Test
		{
			get
			{
				return _test;
			}
			set
			{
				_test = value;

                // Without a test or its exerciser, DEBUG feature mode still shows the displayer,
                // which keeps whatever container it last had, instead of the offline panel.
                if (_test == null || _test.Exerciser == null)
                {
                    if (FeatureTable.FeatureMode != FeatureTable.FEATURE_MODES.DEBUG)
                    {
                        p_offline.Visible = true;
                        hardwareStatusDisplayer1.Visible = false;
                    }
                    else
                    {
                        p_offline.Visible = false;
                        hardwareStatusDisplayer1.Visible = true;
                    }
                }
                else
                {
                    p_offline.Visible = false;
                    hardwareStatusDisplayer1.Visible = true;
                    // The container is assigned before updateFromContainer so that the refresh
                    // reads the new test's status.
                    hardwareStatusDisplayer1.HWContainer = _test.HWStatusContainer;
                    hardwareStatusDisplayer1.updateFromContainer();
                }
            }
		}
        #endregion

        private System.Windows.Forms.Panel p_offline;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label58;
        private HardwareStatusDisplayer hardwareStatusDisplayer1;

		private System.ComponentModel.Container components = null;

		public HardwareStatusWindow()
		{
			InitializeComponent();

            // The displayer must exist before the Test assignment below, because the setter
            // changes its visibility.
            hardwareStatusDisplayer1 = new HardwareStatusDisplayer();
            this.hardwareStatusDisplayer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hardwareStatusDisplayer1.HWContainer = null;
            this.hardwareStatusDisplayer1.Location = new System.Drawing.Point(0, 0);
            this.hardwareStatusDisplayer1.Name = "hardwareStatusDisplayer1";
            this.hardwareStatusDisplayer1.Size = new System.Drawing.Size(208, 592);
            this.hardwareStatusDisplayer1.TabIndex = 3;
            this.Controls.Add(this.hardwareStatusDisplayer1);
            // When the registry holds no existing help file, this asks the user for one, stores
            // the choice in the registry and can return null if the dialog is cancelled.
            this.helpProvider1.HelpNamespace = Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.HelperFunctions.HelpNamespaceGet();
			// Runs the setter's null branch to choose the initial panel.
			Test = null;
			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        public string[] PerformanceCounterSettings
        {
            get
            {
                if (this.hardwareStatusDisplayer1 != null)
                {
                    return this.hardwareStatusDisplayer1.PerformanceCounterSettings;
                }
                else
                {
                    // Callers get an empty array, not null, when there is no displayer.
                    return new string[0];
                }
            }
            set
            {
                if (this.hardwareStatusDisplayer1 != null)
                {
                    this.hardwareStatusDisplayer1.PerformanceCounterSettings = value;
                }
            }
        }

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.p_offline = new System.Windows.Forms.Panel();
            this.label58 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.p_offline.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_offline
            // 
            this.p_offline.Controls.Add(this.label58);
            this.p_offline.Controls.Add(this.label57);
            this.p_offline.Location = new System.Drawing.Point(24, 48);
            this.p_offline.Name = "p_offline";
            this.p_offline.Size = new System.Drawing.Size(168, 56);
            this.p_offline.TabIndex = 2;
            // 
            // label58
            // 
            this.label58.Location = new System.Drawing.Point(16, 16);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(184, 40);
            this.label58.TabIndex = 1;
            this.label58.Text = "Exerciser is offline.                        No hardware status available.";
            // 
            // label57
            // 
            this.label57.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label57.Location = new System.Drawing.Point(8, 0);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(100, 16);
            this.label57.TabIndex = 0;
            this.label57.Text = "Note:";
            // 
            // HardwareStatusWindow
            // 
            this.Controls.Add(this.p_offline);
            this.helpProvider1.SetHelpKeyword(this, "PCIEAnalyzerGUI.chm::/Topics/User_Interface_Reference.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "HardwareStatusWindow";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(208, 592);
            this.p_offline.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
