/*
 * Keeps one worker service per kind and sends start, stop and close requests out to them. Bulk
 * stop and close begin the operation on every service and return one task that completes when all
 * have finished. The interface methods address a single service by its kind.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.WorkerServices
{
    public class WorkerServiceManager : IWorkerServiceManagerService
    {
        /// <summary>
        /// Keyed by Kind, so adding a second service with the same kind makes Dictionary.Add throw.
        /// </summary>
        private readonly Dictionary<WorkerServiceKind, IWorkerService> workerServiceStorage =
            new Dictionary<WorkerServiceKind, IWorkerService>();

        public WorkerServiceManager()
        {
        }

        public void AddWorkerService(IWorkerService workerService)
        {
            GuardEx.VariableIsNotNull(workerService, "workerService");

            workerServiceStorage.Add(workerService.Kind, workerService);
        }

        public void StartAllWorkerServices()
        {
            foreach (var pair in workerServiceStorage)
                pair.Value.Start();
        }

        public Task StopAllWorkerServicesAsync()
        {
            return DoAllWorkerServicesActionAsync(service => service.StopAsync());
        }

        public Task CloseAllWorkerServicesAsync()
        {
            return DoAllWorkerServicesActionAsync(service => service.CloseAsync());
        }

        public IWorkerService GetWorkerService(WorkerServiceKind serviceKind)
        {
            // Returns null for a kind that was never added.
            if (workerServiceStorage.TryGetValue(serviceKind, out var service))
                return service;

            return null;
        }

        private Task DoAllWorkerServicesActionAsync(System.Func<IWorkerService, Task> actionAsync)
        {
            // ToArray makes every call begin before WhenAll waits, so services stop or close
            // concurrently. The combined task faults if any of them faults.
            var tasks = workerServiceStorage.Select(pair => actionAsync(pair.Value)).ToArray();
            return Task.WhenAll(tasks);
        }

        void IWorkerServiceManagerService.StartWorkerService(WorkerServiceKind serviceKind)
        {
            // Requires a registered kind, because GetWorkerService returns null for any other and
            // the call is made on that result.
            GetWorkerService(serviceKind).Start();
        }

        Task IWorkerServiceManagerService.StopWorkerServiceAsync(WorkerServiceKind serviceKind)
        {
            return GetWorkerService(serviceKind).StopAsync();
        }

        Task IWorkerServiceManagerService.RestartWorkerServiceAsync(WorkerServiceKind serviceKind)
        {
            return GetWorkerService(serviceKind).RestartAsync();
        }

        void IWorkerServiceManagerService.StartAllWorkerServices()
        {
            StartAllWorkerServices();
        }
    }
}
