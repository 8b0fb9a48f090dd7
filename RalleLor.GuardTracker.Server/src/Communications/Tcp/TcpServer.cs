/*
 * Runs a looping worker service that listens on a configured endpoint and wraps each accepted
 * TcpClient in a TcpChannel. Channels are tracked under channelsLock in two sets: unknown ones
 * until they authenticate, then valid ones keyed by unit id. Channels report hello, auth, message,
 * configuration and stop events back through ITcpChannelListener. These are forwarded to the
 * incoming-info handler or update the sets. Server state and the start-fault flag are kept under
 * stateLock, and their changes are pushed to clients. On stop or loop error, the listener and all
 * channels are closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Communications.Tcp;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Diagnostics;
using RalleLor.GuardTracker.Server.Utils;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Tcp
{
	internal class TcpServer : WorkerService, ITcpServerService, ITcpChannelListener
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();
		private readonly TcpServerServices svcs;
		private IPEndPoint endPoint;
		private TcpListener listener;
		/// <summary>
		/// Set once Start succeeds. CloseListener clears it, so the next DoWorkAsync starts the
		/// listener again.
		/// </summary>
		private bool listenerStarted;

		private readonly object stateLock = new object();
		private TcpServerState serverState = TcpServerState.Stopped;
		/// <summary>
		/// True while the last attempt to start the listener failed. It is reported with the state
		/// and cleared on initialization or on a successful start.
		/// </summary>
		private bool startFault;

		private readonly object channelsLock = new object();
		private readonly UniqueIdProvider idProvider = new UniqueIdProvider();
		private readonly List<TcpChannel> unknownChannels = new List<TcpChannel>();
		/// <summary>
		/// Authenticated channels keyed by unit id, so each unit has at most one valid channel; a
		/// newer authentication for the same unit replaces the older entry.
		/// </summary>
		private readonly Dictionary<ObjectId, TcpChannel> validChannels = new Dictionary<ObjectId, TcpChannel>();

		/// <summary>
		/// Raised while CloseChannelsAsync closes every channel. While it is up, lookups return
		/// empty results and channel callbacks leave the cleared sets untouched.
		/// </summary>
		private bool channelingStopped;

		public TcpServer(TcpServerServices tcpServerServices) : base(tcpServerServices.FaultLogger)
		{
			svcs = tcpServerServices;
		}

		protected override Logger Logger => logger;
		public override WorkerServiceKind Kind => WorkerServiceKind.TcpServer;
		protected override bool Looped => true;
		protected TcpServerServices TcpServerServices => svcs;

		public TcpServerState ServerState
		{
			get
			{
				lock (stateLock)
				{
					return serverState;
				}
			}
			// The change event is raised outside the lock, and only when SetServerStateCore
			// accepted the transition.
			private set
			{
				lock (stateLock)
				{
					if (!SetServerStateCore(value))
						return;
				}

				OnTcpServerStateChanged();
			}
		}

		protected virtual IKeySource KeySource => svcs.LicenseManager.License;

		protected override void OnStopping()
		{
			logger.Trace(string.Empty);

			base.OnStopping();
			ServerState = TcpServerState.Stopping;
		}

		protected override async Task OnStoppedAsync()
		{
			logger.Trace(string.Empty);

			CloseListener();
			await CloseChannelsAsync();
			// Stopped is set only after every channel has finished closing; it is also the only
			// state a Stopping server may move to.
			ServerState = TcpServerState.Stopped;

			await base.OnStoppedAsync();
		}

		/// <summary>
		/// After an error in the loop, the listener and all channels are torn down. A new,
		/// unstarted listener is created on the same endpoint, so the next DoWorkAsync starts
		/// listening again.
		/// </summary>
		protected override async Task OnLoopErrorAsync()
		{
			logger.Trace(string.Empty);

			CloseListener();
			await CloseChannelsAsync();
			CreateListener();

			await base.OnLoopErrorAsync();
		}

		protected override Task<WorkerServiceStopReason> DoInitializationAsync(CancellationToken ct)
		{
			logger.Trace(string.Empty);

			TcpServerConfig tcpServerConfig = GetTcpServerConfig();

			// A disabled server ends the service with an explicit stop reason before any endpoint
			// or listener is set up.
			if (!tcpServerConfig.Enabled)
				return Task.FromResult(WorkerServiceStopReason.Explicitly);

			// IPAddress.Parse throws on malformed text, so a bad IP also aborts initialization
			// with an exception.
			IPAddress address = IPAddress.Parse(tcpServerConfig.IP);

			if (!TcpHelper.IsAddressCompatible(address))
				throw new InternalException("Invalid TcpServerConfig.IP: " + tcpServerConfig.IP);

			if (!TcpHelper.IsPortValid(tcpServerConfig.Port))
				throw new InternalException($"Invalid TcpServerConfig.Port: {tcpServerConfig.Port}");

			lock (stateLock)
			{
				// Endpoint, state and fault flag are set together under stateLock so
				// GetTcpServerStateInfo sees them consistently; the event is raised after the lock
				// is released.
				endPoint = new IPEndPoint(address, tcpServerConfig.Port);
				SetServerStateCore(TcpServerState.Started);
				startFault = false;
			}

			OnTcpServerStateChanged();
			CreateListener();

			return Task.FromResult(WorkerServiceStopReason.Unknown);
		}

		protected override async Task DoWorkAsync(CancellationToken ct)
		{
			logger.Trace(string.Empty);

			// Each iteration retries starting the listener if needed, then accepts at most one
			// client.
			if (!listenerStarted)
				await StartListenerAsync(ct);

			if (listenerStarted)
				await AcceptTcpClientAsync(ct);
		}

		protected virtual TcpServerConfig GetTcpServerConfig()
			=> svcs.ServerConfigProvider.GetServerConfig().TcpServerConfig;

		private void SetStartFault(bool startFault)
		{
			lock (stateLock)
			{
				if (this.startFault == startFault)
					return;

				this.startFault = startFault;
			}

			OnTcpServerStateChanged();
		}

		/// <summary>
		/// Called only while stateLock is held. Returns false for a repeated state and for
		/// forbidden transitions: from Stopped to Stopping, and from Stopping to anything but
		/// Stopped. For example, a late Listening after a stop has begun is ignored.
		/// </summary>
		private bool SetServerStateCore(TcpServerState serverState)
		{
			if (this.serverState == serverState)
				return false;

			if (this.serverState == TcpServerState.Stopped && serverState == TcpServerState.Stopping)
				return false;

			if (this.serverState == TcpServerState.Stopping && serverState != TcpServerState.Stopped)
				return false;

			this.serverState = serverState;

			return true;
		}

		private async Task StartListenerAsync(CancellationToken ct)
		{
			logger.Trace(string.Empty);

			try
			{
				// A SocketException marks a start fault and waits LoopErrorDelay, leaving
				// listenerStarted false so the next iteration retries. Any other exception also
				// marks the fault but propagates to the loop.
				listener.Start();
				listenerStarted = true;
			}
			catch (SocketException e)
			{
				logger.Trace(e, ExceptionsHelper.GetSocketExceptionMsg("TcpListener.Start transient exception", e));
				SetStartFault(true);

				await Task.Delay(LoopErrorDelay, ct);
				return;
			}
			catch (Exception)
			{
				SetStartFault(true);
				throw;
			}

			lock (stateLock)
			{
				// Listening is refused if a stop has already moved the state to Stopping; the
				// fault flag is cleared either way.
				SetServerStateCore(TcpServerState.Listening);
				startFault = false;
			}

			OnTcpServerStateChanged();
		}

		private async Task AcceptTcpClientAsync(CancellationToken ct)
		{
			logger.Trace(string.Empty);

			// AcceptTcpClientAsync takes no token, so it is raced against a task from
			// LinkedDelayTaskSource built on ct. On cancellation the listener is stopped and the
			// leftover accept task is handed to FinishCanceledTaskAsync before
			// OperationCanceledException is thrown.
			Task<TcpClient> acceptTcpClientTask = listener.AcceptTcpClientAsync();

			using (var cancelTaskSource = new LinkedDelayTaskSource(ct))
			{
				Task triggeredTask = await Task.WhenAny(cancelTaskSource.Task, acceptTcpClientTask);

				if (triggeredTask == cancelTaskSource.Task)
				{
					CloseListener();
					await FinishCanceledTaskAsync(acceptTcpClientTask);
					throw new OperationCanceledException(ct);
				}
			}

			TcpClient client;

			try
			{
				client = await acceptTcpClientTask;
			}
			catch (SocketException e)
			{
				logger.Trace(e, ExceptionsHelper.GetSocketExceptionMsg("TcpListener.AcceptTcpClientAsync transient exception", e));
				// A failed accept is logged, and the loop retries after a 10 ms pause.
				await Task.Delay(10, ct);
				return;
			}

			try
			{
				// NoDelay turns off Nagle's algorithm so small packets go out at once. If it
				// cannot be set, the client is closed and dropped without a channel.
				client.NoDelay = true;
			}
			catch (SocketException e)
			{
				CloseClient(client);
				logger.Trace(e, ExceptionsHelper.GetSocketExceptionMsg("Configure TcpClient transient exception", e));
				return;
			}

			AddNewChannel(client);
		}

		private void CreateListener()
		{
			logger.Trace(string.Empty);
			listener = new TcpListener(endPoint);
		}

		private void CloseListener()
		{
			logger.Trace(string.Empty);

			if (listener == null)
				return;

			try
			{
				try
				{
					listener.Stop();
				}
				catch (Exception e)
				{
					logger.Trace(e, "TcpListener.Stop: swallowed exception");
				}
			}
			finally
			{
				// The finally clears the fields even if Stop throws, so the listener is always
				// treated as gone.
				listener = null;
				listenerStarted = false;
			}
		}

		private void CloseClient(TcpClient client)
		{
			logger.Trace(string.Empty);

			try
			{
				// Any exception from Close is swallowed.
				client.Close();
			}
			catch
			{
			}
		}

		private void AddNewChannel(TcpClient client)
		{
			logger.Trace(string.Empty);

			TcpChannel channel = CreateChannel(client);

			lock (channelsLock)
			{
				unknownChannels.Add(channel);
				// The channel is started while channelsLock is held. Its callbacks that take the
				// lock, such as FinalizeChannel, therefore wait until it is in unknownChannels.
				channel.Start();
			}

			OnUnknownChannelAdded(channel);
			OnUnknownChannelsChanged();
		}

		private async Task CloseChannelsAsync()
		{
			logger.Trace(string.Empty);

			// The sets are copied and cleared under the lock with channelingStopped raised. The
			// channels are then closed concurrently outside the lock. Events are raised only after
			// every close finishes, and only for sets that were non-empty.
			var channels = new List<TcpChannel>();
			bool unknownChannelsChanged;
			bool validChannelsChanged;

			lock (channelsLock)
			{
				logger.Trace("unknownChannels.Count = {0}, validChannels.Count = {1}", unknownChannels.Count, validChannels.Count);

				channelingStopped = true;
				channels.AddRange(unknownChannels);
				channels.AddRange(validChannels.Values);
				unknownChannelsChanged = unknownChannels.Count > 0;
				validChannelsChanged = validChannels.Count > 0;

				unknownChannels.Clear();
				validChannels.Clear();
			}

			try
			{
				if (channels.Count > 0)
				{
					var tasks = channels.Select(channel => channel.CloseAsync()).ToArray();
					await Task.WhenAll(tasks);
				}
			}
			finally
			{
				// Reset in finally so tracking resumes even if a close fails; in that case the
				// exception propagates and no events are raised.
				channelingStopped = false;
			}

			foreach (TcpChannel channel in channels)
			{
				// Only authenticated channels count as unit disconnections; unknown ones show up
				// just in the unknown-channels event.
				if (channel.IsAuthenticated)
					OnUnitDisconnected(channel);
			}

			if (unknownChannelsChanged)
				OnUnknownChannelsChanged();

			if (validChannelsChanged)
				OnTcpConnectedUnitsChanged();
		}

		private void AuthenticateChannel(TcpChannel channel, byte[] key, ChannelId channelId)
		{
			channelId.NLogPushIMEI();
			logger.Trace(string.Empty);

			TcpChannel outDatedChannel;

			lock (channelsLock)
			{
				if (channelingStopped)
					return;

				// A unit reconnecting while its old channel is still registered. The old channel
				// is removed and marked Dead, so its later OnChannelStopped does not remove the
				// new entry under the same unit id.
				if (validChannels.TryGetValue(channelId.UnitId, out outDatedChannel))
				{
					validChannels.Remove(channelId.UnitId);
					outDatedChannel.Dead = true;
					logger.Trace("Dead channel removed");
				}

				unknownChannels.Remove(channel);

				// Relay-protocol channels keep their current key; others take the key returned by
				// authentication.
				if (!channel.ProtoStrategy.IsRelayProto)
					channel.SetKey(key);

				channel.Authenticate(channelId);
				validChannels.Add(channelId.UnitId, channel);
			}

			// The old channel is closed outside the lock without awaiting. The unit stays
			// connected through the new channel, so the connected events fire only when no old
			// channel existed. The unknown-channels event fires regardless, because this channel
			// left that set.
			if (outDatedChannel != null)
				outDatedChannel.CloseAsync();

			OnUnknownChannelsChanged();

			if (outDatedChannel == null)
			{
				OnUnitConnected(channel);
				OnTcpConnectedUnitsChanged();
			}

		}

		private void FinalizeChannel(TcpChannel channel)
		{
			lock (channelsLock)
			{
				if (channelingStopped)
					return;

				// A Dead channel was already replaced in validChannels; removing by its unit id
				// here would drop the newer channel.
				if (channel.Dead)
					return;
				
				if (channel.IsAuthenticated)
				{
					validChannels.Remove(channel.ChannelId.UnitId);
				}
				else
				{
					unknownChannels.Remove(channel);
				}
			}

			// Closing is started outside the lock and not awaited.
			channel.CloseAsync();

			if (channel.IsAuthenticated)
			{
				OnUnitDisconnected(channel);
				OnTcpConnectedUnitsChanged();
			}
			else
			{
				OnUnknownChannelsChanged();
			}
		}

		private TcpChannel GetChannelByUnitId(ObjectId unitId)
		{
			lock (channelsLock)
			{
				if (channelingStopped)
					return null;

				TcpChannel channel;
				return validChannels.TryGetValue(unitId, out channel) ? channel : null;
			}
		}

		private void StopChannels(ObjectId[] unitIds)
		{
			TcpChannel[] foundChannels;

			lock (channelsLock)
			{
				if (channelingStopped)
					return;

				// The join uses distinct ids, so a duplicated id stops its channel once. Ids with
				// no valid channel are ignored. StopAsync runs outside the lock and is not
				// awaited.
				foundChannels = (from pair in validChannels
					join unitId in unitIds.Distinct() on pair.Key equals unitId
					select pair.Value).ToArray();
			}

			foreach (TcpChannel channel in foundChannels)
			{
				channel.StopAsync();
			}
		}

		public int GetValidChannelsCount()
		{
			lock (channelsLock)
			{
				if (channelingStopped)
					return 0;

				return validChannels.Count;
			}
		}

		internal int GetUnknownChannelsCount()
		{
			lock (channelsLock)
			{
				if (channelingStopped)
					return 0;

				return unknownChannels.Count;
			}
		}

		internal TcpChannel[] GetUnknownChannels()
		{
			lock (channelsLock)
			{
				if (channelingStopped)
					return new TcpChannel[0];

				return unknownChannels.ToArray();
			}
		}

		protected virtual TcpChannel CreateChannel(TcpClient client)
		{
			return new TcpChannel(GetUniqueChannelId(), client, this, svcs.TcpChannelServices);
		}

		/// <summary>
		/// Channel ids come from idProvider and are separate from the unit id assigned at
		/// authentication.
		/// </summary>
		protected long GetUniqueChannelId() => idProvider.GetUniqueId(); 

		protected virtual void OnUnknownChannelAdded(TcpChannel channel)
		{
		}

		protected virtual void OnUnknownChannelsChanged()
		{
		}

		protected virtual void OnUnitConnected(TcpChannel channel)
		{
			OnUnitTcpConnectionChanged(channel.ChannelId.UnitId);
		}

		protected virtual void OnUnitDisconnected(TcpChannel channel)
		{
			// For units whose channel id has RelayConnSupport set, the relay-connected flag is
			// cleared in the unit data on disconnect.
			if (channel.ChannelId.RelayConnSupport)
				svcs.UnitDataManager.SetRelayConnected(channel.ChannelId.UnitId, false);

			OnUnitTcpConnectionChanged(channel.ChannelId.UnitId);
		}

		protected virtual async Task HandleHelloAsync(TcpChannel channel, TcpMessage tcpMessage, CancellationToken ct)
		{
			byte[] key = await GetKeyAsync(tcpMessage, ct);

			// A null or empty key from the handler leaves the channel's key unchanged.
			if (!key.IsArrayNullOrEmpty())
				channel.SetKey(key);
		}

		protected virtual Task<byte[]> GetKeyAsync(TcpMessage tcpMessage, CancellationToken ct)
			=> svcs.TcpIncomigInfoHandler.HandleIncomingTcpHelloMessageAsync(tcpMessage, KeySource, ct);

		protected virtual async Task HandleAuthAsync(TcpChannel channel, TcpMessage tcpMessage, CancellationToken ct)
		{
			Tuple<byte[], ChannelId> channelInfo = await GetChannelInfoAsync(tcpMessage, ct);

			// A null result leaves the channel unknown and unauthenticated.
			if (channelInfo == null)
				return;

			AuthenticateChannel(channel, channelInfo.Item1, channelInfo.Item2);
		}

		protected virtual Task<Tuple<byte[], ChannelId>> GetChannelInfoAsync(TcpMessage tcpMessage, CancellationToken ct)
			=> svcs.TcpIncomigInfoHandler.HandleIncomingTcpAuthMessageAsync(tcpMessage, KeySource, ct);

		protected virtual Task HandleMessageAsync(TcpChannel channel, GeoPointCollector geoPointCollector, TcpMessage tcpMessage, CancellationToken ct)
			=> svcs.TcpIncomigInfoHandler.HandleIncomingTcpMessageAsync(channel.ChannelId.UnitId, geoPointCollector, tcpMessage, ct);

		protected virtual Task HandleConfigurationAsync(TcpChannel channel, TcpMessage tcpMessage, CancellationToken ct)
			=> svcs.TcpIncomigInfoHandler.HandleIncomingTcpConfigurationAsync(channel.ChannelId.UnitId, tcpMessage, ct);

		protected virtual void OnTcpServerStateChanged()
		{
			// These notification hooks forward to the clients' TcpServerCallback through
			// ClientInvoker.InvokeCall.
			svcs.ClientInvoker.InvokeCall(client => client.TcpServerCallback.OnTcpServerStateChanged());
		}

		protected virtual void OnTcpConnectedUnitsChanged()
		{
			svcs.ClientInvoker.InvokeCall(client => client.TcpServerCallback.OnTcpConnectedUnitsChanged());
		}

		protected virtual void OnUnitTcpConnectionChanged(ObjectId unitId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.TcpServerCallback.OnUnitTcpConnectionChanged(unitId));
		}

		Task ITcpChannelListener.OnHelloReceivedAsync(TcpChannel channel, TcpMessage tcpMessage, CancellationToken ct)
			=> HandleHelloAsync(channel, tcpMessage, ct);

		Task ITcpChannelListener.OnAuthReceivedAsync(TcpChannel channel, TcpMessage tcpMessage, CancellationToken ct)
			=> HandleAuthAsync(channel, tcpMessage, ct);

		Task ITcpChannelListener.OnMessageReceivedAsync(TcpChannel channel, TcpMessage tcpMessage, GeoPointCollector geoPointCollector, CancellationToken ct)
			=> HandleMessageAsync(channel, geoPointCollector, tcpMessage, ct);

		Task ITcpChannelListener.OnConfigurationReceivedAsync(TcpChannel channel, TcpMessage tcpMessage, CancellationToken ct)
			=> HandleConfigurationAsync(channel, tcpMessage, ct);

		void ITcpChannelListener.OnChannelStopped(TcpChannel channel)
			=> FinalizeChannel(channel);

		// ITcpServerService impl
		int ITcpServerService.GetTcpConnectedUnitsCount()
			=> GetValidChannelsCount();

		TcpServerStateInfo ITcpServerService.GetTcpServerStateInfo()
		{
			lock (stateLock)
			{
				// Built under stateLock so state, fault flag and endpoint are read as one
				// snapshot.
				return new TcpServerStateInfo
				{
					State = serverState,
					StartFault = startFault,
					EndPointInfo = IPEndPointInfo.GetInstance(endPoint)
				};
			}
		}

		string[] ITcpServerService.GetHostIpAddresses()
		{
			IPAddress[] hostAddresses;

			try
			{
				// An empty host name asks for the local host's own addresses; the loopback address
				// is offered too (the name may resolve to none of the host's loopback addresses).
				hostAddresses = Dns.GetHostAddresses(string.Empty).Union(new[] { IPAddress.Loopback }).ToArray();
			}
			catch (SocketException e)
			{
				logger.Trace(e, ExceptionsHelper.GetSocketExceptionMsg("Dns.GetHostAddresses transient exception", e));
				// A DNS failure returns null rather than an empty array.
				return null;
			}

			// Only addresses that TcpHelper accepts for the listener are returned, as text.
			return (from address in hostAddresses
				where TcpHelper.IsAddressCompatible(address)
				select address.ToString()).ToArray();
		}

		UnitTcpInfo ITcpServerService.GetUnitTcpState(ObjectId unitId)
		{
			// ObjectId.DontCare yields null. Any other id without a valid channel reports
			// Connected false with no connect time.
			if (unitId == ObjectId.DontCare)
				return null;

			var state = new UnitTcpInfo
			{
				Connected = false,
				ConnectTime = null
			};

			TcpChannel channel = GetChannelByUnitId(unitId);

			if (channel == null)
				return state;

			return new UnitTcpInfo
			{
				Connected = true,
				ConnectTime = channel.StartTime
			};
		}

		void ITcpServerService.CloseTcpConnection(ObjectId[] unitIds)
		{
			// A null or empty array is a no-op.
			if (unitIds.IsArrayNullOrEmpty())
				return;

			StopChannels(unitIds);
		}
	}
}
