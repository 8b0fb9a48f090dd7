/*
 * Runs a unit of background work with a start and stop lifecycle. Start launches MainWorkAsync on
 * the thread pool with a fresh cancellation source. MainWorkAsync moves from Starting to Started,
 * runs optional initialization and then DoWorkAsync once or in a retrying loop, and ends in
 * Stopped with a recorded stop reason. StopAsync cancels the source and returns the running task;
 * CloseAsync stops and then releases resources once. State fields change under one lock, while
 * overridable hooks run outside it with their exceptions logged and swallowed.
 */
using NLog;
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.WorkerServices
{
        public abstract class WorkerService : IWorkerService
        {
                /// <summary>
                /// Guards serviceState, stopReason, workTask, cancelling and disposed;
                /// SetServiceStateCore expects callers to hold it.
                /// </summary>
                private readonly object stateLock = new object();
                private readonly IFaultLogger faultLogger;

                private System.Threading.CancellationTokenSource cts;
                /// <summary>
                /// Starts as a completed task so a fresh service counts as idle: Start may launch
                /// it and StopAsync returns at once.
                /// </summary>
                private Task workTask = Task.CompletedTask;
                private WorkerServiceState serviceState = WorkerServiceState.Stopped;
                private WorkerServiceStopReason stopReason = WorkerServiceStopReason.None;
                /// <summary>
                /// True only while StopAsync is cancelling the current run; Start and further
                /// StopAsync calls back off during that window.
                /// </summary>
                private bool cancelling;
                private bool disposed;

                protected static readonly TimeSpan LoopErrorDelay = TimeSpan.FromSeconds(5);

                protected WorkerService(IFaultLogger faultLogger)
                {
                    this.faultLogger = faultLogger;
                }

                protected abstract Logger Logger { get; }

                protected IFaultLogger FaultLogger => faultLogger;

                public abstract WorkerServiceKind Kind { get; }

                protected abstract bool Looped { get; }

                protected virtual string ID => string.Empty;

                protected abstract Task DoWorkAsync(CancellationToken ct);

                public WorkerServiceState ServiceState
                {
                    get { lock (stateLock) return serviceState; }

                    // Raises OnServiceStateChanged only when the transition is accepted, and only
                    // after leaving the lock, so handlers never run while it is held.
                    private set
                    {
                        lock (stateLock)
                            if (!SetServiceStateCore(value))
                                return;

                        RaiseOnServiceStateChanged();
                    }
                }

                public WorkerServiceStopReason StopReason
                {
                    get { lock (stateLock) return stopReason; }
                }

                /// <summary>
                /// Does nothing while a previous run is unfinished or a stop is cancelling it; each
                /// accepted start gets a new cancellation source.
                /// </summary>
                public void Start()
                {
                    Logger.WithProperty("ID", ID).Trace(string.Empty);

                    lock (stateLock)
                    {
                        GuardEx.VariableIsFalse(disposed, "WorkerService.disposed");

                        if (!workTask.IsCompleted || cancelling)
                            return;

                        cts?.Dispose();
                        cts = new CancellationTokenSource();

                        // The token is copied to a local so the new run keeps its own token even
                        // if a later Start replaces cts.
                        var ct = cts.Token;
                        workTask = Task.Run(() => MainWorkAsync(ct));
                    }
                }

                /// <summary>
                /// Waits for the current run to finish, then starts a new one. If another caller
                /// starts it in between, Start returns without launching a second run.
                /// </summary>
                public async Task RestartAsync()
                {
                    Logger.WithProperty("ID", ID).Trace(string.Empty);

                    await StopAsync();
                    Start();
                }

                /// <summary>
                /// The disposed flag makes DisposeResources run at most once. Afterwards StopAsync
                /// returns a completed task and Start hits the disposed guard.
                /// </summary>
                public async Task CloseAsync()
                {
                    Logger.WithProperty("ID", ID).Trace(string.Empty);

                    await StopAsync();

                    lock (stateLock)
                    {
                        if (disposed)
                            return;

                        disposed = true;
                    }

                    DisposeResources();
                }

                public Task StopAsync()
                {
                    Logger.WithProperty("ID", ID).Trace(string.Empty);

                    var raiseOnStoppingEvents = false;

                    lock (stateLock)
                    {
                        if (disposed)
                            return Task.CompletedTask;

                        // A finished run or a stop already in progress returns the current task,
                        // so all callers await the same run.
                        if (workTask.IsCompleted || cancelling)
                            return workTask;

                        cancelling = true;

                        // If the state is already Stopped, for example while the run's finally
                        // block is still finishing, the transition is refused and neither stopping
                        // hook fires.
                        if (SetServiceStateCore(WorkerServiceState.Stopping))
                            raiseOnStoppingEvents = true;
                    }

                    if (raiseOnStoppingEvents)
                    {
                        RaiseOnServiceStateChanged();
                        RaiseOnStopping();
                    }

                    Task stopTask;

                    try
                    {
                        // Cancel runs outside the lock because token callbacks may run
                        // synchronously on this thread. The finally clears cancelling even if a
                        // callback throws.
                        cts.Cancel();
                    }
                    finally
                    {
                        lock (stateLock)
                        {
                            cancelling = false;
                            stopTask = workTask;
                        }
                    }

                    return stopTask;
                }

                /// <summary>
                /// Returning any reason other than None skips the work. The state stays at Starting
                /// until the finally sets Stopped, and that reason is recorded.
                /// </summary>
                protected virtual Task<WorkerServiceStopReason> DoInitializationAsync(CancellationToken ct)
                {
                    return Task.FromResult(WorkerServiceStopReason.None);
                }

                private async Task MainWorkAsync(CancellationToken ct)
                {
                    Logger.Trace(string.Empty);

                    ServiceState = WorkerServiceState.Starting;

                    var stopReason = WorkerServiceStopReason.None;

                    try
                    {
                        stopReason = await DoInitializationAsync(ct);

                        if (stopReason == WorkerServiceStopReason.None)
                        {
                            ServiceState = WorkerServiceState.Started;

                            if (Looped)
                                await MainLoopAsync(ct);

                            else
                                await DoWorkAsync(ct);

                            // Reached only when Looped is false, since MainLoopAsync leaves only
                            // by throwing.
                            stopReason = WorkerServiceStopReason.Completed;
                        }
                    }
                    catch (OperationCanceledException ex) when (ct.IsCancellationRequested)
                    {
                        Logger.Trace(ex, "MainWorkAsync: benign operation cancelled exception");

                        RaiseOnCancelled();

                        stopReason = WorkerServiceStopReason.Cancel;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "MainWorkAsync: exception");
                        faultLogger.LogFault(ex);

                        await RaiseOnErrorAsync(ex, ct);

                        stopReason = WorkerServiceStopReason.Error;
                    }
                    finally
                    {
                        // Stopped and the new stop reason are stored under one lock, so no locked
                        // reader sees one without the other.
                        lock (stateLock)
                        {
                            SetServiceStateCore(WorkerServiceState.Stopped);
                            this.stopReason = stopReason;
                        }

                        RaiseOnServiceStateChanged();

                        await RaiseOnStoppedAsync();

                        // cts still refers to this run's source here, because Start and CloseAsync
                        // replace or dispose it only after this task completes. Anything still
                        // holding the token then sees cancellation.
                        cts.Cancel();
                    }
                }

                /// <summary>
                /// Leaves only by throwing. Cancellation of the run's token is rethrown; any other
                /// exception is logged, reported to OnLoopErrorAsync and followed by a
                /// LoopErrorDelay pause before the next try.
                /// </summary>
                private async Task MainLoopAsync(CancellationToken ct)
                {
                    Logger.Trace(string.Empty);

                    while (true)
                    {
                        try
                        {
                            await DoWorkAsync(ct);
                        }
                        catch (OperationCanceledException) when (ct.IsCancellationRequested)
                        {
                            throw;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, "DoWorkAsync: exception");
                            faultLogger.LogFault(ex);

                            await RaiseOnLoopErrorAsync();

                            // This delay sits outside the try, so a cancellation during the pause
                            // propagates to MainWorkAsync and ends the run as Cancel.
                            await Task.Delay(LoopErrorDelay, ct);
                        }
                    }
                }

                /// <summary>
                /// Awaits a task that was cancelled or abandoned and logs any exception it ends
                /// with at trace level instead of rethrowing it.
                /// </summary>
                protected async Task FinishCanceledTaskAsync(Task activeTask)
                {
                    try
                    {
                        await activeTask;
                    }
                    catch (Exception ex)
                    {
                        Logger.Trace(ex, "Finish canceled task: swallowed exception");
                    }
                }

                /// <summary>
                /// Repeats are refused, Stopped cannot become Stopping, and Stopping can only
                /// become Stopped. For example, if StopAsync sets Stopping during initialization,
                /// MainWorkAsync's Started is refused and the state stays Stopping until the
                /// finally sets Stopped.
                /// </summary>
                private bool SetServiceStateCore(WorkerServiceState serviceState)
                {
                    if (this.serviceState == serviceState)
                        return false;

                    if (this.serviceState == WorkerServiceState.Stopped && serviceState == WorkerServiceState.Stopping)
                        return false;

                    if (this.serviceState == WorkerServiceState.Stopping && serviceState != WorkerServiceState.Stopped)
                        return false;

                    this.serviceState = serviceState;

                    return true;
                }

                protected virtual void DisposeResources()
                {
                    if (cts != null)
                    {
                        cts.Dispose();
                        cts = null;
                    }
                }

                protected virtual void OnStopping() { }

                protected virtual Task OnStoppedAsync() => Task.CompletedTask;

                protected virtual void OnCancelled() { }

                protected virtual Task OnErrorAsync(Exception ex, CancellationToken ct) => Task.CompletedTask;

                protected virtual Task OnLoopErrorAsync() => Task.CompletedTask;

                protected virtual void OnServiceStateChanged() { }

                private void RaiseOnStopping() => RaiseNotification(OnStopping, "OnStopping");

                private Task RaiseOnStoppedAsync() => RaiseNotificationAsync(OnStoppedAsync, "OnStoppedAsync");

                private void RaiseOnCancelled() => RaiseNotification(OnCancelled, "OnCancelled");

                private Task RaiseOnErrorAsync(Exception ex, CancellationToken ct) =>
                    RaiseNotificationAsync(() => OnErrorAsync(ex, ct), "OnErrorAsync");

                private Task RaiseOnLoopErrorAsync() => RaiseNotificationAsync(OnLoopErrorAsync, "OnLoopErrorAsync");

                private void RaiseOnServiceStateChanged() => RaiseNotification(OnServiceStateChanged, "OnServiceStateChanged");

                /// <summary>
                /// Hook exceptions are logged and reported but never rethrown, so a failing hook
                /// cannot keep the lifecycle from reaching Stopped.
                /// </summary>
                private void RaiseNotification(Action onAction, string onActionName)
                {
                    try
                    {
                        onAction();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, $"{onActionName}: exception");
                        faultLogger.LogFault(ex);
                    }
                }

                private async Task RaiseNotificationAsync(Func<Task> onActionAsync, string onActionAsyncName)
                {
                    try
                    {
                        await onActionAsync();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, $"{onActionAsyncName}: exception");
                        faultLogger.LogFault(ex);
                    }
                }
        }
}
