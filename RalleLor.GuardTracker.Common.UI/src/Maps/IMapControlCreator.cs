/*
 * Makes the map view that shows a given map file.
 */
namespace RalleLor.GuardTracker.Common.UI.Maps
{
    public interface IMapControlCreator
    {
        IMapControl CreateMapControl(string mapFileName);
    }
}
