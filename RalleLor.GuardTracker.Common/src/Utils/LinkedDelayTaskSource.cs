using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Common.Utils
{
    /// <summary>
    /// A delay that ends when the timeout elapses or the outer token cancels, and that can be
    /// cancelled on its own through Dispose.
    /// </summary>
    public class LinkedDelayTaskSource : IDisposable
    {
        private readonly CancellationTokenSource cts;
        private readonly Task task;
        private readonly bool timed;

        /// <summary>
        /// An infinite timeout means the task ends only on cancellation or Dispose.
        /// </summary>
        public LinkedDelayTaskSource(System.Threading.CancellationToken ct)
            : this(TimeSpan.FromMilliseconds(System.Threading.Timeout.Infinite), ct)
        {
        }

        public LinkedDelayTaskSource(TimeSpan timeout, System.Threading.CancellationToken ct)
        {
            cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
            task = Task.Delay(timeout, cts.Token);
            timed = timeout > TimeSpan.Zero;
        }

        public Task Task => task;

        public CancellationToken Token => cts.Token;

        /// <summary>
        /// True when the delay ran to its end rather than being cancelled; never for a zero or
        /// infinite timeout (a zero delay completes at once).
        /// </summary>
        public bool IsDelayExpired => timed && task.Status == TaskStatus.RanToCompletion;

        public void Dispose()
        {
            // Cancelling before disposing makes the pending delay complete as cancelled instead of
            // staying pending.
            cts.Cancel();
            cts.Dispose();
        }
    }
}
