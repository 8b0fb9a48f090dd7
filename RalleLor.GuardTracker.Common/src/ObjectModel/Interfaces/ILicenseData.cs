/*
 * Read-only license bytes, supplied through IServerObjectFactory.CreateLicenseData.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface ILicenseData : IElement, Utils.ICopyable
    {
        byte[] Data { get; }
    }
}
