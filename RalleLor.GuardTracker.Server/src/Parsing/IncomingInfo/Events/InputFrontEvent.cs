/*
 * Base for input events, holding the input number and a list of partition numbers that callers
 * fill after construction. CreateInstance picks InputActiveEvent or InputPassiveEvent from the
 * active flag, and both subclasses override EventType.
 */
using System;
using System.Collections.Generic;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal abstract class InputFrontEvent : EventBase
    {
        private readonly Int32 number;
        /// <summary>
        /// The list starts empty and has no setter, so callers add to the returned list instead of
        /// replacing it.
        /// </summary>
        private readonly List<int> partitionNumbers = new List<int>();

        public InputFrontEvent(Int32 number)
        {
            this.number = number;
        }

        public override EventType EventType
        {
            get { return EventType.InputActive; }
        }

        public Int32 Number
        {
            get { return number; }
        }

        public List<int> PartitionNumbers
        {
            get { return partitionNumbers; }
        }

        public static InputFrontEvent CreateInstance(int number, bool active)
        {
            InputFrontEvent res;
            // For example, CreateInstance(3, false) returns an InputPassiveEvent whose Number is
            // 3.
            if (!active)
                res = new InputPassiveEvent(number);
            else
                res = new InputActiveEvent(number);
            return res;
        }
    }
}
