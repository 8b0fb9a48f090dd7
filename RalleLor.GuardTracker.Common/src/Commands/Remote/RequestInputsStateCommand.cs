/*
 * Remote command that asks a unit for the state of the listed inputs. The numbers are kept as the
 * given array and compared element-wise when matching patterns.
 */
using System;
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [DataContract]
    public class RequestInputsStateCommand: RemoteCommand
    {
        public RequestInputsStateCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority,
            int[] inputNumbers)
            : base(unitId, deliveryTransport, priority)
        {
            InputNumbers = inputNumbers;
        }

        public override RemoteCommandType Type
        {
            get { return RemoteCommandType.RequestInputsState; }
        }
        
        [DataMember]
        public int[] InputNumbers { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Two commands match only if MiscUtils.AreArraysEquals accepts both InputNumbers arrays,
        /// on top of the base type, transport, priority and Fast checks.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var cmd = command as RequestInputsStateCommand;
            return cmd != null && MiscUtils.AreArraysEquals(cmd.InputNumbers, InputNumbers);
        }
    }
}
