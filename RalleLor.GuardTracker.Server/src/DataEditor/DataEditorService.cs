/*
 * Brackets a data model update with two calls. The begin call first stops all worker services,
 * then clears loaded unit data, the common command queue and the request cache. The end call
 * refreshes the license, reloads unit data, restarts the workers and logs an information record.
 * Callers are expected to call begin, change the model, then call end.
 */
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Units;

using System;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.DataEditor
{
    /// <summary>
    /// Positional record holding the six collaborators, so the service's constructor takes a single
    /// argument.
    /// </summary>
    internal record DataEditorServiceServices(
        IDataSessionProvider DataSessionProvider,
        LicenseManager LicenseManager,
        WorkerServiceManager WorkerServiceManager,
        UnitDataManager UnitDataManager,
        RemoteCommandManager RemoteCommandManager,
        IServerLogger ServerLogger
        );

    internal class DataEditorService : IDataEditorService
    {
        private readonly DataEditorServiceServices svcs;

        public DataEditorService(DataEditorServiceServices dataEditorServiceServices)
        {
            this.svcs = dataEditorServiceServices;
        }

        /// <summary>
        /// Worker shutdown is awaited before anything is cleared, so no worker is still running
        /// while its unit data and queued commands are removed.
        /// </summary>
        async Task IDataEditorService.BeginUpdateDataModelAsync()
        {
            await svcs.WorkerServiceManager.StopAllWorkerServicesAsync();

            // all work must be done, data model can be updated
            svcs.UnitDataManager.ClearUnitData();
            svcs.RemoteCommandManager.ClearCommonCommandsQueue();
            svcs.DataSessionProvider.DropRequestsCache();
        }

        void IDataEditorService.EndUpdateDataModel()
        {
            // The license is refreshed first; unit data is then reloaded before the workers start,
            // so workers start with the data already loaded.
            svcs.LicenseManager.UpdateLicense();

            // Данные в модели обновились
            svcs.UnitDataManager.LoadUnitData();
            svcs.WorkerServiceManager.StartAllWorkerServices();
            // The record text comes from the localizer rather than a literal.
            svcs.ServerLogger.AddRecord(GTLocalizer.GetString(GTStringId.Caption_DataModelUpdated), RecordType.Information);
        }
    }
}
