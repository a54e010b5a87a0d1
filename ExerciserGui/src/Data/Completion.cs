namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data
{
    using System;
    using System.Xml;

    /// <summary>
    /// Defines the mother class that represents a completion in a match/replacement 
    /// table. The only way to find out what kind of completion one Completion-object is,
    /// you need to check its type.
    /// <seealso cref="COMPLETION_TYPE"/>
    /// An instance of this class is created by the factory class CompletionFactory.
    /// <seealso cref="CompletionFactory"/>
    /// </summary>
    public abstract class Completion
    {
        /// <summary>
        /// Returns the actual type of this Completion. Accessing the enum COMPLETION_TYPE
        /// gives the valid types for a single Completion.
        /// <seealso cref="COMPLETION_TYPE"/>
        /// </summary>
        public abstract COMPLETION_TYPE getCompletionType();

        /// <summary>
        /// Returns the bit stream representation of this completion that can be loaded
        /// into the exerciser.
        /// </summary>
        public abstract byte[] exportBitStreamToProtocolWrapper();

        /// <summary>
        /// Imports this completion from xml.
        /// </summary>
        public abstract void importFromXML(XmlValidatingReader reader);

        /// <summary>
        /// Returns this Completion as a string in XML format.
        /// </summary>
        public abstract string exportAsXML();

        /// <summary>
        /// Defines all valid Completion types. If a new Completion is added, this
        /// enum has to be extended.
        /// </summary>
        public enum COMPLETION_TYPE
        {
            /// <summary>
            /// Type for completions used in the TLP replacement table.
            /// </summary>
            COMPLETION_TYPE_TLP
        }
    }
}
