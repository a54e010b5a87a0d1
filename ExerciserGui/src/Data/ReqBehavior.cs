namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data
{
    using System;
    using System.Xml;

    /// <summary>
    /// Defines the mother class that represents a behavior for a request in a match/replacement 
    /// table. The only way to find out what kind of completion one ReqBehavior-object is,
    /// you need to check its type.
    /// <seealso cref="REQ_BEHAVIOR_TYPE"/>
    /// An instance of this class is created by the factory class ReqBehaviorFactory.
    /// <seealso cref="ReqBehaviorFactory"/>
    /// </summary>
    public abstract class ReqBehavior
    {
        /// <summary>
        /// Returns the actual type of this ReqBehavior. Accessing the enum REQ_BEHAVIOR_TYPE
        /// gives the valid types for a single ReqBehavior.
        /// <seealso cref="REQ_BEHAVIOR_TYPE"/>
        /// </summary>
        public abstract REQ_BEHAVIOR_TYPE getReqBehaviorType();

        /// <summary>
        /// Returns the bit stream representation of the behavior that can be loaded
        /// into the exerciser.
        /// </summary>
        public abstract byte[] exportBitStreamToProtocolWrapper();

        /// <summary>
        /// Imports this behavior from xml.
        /// </summary>
        public abstract void importFromXML(XmlValidatingReader reader);

        /// <summary>
        /// Returns this behavior as a string in XML format.
        /// </summary>
        public abstract string exportAsXML();

        /// <summary>
        /// Defines all valid ReqBehavior types. If a new ReqBehavior is added, this
        /// enum has to be extended.
        /// </summary>
        public enum REQ_BEHAVIOR_TYPE
        {
            /// <summary>
            /// Type for patterns used in the TLP match table.
            /// </summary>
            REQ_BEHAVIOR_TYPE_TLP
        }
    }
}
