/*
 * Read-only server configuration bytes, supplied through
 * IServerObjectFactory.CreateServerConfigData.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IServerConfigData : IElement, Utils.ICopyable
    {
        byte[] Data { get; }
    }
}
