/*
 * Runs a looped worker that serves HTTP through an HttpListener on the configured port, passes
 * each request to the request handler and writes back the bytes it returns. Initialization reads
 * the server config, stops as DISABLED when the server is turned off, checks the port and creates
 * the listener. Each loop iteration starts the listener if it is not listening and then serves one
 * request. Loop errors and transient start failures replace the listener with a new instance,
 * while stop and dispose close it. The port and the start-fault flag are guarded by stateLock, and
 * each real change to them, like each service state change, is announced to clients through a
 * callback.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Communications.Http;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Http
{
    internal class HttpServer : WorkerService, IHttpServerService
    {
        public HttpServer(HttpServerServices svcs) : base(svcs.FaultLogger)
        {
            _svcs = svcs;
        }

        protected override Logger Logger => _logger;

        public override WorkerServiceKind Kind => WorkerServiceKind.HTTP_SERVER;

        protected override bool Looped => true;

        /// <summary>
        /// Closes and drops the listener, then clears the start-fault flag; clients are notified
        /// only if the flag was set.
        /// </summary>
        protected override Task OnStoppedAsync()
        {
            Logger.Trace(string.Empty);
            CloseListener();
            SetStartListenerFault(false);
            return base.OnStoppedAsync();
        }

        /// <summary>
        /// The failed listener is replaced, so the next iteration adds the prefix to a new instance
        /// and starts it instead of reusing the faulted one.
        /// </summary>
        protected override Task OnLoopErrorAsync()
        {
            Logger.Trace(string.Empty);
            RecreateListener();
            return base.OnLoopErrorAsync();
        }

        /// <summary>
        /// Besides the base handling, the HTTP-specific callback is raised so clients learn of
        /// every service state change.
        /// </summary>
        protected override void OnServiceStateChanged()
        {
            base.OnServiceStateChanged();
            OnHttpServerStateChanged();
        }

        /// <summary>
        /// Returning NONE lets the loop run. A port that fails TcpHelper.IsPortValid throws
        /// InternalException instead of returning a stop reason.
        /// </summary>
        protected override Task<WorkerServiceStopReason> DoInitializationAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);
            var serverConfig = _svcs.ServerConfigProvider.GetServerConfig().HttpServerConfig;
            if (!serverConfig.Enabled)
                return Task.FromResult(WorkerServiceStopReason.DISABLED);
            if (!TcpHelper.IsPortValid(serverConfig.Port))
                throw new InternalException(string.Format("Invalid HttpServerConfig.Port: {0}", serverConfig.Port));
            SetPort(serverConfig.Port);
            CreateListener();
            return Task.FromResult(WorkerServiceStopReason.NONE);
        }

        protected override async Task DoWorkAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);
            // The listener is dereferenced directly, so CreateListener must already have run,
            // either during initialization or through RecreateListener.
            if (!listener.IsListening)
                await StartListenerAsync(ct);
            // Checked again because StartListenerAsync can return after a transient failure
            // without having started the listener.
            if (listener.IsListening)
                await HandleRequestAsync(ct);
        }

        private async Task StartListenerAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);
            try
            {
                listener.Prefixes.Add(string.Format("http://+:{0}/", port));
                listener.Start();
            }
            catch (HttpListenerException e)
            {
                // A start failure from the listener is treated as transient. The flag is set and
                // the method waits LoopErrorDelay, then returns normally so the next iteration
                // retries.
                Logger.Trace(e, "HttpListener starting: transient exception");
                RecreateListener();
                SetStartListenerFault(true);
                await Task.Delay(LoopErrorDelay, ct);
                return;
            }
            catch (Exception)
            {
                // Any other failure also sets the flag but propagates to the caller.
                SetStartListenerFault(true);
                throw;
            }
            // A successful start clears the fault flag, which notifies clients if it was set
            // before.
            SetStartListenerFault(false);
        }

        private async Task HandleRequestAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            HttpListenerContext context = await GetContextAsync(ct);
            // Null means the listener reported a transient error, so this iteration ends without
            // sending a response.
            if (context == null)
                return;

            byte[] data = _svcs.RequestHandler.HandleRequest(context.Request);
            var response = context.Response;
            // The length is set from the handler's bytes before the body is written. An empty
            // array gives Content-Length 0.
            response.ContentLength64 = data.Length;
            await WriteAsync(response, data, ct);
        }

        private async Task<HttpListenerContext> GetContextAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // HttpListener.GetContextAsync() is not cancelable, so the call is raced against
            // a cancellation task and the listener is closed when cancellation is requested.

            Task<HttpListenerContext> getContextTask = listener.GetContextAsync();
            using (var cancelTaskSource = new LinkedDelayTaskSource(ct))
            {
                Task triggeredTask = await Task.WhenAny(cancelTaskSource.Task, getContextTask);
                if (triggeredTask == cancelTaskSource.Task)
                {
                    // Closing the listener is what ends the pending GetContextAsync. Its task is
                    // handed to FinishCanceledTaskAsync before the cancellation is raised.
                    CloseListener();
                    await FinishCanceledTaskAsync(getContextTask);
                    throw new OperationCanceledException(ct);
                }
            }
            try
            {
                // Past the race, getContextTask has already completed, so this await only yields
                // its result or rethrows its error.
                return await getContextTask;
            }
            catch (HttpListenerException e)
            {
                Logger.Trace(e, "HttpListener.GetContextAsync: transient exception");
                // The short pause keeps a repeating listener error from spinning the loop.
                await Task.Delay(10, ct);
                return null;
            }
        }

        private async Task WriteAsync(HttpListenerResponse response, byte[] data, CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            Task writeTask = response.OutputStream.WriteAsync(data, 0, data.Length, ct);
            using (var cancelTaskSource = new LinkedDelayTaskSource(ct))
            {
                // On cancellation the response is aborted, which drops the connection, and the
                // write task is finished before OperationCanceledException is thrown.
                Task triggeredTask = await Task.WhenAny(cancelTaskSource.Task, writeTask);
                if (triggeredTask == cancelTaskSource.Task)
                {
                    response.Abort();
                    await FinishCanceledTaskAsync(writeTask);
                    throw new OperationCanceledException(ct);
                }
            }
            try
            {
                await writeTask;
            }
            catch (Exception e) when (e is HttpListenerException || e is IOException)
            {
                // A client that disconnects mid-write ends up here. The response is aborted
                // instead of closed, and the loop continues.
                Logger.Trace(e, "Stream.WriteAsync: benign exception");
                response.Abort();
                await Task.Delay(10, ct);
                return;
            }
            // Close sends the completed response and releases it. It runs only after a successful
            // write.
            response.Close();
        }

        private void CreateListener()
        {
            Logger.Trace(string.Empty);
            listener = new HttpListener();
        }

        /// <summary>
        /// Close errors are swallowed and the field is nulled in finally, so afterwards listener is
        /// always null. The null check makes repeated calls, such as stop followed by dispose,
        /// harmless.
        /// </summary>
        private void CloseListener()
        {
            Logger.Trace(string.Empty);
            if (listener == null)
                return;
            try
            {
                listener.Close();
            }
            catch (Exception e)
            {
                Logger.Trace(e, "HttpListener.Close: swallowed exception");
            }
            finally
            {
                listener = null;
            }
        }

        private void RecreateListener()
        {
            CloseListener();
            CreateListener();
        }

        /// <summary>
        /// The value is compared and set under the lock, and clients are notified outside it only
        /// on a real change; setting 8080 twice notifies once.
        /// </summary>
        private void SetPort(int port)
        {
            lock (stateLock)
            {
                if (this.port == port)
                    return;
                this.port = port;
            }
            OnHttpServerStateChanged();
        }

        /// <summary>
        /// Same pattern as SetPort, so repeated faults from retries notify clients only on the
        /// first transition.
        /// </summary>
        private void SetStartListenerFault(bool startFault)
        {
            lock (stateLock)
            {
                if (startListenerFault == startFault)
                    return;
                startListenerFault = startFault;
            }
            OnHttpServerStateChanged();
        }

        protected override void DisposeResources()
        {
            base.DisposeResources();
            CloseListener();
        }

        private void OnHttpServerStateChanged()
        {
            // The callback carries no data. The current values are exposed through
            // GetHttpServerStateInfo.
            _svcs.ClientInvoker.InvokeCall(client => client.HttpServerCallback.OnHttpServerStateChanged());
        }

        HttpServerStateInfo IHttpServerService.GetHttpServerStateInfo()
        {
            // Port and fault flag are read under the same lock as their setters, so the snapshot
            // pairs them consistently.
            lock (stateLock)
            {
                return new HttpServerStateInfo
                {
                    State = base.ServiceState,
                    StopReason = base.StopReason,
                    StartListenerFault = startListenerFault,
                    Port = port
                };
            }
        }

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly HttpServerServices _svcs;
        private int port;
        private HttpListener listener;
        private bool startListenerFault;
        private readonly object stateLock = new object();
    }
}
