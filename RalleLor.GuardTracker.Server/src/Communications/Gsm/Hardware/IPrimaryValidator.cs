/*
 * Contract for checking raw data before use, returning a verdict and the resulting string.
 */
namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    // Интерфейс предварительной валидации данных
    public interface IPrimaryValidator
    {
        bool ValidateData(string data, out string result);
    }
}
