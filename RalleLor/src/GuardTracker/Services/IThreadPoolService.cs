/*
 * Contract for a job queue: jobs can be queued at either end, removed before they run, or cleared
 * by Reset.
 */
using System.Threading;

namespace RalleLor.GuardTracker.Services
{
   public interface IThreadPoolService
   {
      void QueueJob(WaitCallback job);
      void QueueJob(WaitCallback job, bool insertAtStartOfQueue);
      void DequeueJob(WaitCallback job);
      void Reset();
   }
}
