namespace RalleLor.GuardTracker.Common.Client.ObjectModel
{
    /// <summary>
    /// Client-side data kept beside an IUnit by ObjectManagerBase.
    /// </summary>
    public interface IUnitData
    {
    }
}
