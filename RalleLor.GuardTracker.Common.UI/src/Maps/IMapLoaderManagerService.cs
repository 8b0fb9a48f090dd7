/*
 * An import manager keyed by MapFormat whose importers return a bool from Import.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps.Import;

namespace RalleLor.GuardTracker.Common.UI.Maps
{
    public interface IMapLoaderManagerService : IImportManagerService<MapFormat, bool>
    {
    }
}
