// Stand-in for the resource-manager server (namespace AGTRESOURCEMANAGERLib): the session, host and module
// managers a client creates by ProgID, and the server's state they share (sessions, their GUIs and ports,
// the modules and boards). The server runs inside the client's process; the host name is not used.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using AgtPCIE;
using AgtSession;

namespace AGTRESOURCEMANAGERLib
{
    public enum EAgtModuleType { SERIAL_CONFIGURABLE_DSD85 }

    public interface AgtSessionManager
    {
        int OpenSession(string type, EAgtSessionMode mode);
        void CloseSession(int session);
        string GetSessionType(int session);
        void SetSessionLabel(int session, string label);
        int GetSessionPid(int session);
        void ConnectGui(int session, string type);
        void DisconnectGui(int session, string type);
        int GetNumGuiConnections(int session, string type);
        int GetMaxGuiConnections(string type);
        void SetMaxGuiConnections(string type, int max);
        void ListOpenSessionsByType(string type, ref int count, ref Array sessions);
        void ListSessionPorts(int session, ref int count, ref Array ports);
    }

    public interface AgtHostManager { void GetVersion(out string version); }

    public interface AgtModuleManager
    {
        string GetSerialNumber(int board);
        void GetModuleDescription(string serial, ref EAgtModuleType type, ref int portCount);
    }

    internal static class ResourceServer
    {
        internal const int E_FAIL = unchecked((int)0x80004005);
        internal const int E_INVALIDARG = unchecked((int)0x80070057);
        internal const int E_NOINTERFACE = unchecked((int)0x80004002);

        internal const string VERSION = "2.0.3.1";
        // the modules of this host: board numbers, each with PORTS_PER_BOARD ports
        private static readonly int[] boards = { 1, 2 };
        private const int PORTS_PER_BOARD = 1;

        internal class Session
        {
            public int Id;
            public string Type;
            public readonly Dictionary<string, int> Guis = new Dictionary<string, int>();
            public readonly List<int> Ports = new List<int>();
            public readonly AgtPCIEExerciserClass Exerciser = new AgtPCIEExerciserClass();
            public readonly AgtPCIEControlClass Control = new AgtPCIEControlClass();
            public readonly DeviceEvent PortAdded = new DeviceEvent();
            public readonly DeviceEvent PortRemoved = new DeviceEvent();
        }

        private static readonly object sync = new object();
        private static readonly Dictionary<int, Session> sessions = new Dictionary<int, Session>();
        private static readonly Dictionary<string, int> maxGuis = new Dictionary<string, int>();
        // port handle -> { board, port }
        private static readonly Dictionary<int, int[]> ports = new Dictionary<int, int[]>();
        private static int lastSession, lastPort;

        internal static Session GetSession(int id)
        {
            lock (sync)
            {
                Session s;
                if (!sessions.TryGetValue(id, out s))
                    throw new COMException("No session " + id, E_INVALIDARG);
                return s;
            }
        }

        internal static int OpenSession(string type)
        {
            lock (sync)
            {
                Session s = new Session();
                s.Id = ++lastSession;
                s.Type = type;
                sessions[s.Id] = s;
                return s.Id;
            }
        }

        internal static void CloseSession(int id)
        {
            lock (sync)
            {
                foreach (int handle in GetSession(id).Ports)
                    ports.Remove(handle);
                sessions.Remove(id);
            }
        }

        internal static int[] ListSessions(string type)
        {
            List<int> ids = new List<int>();
            lock (sync)
                foreach (Session s in sessions.Values)
                    if (s.Type == type)
                        ids.Add(s.Id);
            return ids.ToArray();
        }

        internal static int GetMaxGuis(string type)
        {
            lock (sync)
            {
                int max;
                return maxGuis.TryGetValue(type, out max) ? max : 1;
            }
        }

        internal static void SetMaxGuis(string type, int max)
        {
            lock (sync)
                maxGuis[type] = max;
        }

        internal static void ChangeGuis(int id, string type, int delta)
        {
            lock (sync)
            {
                Session s = GetSession(id);
                s.Guis[type] = Math.Max(0, GetGuis(id, type) + delta);
            }
        }

        internal static int GetGuis(int id, string type)
        {
            lock (sync)
            {
                int n;
                GetSession(id).Guis.TryGetValue(type, out n);
                return n;
            }
        }

        internal static int[] SessionPorts(int id)
        {
            lock (sync)
                return GetSession(id).Ports.ToArray();
        }

        internal static int[] ListModules()
        {
            return (int[])boards.Clone();
        }

        internal static EAgtModuleState GetModuleState(int board)
        {
            CheckBoard(board);
            lock (sync)
                foreach (int[] bp in ports.Values)
                    if (bp[0] == board)
                        return EAgtModuleState.PXE_MOD_IN_USE;
            return EAgtModuleState.PXE_MOD_READY;
        }

        private static void CheckBoard(int board)
        {
            if (Array.IndexOf(boards, board) < 0)
                throw new COMException("No module " + board, E_INVALIDARG);
        }

        internal static string GetSerialNumber(int board)
        {
            CheckBoard(board);
            return "SN" + board.ToString("D6");
        }

        internal static int GetPortCount(string serial)
        {
            int board;
            if (serial == null || !serial.StartsWith("SN") || !int.TryParse(serial.Substring(2), out board))
                throw new COMException("No module " + serial, E_INVALIDARG);
            CheckBoard(board);
            return PORTS_PER_BOARD;
        }

        internal static int AddPort(Session session, int board, int port)
        {
            CheckBoard(board);
            if (port < 1 || port > PORTS_PER_BOARD)
                throw new COMException("No port " + board + "/" + port, E_INVALIDARG);
            lock (sync)
            {
                foreach (int[] bp in ports.Values)
                    if (bp[0] == board && bp[1] == port)
                        throw new COMException("Port " + board + "/" + port + " is in use", E_FAIL);
                int handle = ++lastPort;
                ports[handle] = new int[] { board, port };
                session.Ports.Add(handle);
                return handle;
            }
        }

        internal static void RemovePort(Session session, int handle)
        {
            lock (sync)
            {
                if (!session.Ports.Remove(handle))
                    throw new COMException("No port " + handle + " in session " + session.Id, E_INVALIDARG);
                ports.Remove(handle);
            }
        }

        internal static void GetPortDetails(int handle, out int board, out int port)
        {
            lock (sync)
            {
                int[] bp;
                if (!ports.TryGetValue(handle, out bp))
                    throw new COMException("No port " + handle, E_INVALIDARG);
                board = bp[0];
                port = bp[1];
            }
        }
    }

    [ProgId("Agt.AgtSessionManager")]
    public class AgtSessionManagerClass : AgtSessionManager
    {
        public int OpenSession(string type, EAgtSessionMode mode) { return ResourceServer.OpenSession(type); }
        public void CloseSession(int session) { ResourceServer.CloseSession(session); }
        public string GetSessionType(int session) { return ResourceServer.GetSession(session).Type; }
        public void SetSessionLabel(int session, string label) { ResourceServer.GetSession(session); }
        public int GetSessionPid(int session)
        {
            ResourceServer.GetSession(session);
            return Process.GetCurrentProcess().Id;
        }
        public void ConnectGui(int session, string type) { ResourceServer.ChangeGuis(session, type, 1); }
        public void DisconnectGui(int session, string type) { ResourceServer.ChangeGuis(session, type, -1); }
        public int GetNumGuiConnections(int session, string type) { return ResourceServer.GetGuis(session, type); }
        public int GetMaxGuiConnections(string type) { return ResourceServer.GetMaxGuis(type); }
        public void SetMaxGuiConnections(string type, int max) { ResourceServer.SetMaxGuis(type, max); }

        public void ListOpenSessionsByType(string type, ref int count, ref Array sessions)
        {
            int[] ids = ResourceServer.ListSessions(type);
            count = ids.Length;
            sessions = ids;
        }

        public void ListSessionPorts(int session, ref int count, ref Array ports)
        {
            int[] handles = ResourceServer.SessionPorts(session);
            count = handles.Length;
            ports = handles;
        }
    }

    [ProgId("Agt.AgtHostManager")]
    public class AgtHostManagerClass : AgtHostManager
    {
        public void GetVersion(out string version) { version = ResourceServer.VERSION; }
    }

    [ProgId("Agt.AgtModuleManager")]
    public class AgtModuleManagerClass : AgtModuleManager
    {
        public string GetSerialNumber(int board) { return ResourceServer.GetSerialNumber(board); }

        public void GetModuleDescription(string serial, ref EAgtModuleType type, ref int portCount)
        {
            portCount = ResourceServer.GetPortCount(serial);
            type = EAgtModuleType.SERIAL_CONFIGURABLE_DSD85;
        }
    }
}
