/*
 * State of one numbered input: an active flag, an optional measured value, an optional lock flag
 * and a list of partition numbers filled after construction. The three-argument constructor
 * forwards to the four-argument one with locked set to null, so Locked stays unknown when a caller
 * does not report it.
 */
using System;
using System.Collections.Generic;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class InputIncomingInfo
    {
        private readonly int number;
        private readonly bool active;
        private readonly Double? value;
        /// <summary>
        /// Starts empty and has no setter, so callers add partition numbers to this list after
        /// construction.
        /// </summary>
        private readonly List<int> partitionNumbers = new List<int>();
        private readonly bool? locked;

        public InputIncomingInfo(int number, bool active, double? value) : this(number, active, value, null)
        {
            
        }

        public InputIncomingInfo(int number, bool active, double? value, bool? locked)
        {
            this.number = number;
            this.active = active;
            this.value = value;
            this.locked = locked;
        }

        public int Number
        {
            get { return number; }
        }

        public bool Active
        {
            get { return active; }
        }

        public Double? Value
        {
            get { return value; }
        }

        public bool? Locked
        {
            get { return locked; }
        }

        public List<int> PartitionNumbers
        {
            get { return partitionNumbers; }
        }
    }
}
