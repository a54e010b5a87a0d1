namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data
{
    using System;
    using System.Xml;

    /// <summary>
    /// Defines the mother class that represents a request in a match/replacement table. 
    /// The only way to find out what kind of completion one Pattern-object is, you need 
    /// to check its type.
    /// <seealso cref="PATTERN_TYPE"/>
    /// An instance of this class is created by the factory class PatternFactory.
    /// <seealso cref="PatternFactory"/>
    /// </summary>
    public abstract class Pattern
    {
        /// <summary>
        /// Defines an exception that is thrown, if the bit stream that is about to be
        /// imported from the exerciser hardware is formatted in a way that the GUI cannot
        /// handle.
        /// </summary>
        [Serializable]
        public class NotSupportedBitStreamException : Exception
        {
            /// <summary>
            /// Constructs a new exception instance.
            /// </summary>
            public NotSupportedBitStreamException()
            {
            }
        }

        /// <summary>
        /// Returns the actual type of this Pattern. Accessing the enum PATTERN_TYPE
        /// gives the valid types for a single Pattern.
        /// <seealso cref="PATTERN_TYPE"/>
        /// </summary>
        public abstract PATTERN_TYPE getPatternType();

        /// <summary>
        /// Imports a pattern/mask combination from bit streams used by the protocol wrapper
        /// into the exerciser hardware.
        /// </summary>
        /// <param name="data">The unmasked data.</param>
        /// <param name="mask">The mask.</param>
        public abstract void importFromProtocolWrapper(byte[] data, byte[] mask);

        /// <summary>
        /// Exports a pattern/mask combination to bit streams used by the protocol wrapper.
        /// </summary>
        /// <param name="data">The unmasked data.</param>
        /// <param name="mask">The mask.</param>
        public abstract void exportToProtocolWrapper(out byte[] data, out byte[] mask);

        /// <summary>
        /// Imports this pattern from xml.
        /// </summary>
        public abstract void importFromXML(XmlValidatingReader reader);

        /// <summary>
        /// Returns this pattern as a string in XML format.
        /// </summary>
        public abstract string exportAsXML();

        /// <summary>
        /// Defines all valid Pattern types. If a new Pattern is added, this
        /// enum has to be extended.
        /// </summary>
        public enum PATTERN_TYPE
        {
            /// <summary>
            /// Type for patterns used in the TLP match table.
            /// </summary>
            PATTERN_TYPE_TLP
        }

        /// <summary>
        /// Returns the value of a field as a string in a representation that should be
        /// visible to the user. This method is called, when entering a character into a 
        /// textbox that displays the field mentioned above.
        /// </summary>
        /// <param name="fieldname">The name of the field as in getGUIStrings from Constants.</param>
        /// <param name="origvalue">The original value from the text field.</param>
        /// <seealso cref="Constants.getGUIStrings"/>
        /// <returns>The value of the field. This value will replace the parameter origvalue in the
        /// text field.</returns>
        public abstract string getFieldValue(string fieldname, string origvalue);

        /// <summary>
        /// Determines, if a certain field is editable in table mode, by telling its field name.
        /// </summary>
        /// <param name="fieldname">The field name as defined in Constants.</param>
        /// <returns>True, if it can be displayed in a text box and therefore editable.</returns>
        public abstract bool isFieldEditable(string fieldname);
    }
}
