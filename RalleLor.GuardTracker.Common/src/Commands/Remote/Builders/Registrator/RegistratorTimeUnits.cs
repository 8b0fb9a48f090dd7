/*
 * Time units Sec (0) and Min (1); the long names are aliases.
 */
namespace RalleLor.GuardTracker.Common.Commands.Remote.Builders.Registrator
{
    public enum RegistratorTimeUnits
    {
        Sec, Min,
        Minutes = Min,
        Seconds = Sec
    }
}
