/*
 * Converts a value to an int and back into T.
 */
namespace RalleLor.GuardTracker.Common.Utils
{
    public interface IConvertToInt<T> where T : struct
    {
        int ToInt();
        T FromInt(int value);
    }
}
