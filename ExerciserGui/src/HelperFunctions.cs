using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Drawing.Design;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
    /// <summary>
    /// Class contains all helper functions for the PCIE - Tool (GUI)
    /// </summary>
    public class HelperFunctions
    {
        #region Constants
        private const string UNKOWN_STRING = "Unknown";
        #endregion
        #region RegKeyName
        /// <summary>
        /// This path sits under HKEY_LOCAL_MACHINE; the help file lookup opens it writable and
        /// needs write access to that hive.
        /// </summary>
        private static string regkeyname = @"Software\Agilent\Agilent E2960A Protocol Exerciser for PCI Express";
        /// <summary>
        /// give the Relative Path to the Application Registry Settings
        /// </summary>
        public static string RegKeyName
        {
            get { return regkeyname; }
        }

        #endregion

        #region HelpNamespaceGet
        /// <summary>
        /// Gets the help file namespace.
        /// </summary>
        /// <returns>the help file namespace</returns>
        public static string HelpNamespaceGet()
        {
            // Check for a previously attempted filename lookup in the registry.
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey(regkeyname, true);
            if (regkey == null)
            {
                regkey = Registry.LocalMachine.CreateSubKey(regkeyname);
            }

            string HelpFile = (string)(regkey.GetValue("HelpFile"));

            // A missing value and a stale path are handled the same way: the user is asked to pick
            // a file.
            if ((HelpFile == null) || (!File.Exists(HelpFile)))
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.AddExtension = false;
                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;
                ofd.DefaultExt = ".chm";
                ofd.Filter = "Compiled Help Files (*.chm)|*.chm|All files (*.*)|*.*";
                // FilterIndex is one-based, so 0 falls back to the first filter, the .chm entry.
                ofd.FilterIndex = 0;
                ofd.Title = "Select Help file";

                // Show the dialog and get result.
                DialogResult result = ofd.ShowDialog(Form.ActiveForm);
                if (result == DialogResult.OK)
                {
                    HelpFile = ofd.FileName;
                    // Only a confirmed choice is saved. On cancel nothing is written, so the next
                    // call asks again.
                    regkey.SetValue("HelpFile", HelpFile);
                }
                else
                {
                    MessageBox.Show(Form.ActiveForm, "No Help will be available!");
                }
            }

            regkey.Close();

            // This can be null after a cancel, or a path that no longer exists if the value was
            // never replaced.
            return HelpFile;
        }
        #endregion
        #region HelpKeywordFileGet
        /// <summary>
        /// Gets the help file relevant to the keyword
        /// </summary>
        /// <returns>the keyword file are relevant for</returns>
        public static string HelpKeywordFileGet()
        {
            return "PCIEExerciserGUI.chm";
        }
        #endregion
        #region VersionGet
        /// <summary>
        /// Gets the version of the PCIE-Toolbox (regkey in registry)
        /// </summary>
        /// <returns>The version number from the registry</returns>
        public static string VersionGet()
        {
            string version = UNKOWN_STRING;
            RegistryKey regkey = null;
            try
            {
                regkey = Registry.LocalMachine.OpenSubKey(regkeyname, false);
                if (regkey == null)
                {
                    return UNKOWN_STRING;
                }
                version = (string)(regkey.GetValue("Version"));
                if (version == null)
                {
                    return UNKOWN_STRING;
                }
                return version;
            }
            finally
            {
                // The finally block closes the key on every return path, including the early ones.
                if (regkey != null)
                {
                    regkey.Close();
                }
            }
        }
        #endregion

        #region ReleaseDateGet
        /// <summary>
        /// Gets the release date of the PCIE-Toolbox (regkey in the registry)
        /// </summary>
        /// <returns>the release date from the registry</returns>
        public static string ReleaseDateGet()
        {
            string releasedate = UNKOWN_STRING;
            RegistryKey regkey = null;
            try
            {
                regkey = Registry.LocalMachine.OpenSubKey(regkeyname, false);
                if (regkey == null)
                {
                    return UNKOWN_STRING;
                }
                releasedate = (string)(regkey.GetValue("Date"));
                if (releasedate == null)
                {
                    return UNKOWN_STRING;
                }
                return releasedate;
            }
            finally
            {
                if (regkey != null)
                {
                    regkey.Close();
                }
            }
        }
        #endregion

        #region DWordToByteArray
        /// <summary>
        /// Splits a dword into its four bytes, least significant byte first when littleendian
        /// is set (0x12345678 gives 78 56 34 12), most significant first otherwise.
        /// </summary>
        public static byte[] DWordToByteArray(uint value, bool littleendian)
        {
            byte[] bytes = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                bytes[littleendian ? i : 3 - i] = (byte)((value >> (8 * i)) & 0xff);
            }
            return bytes;
        }
        #endregion

        #region constructor HelperFunctions
        /// <summary>
        /// Class contains all helper functions for the PCIE - Tool (GUI)
        /// </summary>
        private HelperFunctions()
        {
        }
        #endregion
    }
}
