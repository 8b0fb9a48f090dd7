using System;
using System.Collections.Generic;
using System.Threading;

namespace RalleLor.GuardTracker.Services.Implementation
{
   /// <summary>
   /// A job queue of its own, run one job at a time on a background worker thread. Jobs can go to
   /// the front of the queue (tiles in view load first) and a job not yet started can be taken out
   /// again. One worker: the tile jobs share static placeholder caches without a lock.
   /// </summary>
   public class ExtendedThreadPoolService : IThreadPoolService
   {
      readonly LinkedList<WaitCallback> jobs = new LinkedList<WaitCallback>();
      readonly object syncRoot = new object();
      Thread worker;

      public void QueueJob(WaitCallback job)
      {
         QueueJob(job, false);
      }

      public void QueueJob(WaitCallback job, bool insertAtStartOfQueue)
      {
         lock (syncRoot)
         {
            if (insertAtStartOfQueue)
               jobs.AddFirst(job);
            else
               jobs.AddLast(job);
            if (worker == null)
            {
               worker = new Thread(RunJobs);
               worker.IsBackground = true;
               worker.Name = "ExtendedThreadPoolService";
               worker.Start();
            }
            Monitor.Pulse(syncRoot);
         }
      }

      /// <summary>
      /// Removes a queued job equal to the given delegate (same method and target); a running or
      /// finished job is not affected.
      /// </summary>
      public void DequeueJob(WaitCallback job)
      {
         lock (syncRoot)
            jobs.Remove(job);
      }

      public void Reset()
      {
         lock (syncRoot)
            jobs.Clear();
      }

      void RunJobs()
      {
         while (true)
         {
            WaitCallback job;
            lock (syncRoot)
            {
               while (jobs.Count == 0)
                  Monitor.Wait(syncRoot);
               job = jobs.First.Value;
               jobs.RemoveFirst();
            }
            try
            {
               job(null);
            }
            catch (Exception)
            {
               // A failed job (a tile that does not decode) is dropped; the worker goes on.
            }
         }
      }
   }
}
