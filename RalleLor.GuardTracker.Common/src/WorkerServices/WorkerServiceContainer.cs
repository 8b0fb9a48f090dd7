/*
 * Runs a set of child worker services as one service. Start, holding a one-slot semaphore, asks
 * the subclass for children and starts each; if any start throws, it closes every child it added,
 * clears the list and rethrows. StopAsync closes all children at once and clears the list. Both
 * flip the started flag and then call the OnStateChanged hook after releasing the semaphore,
 * logging any exception it throws. RestartAsync is a stop then a start, and CloseAsync stops and
 * then disposes the semaphore.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.WorkerServices
{
    /// <summary>
    /// Groups child services created on start and closed on stop, and exposes them as one service.
    /// </summary>
    public abstract class WorkerServiceContainer<T> :
        IWorkerService, IDisposable
        where T : IWorkerService
    {
        private readonly IFaultLogger _faultLogger;
        private readonly List<T> childServices = new List<T>();
        /// <summary>
        /// One-slot lock over started and the child list; not readonly because Dispose sets it to
        /// null.
        /// </summary>
        private SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// True only between a Start that started every child and the next successful stop.
        /// </summary>
        private bool started;

        public WorkerServiceContainer(IFaultLogger faultLogger)
        {
            _faultLogger = faultLogger;
        }

        protected abstract Logger Logger { get; }

        public abstract WorkerServiceKind Kind { get; }

        protected SemaphoreSlim Semaphore => semaphore;

        protected IEnumerable<T> ChildServices => childServices;

        /// <summary>
        /// Called inside the semaphore, once for each Start that finds the container stopped.
        /// </summary>
        protected abstract T[] CreateChildServices();

        public void Start()
        {
            var raiseOnStateChanged = false;

            // A synchronous wait keeps Start blocking; this wait is shared with StopAsync, so
            // starting and stopping never interleave.
            semaphore.Wait();

            try
            {
                if (started)
                    return;

                // The child list must be empty here, because a stop clears it.
                GuardEx.ListEmpty(this.childServices, "childServices");

                var childServices = CreateChildServices();

                // When no children are created the container stays not started, so a later Start
                // tries again.
                if (MiscUtils.IsArrayNullOrEmpty(childServices))
                    return;

                this.childServices.AddRange(childServices);

                try
                {
                    foreach (var childService in childServices)
                        childService.Start();
                }
                catch
                {
                    try
                    {
                        // Closes every child in the list, including those after the failing one
                        // that never started; it waits synchronously because Start is not async.
                        Task.WhenAll(this.childServices.Select(child => child.CloseAsync())).GetAwaiter().GetResult();
                    }
                    catch (Exception closeEx)
                    {
                        Logger.Error(closeEx, $"Start: exception while closing child services");
                        _faultLogger.LogFault(closeEx);
                    }
                    finally
                    {
                        this.childServices.Clear();
                    }

                    // Rethrows the start exception, since a close failure above is only logged and
                    // does not replace it.
                    throw;
                }

                started = true;
                raiseOnStateChanged = true;
            }
            finally
            {
                semaphore.Release();
            }

            // Raised after the release because the semaphore is not reentrant: a hook that calls
            // GetStarted while it is held would wait forever.
            if (raiseOnStateChanged)
                RaiseOnStateChanged();
        }

        public async Task StopAsync()
        {
            var stateChanged = false;

            await semaphore.WaitAsync();

            try
            {
                if (!started)
                    return;

                // Children are closed, not only stopped, so each Start creates new instances.
                var tasks = childServices.Select(childService => childService.CloseAsync()).ToArray();

                // If any close throws, WhenAll rethrows here, so the list is not cleared and
                // started stays true; a later stop closes every child again.
                await Task.WhenAll(tasks);

                childServices.Clear();
                started = false;
                stateChanged = true;
            }
            finally
            {
                semaphore.Release();
            }

            if (stateChanged)
                RaiseOnStateChanged();
        }

        public async Task RestartAsync()
        {
            await StopAsync();
            // The two steps are not atomic: if another caller starts the container in between,
            // this Start sees started and returns.
            Start();
        }

        public async Task CloseAsync()
        {
            // Dispose nulls the semaphore, so any later call on this container will fail.
            await StopAsync();

            ((IDisposable)this).Dispose();
        }

        public bool GetStarted()
        {
            // Waits out any start or stop in progress, so the value read is never taken
            // mid-transition.
            semaphore.Wait();

            try
            {
                return started;
            }
            finally
            {
                Semaphore.Release();
            }
        }

        private void RaiseOnStateChanged()
        {
            try
            {
                OnStateChanged();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"OnStateChanged: exception");
                _faultLogger.LogFault(ex);
            }
        }

        /// <summary>
        /// Does nothing by default; called once for each transition, both on start and on stop.
        /// </summary>
        protected virtual void OnStateChanged()
        {
        }

        void IDisposable.Dispose()
        {
            if (semaphore != null)
            {
                semaphore.Dispose();
                semaphore = null;
            }
        }
    }
}
