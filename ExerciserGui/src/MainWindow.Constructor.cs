namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	using System;
	using System.Windows.Forms;
	using AgtSession;
	using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
	using Crownwood.DotNetMagic.Common;
	using Crownwood.DotNetMagic.Docking;
	using Crownwood.DotNetMagic.Controls.Command;

	/// <summary>
	/// The constructor of the main window.
	/// </summary>
	public partial class MainWindow
	{
		#region MainWindow Constructor
		/// <summary>
		/// Builds the window, binds it to the session the arguments name and opens the first setups.
		/// Arguments: "/offline" (any case) starts offline, "server session" connects to that
		/// session, none shows the connection chooser. A cancel in the chooser throws
		/// UserCanceledException, which Main catches.
		/// </summary>
		public MainWindow(string[] args, SplashScreen frm)
		{
			InitializeComponent();

			//------------------------------------------------------
			// parts the designer code uses but does not create
			//------------------------------------------------------
			dockingManager = new DockingManager(this, VisualStyle.IDE);

			main_toolControl = new ToolControl();
			main_toolControl.Dock = DockStyle.Fill;
			tb_file_new = new ButtonCommand();
			tb_file_new.Image = imagelist_menu.Images[0];
			tb_file_new.Tooltip = "New";
			tb_file_new.Click += new EventHandler(this.mc_file_newtest_Click);
			tb_file_open = new ButtonCommand();
			tb_file_open.Image = imagelist_menu.Images[1];
			tb_file_open.Tooltip = "Open...";
			tb_file_open.Click += new EventHandler(this.mi_file_opentestport_Click);
			tb_file_save = new ButtonCommand();
			tb_file_save.Image = imagelist_menu.Images[2];
			tb_file_save.Tooltip = "Save";
			tb_file_save.Click += new EventHandler(this.mi_file_save_Click);
			tb_view_navigation = new ButtonCommand();
			tb_view_navigation.Image = imagelist_menu.Images[3];
			tb_view_navigation.Tooltip = "Navigation Window";
			tb_view_navigation.Click += new EventHandler(this.mi_display_view_navigation_Click);
			main_toolControl.Commands.Add(tb_file_new);
			main_toolControl.Commands.Add(tb_file_open);
			main_toolControl.Commands.Add(tb_file_save);
			main_toolControl.Commands.Add(new SeparatorCommand());
			main_toolControl.Commands.Add(tb_view_navigation);
			main_toolControl.Commands.Add(new SeparatorCommand());
			panel_toolbars.Controls.Add(main_toolControl);

			analyzercontrolconfig = new AnalyzerControlConfig();
			helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();

			initownGUI();
			loadApplicationSettings();

			//------------------------------------------------------
			// session from the command line
			//------------------------------------------------------
			string l_host = null;
			int l_sessionNumber = 0;
			if(args != null && args.Length > 0)
			{
				l_host = args[0];
				if(args.Length > 1)
					l_sessionNumber = int.Parse(args[1]);
			}
			initSession(l_host, l_sessionNumber);

			// Online, ports added or removed in the session (by the port chooser or another GUI)
			// open or close their setups.
			if(Exerciser != null)
			{
				portSelector = (AgtPortSelector)Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.GetPortSelector();
				portSelector.PortAdded += new PortChangedHandler(this.ps_PortAdded);
				portSelector.PortRemoved += new PortChangedHandler(this.ps_PortRemoved);
			}

			createDefaultTests();

			if(frm != null)
				frm.Close();
		}
		#endregion
	}
}
