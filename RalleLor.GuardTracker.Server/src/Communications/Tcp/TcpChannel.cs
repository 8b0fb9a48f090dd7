/*
 * Runs one accepted TCP connection as a worker service. DoWorkAsync wraps the client stream,
 * starts an Authenticating task and then runs the packet reading loop. Each incoming packet goes
 * to DispatchMessage, which resumes the running task with the same dialog id or starts a ShortDuty
 * task. Each finished task comes back through OnTaskStopped, which picks the next task from a
 * queue or from the type of the task that ended. Tasks call back through the ITaskTcpChannel
 * members to store the key, protocol strategy and identity, and to pass messages to the listener.
 * On stop the socket is closed, the tasks are closed, the result is logged and the listener is
 * notified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal;
using RalleLor.GuardTracker.Server.Extensions;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Utils;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Tcp
{
	internal class TcpChannel : WorkerService, ITaskTcpChannel
	{
		/// <summary>
		/// stateLock guards channelState, startTime, channelId and tcpChannelResult. tasksLock
		/// guards runningTasks and taskingStopped.
		/// </summary>
		private readonly object stateLock = new object();
		private readonly object tasksLock = new object();
		private readonly string id;
		private readonly TcpClient client;
		private readonly ITcpChannelListener channelListener;
		private readonly TcpChannelServices svcs;
		private readonly InternalTaskFactory internalTaskFactory;
		private readonly ExternalTaskFactory externalTaskFactory = new ExternalTaskFactory();
		private TcpChannelState channelState = TcpChannelState.Stopped;
		/// <summary>
		/// Tasks are keyed by dialog id, so incoming packets can be routed to the task that owns
		/// them. Dictionary.Add throws if a second task arrives with an id that is already running.
		/// </summary>
		private readonly Dictionary<byte, TaskBase> runningTasks = new Dictionary<byte, TaskBase>();
		/// <summary>
		/// Shared with the tasks through DutyGeoPointCollector. It is ended by timeout after each
		/// ordinary task and ended outright when the channel stops.
		/// </summary>
		private readonly GeoPointCollector dutyGeoPointCollector = new GeoPointCollector(50, TimeSpan.FromMinutes(2));
		/// <summary>
		/// Task types requested by tasks through EnqueueNextTask. A queued type is started before
		/// the choice based on the finished task's type.
		/// </summary>
		private readonly Queue<TcpTaskType> nextTaskQueue = new Queue<TcpTaskType>();
		private SocketAsync socketAsync;
		private PacketWriter packetWriter;
		private PacketReader packetReader;
		private ProtoStrategyBase protoStrategy;
		private byte[] key;
		private ChannelId channelId;
		private DateTime? startTime;
		private DateTime? lastReceiveTime;
		/// <summary>
		/// Replaced by 240 seconds when a hello arrives and by the ping period plus 30 seconds when
		/// a ping period arrives. IsChannelAlive compares against this value.
		/// </summary>
		private TimeSpan keepAliveTime = TimeSpan.FromMinutes(15);
		/// <summary>
		/// Set only by CloseTasksAsync. Once it is set, no task is started, dispatched or removed.
		/// </summary>
		private bool taskingStopped;
		/// <summary>
		/// The first result set through TrySetChannelResult is kept; later ones are ignored.
		/// </summary>
		private TcpChannelResult tcpChannelResult;

		public TcpChannel(long id, TcpClient client, ITcpChannelListener channelListener, TcpChannelServices tcpChannelServices)
			: base(tcpChannelServices.FaultLogger)
		{
			// The numeric id is prefixed, so 7 becomes "ID7".
			this.id = $"ID{id}";
			this.client = client;
			this.channelListener = channelListener;
			svcs = tcpChannelServices;
			// This virtual call runs before any derived constructor body. An override can
			// therefore rely only on state set by field initializers.
			internalTaskFactory = CreateInternalTaskFactory();
		}

		protected override Logger Logger => _logger;

		public override WorkerServiceKind Kind => WorkerServiceKind.TcpChannel;

		protected override bool Looped => false;

		protected override string ID => id;

		public TcpChannelState ChannelState
		{
			get
			{
				lock (stateLock)
					return channelState;
			}
			// The new state is applied under the lock, but OnTcpChannelStateChanged is raised
			// outside it. The hook runs only when SetChannelStateCore accepts the transition.
			private set
			{
				lock (stateLock)
				{
					if (!SetChannelStateCore(value))
						return;
				}

				OnTcpChannelStateChanged();
			}
		}

		public DateTime? StartTime
		{
			get
			{
				lock (stateLock)
					return startTime;
			}
			private set
			{
				lock (stateLock)
					startTime = value;
			}
		}

		public bool Dead { get; set; }

		public ProtoStrategyBase ProtoStrategy => protoStrategy;

		public ChannelId ChannelId
		{
			get
			{
				lock (stateLock)
					return channelId;
			}
		}

		/// <summary>
		/// Becomes true once Authenticate has stored a ChannelId.
		/// </summary>
		public bool IsAuthenticated => ChannelId != null;

		protected virtual bool ExternalTasksEnabled => true;

		protected virtual bool LogTcpConnStatuses => svcs.ServerConfigProvider.GetServerConfig().LogTcpConnStatuses;

		/// <summary>
		/// Moves to Stopping. SetChannelStateCore ignores this if the channel is already Stopped.
		/// </summary>
		protected override void OnStopping()
		{
			ChannelId?.NLogPushIMEI();
			Logger.Trace(string.Empty);
			base.OnStopping();
			ChannelState = TcpChannelState.Stopping;
		}

		protected override async Task OnStoppedAsync()
		{
			ChannelId?.NLogPushIMEI();
			Logger.Trace(string.Empty);
			// The socket is closed first, so the reading loop and any task waiting on I/O can
			// finish before the tasks are closed.
			CloseConnection();
			await CloseTasksAsync();
			// Uses whichever result was stored first, by FinalizeTask, OnCancelled or
			// OnErrorAsync. The listener is notified only after the state reaches Stopped.
			OnChannelStopped(tcpChannelResult);
			channelListener.OnChannelStopped(this);
			await base.OnStoppedAsync();
		}

		protected override void OnCancelled()
		{
			ChannelId?.NLogPushIMEI();
			Logger.Trace(string.Empty);
			base.OnCancelled();
			// Records Forced only if no task or error result was stored earlier.
			TrySetChannelResult(TcpChannelResult.GetResult(DisconnectReason.Forced));
		}

		protected override Task OnErrorAsync(Exception ex, CancellationToken ct)
		{
			ChannelId?.NLogPushIMEI();
			Logger.Trace(string.Empty);
			// Records UnhandledException only if no earlier result exists.
			TrySetChannelResult(TcpChannelResult.GetResult(DisconnectReason.UnhandledException));
			return base.OnErrorAsync(ex, ct);
		}

		protected override Task DoWorkAsync(CancellationToken ct)
		{
			NLogHelper.PushPropertyID(ID);
			Logger.Trace(string.Empty);
			// LogChannelResult later reads startTime.Value to compute the working duration, so
			// this must be set first.
			StartTime = DateTime.Now;
			ChannelState = TcpChannelState.Started;
			if (LogTcpConnStatuses)
				AddLogRecord(ObjectId.DontCare, GTLocalizer.GetString(GTStringId.TcpChannelStarted));
			// The reader and writer must exist before the Authenticating task starts, because
			// tasks reach them through ITaskTcpChannel.
			socketAsync = new SocketAsync(client.GetStream());
			packetWriter = new PacketWriter(socketAsync);
			packetReader = CreatePacketReader(socketAsync);
			BeginInternalTask(TcpTaskType.Authenticating, null);
			// The returned task is the reading loop, so the channel's work lasts as long as
			// reading continues.
			return packetReader.DoReadingLoopAsync(ct);
		}

		protected virtual PacketReader CreatePacketReader(SocketAsync socketAsync)
		{
			return new PacketReader(socketAsync);
		}

		protected virtual InternalTaskFactory CreateInternalTaskFactory()
		{
			return new InternalTaskFactory();
		}

		protected virtual void AddLogRecord(ObjectId unitId, string text)
		{
			svcs.ServerLogger.AddRecord(unitId, ObjectId.DontCare, null, Transport.TCP, text, RecordType.Direct, null);
		}

		protected virtual void OnTcpChannelStateChanged()
		{
		}

		/// <summary>
		/// Accepts a change unless the state is unchanged, or it would go from Stopped to Stopping,
		/// or it would leave Stopping for anything but Stopped. For example, Started to Stopping is
		/// accepted, Stopping to Started is rejected, and Stopping to Stopped is accepted.
		/// </summary>
		private bool SetChannelStateCore(TcpChannelState channelState)
		{
			if (this.channelState == channelState)
				return false;
			if (this.channelState == TcpChannelState.Stopped && channelState == TcpChannelState.Stopping)
				return false;
			if (this.channelState == TcpChannelState.Stopping && channelState != TcpChannelState.Stopped)
				return false;

			this.channelState = channelState;
			return true;
		}

		protected override void DisposeResources()
		{
			base.DisposeResources();
			if (packetReader != null)
			{
				packetReader.Dispose();
				packetReader = null;
			}
		}

		/// <summary>
		/// Requires a non-empty array and allows only one call while key is still null. Once set,
		/// ITaskTcpChannel.IsLicensed reports true.
		/// </summary>
		public void SetKey(byte[] key)
		{
			GuardEx.ArrayNotNullOrEmpty(key, nameof(key));
			GuardEx.VariableIsNull(this.key, nameof(TcpChannel) + "." + nameof(this.key));
			this.key = key;
		}

		/// <summary>
		/// Allowed once, with a non-null id. The id is stored under stateLock because ChannelId is
		/// read from other threads through the property.
		/// </summary>
		public void Authenticate(ChannelId channelId)
		{
			GuardEx.VariableIsNotNull(channelId, nameof(channelId));
			GuardEx.VariableIsNull(this.channelId, nameof(TcpChannel) + "." + nameof(this.channelId));
			Logger.Trace(string.Empty);
			lock (stateLock)
				this.channelId = channelId;
			// The IMEI is handed to the reader for its later work on this connection.
			packetReader.PushImei(channelId.Imei);
			if (LogTcpConnStatuses)
				AddLogRecord(channelId.UnitId, GTLocalizer.GetString(GTStringId.Msg_ConnectionEstablished));
		}

		private void TrySetChannelResult(TcpChannelResult tcpChannelResult)
		{
			// Keeps the first result. For example, a task-demanded disconnect followed by a
			// cancellation still reports the task result.
			lock (stateLock)
			{
				if (this.tcpChannelResult == null)
					this.tcpChannelResult = tcpChannelResult;
			}
		}

		private void CloseConnection()
		{
			// socketAsync is null if the channel stops before DoWorkAsync has run. Exceptions from
			// client.Close are swallowed so the rest of shutdown still happens.
			socketAsync?.Close();
			try
			{
				client.Close();
			}
			catch
			{
				// Do nothing
			}
		}

		private void OnChannelStopped(TcpChannelResult tcpChannelResult)
		{
			Logger.Trace("disconnectReason = {0}", tcpChannelResult.DisconnectReason);
			FinalizeDutyGeoPointCollector();
			if (LogTcpConnStatuses) LogChannelResult(tcpChannelResult);
			// Stopped is set directly here. It is accepted from both Started and Stopping.
			lock (stateLock)
				SetChannelStateCore(TcpChannelState.Stopped);
			OnTcpChannelStateChanged();
		}

		private void LogChannelResult(TcpChannelResult tcpChannelResult)
		{
			ObjectId unitId = channelId?.UnitId ?? ObjectId.DontCare;
			// A channel that never authenticated is reported as a failed handshake; otherwise the
			// connection is reported as closed.
			string channelStopReasonText = GTLocalizer.GetString(channelId == null ? GTStringId.Msg_HandshakeFailed : GTStringId.Msg_ConnectionClosed);
			string workingDurationText = TextHelper.GetDurationText(DateTime.Now - startTime.Value);
			string disconnectReasonText;
			switch (tcpChannelResult.DisconnectReason)
			{
				// A task-demanded disconnect is worded from the task's end status. Ok uses the
				// TaskDemand text, Failed uses the task failure text, and Cancelled uses the
				// Forced text.
				case DisconnectReason.TaskDemand:
					Logger.Trace("taskEndStatus = {0}", tcpChannelResult.TaskResult.EndStatus);
					switch (tcpChannelResult.TaskResult.EndStatus)
					{
						case TaskEndStatus.Ok:
							disconnectReasonText = DisconnectReason.TaskDemand.ConvertToString();
							break;
						case TaskEndStatus.Failed:
							Logger.Trace("taskFailedReason = {0}, taskDeviceErrorCode = {1}, taskFailedDetail = {2}", tcpChannelResult.TaskResult.FailedReason, tcpChannelResult.TaskResult.DeviceErrorCode, tcpChannelResult.TaskResult.FailedDetail);
							disconnectReasonText = TaskTextHelper.GetTaskFailedReasonText(tcpChannelResult.TaskResult);
							break;
						case TaskEndStatus.Cancelled:
							disconnectReasonText = DisconnectReason.Forced.ConvertToString();
							break;
						default:
							throw GuardEx.GetDefaultSwitchEnum(tcpChannelResult.TaskResult.EndStatus);
					}

					break;
				case DisconnectReason.Forced:
				case DisconnectReason.KeepAliveTimeoutExpired:
				case DisconnectReason.UnhandledException:
					disconnectReasonText = tcpChannelResult.DisconnectReason.ConvertToString();
					break;
				default:
					throw GuardEx.GetDefaultSwitchEnum(tcpChannelResult.DisconnectReason);
			}

			string eventText = string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_Reason), disconnectReasonText);
			// The record joins three sentences: the stop reason, the disconnect reason and the
			// working duration.
			string recordText = StringUtils.ConcatSentences(channelStopReasonText, eventText, workingDurationText);
			AddLogRecord(unitId, recordText);
		}

		private void BeginInternalTask(TcpTaskType taskType, TcpMessage startTcpMessage)
		{
			Logger.Trace(string.Empty);
			// The check, the map insertion and Start all happen under one lock. A task is
			// registered before it starts, so packets for its dialog id already reach it.
			lock (tasksLock)
			{
				if (taskingStopped)
					return;
				var task = internalTaskFactory.CreateTask(taskType, this, startTcpMessage);
				runningTasks.Add(task.DialogId, task);
				Logger.Trace("Internal task added, runningTasks.Count = {0}", runningTasks.Count);
				task.Start();
			}
		}

		/// <summary>
		/// Returns true when a task was started or tasking has stopped, so the caller does not fall
		/// back to another task. Returns false only when no remote command is available for this
		/// unit. channelId must already be set.
		/// </summary>
		private bool BeginExternalTask()
		{
			Logger.Trace(string.Empty);
			lock (tasksLock)
			{
				if (taskingStopped)
					return true;
				var task = svcs.RemoteCommandManager.LockNextCommandForExecution<ExternalTaskBase>(new[] {Transport.TCP}, new[] {channelId.UnitId}, channelId.IsRemoteCommandSupported, commandData => externalTaskFactory.CreateTask(commandData, this), FinalizeDutyGeoPointCollector);
				if (task == null)
					return false;
				runningTasks.Add(task.DialogId, task);
				Logger.Trace("External task added, runningTasks.Count = {0}", runningTasks.Count);
				task.Start();
			}

			return true;
		}

		/// <summary>
		/// Returns true when the caller must not start another task. The remote command of an
		/// external task is always unlocked first, whatever follows.
		/// </summary>
		private bool FinalizeTask(TaskResult taskResult)
		{
			Logger.Trace("dialog id = {0}, task type = {1}", taskResult.Task.DialogId, taskResult.Task.GetType());
			if (taskResult.Task is ExternalTaskBase externalTask)
				UnlockCommand(externalTask.CommandData.Command, taskResult.EndStatus);
			// A task stopped by disposal is neither removed nor closed here.
			if (taskResult.Task.StopReason == WorkerServiceStopReason.Disposing)
				return true;

			bool nextTask = false;
			// A disconnect demanded by the task, or a keep-alive expiry, stops the channel without
			// waiting and suppresses the next task. Otherwise the duty track is ended by timeout.
			if (taskResult.Disconnect)
			{
				TrySetChannelResult(TcpChannelResult.GetResult(taskResult));
				StopAsync();
				nextTask = true;
			}
			else if (!IsChannelAlive())
			{
				TrySetChannelResult(TcpChannelResult.GetResult(DisconnectReason.KeepAliveTimeoutExpired));
				StopAsync();
				nextTask = true;
			}
			else
			{
				FinalizeDutyGeoPointCollectorByTimeout();
			}

			bool wasRemoved = false;
			lock (tasksLock)
			{
				// After CloseTasksAsync has taken over the tasks, this one is already being closed
				// there and must not be closed again here.
				if (taskingStopped)
				{
					nextTask = true;
				}
				else
				{
					runningTasks.Remove(taskResult.Task.DialogId);
					Logger.Trace("Task removed, runningTasks.Count = {0}", runningTasks.Count);
					wasRemoved = true;
					// If another task is still registered it is resumed instead of starting a new
					// one.
					var lastRunningTask = runningTasks.Values.FirstOrDefault();
					if (lastRunningTask != null)
					{
						lastRunningTask.Resume();
						nextTask = true;
					}
				}
			}

			// Closing happens outside the lock, and only for a task this method actually removed.
			if (wasRemoved)
				taskResult.Task.CloseAsync();
			return nextTask;
		}

		/// <summary>
		/// Maps each task end status to the matching command unlock status. Any other value throws.
		/// </summary>
		private void UnlockCommand(RemoteCommand command, TaskEndStatus endStatus)
		{
			UnlockCommandStatus unlockStatus;
			switch (endStatus)
			{
				case TaskEndStatus.Ok:
					unlockStatus = UnlockCommandStatus.Completed;
					break;
				case TaskEndStatus.Failed:
					unlockStatus = UnlockCommandStatus.Failed;
					break;
				case TaskEndStatus.Cancelled:
					unlockStatus = UnlockCommandStatus.Cancelled;
					break;
				default:
					throw GuardEx.GetDefaultSwitchEnum(endStatus);
			}

			svcs.RemoteCommandManager.UnlockCommand(command, unlockStatus);
		}

		private Task CloseTasksAsync()
		{
			Logger.Trace(string.Empty);
			// Tasks are moved out under the lock and closed outside it, all at the same time. A
			// call with no tasks completes at once.
			List<TaskBase> runningTasks = new List<TaskBase>();
			lock (tasksLock)
			{
				Logger.Trace("runningTasks.Count = {0}", this.runningTasks.Count);
				taskingStopped = true;
				runningTasks.AddRange(this.runningTasks.Values);
				this.runningTasks.Clear();
			}

			if (runningTasks.Count == 0)
				return Task.CompletedTask;
			var tasks = runningTasks.Select(task => task.CloseAsync()).ToArray();
			return Task.WhenAll(tasks);
		}

		private bool IsChannelAlive()
		{
			// Requires at least one successful read. For example, with a 90-second keep-alive time
			// and a last receive 100 seconds ago, the channel is not alive.
			return DateTime.Now - lastReceiveTime.Value < keepAliveTime;
		}

		protected virtual void EnqueueNextTask(TcpTaskType taskType)
		{
			Logger.Trace("taskType = {0}", taskType);
			// Duplicates are ignored, so enqueuing LongDuty twice leaves one entry.
			if (nextTaskQueue.Contains(taskType))
				return;
			nextTaskQueue.Enqueue(taskType);
		}

		private bool DispatchMessage(TcpMessage tcpMessage, byte packetDialogId)
		{
			Logger.Trace(ByteArrayFormatter.Instance, "data = {0}", tcpMessage.Data);
			lock (tasksLock)
			{
				// Once tasking has stopped, packets are dropped but still reported as handled.
				if (taskingStopped)
					return true;
				if (runningTasks.TryGetValue(packetDialogId, out TaskBase task))
				{
					task.Resume(tcpMessage);
					return true;
				}
			}

			// Returns false only when no task owns the dialog id and the id is 0. Any other
			// unknown id starts a ShortDuty task with the packet as its first message. That
			// happens outside the lock, because BeginInternalTask takes the lock itself.
			if (packetDialogId == 0)
				return false;
			BeginInternalTask(TcpTaskType.ShortDuty, tcpMessage);
			return true;
		}

		private void OnTaskStopped(TaskResult taskResult)
		{
			if (FinalizeTask(taskResult))
				return;

			TcpTaskType taskType;
			if (nextTaskQueue.Count > 0)
			{
				taskType = nextTaskQueue.Dequeue();
				Logger.Trace("Next dequeued taskType = {0}", taskType);
				BeginInternalTask(taskType, null);
				return;
			}

			// For example, on a bidirectional protocol Authenticating leads to LongDuty, LongDuty
			// leads to External, and External leads back to LongDuty. When external tasks are
			// disabled, duty tasks are followed by ShortDuty.
			switch (taskResult.Task.TaskType)
			{
				case TcpTaskType.Authenticating:
					taskType = protoStrategy.IsBidirectional ? TcpTaskType.LongDuty : TcpTaskType.ShortDuty;
					break;
				case TcpTaskType.LongDuty:
				case TcpTaskType.ShortDuty:
					taskType = ExternalTasksEnabled ? TcpTaskType.External : TcpTaskType.ShortDuty;
					break;
				case TcpTaskType.GetRelayConnectionState:
				case TcpTaskType.GetState:
				case TcpTaskType.GetStateNoLog:
					taskType = TcpTaskType.ShortDuty;
					break;
				case TcpTaskType.External:
					taskType = protoStrategy.IsBidirectional ? TcpTaskType.LongDuty : TcpTaskType.ShortDuty;
					break;
				default:
					throw GuardEx.GetDefaultSwitchEnum(taskResult.Task.TaskType);
			}

			if (taskType == TcpTaskType.External)
			{
				// If no remote command is waiting, ShortDuty runs instead.
				if (BeginExternalTask())
					return;
				taskType = TcpTaskType.ShortDuty;
			}

			BeginInternalTask(taskType, null);
		}

		/// <summary>
		/// Ends the duty track only if its timeout has been reached; the channel keeps running.
		/// </summary>
		protected virtual void FinalizeDutyGeoPointCollectorByTimeout()
		{
			svcs.GeoPointRegistrator.EndTrackRegistrationByTimeout(dutyGeoPointCollector);
		}

		protected virtual void FinalizeDutyGeoPointCollector()
		{
			svcs.GeoPointRegistrator.EndTrackRegistration(dutyGeoPointCollector);
		}

		protected virtual void FinalizeGeoPointCollector(GeoPointCollector geoPointCollector)
		{
			svcs.GeoPointRegistrator.EndTrackRegistration(geoPointCollector);
		}

		#region ITaskTcpChannel

		IFaultLogger ITaskTcpChannel.FaultLogger => base.FaultLogger;

		PacketWriter ITaskTcpChannel.PacketWriter => packetWriter;

		PacketReader ITaskTcpChannel.PacketReader => packetReader;

		ProtoStrategyBase ITaskTcpChannel.ProtoStrategy
		{
			get => protoStrategy;
			set
			{
				// Allowed once, with a non-null value. After that OnTaskStopped reads
				// IsBidirectional from it.
				GuardEx.VariableIsNull(protoStrategy, nameof(protoStrategy));
				GuardEx.VariableIsNotNull(value, nameof(value));
				protoStrategy = value;
			}
		}

		byte[] ITaskTcpChannel.Key => key;

		ChannelId ITaskTcpChannel.ChannelId => ChannelId;

		/// <summary>
		/// Becomes true once SetKey has run.
		/// </summary>
		bool ITaskTcpChannel.IsLicensed => ((ITaskTcpChannel)this).Key != null;

		bool ITaskTcpChannel.IsAuthenticated => IsAuthenticated;

		GeoPointCollector ITaskTcpChannel.DutyGeoPointCollector => dutyGeoPointCollector;

		void ITaskTcpChannel.EnqueueNextTask(TcpTaskType taskType)
		{
			EnqueueNextTask(taskType);
		}

		void ITaskTcpChannel.OnReadSuccess()
		{
			// Read by IsChannelAlive after each task finishes.
			lastReceiveTime = DateTime.Now;
		}

		Task ITaskTcpChannel.OnHelloReceivedAsync(TcpMessage tcpMessage, CancellationToken ct)
		{
			keepAliveTime = TimeSpan.FromSeconds(240); // Устанавливаем время ожидания связи в начальное значение - 4 минуты (Ниже 5-минутный интервал от ошибочного "думает").
			#region NLog method name
			Logger.WithCustomMethodName(nameof(ITaskTcpChannel.OnHelloReceivedAsync)).Trace("Set keepAliveTime = {0}", keepAliveTime);
			#endregion

			// The listener handles the hello itself; this method only resets the keep-alive time
			// first.
			return channelListener.OnHelloReceivedAsync(this, tcpMessage, ct);
		}

		void ITaskTcpChannel.OnPingPeriodReceived(TcpMessage tcpMessage)
		{
			// For example, a 60-second ping period gives a 90-second keep-alive time.
			keepAliveTime = MessageHelper.GetPingPeriod(tcpMessage.Data) + TimeSpan.FromSeconds(30);
			#region NLog method name
			Logger.WithCustomMethodName(nameof(ITaskTcpChannel.OnPingPeriodReceived)).Trace("Set keepAliveTime = {0}", keepAliveTime);
			#endregion

		}

		Task ITaskTcpChannel.OnAuthReceivedAsync(TcpMessage tcpMessage, CancellationToken ct)
		{
			return channelListener.OnAuthReceivedAsync(this, tcpMessage, ct);
		}

		Task ITaskTcpChannel.OnMessageReceivedAsync(TcpMessage tcpMessage, GeoPointCollector geoPointCollector, CancellationToken ct)
		{
			return channelListener.OnMessageReceivedAsync(this, tcpMessage, geoPointCollector, ct);
		}

		Task ITaskTcpChannel.OnConfigurationReceivedAsync(TcpMessage tcpMessage, CancellationToken ct)
		{
			return channelListener.OnConfigurationReceivedAsync(this, tcpMessage, ct);
		}

		/// <summary>
		/// Ends registration for a collector that a task supplies, not the channel's own duty
		/// collector.
		/// </summary>
		void ITaskTcpChannel.FinalizeGeoPointCollector(GeoPointCollector geoPointCollector)
		{
			#region NLog method name
			Logger.WithCustomMethodName(nameof(ITaskTcpChannel.FinalizeGeoPointCollector)).Trace(string.Empty);
			#endregion

			FinalizeGeoPointCollector(geoPointCollector);
		}

		bool ITaskTcpChannel.DispatchMessage(TcpMessage tcpMessage, byte packetDialogId)
		{
			return DispatchMessage(tcpMessage, packetDialogId);
		}

		void ITaskTcpChannel.OnTaskStopped(TaskResult taskResult)
		{
			OnTaskStopped(taskResult);
		}

		#endregion

		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
	}
}
