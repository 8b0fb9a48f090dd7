/*
 * Sends a fixed ASCII "NewEvents" UDP datagram to an endpoint taken from the HTTP server settings,
 * running on the TimeoutWorkerService base. Initialisation reads the config, checks the address
 * and port, stores the endpoint and creates the UdpClient. An iteration runs only when the license
 * allows integration and either the action was forced or unread external records exist. Send
 * failures and loop errors replace the socket, while stop and disposal close it. State changes are
 * pushed to clients through the client invoker, and the endpoint is read and written under
 * stateLock.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Communications.Http;
using RalleLor.GuardTracker.Common.Communications.Tcp;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Server.Diagnostics;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Http
{
    //------------------------------------------------------------------------------
    internal class UdpNotifier: TimeoutWorkerService, IUdpNotifier, IUdpNotifierService
    {
        //-----------------------------------------------------
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Encoded once and reused for every send.
        /// </summary>
        private static readonly byte[] message = Encoding.ASCII.GetBytes("NewEvents");

        //-----------------------------------------------------
        private readonly UdpNotifierServices _svcs; 
        /// <summary>
        /// Guards endPoint so that GetUdpNotifierStateInfo reads it consistently with SetEndPoint.
        /// </summary>
        private readonly object stateLock = new object();
        private IPEndPoint endPoint;
        private UdpClient udpClient;

        //-----------------------------------------------------
        public UdpNotifier(UdpNotifierServices svcs): base( svcs.FaultLogger )
        {
            Logger.Trace( string.Empty );
            _svcs = svcs;
        }

        //-----------------------------------------------------
        protected override Logger Logger => _logger;
        public override WorkerServiceKind Kind => WorkerServiceKind.Queued;
        protected override bool Looped => true;

        //-----------------------------------------------------
        protected override Task OnStoppedAsync()
        {
            Logger.Trace( string.Empty );

            // CloseUdpClient accepts an already-null client, so stopping twice closes nothing
            // extra.
            CloseUdpClient();
            return base.OnStoppedAsync();
        }

        //-----------------------------------------------------
        protected override Task OnLoopErrorAsync()
        {
            // After a loop error the socket is replaced before the base handler runs, so the next
            // iteration sends on a fresh client rather than on one the failure may have closed.
            Logger.Trace( string.Empty );

            //   ,      ObjectDisposedException
            RecreateUdpClient();

            return base.OnLoopErrorAsync();
        }

        //-----------------------------------------------------
        protected override void OnServiceStateChanged()
        {
            base.OnServiceStateChanged();
            // Clients are notified only after the base class has updated its state.
            OnUdpNotifierStateChanged();
        }

        #region Initialization
        //-----------------------------------------------------
        protected override Task<WorkerServiceStopReason> DoInitializationAsync( CancellationToken ct )
        {
            Logger.Trace( string.Empty );

            // The config is read anew on each initialisation.
            var httpConfig = _svcs.ServerConfigProvider.GetServerConfig()
                .HttpServerConfig;

            //       HTTP
            if( !httpConfig.Enabled )
                return Task.FromResult( WorkerServiceStopReason.NoRightsToStart );

            // A malformed NotifyIP makes IPAddress.Parse throw FormatException before the checks
            // below run.
            var ip = IPAddress.Parse( httpConfig.NotifyIP );

            if( !TcpHelper.IsAddressCompatible( ip ) )
                throw new InternalException(
                    $"Invalid HttpServerConfig.NotifyIP: {httpConfig.NotifyIP}"
                );

            if( !TcpHelper.IsPortValid( httpConfig.NotifyPort ) )
                throw new InternalException(
                    $"Invalid HttpServerConfig.NotifyPort: {httpConfig.NotifyPort}"
                );

            // The endpoint is stored (and clients notified) before the socket exists, and
            // iterations need both.
            SetEndPoint( new IPEndPoint( ip, httpConfig.NotifyPort ) );
            CreateUdpClient();

            return Task.FromResult( WorkerServiceStopReason.NoStopReason );
        }

        /// <exception cref="InternalException" />
        protected override async Task DoTimeoutIterationAsync( bool actionForced, CancellationToken ct )
        {
            Logger.Trace( string.Empty );

            // Relies on initialisation having created udpClient and set endPoint. With a null
            // client this line throws.
            var sendTask = udpClient.SendAsync( message, message.Length, endPoint );
            // Its Task is raced against the send, and when it finishes first the iteration counts
            // as cancelled.
            using( var cancelTaskSource = new LinkedDelayTaskSource( ct ) )
            {
                var triggeredTask = await Task.WhenAny(
                    cancelTaskSource.Task,
                    sendTask
                );

                // Cancellation won: closing the socket ends the pending send, and
                // FinishCanceledTaskAsync then awaits it. udpClient stays null until a new one is
                // created.
                if( triggeredTask == cancelTaskSource.Task )
                {
                    //   ,       (.   DoInitializationAsync)
                    CloseUdpClient();

                    await FinishCanceledTaskAsync( sendTask );
                    throw new OperationCanceledException( ct );
                }
            }
            // Reached only when the send finished first, so this await just surfaces its result or
            // exception.
            try
            {
                await sendTask;
            }
            catch( SocketException ex )
            {
                // Socket errors are traced and absorbed. The client is replaced and the iteration
                // completes normally, so the next one retries on a new socket, while other
                // exceptions propagate.
                Logger.Trace( ex, ExceptionsHelper.GetSocketExceptionMsg(
                    "UdpClient.SendAsync exception",
                    ex
                ) );
                RecreateUdpClient();
            }
        }

        //-----------------------------------------------------
        protected override bool AreConditionsMet( bool actionForced )
        {
            Logger.Trace( "actionForced = {0}", actionForced );

            // Demo mode or a license without integration blocks every send, forced ones included.
            if( _svcs.LicenseManager.IsDemoModeEnabled() || !_svcs.LicenseManager.License.IsIntegrationEnabled )
                return false;

            // A forced call skips the unread-records check.
            if( actionForced )
                return true;

            return _svcs.RequestHandler.AreExtUnreadRecordsExists();
        }
        #endregion

        #region State/Settings
        //-----------------------------------------------------
        private void SetEndPoint( IPEndPoint endPoint )
        {
            lock( stateLock )
            {
                this.endPoint = endPoint;
            }
            // Raised outside the lock, after the new endpoint is visible to the state snapshot.
            OnUdpNotifierStateChanged();
        }
        #endregion

        #region Socket operations
        //-----------------------------------------------------
        protected override void DisposeResources()
        {
            base.DisposeResources();
            CloseUdpClient();
        }

        //-----------------------------------------------------
        private void CreateUdpClient()
        {
            Logger.Trace( string.Empty );
            // No local endpoint is bound, and the target is passed with each SendAsync.
            udpClient = new UdpClient();
        }

        //-----------------------------------------------------
        private void CloseUdpClient()
        {
            Logger.Trace( string.Empty );
            // Returning on null makes repeated closes a no-op.
            if( udpClient == null )
                return;

            try
            {
                try
                {
                    // Close errors are only traced, and the finally clears the field either way,
                    // so callers never see a close failure and always end with udpClient null.
                    udpClient.Close();
                }
                catch( Exception ex )
                {
                    Logger.Trace( ex, "UdpClient.Close: swallowed exception" );
                }
            }
            finally
            {
                udpClient = null;
            }
        }

        //-----------------------------------------------------
        private void RecreateUdpClient()
        {
            // The old socket is released before the field is overwritten with a new one.
            CloseUdpClient();
            CreateUdpClient();
        }
        #endregion

        #region Callbacks
        //-----------------------------------------------------
        private void OnUdpNotifierStateChanged()
        {
            // The callback carries no data. Clients learn only that the state changed and can
            // fetch GetUdpNotifierStateInfo.
            _svcs.ClientInvoker.InvokeCall( client =>
                client.UdpNotifierCallback.OnUdpNotifierStateChanged()
            );
        }
        #endregion

        #region IUdpNotifier members
        //-----------------------------------------------------
        void IUdpNotifier.ForceUdpNotify()
        {
            Logger.Trace( string.Empty );
            // The license checks in AreConditionsMet still apply to a forced action.
            ForceAction();
        }
        #endregion

        #region IUdpNotifierService members
        //-----------------------------------------------------
        UdpNotifierStateInfo IUdpNotifierService.GetUdpNotifierStateInfo()
        {
            // ServiceState and StopReason come from the base class. endPoint is null here until
            // initialisation sets it.
            lock( stateLock )
            {
                return new UdpNotifierStateInfo
                {
                    State = ServiceState,
                    StopReason = StopReason,
                    EndPointInfo = IPEndPointInfo.GetInstance( endPoint ),
                };
            }
        }

        //-----------------------------------------------------
        void IUdpNotifierService.ForceUdpNotify()
        {
            // Same as IUdpNotifier.ForceUdpNotify, without the trace line.
            ForceAction();
        }
        #endregion
    }
}
