using System;
using System.Collections.Generic;
using NLog;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.ServiceModel;

namespace RalleLor.GuardTracker.Server.Connection
{
    /// <summary>
    /// Server end of the client connections: keeps the connected clients and passes every
    /// server-to-client callback to each of them while the server is open. A client that fails
    /// (or whose callback object is not set yet) is logged and skipped, so the calling worker
    /// goes on.
    /// </summary>
    internal class ConnectionManager : IConnectionService, IClientInvoker
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly object sync = new object();
        private readonly List<IClient> clients = new List<IClient>();
        private bool opened;

        /// <summary>
        /// Lets callbacks reach the connected clients.
        /// </summary>
        public void Open()
        {
            lock (sync)
                opened = true;
        }

        /// <summary>
        /// Stops the callbacks and forgets every client.
        /// </summary>
        public void Close()
        {
            lock (sync)
            {
                opened = false;
                clients.Clear();
            }
        }

        public void Connect(IClient client)
        {
            if (client == null)
                return;

            lock (sync)
            {
                if (!clients.Contains(client))
                    clients.Add(client);
            }
        }

        public void Disconnect(IClient client)
        {
            lock (sync)
                clients.Remove(client);
        }

        public void InvokeCall(Action<IClient> action)
        {
            IClient[] targets;
            lock (sync)
            {
                if (!opened || clients.Count == 0)
                    return;
                targets = clients.ToArray();
            }

            foreach (var client in targets)
            {
                try
                {
                    action(client);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Client callback failed");
                }
            }
        }
    }
}
