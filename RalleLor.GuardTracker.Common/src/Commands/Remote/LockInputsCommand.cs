/*
 * Remote command that carries two lists of input numbers, one to lock and one to unlock. It
 * dispatches through the visitor and compares both lists by content when matching patterns.
 */
using System;
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [DataContract]
    public class LockInputsCommand: RemoteCommand
    {
        /// <summary>
        /// The arrays are stored by reference, so later changes the caller makes to them show
        /// through in the command.
        /// </summary>
        public LockInputsCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority, int[] inputNumbersLock,
            int[] inputNumbersUnlock)
            : base(unitId, deliveryTransport, priority)
        {
            InputNumbersLock = inputNumbersLock;
            InputNumbersUnlock = inputNumbersUnlock;
        }

        public override RemoteCommandType Type
        {
            get { return RemoteCommandType.LockInputs; }
        }
        
        [DataMember]
        public int[] InputNumbersLock { get; set; }

        [DataMember]
        public int[] InputNumbersUnlock { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Adds an element-wise comparison of both arrays, through MiscUtils.AreArraysEquals, to
        /// the base PatternEquals checks. A command of any other class never matches.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var cmd = command as LockInputsCommand;
            return cmd!=null && 
                (MiscUtils.AreArraysEquals(cmd.InputNumbersLock, InputNumbersLock) &&
                MiscUtils.AreArraysEquals(cmd.InputNumbersUnlock, InputNumbersUnlock));
        }
    }
}
