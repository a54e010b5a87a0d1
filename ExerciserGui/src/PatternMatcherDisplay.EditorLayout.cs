using System;
using Microsoft.Win32;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Rest of the pattern matcher panel: keeping the editor layout.
	/// </summary>
	public partial class PatternMatcherDisplay
	{
		/// <summary>
		/// Stores the editor layout in the per-user registry value PacketEditorConfig, which
		/// generatePatternMatcherTabs reads back.
		/// </summary>
		private void packetEditorConfigChangedEventFired(object sender, EventArgs e)
		{
			if(packetEditorConfigUpdating) return;
			try
			{
				packetEditorConfigUpdating = true;
				RegistryKey hkcu = Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName);
				hkcu.SetValue("PacketEditorConfig", this.packetEditor.Configuration);
				hkcu.Close();
			}
			catch(Exception)
			{
			}
			finally
			{
				packetEditorConfigUpdating = false;
			}
		}
	}
}
