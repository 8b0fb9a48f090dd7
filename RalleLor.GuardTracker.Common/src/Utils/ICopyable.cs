/*
 * Lets an element make a copy of itself, returned as object.
 */
namespace RalleLor.GuardTracker.Common.Utils
{
    public interface ICopyable
    {
        object Clone();
    }
}
