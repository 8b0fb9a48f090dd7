namespace RalleLor.GuardTracker.Common.Client.ObjectModel
{
    /// <summary>
    /// Client-side data kept beside an IModem by ObjectManagerBase.
    /// </summary>
    public interface IModemData
    {
    }
}
