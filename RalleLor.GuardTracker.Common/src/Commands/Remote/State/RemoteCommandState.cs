/*
 * Holds the serializable progress snapshot of a remote command: its state-machine state, whether
 * it is cancelling or online, its progress and times, and how it finished.
 */
using System;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote.State
{
    [DataContract]
    public class RemoteCommandState
    {
        [DataMember]
        public RemoteCommandFsmState FsmState { get; set; }

        [DataMember]
        public bool Cancelling { get; set; }

        [DataMember]
        public bool Online { get; set; }

        /// <summary>
        /// This value is nullable, like the two times below, so "not known" can be told apart from
        /// a real value.
        /// </summary>
        [DataMember]
        public double? Progress { get; set; }

        [DataMember]
        public DateTime? StartTime { get; set; }

        [DataMember]
        public DateTime? FinishTime { get; set; }

        [DataMember]
        public FinishStatus FinishStatus { get; set; }

        [DataMember]
        public string FailedReason { get; set; }
    }
}
