using System.Xml;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Controls.Command;
using Crownwood.DotNetMagic.Docking;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
    /// <summary>
    /// Common contract every exerciser test page implements so the main window can apply, save,
    /// load and copy pages uniformly.
    /// </summary>
    public interface TestPage
    {
        // defines interface for uniform test pages

        /// <summary>
        /// Get Name of Test
        /// </summary>
        /// <returns>string</returns>
        string PageName {get;}

        /// <summary>
        /// ID for Name of Test
        /// </summary>
        ExerciserTest.TEST_PAGE PageID {get;}

        /// <summary>
        /// Unregister Callbacks from Exerciser
        /// </summary>
        void unregisterCallbacksFromExerciser();

        /// <summary>
        /// Get Friend Information
        /// </summary>
        /// <returns>array of objects</returns>
        object[] getFriendInformation(object[] request);

        /// <summary>
        /// Are changes to the GUI in comparison to the hardware existent
        /// </summary>
        /// <returns>true if test needs an applyChanges()</returns>
        bool applyChangesNeeded();

        /// <summary>
        /// Apply Changes
        /// </summary>
        /// <returns>true on success and false if failed</returns>
        bool applyChanges();

        /// <summary>
        /// Invalidate page content and force update
        /// </summary>
        void InvalidateContent();

        /// <summary>
        /// Accept Change of User Mode
        /// </summary>
        /// <param name="newusermode">new user mode</param>
        bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode);

        /// <summary>
        /// Passed by ref, so the page may replace the caller's SaveControl instance, not just
        /// modify it.
        /// </summary>
        void updateSaveControl(ref SaveControl savecontrol);

        /// <summary>
        /// Only the listed save items are serialized into the returned XML.
        /// </summary>
        string getContentAsXML(SaveControl.SAVEITEMS[] itemstosave);

        /// <summary>
        /// Reads page settings from the reader, restricted to the listed items.
        /// </summary>
        void setContentFromXML(XmlValidatingReader xmlreader, SaveControl.SAVEITEMS[] itemstoload);

        /// <summary>
        /// Page-specific menu entries the main window merges into its menus.
        /// </summary>
        MainWindow.MenuItemTransporter[] getMenuItems();

		/// <summary>
		/// returns toolbar buttons
		/// </summary>
		/// <returns>CommandBase[]</returns>
		CommandBase[] getToolBarButtons();

        void CopyToClipBoard();

        /// <summary>
        /// Callers should check SupportsPaste first; SupportsCopy likewise guards CopyToClipBoard.
        /// </summary>
        void PasteFromClipBoard(string content);

        bool SupportsCopy { get; }

        bool SupportsPaste { get; }
    }
}
