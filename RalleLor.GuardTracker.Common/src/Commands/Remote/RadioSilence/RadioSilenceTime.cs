/*
 * Radio silence settings. Each member's number matches its name and steps by 5 up to 30, then by
 * 10 up to 90.
 */
namespace RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence
{
    public enum RadioSilenceTime { m0 = 0, m5 = 5, m10 = 10, m15 = 15, m20 = 20, m25 = 25, m30 = 30, m40 = 40, m50 = 50, m60 = 60, m70 = 70, m80 = 80, m90 = 90 };
}
