/*
 * Base for the arm and disarm events, carrying optional details of an arm-mode change through
 * IArmDisarmInfo. Every property is settable after construction and may stay null, and subclasses
 * supply EventType and Visit.
 */
using System;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal abstract class ArmModeEvent : EventBase, IArmDisarmInfo
    {
        public ArmDisarmSource? Source { get; set; }
        public string Phone { get; set; }
        public string TouchKeyCode { get; set; }
        public string TouchKeyName { get; set; }
        public Int32? PartitionNumber { get; set; }
    }
}
