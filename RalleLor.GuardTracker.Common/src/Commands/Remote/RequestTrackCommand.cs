/*
 * Describes a remote command that asks a unit for its track, capped at TrackLimit, and can also
 * ask for its location.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [DataContract]
    public class RequestTrackCommand : RemoteCommand
    {
        public RequestTrackCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority, 
            ushort trackLimit, bool requestLocation) : base(unitId, deliveryTransport, priority)
        {
            TrackLimit = trackLimit;
            RequestLocation = requestLocation;
        }

        public override RemoteCommandType Type => RemoteCommandType.RequestTrack;

        /// <summary>
        /// A ushort, so the limit lies between 0 and 65535.
        /// </summary>
        [DataMember]
        public ushort TrackLimit { get; set; }

        [DataMember]
        public bool RequestLocation { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// A match needs an object of this class or a derived one with the same TrackLimit and the
        /// same RequestLocation flag.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var requestTrackCommand = command as RequestTrackCommand;
            return (
                (requestTrackCommand != null) 
                && (requestTrackCommand.TrackLimit == TrackLimit) 
                && (requestTrackCommand.RequestLocation == RequestLocation)
            );
        }
    }
}
