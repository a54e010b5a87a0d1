using System;
using AgtPCIE;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Rest of the data memory page: the exerciser binding and the reaction to mode changes.
	/// </summary>
	public partial class MemoryDisplay
	{
		private AgtPCIEExerciser _exerciser = null;

		/// <summary>
		/// Moves the data compare status subscription from the previous exerciser to the new one.
		/// </summary>
		public AgtPCIEExerciser Exerciser
		{
			set
			{
				if(_exerciser != null)
					_exerciser.ExerciserStatusChanged -= new IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler(Exerciser_ExerciserStatusChanged);
				_exerciser = value;
				if(_exerciser != null)
					_exerciser.ExerciserStatusChanged += new IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler(Exerciser_ExerciserStatusChanged);
			}
		}

		/// <summary>
		/// Going online reads the compare settings, their status and the whole data memory back
		/// from the device; they become the Cancel baseline.
		/// </summary>
		private void testFatherModeChangedHandler(ExerciserTest sender, ExerciserTest.TEST_MODES mode)
		{
			try
			{
				if(mode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
				{
					TestFather.ProgressF.nextStep("Reading Data Memory Settings From Hardware");
					memory_data.ReadFromHardware(TestFather.Exerciser, TestFather.AgtControl, TestFather.PortHandle);
					memory_data.copyTo(ref memory_data_copy);
					ChangedStatus = false;
					read_memory_hw(false);
				}
				updateDisplay();
			}
			catch(Exception)
			{
			}
		}
	}
}
