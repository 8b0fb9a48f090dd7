using RalleLor.GuardTracker.Common.Parsing;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    // Сведения о постановке на охрану и снятии с охраны.
    public interface IArmDisarmInfo
    {
        // Источник события.
        ArmDisarmSource? Source { get; }

        // Код ключа Touch Memory.
        string? TouchKeyCode { get; }

        // Имя ключа Touch Memory.
        string? TouchKeyName { get; }
    }
}
