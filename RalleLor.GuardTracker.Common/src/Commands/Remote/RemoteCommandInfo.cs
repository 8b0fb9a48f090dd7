/*
 * Serializable pair of a remote command and its current state, so the two travel together as one
 * data contract.
 */
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Commands.Remote.State;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [DataContract]
    public class RemoteCommandInfo
    {
        public RemoteCommandInfo()
        {
        }

        [DataMember]
        public RemoteCommand Command { get; set; }

        [DataMember]
        public RemoteCommandState State { get; set; }
    }
}
