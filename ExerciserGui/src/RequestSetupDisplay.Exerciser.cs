using System;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
    /// <summary>
    /// Rest of the request page: the exerciser binding and the reaction to mode changes.
    /// </summary>
    public partial class RequestSetupDisplay
    {
        private AgtPCIE.AgtPCIEExerciser _exerciser = null;

        /// <summary>
        /// Moves the send-immediate status subscription from the previous exerciser to the new one.
        /// </summary>
        public AgtPCIE.AgtPCIEExerciser Exerciser
        {
            set
            {
                if (_exerciserStatusChangedEventhandler == null)
                    _exerciserStatusChangedEventhandler = new AgtPCIE.IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler(exerciserStatusChangedHandler);
                if (_exerciser != null)
                    _exerciser.ExerciserStatusChanged -= _exerciserStatusChangedEventhandler;
                _exerciser = value;
                // only the single-packet page has the channel and completion tab these events feed
                if (_exerciser != null && mode == MODE.SEND_IMMEDIATE)
                    _exerciser.ExerciserStatusChanged += _exerciserStatusChangedEventhandler;
            }
        }

        /// <summary>
        /// Going online reads the request and behavior lines back from the device.
        /// </summary>
        private void testFatherModeChangedHandler(ExerciserTest sender, ExerciserTest.TEST_MODES mode)
        {
            try
            {
                if (mode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
                {
                    read_from_hardware();
                }
                updateDisplay();
            }
            catch (Exception)
            {
            }
        }
    }
}
