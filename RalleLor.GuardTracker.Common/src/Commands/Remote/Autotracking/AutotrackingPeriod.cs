/*
 * Serializable pair of a number and its time unit that gives an autotracking interval, with a
 * value comparison used when matching period commands.
 */
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote.Autotracking
{
    [DataContract]
    public class AutotrackingPeriod
    {
        [DataMember] public int Value { get; set; }
        [DataMember] public TimeUnits TimeUnits { get; set; }

        public bool PatternEquals(AutotrackingPeriod period)
        {
            // A null period never matches.
            if (period == null)
                return false;

            return period.Value == Value && period.TimeUnits == TimeUnits;
        }
    }
}
