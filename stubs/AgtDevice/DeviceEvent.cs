// Stand-in for the event connection points of the device and resource-manager servers: a server raises its
// events asynchronously; each handler is called on the thread it subscribed from when that thread has a
// SynchronizationContext (a Windows Forms UI thread), otherwise on a worker thread, one event after the other.
using System;
using System.Collections.Generic;
using System.Threading;

namespace AgtSession
{
    internal class DeviceEvent
    {
        private readonly List<KeyValuePair<Delegate, SynchronizationContext>> handlers = new List<KeyValuePair<Delegate, SynchronizationContext>>();

        private static readonly Queue<Action> pending = new Queue<Action>();
        private static bool draining;

        public void Add(Delegate handler)
        {
            if (handler == null)
                return;
            lock (handlers)
                handlers.Add(new KeyValuePair<Delegate, SynchronizationContext>(handler, SynchronizationContext.Current));
        }

        public void Remove(Delegate handler)
        {
            lock (handlers)
            {
                int i = handlers.FindLastIndex(h => h.Key.Equals(handler));
                if (i >= 0)
                    handlers.RemoveAt(i);
            }
        }

        public void Raise(params object[] args)
        {
            KeyValuePair<Delegate, SynchronizationContext>[] copy;
            lock (handlers)
                copy = handlers.ToArray();
            foreach (KeyValuePair<Delegate, SynchronizationContext> h in copy)
            {
                Delegate handler = h.Key;
                Action call = delegate
                {
                    // as with a COM event sink, a failing handler does not reach the server
                    try { handler.DynamicInvoke(args); }
                    catch (Exception) { }
                };
                if (h.Value != null)
                    h.Value.Post(delegate { call(); }, null);
                else
                    lock (pending)
                    {
                        pending.Enqueue(call);
                        if (!draining)
                        {
                            draining = true;
                            ThreadPool.QueueUserWorkItem(Drain);
                        }
                    }
            }
        }

        private static void Drain(object state)
        {
            while (true)
            {
                Action call;
                lock (pending)
                {
                    if (pending.Count == 0)
                    {
                        draining = false;
                        return;
                    }
                    call = pending.Dequeue();
                }
                call();
            }
        }
    }
}
