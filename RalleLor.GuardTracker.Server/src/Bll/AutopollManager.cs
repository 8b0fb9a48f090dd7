/*
 * Runs one autopoll pass on a background thread. For each unit that is not blocked, whose device
 * has autopoll on and whose last poll is older than the configured period, it clones the
 * configured pattern commands for that unit, enqueues them and stamps and commits the poll time.
 * TryStart and Stop are serialized by one lock. stoppedEvent is the flag shared with the worker:
 * it is reset while a pass runs and set in the worker's finally block, so a new pass can start
 * only after the previous one has ended.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using NLog;

namespace RalleLor.GuardTracker.Server.Bll
{
	internal class AutopollManager : IDisposable
	{
		/// <summary>
		/// Starts signaled, meaning idle. TryStart and Stop test it with a zero timeout as a
		/// non-blocking check for whether a pass is running.
		/// </summary>
		private readonly ManualResetEvent stoppedEvent = new ManualResetEvent(true);
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();
		private volatile bool stopExecuting;
		private Thread thread;
		private readonly object locker = new object();

		public AutopollManager()
		{
		}

		public void TryStart()
		{
			AutopollConfig config = GuardTrackerServer.Instance.ConfigManager.GetServerConfig().AutopollConfig;
			if (!config.AutopollEnabled) return;

			lock (locker)
			{
				// A pass is still running, so this call does nothing.
				if (!stoppedEvent.WaitOne(0)) return;
				stoppedEvent.Reset();
				stopExecuting = false;
				thread = new Thread(MainLoop);
				thread.IsBackground = true;
				using (ManualResetEvent threadStartedEvent = new ManualResetEvent(false))
				{
					thread.Start(threadStartedEvent);
					// Waiting until MainLoop has set this event keeps the using block from
					// disposing it before the worker thread touches it.
					threadStartedEvent.WaitOne();
				}
			}
		}

		public void Stop()
		{
			lock (locker)
			{
				if (stoppedEvent.WaitOne(0)) return;
				stopExecuting = true;
				// Blocks while still holding locker, so no TryStart can begin a new pass before
				// the worker reaches its finally block.
				stoppedEvent.WaitOne();
			}
		}

		private void MainLoop(object parameter)
		{
			((ManualResetEvent)parameter).Set();
			logger.Trace(String.Empty);
			try
			{
				AutopollConfig config = GuardTrackerServer.Instance.ConfigManager.GetServerConfig()
					.AutopollConfig;
				using (IElementSession session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
				{
					IUnit[] units = session.GetElements<IUnit>();
					foreach (IUnit unit in units)
					{
						// The stop flag is only checked between units, so a unit already being
						// handled finishes its enqueue and commit first.
						if (stopExecuting)
						{
							break;
						}

						if (unit.Blocked || !unit.Device.State.AutopollEnabled ||
						    !IsAutopollTimeoutExpired(unit, config.AutopollPeriod))
						{
							continue;
						}

						RemoteCommand[] commands = CreateAutopollCommands(unit, config);
						if (MiscUtils.IsArrayNullOrEmpty(commands))
						{
							continue;
						}

						foreach (RemoteCommand command in commands) GuardTrackerServer.Instance.RemoteCommandManager.EnqueueCommand(command);
						// Stamping and committing per unit means units handled before a stop or an
						// exception keep their new poll time.
						unit.Device.State.AutopollTime = DateTime.Now;
						session.CommitChanges();
						Thread.Sleep(0);
					}
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex.ToString());
			}
			finally
			{
				// Set even after an exception; otherwise Stop would wait forever and TryStart
				// would never start another pass.
				stoppedEvent.Set();
			}
		}

		private static RemoteCommand[] CreateAutopollCommands(IUnit unit, AutopollConfig config)
		{
			if (MiscUtils.IsArrayNullOrEmpty(config.PatternCommands)) return null;
			List<RemoteCommand> list = new List<RemoteCommand>();
			foreach (RemoteCommand command in config.PatternCommands)
			{
				// A pattern already queued for this unit is skipped, so repeated passes do not
				// stack copies of the same command.
				if (GuardTrackerServer.Instance.RemoteCommandManager.IsCommandQueued(unit.Id, command))
				{
					continue;
				}
				if (!unit.IsRemoteCommandSupported(command.Type, command.DeliveryTransport))
				{
					continue;
				}

				// Each copy gets the unit's id, which leaves the shared pattern in the config
				// unchanged.
				RemoteCommand cmd = command.Clone();
				cmd.UnitId = unit.Id;
				list.Add(cmd);
			}
			return list.ToArray();
		}

		private static bool IsAutopollTimeoutExpired(IUnit unit, TimeSpan autopollPeriod)
		{
			// Example: with a period of 10 minutes and a last poll at 12:00, at 12:09 the
			// difference is 9 minutes and the unit is skipped; from 12:10 on it is due.
			return DateTime.Now - unit.Device.State.AutopollTime >= autopollPeriod;
		}

		public void Dispose()
		{
			Stop();
			stoppedEvent.Close();
			GC.SuppressFinalize(this);
		}
	}
}
