/*
 * Connects an IClient to an IServer and routes work between them. Connect and Disconnect pass the
 * client to the server's connection service. The InvokeCall overloads run a delegate against the
 * server on a thread-pool task and block until it is done. ProcessCallback schedules UI work on
 * SyncUtils.UITaskScheduler. A CancellationTokenSource gates these callbacks: it starts cancelled,
 * DisableCallbacks cancels it, and EnableCallbacks replaces it with a fresh one. The current token
 * is read and written under _ctLock.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Client.Connection
{
    public class ConnectionManager : IConnectionManager
    {
        private readonly IServer _server;
        private readonly IClient _client;

        private CancellationTokenSource _cts;
        private CancellationToken _ct;
        private readonly object _ctLock = new object();

        public ConnectionManager(IServer server, IClient client)
        {
            _server = server;
            _client = client;

            // Starting with a cancelled source keeps callbacks off until EnableCallbacks runs, so
            // a ProcessCallback made before that schedules a task that ends cancelled.
            _cts = new CancellationTokenSource();
            _cts.Cancel();
            SetCancellationToken(_cts.Token);
        }

        private CancellationToken GetCancellationToken()
        {
            lock (_ctLock)
            {
                return _ct;
            }
        }

        private void SetCancellationToken(CancellationToken ct)
        {
            lock (_ctLock)
            {
                _ct = ct;
            }
        }

        bool IConnectionManager.Connect()
        {
            _server.ConnectionService.Connect(_client);
            return true;
        }

        void IConnectionManager.Disconnect()
        {
            _server.ConnectionService.Disconnect(_client);
        }

        void IConnectionManager.EnableCallbacks()
        {
            // A cancelled source cannot be reset, so a new one is made. While callbacks are
            // already enabled, the existing token is kept.
            if (_cts.IsCancellationRequested)
            {
                _cts.Dispose();
                _cts = new CancellationTokenSource();
                SetCancellationToken(_cts.Token);
            }
        }

        void IConnectionManager.DisableCallbacks()
        {
            _cts.Cancel();
        }

        void IConnectionManager.InvokeCall(Action<IServer> action)
        {
            // Task.Run moves the delegate off the calling thread before blocking.
            // GetAwaiter().GetResult() rethrows the delegate's own exception rather than an
            // AggregateException.
            Task.Run(() => action(_server)).GetAwaiter().GetResult();
        }

        T IConnectionManager.InvokeCall<T>(Func<IServer, T> func)
        {
            return Task.Run(() => func(_server)).GetAwaiter().GetResult();
        }

        void IConnectionManager.InvokeCall(Func<IServer, Task> func)
        {
            // Task.Run with a Task-returning delegate unwraps the inner task, so the block lasts
            // until the asynchronous work finishes, not just until it starts.
            Task.Run(() => func(_server)).GetAwaiter().GetResult();
        }

        Task IConnectionManager.InvokeCallAsync(Func<IServer, Task> func)
        {
            return Task.Run(() => func(_server));
        }

        void IConnectionManager.InvokeCall(Func<IServer, CancellationToken, Task> func)
        {
            // The delegate receives CancellationToken.None, so DisableCallbacks never cancels
            // these calls.
            Task.Run(() => func(_server, CancellationToken.None)).GetAwaiter().GetResult();
        }

        T IConnectionManager.InvokeCall<T>(Func<IServer, CancellationToken, Task<T>> func)
        {
            return Task.Run(() => func(_server, CancellationToken.None)).GetAwaiter().GetResult();
        }

        void IConnectionManager.ProcessCallback(Action updateUI)
        {
            var syncContext = SyncUtils.UITaskScheduler;
            // If no UI scheduler is available, the callback is dropped without any error.
            if (syncContext == null)
                return;

            // The token is captured when the work is scheduled. A later DisableCallbacks cancels
            // it, and a later EnableCallbacks does not revive it.
            var ct = GetCancellationToken();
            Task.Factory.StartNew(() =>
            {
                // StartNew skips the task if the token is cancelled before it starts. This check
                // catches a cancellation that races with the start, so the task ends cancelled
                // instead of updating the UI.
                ct.ThrowIfCancellationRequested();
                updateUI();
            }, ct, TaskCreationOptions.None, syncContext);
        }

        void IConnectionManager.ProcessCallback<T>(Func<IServer, T> getData, Action<T> updateUI)
        {
            var syncContext = SyncUtils.UITaskScheduler;
            if (syncContext == null)
                return;

            var ct = GetCancellationToken();

            var task = Task.Run(() =>
            {
                ct.ThrowIfCancellationRequested();
                return getData(_server);
            }, ct);

            // With OnlyOnRanToCompletion, updateUI runs only after getData returns normally. If
            // getData throws or is cancelled, nothing reaches the UI.
            task.ContinueWith(task1 =>
            {
                ct.ThrowIfCancellationRequested();
                updateUI(task1.Result);
            }, ct, TaskContinuationOptions.OnlyOnRanToCompletion, syncContext);
        }

        void IDisposable.Dispose()
        {
            // Members that use _cts must not be called after Dispose, because the field is left
            // null.
            _cts?.Dispose();
            _cts = null;
        }
    }
}
