/*
 * Shows a modal warning asking whether unapplied changes should be applied now, in two variants
 * that differ only in offering Cancel.
 */
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
    public class UniDialogs
    {
        public UniDialogs()
        {
        }

        public static DialogResult showApplyDialog()
        {
            // open dialog and ask to apply changes
            string caption = "Changes not applied!";
            string message = "The changes you made have not been applied!" + "\n\n" + "Do you want to apply your changes now?";
            // Returns Yes, No or Cancel, so the caller can also abort the action that raised the
            // prompt.
            return MessageBox.Show(Form.ActiveForm, message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
        }

        public static DialogResult showApplyDialogWithoutCancel()
        {
            // open dialog and ask to apply changes
            string caption = "Changes not applied!";
            string message = "The changes you made have not been applied!" + "\n\n" + "Do you want to apply your changes now?";
            // Only Yes or No can come back, for callers that cannot abort.
            return MessageBox.Show(Form.ActiveForm, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }
    }
}
