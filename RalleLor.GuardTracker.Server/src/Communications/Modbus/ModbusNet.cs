/*
 * Runs one serial Modbus RTU network as a looped worker whose DoWorkAsync alternates between two
 * actions: reopening the native context while the state is Init or Fail, and polling one device
 * while the state is Work. Each poll picks the next device by address in round-robin order, runs
 * an internal status task on it, then runs up to maxExtTasksCountAtOnce queued remote commands for
 * that device's unit. FinalizeTask turns every task result into a command unlock and a device
 * disconnect, and any disconnect other than Ok drops the network back to Init so that the context
 * is reopened. stateLock guards both fsmState and deviceStates, and each state change is reported
 * to the listener.
 */
namespace RalleLor.GuardTracker.Server.Communications.Modbus
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using Commands.Remote;
	using Common;
	using Common.Communications.Modbus;
	using Common.ObjectFactory;
	using Common.ObjectModel;
	using Common.ObjectModel.Interfaces;
	using Common.Utils;
	using Common.WorkerServices;
	using Tasks;
	using Tasks.External;
	using Tasks.Internal;

	#endregion Using Directives


	/// <summary>
	/// Modbus network master.
	/// </summary>
	internal class ModbusNet:
		WorkerService,
		ITaskModbusNet
	{
		#region Constants

		/// <summary>
		/// Limit of external tasks executed one after another before go to next device task.
		/// </summary>
		private const int maxExtTasksCountAtOnce = 15;

		#endregion Constants


		#region Fields

		private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		private readonly ObjectId modbusNetId;
		private readonly string portName;
		private readonly IModbusNetListener modbusNetListener;
		private readonly ModbusNetServices svcs;

		/// <summary>
		/// Time of first context initialization failed.
		/// <para>null - no failed initializations.</para>
		/// </summary>
		private DateTime? firstInitTime;

		/// <summary>
		/// Timeout of constantly failed context initializations to change state from Init to Fail.
		/// </summary>
		private readonly TimeSpan failTimeout = TimeSpan.FromSeconds(30);

		/// <summary>
		/// Modbus context.
		/// <para>IntPtr.Zero - no context.</para>
		/// </summary>
		private IntPtr modbusContext;

		/// <summary>
		/// Used to select next address to poll.
		/// <para>null - no addresses to poll.</para>
		/// </summary>
		private byte? lastPolledAddress;

		/// <summary>
		/// Actions, performed in loop.
		/// </summary>
		private readonly Func<CancellationToken, Task>[] actions;

		/// <summary>
		/// Index of next action to perform.
		/// </summary>
		private int nextActionIndex;

		private readonly object stateLock = new object();

		private ModbusNetFsmState fsmState = ModbusNetFsmState.Init;

		#endregion Fields


		#region Constructors

		public ModbusNet(ObjectId modbusNetId, string portName, IModbusNetListener modbusNetListener, ModbusNetServices modbusNetServices)
			: base(modbusNetServices.FaultLogger)
		{
			this.modbusNetId = modbusNetId;
			this.portName = portName;
			this.modbusNetListener = modbusNetListener;
			this.svcs = modbusNetServices;

			// The order matters: DoWorkAsync cycles through this array by index, so a reconnect
			// attempt always sits between two polls.
			actions = new Func<CancellationToken, Task>[]
			{
				InitModbusContextActionAsync,
				PollDeviceActionAsync,
			};
		}

		#endregion Constructors


		#region Properties

		protected override NLog.Logger Logger
		{
			get { return logger; }
		}

		public override WorkerServiceKind Kind
		{
			get { return WorkerServiceKind.ModbusNet; }
		}

		protected override bool Looped
		{
			get { return true; }
		}

		public ObjectId ModbusNetId
		{
			get { return modbusNetId; }
		}

		public ModbusNetFsmState FsmState
		{
			get
			{
				lock (stateLock)
				{
					return fsmState;
				}
			}
			// A request to go from Fail to Init is ignored, so Fail stays until a successful
			// connect sets Work. The listener is called after the lock is released, and only when
			// the value actually changed.
			private set
			{
				lock (stateLock)
				{
					if ((value == fsmState) ||
						((value == ModbusNetFsmState.Init) && (fsmState == ModbusNetFsmState.Fail)))
					{
						return;
					}

					fsmState = value;
				}

				modbusNetListener.OnModbusNetFsmStateChanged(this);
			}
		}

		#endregion Properties


		#region Protected methods

		/// <summary>
		/// Clears the failure timer and restarts the action cycle at the context action; if the
		/// state is Fail, the setter leaves it as Fail.
		/// </summary>
		protected override Task OnLoopErrorAsync()
		{
			firstInitTime = null;
			nextActionIndex = 0;

			FsmState = ModbusNetFsmState.Init;

			return base.OnLoopErrorAsync();
		}

		protected override Task<WorkerServiceStopReason> DoInitializationAsync(CancellationToken ct)
		{
			// no async operations, because of fast return needed (server application must work w/o modbus servers)
			InitDeviceStates();

			return Task.FromResult(WorkerServiceStopReason.NotStopped);
		}

		protected override async Task DoWorkAsync(CancellationToken ct)
		{
			// The index advances only after the action finishes; if the action throws,
			// OnLoopErrorAsync resets the index to 0 instead. With two actions the sequence is 0,
			// 1, 0, 1 and so on.
			await actions[nextActionIndex](ct);

			nextActionIndex = nextActionIndex == (actions.Length - 1) ?
				0 :
				nextActionIndex + 1;
		}

		#endregion Protected methods


		#region Other methods

		#region Initialization

		private async Task InitModbusContextActionAsync(CancellationToken ct)
		{
			// firstInitTime is set by the first failed attempt. For example, with attempts failing
			// from t=0, the first Init action after t=30s switches the state to Fail, and later
			// attempts keep retrying while the state is Fail.
			if ((FsmState == ModbusNetFsmState.Init) &&
				(firstInitTime.HasValue == true) &&
				(DateTime.Now - firstInitTime.Value) > failTimeout)
			{
				FsmState = ModbusNetFsmState.Fail;
			}

			// In Work the context is already connected, so this action does nothing.
			if ((FsmState != ModbusNetFsmState.Init) &&
				(FsmState != ModbusNetFsmState.Fail))
			{
				return;
			}

			if (firstInitTime.HasValue == false)
				firstInitTime = DateTime.Now;

			// This also frees a context left open by an earlier NewRtu that succeeded and a
			// Connect that failed.
			CloseModbusContext();

			await Task.Delay(1000, ct);

			// Win32 device path form, which also opens ports such as COM10 and above (Windows only).
			string device = System.IO.Path.DirectorySeparatorChar == '\\' ? @"\\.\" + portName : portName;

			// The serial settings are fixed here; only the port name differs from one network to
			// the next.
			modbusContext = ModbusWrapper.NewRtu(device, 9600, 'E', 8, 1);

			if (modbusContext == IntPtr.Zero)
			{
				string errorText = ModbusWrapper.GetErrorText();
				logger.Warn("ModbusWrapper.NewRtu: error {0}", errorText);
				// On failure the state is left unchanged and firstInitTime stays set, so the 30 s
				// timeout keeps counting across attempts.
				return;
			}

			int result = ModbusWrapper.Connect(modbusContext);

			if (result != 0)
			{
				string errorText = ModbusWrapper.GetErrorText();
				logger.Warn("ModbusWrapper.Connect: error {0}", errorText);
				return;
			}

			firstInitTime = null;

			FsmState = ModbusNetFsmState.Work;
		}

		private void CloseModbusContext()
		{
			if (modbusContext != IntPtr.Zero)
			{
				// Close comes before Free, and the field is zeroed so that a second call does
				// nothing.
				ModbusWrapper.Close(modbusContext);
				ModbusWrapper.Free(modbusContext);

				modbusContext = IntPtr.Zero;
			}
		}

		protected override void DisposeResources()
		{
			base.DisposeResources();

			// The native context is released after the base class has disposed its resources.
			CloseModbusContext();
		}

		#endregion Initialization


		#region Device state

		private readonly List<ModbusDeviceState> deviceStates = new List<ModbusDeviceState>();

		public ModbusDeviceState GetDeviceState(ObjectId unitId)
		{
			lock (stateLock)
			{
				return deviceStates.FirstOrDefault(state => state.UnitId == unitId);
			}
		}

		/// <summary>
		/// Called before loop.
		/// </summary>
		private void InitDeviceStates()
		{
			lock (stateLock)
			{
				using (IElementSession session = svcs.DataSessionProvider.CreateServerSession())
				{
					IModbusNet modbusNet = session.GetElement<IModbusNet>(ModbusNetId);

					// Blocked units and invalid addresses are filtered out, which makes the ! on
					// ModbusNetAddress hold. Ordering by address keeps the list sorted, which the
					// BinarySearch in GetNextDeviceState depends on. Distinct relies on
					// ModbusDeviceState's own equality.
					IEnumerable<ModbusDeviceState> addedDeviceStates = modbusNet.
						Devices.
						Where(device => (device.Unit.Blocked == false) && DataValidator.IsModbusNetAddressValid(device.ModbusNetAddress)).
						OrderBy(device => device.ModbusNetAddress!.Value).
						Select(device => new ModbusDeviceState(
							ModbusNetId,
							device.Unit.Id,
							device.Id,
							device.ModbusNetAddress!.Value,
							svcs.ModbusDeviceStateServices)).
						Distinct();

				
					// The query and the list replacement both run under stateLock, so
					// GetDeviceState never sees a half-filled list.
					deviceStates.Clear();
					deviceStates.AddRange(addedDeviceStates);
				}
			}
		}

		private ModbusDeviceState? GetNextDeviceState()
		{
			lock (stateLock)
			{
				// Before the first poll, the device with the lowest address is returned, or null
				// if the list is empty.
				if (lastPolledAddress.HasValue == false)
				{
					return deviceStates.FirstOrDefault();
				}

				// The search looks for the last polled address in a list sorted by address. For
				// example, with addresses [3,5,9] and a last address of 5, pos is 1 and 9 is
				// returned; with a last address of 9, the search wraps to 3.
				int pos = deviceStates.BinarySearch(ModbusDeviceState.GetDumbForBinarySearch(lastPolledAddress.Value));

				if (pos >= 0)
				{
					return pos == (deviceStates.Count - 1) ? deviceStates[0] : deviceStates[pos + 1];
				}

				// If the address is absent, the complement gives the index of the next higher
				// address. With [3,5,9], a last address of 6 gives 9, and a last address of 10
				// gives Count, which wraps to 3.
				pos = ~pos;
				return pos == deviceStates.Count ? deviceStates[0] : deviceStates[pos];
			}
		}

		#endregion Device state


		#region Device task handling

		private async Task PollDeviceActionAsync(CancellationToken ct)
		{
			if (FsmState != ModbusNetFsmState.Work)
				return;

			ModbusDeviceState? maybeDeviceState = GetNextDeviceState();

			if (maybeDeviceState == null)
				return;

			ModbusDeviceState deviceState = maybeDeviceState!;

			// The address is recorded before the task runs, so a task that fails or throws still
			// moves the round robin on to the next device.
			lastPolledAddress = deviceState.Address;

			// A device not marked connected gets ForceSingleCoil instead of a status read, and the
			// loop below runs external commands only while the device is Connected.
			InternalTaskType taskType = deviceState.Connected ?
				InternalTaskType.GetInputStatus :
				InternalTaskType.ForceSingleCoil;

			TaskBase internalTask = InternalTaskFactory.CreateTask(taskType, this, deviceState);

			await RunTaskAsync(internalTask, ct);


			// no more than a certain count of external tasks for specific device at once

			for (int i = 0; i < maxExtTasksCountAtOnce; i += 1)
			{
				// The batch stops early when the network leaves Work, the device disconnects, or
				// no command is waiting; this keeps one device from starving the others.
				if (FsmState != ModbusNetFsmState.Work)
					return;

				if (deviceState.Connected == false)
					return;

				ExternalTaskBase? externalTask = CreateExternalTask(deviceState);

				if (externalTask == null)
					return;

				await RunTaskAsync(externalTask, ct);
			}
		}

		/// <summary>
		/// External tasks are taken from command queue.
		/// </summary>
		private ExternalTaskBase? CreateExternalTask(ModbusDeviceState deviceState)
		{
			// The next command is locked for the ModbusRelays transport and this unit only. Each
			// locked command is unlocked in FinalizeTask once its task ends.
			return svcs.RemoteCommandManager.LockNextCommandForExecution<ExternalTaskBase>(
				new[] { Transport.ModbusRelays },
				new[] { deviceState.UnitId },
				predicate: null,
				commandData => ExternalTaskFactory.CreateTask(commandData, this, deviceState));
		}

		private async Task RunTaskAsync(TaskBase task, CancellationToken ct)
		{
			TaskResult? taskResult = null;

			try
			{
				taskResult = await task.DoActionAsync(ct);
			}
			catch (OperationCanceledException) when (ct.IsCancellationRequested)
			{
				taskResult = TaskResult.GetCancelled();
				// taskResult is assigned before each rethrow so that the finally block can still
				// unlock the command and mark the device. The exception still reaches the worker
				// loop.
				throw;
			}
			catch (Exception ex)
			{
				taskResult = TaskResult.GetFailedDisconnect(
					new ErrorInfo(ErrorReason.UnhandledException, null, null, ex.Message),
					DisconnectReason.TaskError);
				throw;
			}
			finally
			{
				FinalizeTask(task, taskResult);
			}
		}

		private void FinalizeTask(TaskBase task, TaskResult taskResult)
		{
			if (task is ExternalTaskBase externalTask)
			{
				externalTask.Finalize(taskResult);

				UnlockCommandStatus unlockCommandStatus;

				switch (taskResult.EndStatus)
				{
					case TaskEndStatus.Ok:
						unlockCommandStatus = UnlockCommandStatus.Completed;
						break;

					case TaskEndStatus.Failed:
						unlockCommandStatus = UnlockCommandStatus.Failed;
						break;

					case TaskEndStatus.Cancelled:
						unlockCommandStatus = UnlockCommandStatus.Cancelled;
						break;

					default:
						// Any end status not listed above throws here, before the command is
						// unlocked.
						throw GuardEx.GetDefaultSwitchEnum<TaskEndStatus>(taskResult.EndStatus);
				}

				svcs.RemoteCommandManager.UnlockCommand(externalTask.CommandData.Command, unlockCommandStatus);
			}

			if (taskResult.DisconnectReason != null)
			{
				// Any disconnect reason marks the device disconnected. Only a reason other than Ok
				// also sends the whole network back to Init, where the next context action reopens
				// the port.
				task.DeviceState.SetDisconnected(taskResult.DisconnectReason!.Value, taskResult.ErrorInfo);

				if (taskResult.DisconnectReason != DisconnectReason.Ok)
					FsmState = ModbusNetFsmState.Init;
			}
		}

		#endregion Device task handling


		#region ITaskModbusNet

		IntPtr ITaskModbusNet.ModbusContext
		{
			// Tasks run only while the state is Work, which is set after a successful Connect.
			get { return modbusContext; }
		}

		IDataSessionProvider ITaskModbusNet.DataSessionProvider
		{
			get { return svcs.DataSessionProvider; }
		}

		Licensing.LicenseManager ITaskModbusNet.LicenseManager
		{
			get { return svcs.LicenseManager; }
		}

		#endregion ITaskModbusNet

		#endregion Other methods
	}
}
