using System;
using AgtPCIE;
using AgtSession;
using AGTRESOURCEMANAGERLib;
using Microsoft.VisualBasic;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication
{
    /// <summary>
    /// Creates the COM objects of the resource-manager server on HOST by their ProgIDs, and the
    /// interfaces of the session SESSIONHANDLE. HOST and SESSIONHANDLE are set by the caller before
    /// each Get call.
    /// </summary>
    public class CreateCOMObjects
    {
        /// <summary>
        /// Name of the server host
        /// </summary>
        public static string HOST;

        /// <summary>
        /// Handle of the session on HOST
        /// </summary>
        public static int SESSIONHANDLE;

        /// <summary>
        /// Nothing to prepare: the runtime initialises COM for each thread ([STAThread] on Main), and
        /// every object is created by its ProgID when it is asked for.
        /// </summary>
        public static void InitializeCOM()
        {
        }

        /// <summary>
        /// Returns the session manager of HOST, or null if the server cannot be reached.
        /// </summary>
        public static AgtSessionManager GetSessionManager()
        {
            try
            {
                return (AgtSessionManager)Interaction.CreateObject("Agt.AgtSessionManager", HOST);
            }
            catch(Exception)
            {
                return null;
            }
        }

        public static AgtHostManager GetHostManager()
        {
            return (AgtHostManager)Interaction.CreateObject("Agt.AgtHostManager", HOST);
        }

        /// <summary>
        /// Connects to the session SESSIONHANDLE on HOST. The result is an IAgtTestSession.
        /// An unknown session throws a COMException.
        /// </summary>
        public static object ConnectSession()
        {
            return ConnectSession(HOST, SESSIONHANDLE);
        }

        private static IAgtTestSession ConnectSession(string host, int session)
        {
            AgtTestSession testSession = (AgtTestSession)Interaction.CreateObject("Agt.AgtTestSession", host);
            testSession.Connect(session);
            return testSession;
        }

        /// <summary>
        /// The port selector of the session SESSIONHANDLE on HOST
        /// </summary>
        public static IAgtPortSelector GetPortSelector()
        {
            return GetPortSelector(HOST, SESSIONHANDLE);
        }

        public static IAgtPortSelector GetPortSelector(string host, int session)
        {
            return (IAgtPortSelector)ConnectSession(host, session).GetInterfaceByName("AgtPortSelector");
        }

        /// <summary>
        /// The device control of the session SESSIONHANDLE on HOST
        /// </summary>
        public static AgtPCIEControl GetControl()
        {
            return (AgtPCIEControl)ConnectSession(HOST, SESSIONHANDLE).GetInterfaceByName("AgtPCIEControl");
        }
    }
}
