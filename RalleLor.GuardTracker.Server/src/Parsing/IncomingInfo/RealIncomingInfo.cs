/*
 * Valid parse result shared by the CSD, Modbus, SMS, TCP and voice-call subclasses. Parsers fill
 * it in place, appending to the event, input, output and partition lists and setting whichever
 * state objects the packet contained. IsValid is always true. Only the transport, raw data and
 * encrypted flag are fixed at construction, while every other property stays null or false until a
 * parser sets it.
 */
using System;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    abstract class RealIncomingInfo : IncomingInfoBase
    {
        private readonly bool encrypted;
        /// <summary>
        /// The lists are created once, start empty and have no setters, so parsers add to them and
        /// never replace them.
        /// </summary>
        private readonly List<EventBase> events = new List<EventBase>();
        private readonly List<InputIncomingInfo> inputInfoList = new List<InputIncomingInfo>();
        private readonly List<OutputIncomingInfo> outputInfoList = new List<OutputIncomingInfo>();
        private readonly List<PartitionIncomingInfo> partitionInfoList = new List<PartitionIncomingInfo>();

        public RealIncomingInfo(Transport transport, string rawData, bool encrypted)
            : base(transport, rawData)
        {
            this.encrypted = encrypted;
        }

        public override bool IsValid
        {
            get { return true; }
        }

        public List<EventBase> Events
        {
            get { return events; }
        }

        public List<InputIncomingInfo> InputsInfo
        {
            get { return inputInfoList; }
        }

        public List<OutputIncomingInfo> OutputsInfo
        {
            get { return outputInfoList; }
        }

        public List<PartitionIncomingInfo> PartitionsInfo
        {
            get { return partitionInfoList; }
        }

        /// <summary>
        /// The state objects check their values in their own constructors, so an inconsistent
        /// reading throws before it can be assigned here.
        /// </summary>
        public PowerIncomingInfo PowerInfo { get; set; }

        public BatteryIncomingInfo BatteryInfo { get; set; }

        public GeoIncomingInfo GeoInfo { get; set; }

        public AutotrackingIncomingInfo AutotrackingInfo { get; set; }

        public RegistratorIncomingInfo RegistratorInfo { get; set; }

        public ArmIncomingInfo ArmInfo { get; set; }

        public BalanceIncomingInfo BalanceInfo { get; set; }

        public TemperatureIncomingInfo PlateTemperatureInfo { get; set; }

        public DeviceInfoIncomingInfo DeviceInfo { get; set; }

        /// <summary>
        /// Null leaves the case state unset, while true or false carries a reported value.
        /// </summary>
        public Boolean? CaseState { get; set; }

        public byte[] Configuration { get; set; }

        public bool SysInfo { get; set; }

        public bool Encrypted
        {
            get { return encrypted; }
        }

        public bool? RelayConnected { get; set; }

        public LoginIncomingInfo RelayLoginInfo { get; set; }
    }
}
