/*
 * Defines how client code reaches the server. It provides connect and disconnect, blocking and
 * async InvokeCall variants that hand an IServer to a delegate, and ProcessCallback methods that
 * run UI updates. Enable/DisableCallbacks switch those UI updates on and off.
 */
using System;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;

using RalleLor.GuardTracker.Common.ServiceModel;

namespace RalleLor.GuardTracker.Common.Client.Connection
{
    public interface IConnectionManager : IDisposable
    {
        /// <summary>
        /// ConnectionManager returns true whenever the service call returns without throwing.
        /// </summary>
        bool Connect();
        void Disconnect();

        void EnableCallbacks();
        void DisableCallbacks();

        void InvokeCall(Action<IServer> action);

        T InvokeCall<T>(Func<IServer, T> func);

        void InvokeCall(Func<IServer, Task> func);

        Task InvokeCallAsync(Func<IServer, Task> func);

        void InvokeCall(Func<IServer, CancellationToken, Task> func);

        T InvokeCall<T>(Func<IServer, CancellationToken, Task<T>> func);

        void ProcessCallback(Action updateUI);

        void ProcessCallback<T>(Func<IServer, T> getData, Action<T> updateUI);        
    }
}
