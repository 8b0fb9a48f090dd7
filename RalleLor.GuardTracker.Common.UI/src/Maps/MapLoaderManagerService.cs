/*
 * Import manager service typed with MapFormat formats and bool results; its RegisterNativeFormats
 * override adds no formats of its own.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps.Import;

namespace RalleLor.GuardTracker.Common.UI.Maps
{
    public class MapLoaderManagerService : ImportManagerService<MapFormat, bool>, IMapLoaderManagerService
    {
        protected internal override void RegisterNativeFormats()
        {
        }
    }
}
