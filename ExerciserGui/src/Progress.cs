/*
 * Shows at most one step-progress window at a time, or runs silently when output is suppressed.
 * startProgress opens the window, nextStep advances it, and stopProgress closes it and resets both
 * fields so a new run can start.
 */
using System;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
    public class Progress
    {
        private Agilent.BRARENIA.SPT.Widgets.ProgressStepsForm psf = null;
        private bool supressOutput = false;

        public Progress()
        {
        }

        public bool startProgress(String reason, int steps, Boolean showcancel)
        {
            return startProgress(reason, steps, showcancel, false);
        }

        public bool startProgress(String reason, int steps, Boolean showcancel, Boolean supressoutput)
        {
            return startProgress(reason, steps, showcancel, supressoutput, false);
        }

        public bool startProgress(String reason, int steps, Boolean showcancel, Boolean supressoutput, Boolean autoprogress)
        {
            try
            {
                // A second start is refused while a window is open. It is also refused after a
                // suppressed start, until stopProgress clears the suppression.
                if (psf != null || supressOutput)
                {
                    return false;
                }

                supressOutput = supressoutput;

                if (!supressOutput)
                {
                    psf = new Agilent.BRARENIA.SPT.Widgets.ProgressStepsForm(reason, steps, showcancel, autoprogress);
                    psf.Show();
                    // Lets the new window paint before the caller continues.
                    System.Windows.Forms.Application.DoEvents();
                }

                return true;
            }
            catch (Exception)
            {

            }
            return true;
        }

        public Boolean nextStep(String step)
        {
            try
            {
                // Without a visible window this returns true; otherwise it returns whatever
                // setNextStep reports.
                if (psf == null || supressOutput)
                {
                    return true;
                }

                Boolean cancel = psf.setNextStep(step);

                return cancel;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public void stopProgress()
        {
            try
            {
                if (psf != null)
                    psf.Close();
            }
            catch (Exception)
            {
            }
            psf = null;
            supressOutput = false;
        }

    }
}
