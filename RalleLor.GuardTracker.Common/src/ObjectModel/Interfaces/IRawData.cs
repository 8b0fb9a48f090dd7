/*
 * Exposes an element's content as a byte array through a getter-only property.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IRawData: IElement
    {
        byte[] Data { get; }
    }
}
