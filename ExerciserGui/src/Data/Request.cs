namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data
{
    using System;
    using System.Xml;

    /// <summary>
    /// Defines the mother class that represents a request in a match/replacement table. 
    /// The only way to find out what kind of request one Request-object is, you need to
    /// check its type.
    /// <seealso cref="REQUEST_TYPE"/>
    /// An instance of this class is created by the factory class RequestFactory.
    /// <seealso cref="RequestFactory"/>
    /// </summary>
    public abstract class Request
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
        /// Returns an error string which is a reason, why the input of a character was denied.
        /// This method is only part of the table mode handling.
        /// </summary>
        /// <param name="fieldname">The name of the field as in getGUIStrings from Contants.</param>
        /// <param name="origvalue">The original value from the text field.</param>
        /// <returns>A string that gives a reason, why the input of a value has been refused.</returns>
        /// <seealso cref="Constants.getGUIStrings"/>
        public abstract string getNewErrorString(string fieldname, string origvalue);

        /// <summary>
        /// Returns the new field as a string that is used in Table mode to determine,
        /// where the pressed key was. E.g. a user input happens in a text box that only
        /// wants to display hex values. However, in a pattern, the user would like
        /// to input a few "x"-hex values. To make clear the difference between a "x"-hex
        /// and a "real" hex value, a new field might be in use in table mode and a the same
        /// box in non-table mode.
        /// <seealso cref="Constants.getGUIStrings"/>
        /// </summary>
        /// <param name="fieldname">The name of the field as in getGUIStrings from Constants.</param>
        /// 
        /// <returns>The name of the field to be displayed in table mode.</returns>
        public abstract string getNewFieldName(string fieldname);

        /// <summary>
        /// Returns a string array that defines all possible strings which COULD be displayed
        /// for a field, given the original string in this field - the array oldvalues.
        /// This method is part of the "clever" input method for match tables. 
        /// </summary>
        /// <param name="fieldname">The name of the field as in getGUIStrings from Constants.</param>
        /// <param name="oldvalues">The original strings in that field.</param>
        /// <returns>The array of strings that COULD be displayed in that field.</returns>
        public abstract string[] getPossibleFieldValues(string fieldname, string[] oldvalues);

        /// <summary>
        /// Returns a string that should be displayed in the status bar as a help information
        /// for a certain field in a match table. This method is produced especially for fields
        /// that are not textbbboxes such as the TS1-field.
        /// </summary>
        /// <param name="fieldname">The name of the field as in getGUI Strings from Constants</param>
        /// <returns>The info string to display in the status bar.</returns>
        public abstract string getFieldEditInformation(string fieldname);

        /// <summary>
        /// Determines, if a certain field is editable in table mode, by telling its field name.
        /// </summary>
        /// <param name="fieldname">The field name as defined in Constants.</param>
        /// <returns>True, if it can be displayed in a text box and therefore editable.</returns>
        public abstract bool isFieldEditable(string fieldname);

        /// <summary>
        /// Returns the actual type of this Request. Accessing the enum REQUEST_TYPE
        /// gives the valid types for a single Request.
        /// <seealso cref="REQUEST_TYPE"/>
        /// </summary>
        public abstract REQUEST_TYPE getRequestType();

        /// <summary>
        /// Imports a bit stream from the protocol wrapper that consists of the data and the mask information
        /// to change a request in the match table.
        /// </summary>
        /// <param name="data">The pattern data.</param>
        public abstract void importBitStreamFromProtocolWrapper(byte[] data);

        /// <summary>
        /// Returns the bit stream representation of this request as it is used by the
        /// protocol wrapper. Masking and unmasking depends on the request data and
        /// what fields are meant to be masked.
        /// </summary>
        public abstract byte[] exportBitStreamToProtocolWrapper();

        /// <summary>
        /// Imports this request from xml.
        /// </summary>
        public abstract void importFromXML(XmlValidatingReader reader);

        /// <summary>
        /// Returns this request as a string in XML format.
        /// </summary>
        public abstract string exportAsXML();

        /// <summary>
        /// Defines all valid Request types. If a new Request is added, this
        /// enum has to be extended.
        /// </summary>
        public enum REQUEST_TYPE
        {
            /// <summary>
            /// Type for requests used in the TLP match table.
            /// </summary>
            REQUEST_TYPE_TLP,

            /// <summary>
            /// Type for requests used in the DLLP match table.
            /// </summary>
            REQUEST_TYPE_DLLP,

            /// <summary>
            /// Type for requests used in the PLP match table.
            /// </summary>
            REQUEST_TYPE_PLP
        }
    }
}
