/*
 * Keeps the server's queue of remote commands for units and hands them out to executors. Every
 * queued command sits both in one common queue, whose order decides what executors pick next, and
 * in its unit's QueuedCommands list; failed commands move to the unit's capped FailedCommands
 * list. An executor claims a command through LockNextCommandForExecution and later passes it to
 * UnlockCommand, which takes it out of the queue. Queue and list changes happen under stateLock,
 * log records are written after the lock is released, and connected clients are notified through
 * ClientInvoker when queues or command states change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Server.Commands.Remote
{
	/// <summary>
	/// Outcome an executor reports to UnlockCommand; it picks the log text and whether the command
	/// is kept in the failed list.
	/// </summary>
	internal enum UnlockCommandStatus
	{
		Completed,
		Cancelled,
		Failed
	}

	/// <summary>
	/// The manager passes itself to each RemoteCommandData it creates, so state changes of a
	/// command come back here and are forwarded to clients.
	/// </summary>
	internal interface IRemoteCommandDataListener
	{
		void OnCommandStateChanged(RemoteCommandData commandData);
	}

	internal interface IRemoteCommandExecutor
	{
		void Cancel();
	}

	/// <summary>
	/// View of a queued command handed to the task factory in LockNextCommandForExecution, through
	/// which the executor reports start, progress, online state, cancelling and finish.
	/// </summary>
	internal interface ITaskRemoteCommandData
	{
		RemoteCommand Command { get; }
		void SetCommandStateStart(bool online);
		void SetCommandStateFinish(FinishStatus finishStatus, string failedReason);
		void SetCommandStateProgress(double value);
		void SetCommandStateOnline(bool value);
		void SetCommandStateCancelling();
	}

	internal class RemoteCommandManager : IRemoteCommandService, IRemoteCommandDataListener
	{
		private readonly RemoteCommandManagerServices svcs;
		/// <summary>
		/// Capacity of each unit's failed list; zero means failed commands are dropped without
		/// being stored or announced.
		/// </summary>
		private readonly int _maxFailedCommands;

		/// <summary>
		/// Guards the common queue, every unit's queued and failed lists, and the locked flag of
		/// each command.
		/// </summary>
		private readonly object stateLock = new object();
		/// <summary>
		/// Holds the queued commands of all units in one sequence; each entry must also be in its
		/// unit's QueuedCommands, which the Add and Remove helpers keep in step.
		/// </summary>
		private readonly RemoteCommandDataQueue commonQueuedCommands = new RemoteCommandDataQueue();

		#region Constructors

		public RemoteCommandManager(RemoteCommandManagerServices remoteCommandManagerServices, int maxFailedCommands)
		{
			this.svcs = remoteCommandManagerServices;
			_maxFailedCommands = maxFailedCommands;
		}

		#endregion

		#region Public Methods

		public void EnqueueCommand(RemoteCommand command, bool external)
		{
			// For external callers an unknown unit makes the command silently dropped; internal
			// callers skip this check.
			UnitData unitData = svcs.UnitDataManager.GetUnitData(command.UnitId);

			if (external)
			{
				if (unitData == null)
					return;
			}

			lock (stateLock)
			{
				RemoteCommandData commandData = new RemoteCommandData(unitData, command, this);
				AddToQueuedCommands(unitData, commandData);
			}

			// Logging happens outside the lock, after the command is already visible to executors.
			if (ShouldLogCommand(command))
			{
				string text = RemoteCommandLogTextHelper.GetCommandQueuedText(command);
				AddLogRecord(command, text);
			}
		}

		public void EnqueueCommands(RemoteCommand[] commands, bool external)
		{
			List<RemoteCommand> addedCommands = new List<RemoteCommand>();

			lock (stateLock)
			{
				// Units are looked up inside the lock, and commands skipped for unknown units are
				// neither queued nor logged.
				foreach (RemoteCommand command in commands)
				{
					UnitData unitData = svcs.UnitDataManager.GetUnitData(command.UnitId);

					if (external)
					{
						if (unitData == null)
							continue;
					}

					RemoteCommandData commandData = new RemoteCommandData(unitData, command, this);
					AddToQueuedCommands(unitData, commandData);

					addedCommands.Add(command);
				}
			}

			// Records must be added when lock is not set

			if (addedCommands.Count > 0)
			{
				List<RecordInfo> recordInfos = new List<RecordInfo>();

				foreach (RemoteCommand command in addedCommands)
				{
					if (ShouldLogCommand(command))
					{
						string text = RemoteCommandLogTextHelper.GetCommandQueuedText(command);
						RecordInfo recordInfo = CreateLogRecordInfo(command, text);

						recordInfos.Add(recordInfo);
					}
				}

				if (recordInfos.Count > 0)
					svcs.ServerLogger.AddRecords(recordInfos.ToArray());
			}
		}

		public void ClearCommonCommandsQueue()
		{
			lock (stateLock)
			{
				commonQueuedCommands.Clear();
			}
		}

		public bool IsSameCommandQueued(ObjectId unitId, RemoteCommand patternCommand)
		{
			UnitData unitData = svcs.UnitDataManager.GetUnitData(unitId);

			lock (stateLock)
			{
				// True when any queued command of the unit matches the pattern, including one that
				// is already locked for execution.
				return unitData.QueuedCommands.FirstOrDefault(commandData => commandData.Command.PatternEquals(patternCommand)) != null;
			}
		}

		#endregion

		#region Non-Public Methods

		private void AddToQueuedCommands(UnitData unitData, RemoteCommandData commandData)
		{
			// Called every time a command enters the queue, including when a failed command is
			// queued again.
			commandData.BeforeQueued();

			commonQueuedCommands.Add(commandData);
			unitData.QueuedCommands.Add(commandData);

			// Fires a per-unit client notification for each single add.
			OnQueuedRemoteCommandsChanged(unitData.UnitId);
		}

		private void AddToFailedCommands(UnitData unitData, RemoteCommandData commandData)
		{
			if (_maxFailedCommands == 0)
				return;

			unitData.FailedCommands.Add(commandData);

			// Oldest entries are evicted first; for example with a cap of 3, adding a fourth
			// command removes the one at index 0, leaving the last three.
			if (unitData.FailedCommands.Count > _maxFailedCommands)
				unitData.FailedCommands.RemoveAt(0);

			OnFailedRemoteCommandsChanged(unitData.UnitId);
			OnRemoteCommandFailed(commandData.Command);
		}

		private void RemoveFromQueuedCommands(UnitData unitData, RemoteCommandData commandData, bool batch)
		{
			commonQueuedCommands.Remove(commandData);
			unitData.QueuedCommands.Remove(commandData);

			// Batch callers suppress the per-command notification and send one notification for
			// the unit after all removals.
			if (!batch)
				OnQueuedRemoteCommandsChanged(unitData.UnitId);
		}

		private void RemoveFromFailedCommands(UnitData unitData, RemoteCommandData commandData, bool batch)
		{
			unitData.FailedCommands.Remove(commandData);

			if (!batch)
				OnFailedRemoteCommandsChanged(unitData.UnitId);
		}

		private RemoteCommandData GetCommonQueuedCommandData(CommandId commandId)
		{
			return commonQueuedCommands.FirstOrDefault(data => data.Command.Id == commandId);
		}

		private static RemoteCommandData GetQueuedCommandData(UnitData unitData, CommandId commandId)
		{
			return unitData.QueuedCommands.FirstOrDefault(data => data.Command.Id == commandId);
		}

		private static RemoteCommandData GetFailedCommandData(UnitData unitData, CommandId commandId)
		{
			return unitData.FailedCommands.FirstOrDefault(data => data.Command.Id == commandId);
		}

		private static bool IsCommandSupported(IElementSession session, RemoteCommand command)
		{
			// Only commands whose Id equals CommandId.DontCare are accepted; after that the unit
			// must exist, not be blocked, and its device must support the command type over the
			// chosen delivery transport.
			if (command.Id != CommandId.DontCare)
				return false;

			IUnit unit = session.GetElement<IUnit>(command.UnitId);
			if (unit == null)
				return false;

			if (unit.Blocked)
				return false;

			if (!unit.Device.GetFeatures().IsRemoteCommandSupported(command.Type, command.DeliveryTransport))
				return false;

			return true;
		}

		private bool ShouldLogCommand(RemoteCommand remoteCommand)
		{
			// Low-priority commands are logged only when the server config enables
			// LogAutoCmdStatuses; other priorities are logged unless the command is marked Fast.
			return remoteCommand.Priority == RemoteCommandPriority.Low
					? svcs.ServerConfigProvider.GetServerConfig().LogAutoCmdStatuses
					: !remoteCommand.Fast;
		}

		private void AddLogRecord(RemoteCommand command, string text)
		{
			svcs.ServerLogger.AddRecord(command.UnitId, command.ResponsibleId, null, command.DeliveryTransport, text, RecordType.Information, null);
		}

		private RecordInfo CreateLogRecordInfo(RemoteCommand command, string text)
		{
			return new RecordInfo(text, RecordType.Information, false)
			{
				UnitId = command.UnitId,
				ResponsibleId = command.ResponsibleId,
				Transport = command.DeliveryTransport
			};
		}

		#endregion

		#region Remote Command Executor API

		public T LockNextCommandForExecution<T>(Transport[] deliveryTransports, ObjectId[] unitIds, Predicate<RemoteCommandType> predicate, Func<ITaskRemoteCommandData, T> taskFactory, Action beforeLogAction = null) where T : IRemoteCommandExecutor
		{
			// In demo mode no command is ever handed out.
			if (svcs.LicenseManager.IsDemoModeEnabled())
				return default(T);

			// A null unitIds means any unit, while an empty array means none and returns at once.
			if (unitIds != null && unitIds.Length == 0)
				return default(T);

			if (predicate == null)
				predicate = arg => true;

			RemoteCommandData commandData;
			T executor;

			lock (stateLock)
			{
				// Picks the first matching unlocked command in common-queue order, so among all
				// units earlier queued commands run first.
				commandData = GetNextCommandForExecution(deliveryTransports, unitIds, predicate);
				if (commandData == null)
					return default(T);

				executor = taskFactory(commandData);
				// If the factory declines, the command stays unlocked and remains available to the
				// next caller.
				if (executor == null)
					return default(T);

				// Once locked, the command is skipped by GetNextCommandForExecution, so two
				// executors never receive the same command.
				commandData.Lock(executor);
			}

			// Runs after the lock is released and before the running record is logged.
			if (beforeLogAction != null)
				beforeLogAction();

			if (ShouldLogCommand(commandData.Command))
				AddLogRecord(commandData.Command, RemoteCommandLogTextHelper.GetCommandRunningText(commandData.Command));

			return executor;
		}

		public void UnlockCommand(RemoteCommand command, UnlockCommandStatus status)
		{
			UnitData unitData = svcs.UnitDataManager.GetUnitData(command.UnitId);

			RemoteCommandData commandData;
			RemoteCommandState commandState;

			lock (stateLock)
			{
				commandData = GetQueuedCommandData(unitData, command.Id);
				// The state is read before Unlock so the log text below reflects the command as it
				// finished.
				commandState = commandData.GetCommandState();
				commandData.Unlock();

				RemoveFromQueuedCommands(unitData, commandData, false);

				// Completed and cancelled commands leave the queue for good; only failed ones are
				// kept, subject to the failed-list cap.
				if (status == UnlockCommandStatus.Failed)
					AddToFailedCommands(unitData, commandData);
			}

			if (ShouldLogCommand(command))
			{
				string text;
				switch (status)
				{
					case UnlockCommandStatus.Completed:
						text = RemoteCommandLogTextHelper.GetCommandCompletedText(command, commandState);
						break;
					case UnlockCommandStatus.Cancelled:
						text = RemoteCommandLogTextHelper.GetCommandCancelledText(command, commandState);
						break;
					case UnlockCommandStatus.Failed:
						text = RemoteCommandLogTextHelper.GetCommandFailedText(command, commandState);
						break;
					default:
						// This branch is reached only when logging is enabled for the command, so
						// an unknown status is not detected otherwise.
						throw GuardEx.GetDefaultSwitchEnum<UnlockCommandStatus>(status);
				}

				AddLogRecord(command, text);
			}
		}

		private RemoteCommandData GetNextCommandForExecution(Transport[] deliveryTransports, ObjectId[] unitIds, Predicate<RemoteCommandType> predicate)
		{
			return commonQueuedCommands.FirstOrDefault(
				commandData =>
					!commandData.Locked
					&& deliveryTransports.Contains(commandData.Command.DeliveryTransport)
					&& (unitIds == null || unitIds.Contains(commandData.UnitData.UnitId))
					&& IsTransportSupportedByDevice(commandData.UnitData, commandData.Command.DeliveryTransport)
					&& predicate(commandData.Command.Type)
			);
		}

		private static bool IsTransportSupportedByDevice(UnitData unitData, Transport transport)
		{
			// Sms, FastSms and Push need a valid mobile number on the unit; every other transport
			// is accepted without checks.
			bool sms = transport == Transport.Sms || transport == Transport.FastSms || transport == Transport.Push;
			bool useMobile = sms;
			if (useMobile)
				return DataValidator.IsMobileValid(unitData.MobileNumber);

			return true;
		}

		#endregion

		#region On Remote Command Data Changed

		void IRemoteCommandDataListener.OnCommandStateChanged(RemoteCommandData commandData)
		{
			OnRemoteCommandChanged(commandData.Command);
		}

		private void OnRemoteCommandChanged(RemoteCommand command)
		{
			svcs.ClientInvoker.InvokeCall(client => client.RemoteCommandCallback.OnRemoteCommandChanged(command.UnitId, command.Id));
		}

		private void OnQueuedRemoteCommandsChanged(ObjectId unitId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.RemoteCommandCallback.OnQueuedRemoteCommandsChanged(unitId));
		}

		private void OnFailedRemoteCommandsChanged(ObjectId unitId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.RemoteCommandCallback.OnFailedRemoteCommandsChanged(unitId));
		}

		private void OnRemoteCommandFailed(RemoteCommand command)
		{
			svcs.ClientInvoker.InvokeCall(client => client.RemoteCommandCallback.OnRemoteCommandFailed(command.UnitId, command.Id));
		}

		#endregion

		#region Service API

		RemoteCommandInfo[] IRemoteCommandService.GetRemoteCommands(ObjectId unitId, bool queued)
		{
			UnitData unitData = svcs.UnitDataManager.GetUnitData(unitId);
			if (unitData == null)
				return null;

			// The result is copied to an array under the lock, so the caller gets a consistent
			// snapshot of commands and states; an unknown unit returns null rather than an empty
			// array.
			lock (stateLock)
			{
				var list = queued ? unitData.QueuedCommands.AsEnumerable() : unitData.FailedCommands;
				return list.Select(commandData => new RemoteCommandInfo { Command = commandData.Command, State = commandData.GetCommandState() }).ToArray();
			}
		}

		RemoteCommandState IRemoteCommandService.GetRemoteCommandState(ObjectId unitId, CommandId commandId)
		{
			UnitData unitData = svcs.UnitDataManager.GetUnitData(unitId);
			if (unitData == null)
				return null;

			lock (stateLock)
			{
				// Queued commands are searched before failed ones; null is returned when the id is
				// in neither list.
				var commandData = GetQueuedCommandData(unitData, commandId) ?? GetFailedCommandData(unitData, commandId);
				return commandData?.GetCommandState();
			}
		}

		void IRemoteCommandService.ExecuteCommand(RemoteCommand command)
		{
			if (command == null)
				return;

			// The session is used only for validation and is disposed before the command is
			// queued.
			using (var session = svcs.DataSessionProvider.CreateServerSession())
			{
				if (!IsCommandSupported(session, command))
					return;
			}

			// Passing true as external drops the command if the unit has no unit data.
			EnqueueCommand(command, true);
		}

		void IRemoteCommandService.ExecuteCommands(RemoteCommand[] commands)
		{
			if (MiscUtils.IsArrayNullOrEmpty(commands))
				return;

			RemoteCommand[] remoteCommands;
			using (var session = svcs.DataSessionProvider.CreateServerSession())
			{
				// Unsupported commands are filtered out silently; only the rest are queued.
				remoteCommands = commands.Where(command => IsCommandSupported(session, command)).ToArray();
			}

			if (remoteCommands.Length == 0)
				return;

			EnqueueCommands(remoteCommands, true);
		}

		void IRemoteCommandService.ExecuteFailedRemoteCommandAgain(ObjectId unitId, CommandId commandId)
		{
			UnitData unitData = svcs.UnitDataManager.GetUnitData(unitId);
			if (unitData == null)
				return;

			RemoteCommandData commandData;
			lock (stateLock)
			{
				commandData = GetFailedCommandData(unitData, commandId);
				if (commandData == null)
					return;

				RemoveFromFailedCommands(unitData, commandData, false); // Move commandData to queued commands
				// The same RemoteCommandData object moves back to the queue, and it is logged
				// without the ShouldLogCommand check.
				AddToQueuedCommands(unitData, commandData);
			}

			string text = RemoteCommandLogTextHelper.GetCommandQueuedAgainText(commandData.Command);
			AddLogRecord(commandData.Command, text);
		}

		void IRemoteCommandService.CancelQueuedRemoteCommand(ObjectId unitId, CommandId commandId)
		{
			UnitData unitData = svcs.UnitDataManager.GetUnitData(unitId);
			if (unitData == null)
				return;

			RemoteCommandData commandData;
			lock (stateLock)
			{
				commandData = GetQueuedCommandData(unitData, commandId);
				if (commandData == null)
					return;

				// A command that an executor already holds is not removed here; it is only asked
				// to cancel through its executor and stays queued, and no dequeued record is
				// written.
				if (commandData.Locked)
				{
					commandData.Cancel();
					return;
				}

				RemoveFromQueuedCommands(unitData, commandData, false);
			}

			string text = RemoteCommandLogTextHelper.GetCommandDequeuedText(commandData.Command);
			AddLogRecord(commandData.Command, text);
		}

		void IRemoteCommandService.CancelAllQueuedRemoteCommands(ObjectId unitId)
		{
			UnitData unitData = svcs.UnitDataManager.GetUnitData(unitId);
			if (unitData == null)
				return;

			var commands = new List<RemoteCommandData>();
			List<RecordInfo> recordInfos;
			lock (stateLock)
			{
				if (unitData.QueuedCommands.Count == 0)
					return;

				// Unlocked commands are collected first and removed in a second loop so the
				// collection being enumerated isn't changed during the foreach.
				foreach (RemoteCommandData commandData in unitData.QueuedCommands)
				{
					if (commandData.Locked)
						commandData.Cancel();
					else
					{
						commands.Add(commandData);
					}
				}

				if (commands.Count == 0)
					return;

				foreach (RemoteCommandData commandData in commands)
				{
					RemoveFromQueuedCommands(unitData, commandData, true);
				}
			}
			// One notification for the unit replaces the per-command ones suppressed by batch
			// mode; it is sent only when at least one command was removed.
			OnQueuedRemoteCommandsChanged(unitId);

			// Add records must be added when lock is not set.

			recordInfos = new List<RecordInfo>();

			foreach (RemoteCommandData commandData in commands)
			{
				string text = RemoteCommandLogTextHelper.GetCommandDequeuedText(commandData.Command);

				var recordInfo = CreateLogRecordInfo(commandData.Command, text);
				recordInfos.Add(recordInfo);
			}

			if (recordInfos.Count > 0)
				svcs.ServerLogger.AddRecords(recordInfos.ToArray());
		}

		void IRemoteCommandService.RemoveFailedRemoteCommand(ObjectId unitId, CommandId commandId)
		{
			UnitData unitData = svcs.UnitDataManager.GetUnitData(unitId);
			if (unitData == null)
				return;

			lock (stateLock)
			{
				RemoteCommandData commandData = GetFailedCommandData(unitData, commandId);
				if (commandData == null)
					return;

				RemoveFromFailedCommands(unitData, commandData, false);
			}
		}

		void IRemoteCommandService.RemoveAllFailedRemoteCommands(ObjectId unitId)
		{
			UnitData unitData = svcs.UnitDataManager.GetUnitData(unitId);
			if (unitData == null)
				return;

			lock (stateLock)
			{
				if (unitData.FailedCommands.Count == 0)
					return;

				// Walking backwards keeps the remaining indices valid as items are removed; with
				// three entries, indices 2, 1 and 0 are removed in turn.
				for (int i = unitData.FailedCommands.Count - 1; i >= 0; i--)
					RemoveFromFailedCommands(unitData, unitData.FailedCommands[i], true);
			}

			// A single notification is sent after the lock is released, instead of one per removed
			// command.
			OnFailedRemoteCommandsChanged(unitId);
		}

		#endregion
	}
}
