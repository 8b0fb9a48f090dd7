/*
 * Registers a new IngitMapImporter with the map loader manager service when the given service
 * container provides one. If the service is absent, Initialize returns without doing anything.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Common.Utils;
using System.ComponentModel.Design;

namespace RalleLor.GuardTracker.MapControls.Ingit
{
    public class IngitMapControlPlugin : IGuardTrackerPlugin
    {
        #region IGuardTrackerPlugin Members

        public void Initialize(IServiceContainer services)
        {
            IMapLoaderManagerService mapLoaderManager = (IMapLoaderManagerService)services.GetService(typeof(IMapLoaderManagerService));
            if (mapLoaderManager != null)
                mapLoaderManager.RegisterImporter(new IngitMapImporter());
        }

        #endregion
    }
}
