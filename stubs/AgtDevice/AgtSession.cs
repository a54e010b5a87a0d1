// Stand-in for the resource-manager's session interop library (namespace AgtSession): a test session
// object and the port selector of a session. Their state lives in AGTRESOURCEMANAGERLib.ResourceServer.
using System;
using System.Runtime.InteropServices;
using AGTRESOURCEMANAGERLib;

namespace AgtSession
{
    public enum EAgtSessionMode { Default = 0 }
    public enum EAgtModuleState { PXE_MOD_READY, PXE_MOD_REBOOTING, PXE_MOD_IN_USE, PXE_MOD_NOT_RESPONDING,
        PXE_MOD_SHUTDOWN_COMINITERFACE_LOST, PXE_MOD_SHUTDOWN }

    public interface IAgtTestSession { object GetInterfaceByName(string name); }

    // the session object a client creates by ProgID and connects to an open session
    public interface AgtTestSession : IAgtTestSession { void Connect(int session); }

    public interface IAgtPortSelector
    {
        void GetPortDetails(int porthandle, out int hwid, out int portnum);
        void AddPort(int board, int port);
        void RemovePort(int porthandle);
        void ListModules(ref int count, ref Array boards);
        EAgtModuleState GetModuleState(int board);
    }

    public delegate void PortChangedHandler(int porthandle);

    public interface AgtPortSelector : IAgtPortSelector
    {
        event PortChangedHandler PortAdded;
        event PortChangedHandler PortRemoved;
    }

    [ProgId("Agt.AgtTestSession")]
    public class AgtTestSessionClass : AgtTestSession
    {
        private ResourceServer.Session session;

        public void Connect(int session)
        {
            this.session = ResourceServer.GetSession(session);
        }

        // the session's exerciser, its control and its port selector
        public object GetInterfaceByName(string name)
        {
            if (session == null)
                throw new COMException("Not connected to a session", ResourceServer.E_FAIL);
            switch (name)
            {
                case "AgtPCIEExerciser": return session.Exerciser;
                case "AgtPCIEControl": return session.Control;
                case "AgtPortSelector": return new AgtPortSelectorClass(session);
                default: throw new COMException("No interface " + name, ResourceServer.E_NOINTERFACE);
            }
        }
    }

    public class AgtPortSelectorClass : AgtPortSelector
    {
        private readonly ResourceServer.Session session;

        internal AgtPortSelectorClass(ResourceServer.Session session)
        {
            this.session = session;
        }

        public event PortChangedHandler PortAdded { add { session.PortAdded.Add(value); } remove { session.PortAdded.Remove(value); } }
        public event PortChangedHandler PortRemoved { add { session.PortRemoved.Add(value); } remove { session.PortRemoved.Remove(value); } }

        public void AddPort(int board, int port)
        {
            int handle = ResourceServer.AddPort(session, board, port);
            session.PortAdded.Raise(handle);
        }

        public void RemovePort(int porthandle)
        {
            ResourceServer.RemovePort(session, porthandle);
            session.PortRemoved.Raise(porthandle);
        }

        public void GetPortDetails(int porthandle, out int hwid, out int portnum)
        {
            ResourceServer.GetPortDetails(porthandle, out hwid, out portnum);
        }

        public void ListModules(ref int count, ref Array boards)
        {
            int[] list = ResourceServer.ListModules();
            count = list.Length;
            boards = list;
        }

        public EAgtModuleState GetModuleState(int board)
        {
            return ResourceServer.GetModuleState(board);
        }
    }
}
