using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
    /// <summary>
    /// Contract that each protocol decoder implements so the analyzer can feed it captured packets,
    /// read back decoded results and browse its structure without knowing the concrete protocol.
    /// </summary>
    public interface IAnalyzerProtocol
    {
        //Execution functions
        DecodedPacket GetDecodedPacket();
        /// <summary>
        /// Returns whether the packet was handled; the mask travels with the data bytes, and the
        /// shared variables table lets decoders exchange state between packets.
        /// </summary>
        bool ProcessPacket(byte[] data, byte[] mask, byte port, long timestamp, long xmitTime, long packetNr, bool ignoreBufferUnderrun, Hashtable variables);
        /// <summary>
        /// Supplies the table of other protocol decoders, from which sub-protocols can be reached.
        /// </summary>
        void SetProtocols(Hashtable protos);

        //Name and description functions
        //get protocol name
        string Name { get; }
        //get protocol summary field names
        string[] SummaryFieldNames { get; }
        //get protocol ID
        ulong ID { get; }
        //get protocol field names
        string[] FieldNames { get; }
        //get names of possible sub protocols
        string[] PossibleSubProtocols { get; }

        //Color and display information
        //get packet type name
        string GetPacketTypeName(byte packetType);
        //get packet type color
        int GetPacketTypeColor(byte packetType);
        //Save field name and format to be displayed as Display Type
        void SetDisplayFormat(string fieldName, DisplayTypes displayType);
        //Get saved display type
        DisplayTypes GetDisplayFormat(string fieldName);

        //Browse protocol functions
        //retrieves the FieldInformation and returns it
        FieldInformation GetFieldInformation(ulong fieldID);
        //gets the protocol structure and returns it
        DataTransport GetProtocolStructure();
    }
}
