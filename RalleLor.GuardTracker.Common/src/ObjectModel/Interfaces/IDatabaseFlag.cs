/*
 * A flag entry keyed by DatabaseFlagId, carrying a nullable integer and raw bytes.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IDatabaseFlag : IElement, Utils.ICopyable
    {
        DatabaseFlagId FlagId { get; set; }
        int? IntValue { get; set; }
        byte[] Data { get; set; }
    }
}
