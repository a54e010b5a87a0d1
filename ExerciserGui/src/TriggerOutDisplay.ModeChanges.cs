using System;
using AgtPCIE;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Rest of the trigger-out panel: the reaction to mode changes of its test.
	/// </summary>
	public partial class TriggerOutDisplay
	{
		private AgtPCIEExerciser exerciser = null;

		/// <summary>
		/// Moves the trigger-out status subscription to the test's current exerciser and, online,
		/// reads the enables and the status back from the device.
		/// </summary>
		private void testFather_modeStatusChanged(ExerciserTest sender, ExerciserTest.TEST_MODES mode)
		{
			if(exerciser != null)
				exerciser.ExerciserStatusChanged -= new IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler(Exerciser_ExerciserStatusChanged);
			exerciser = sender.Exerciser;
			if(exerciser != null)
				exerciser.ExerciserStatusChanged += new IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler(Exerciser_ExerciserStatusChanged);
			try
			{
				if(mode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
				{
					updating = true;
					updateDisplay();
					updating = false;
					b_refresh_status_Click(b_refresh_status, new EventArgs());
				}
			}
			catch(Exception)
			{
				updating = false;
			}
		}
	}
}
