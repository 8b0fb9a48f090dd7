/*
 * Posts actions to a UI task scheduler. Enable stores the scheduler and a fresh cancellation
 * token, and Disable clears the scheduler and cancels that token. The static constructor starts
 * with a cancelled source, so the first Enable passes its check. After that, each Enable must
 * follow a Disable. Actions posted while disabled are dropped. Pending ones are skipped after
 * Disable, because each task keeps the token it was given when posted.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Common.Utils
{
	public static class SyncUtils
	{
		private static readonly object stateLock = new object();

		private static TaskScheduler uiTaskScheduler;
		public static TaskScheduler UITaskScheduler
		{
			get { lock (stateLock) { return uiTaskScheduler; } }
			private set { lock (stateLock) { uiTaskScheduler = value; } }
		}

		static CancellationTokenSource cts = new CancellationTokenSource();

		static CancellationToken ct;
		private static CancellationToken CT
		{
			get { lock (stateLock) { return ct; } }
			set { lock (stateLock) { ct = value; } }
		}

		static SyncUtils()
		{
			cts.Cancel();
			ct = cts.Token;
		}

		public static void Enable(TaskScheduler uiTaskScheduler)
		{
			if (uiTaskScheduler == null)
				throw new ArgumentNullException("uiTaskScheduler");

			if (UITaskScheduler != null)
				throw new InternalException("UITaskScheduler != null");
			UITaskScheduler = uiTaskScheduler;

			if (!cts.IsCancellationRequested)
				throw new InternalException("!cts.IsCancellationRequested");
			cts.Dispose();
			cts = new CancellationTokenSource();
			CT = cts.Token;
		}

		public static void Disable()
		{
			UITaskScheduler = null;
			cts.Cancel();
		}

		public static void InvokeInUIThread(Action action)
		{
			var uiTaskScheduler = UITaskScheduler;
			if (uiTaskScheduler == null)
				return;
			var ct = CT;
			Task.Factory.StartNew(()=>
			{
				// The token is checked again inside the task, so an action that was queued before
				// Disable, but runs after it, does not run its body.
				ct.ThrowIfCancellationRequested();
				action.Invoke();
			}, 
			ct, TaskCreationOptions.None, uiTaskScheduler);
		}
	}
}
