/*
 * Builds the outgoing payload for a command that arms some partitions of a unit and disarms
 * others. Binary CSD and binary SMS carry the same MessageHelper packet. The legacy SMS form is
 * text built from each resolved partition's SMS identifier. The legacy CSD form is not available
 * and throws.
 */
using System.Collections.Generic;

using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    internal class ArmDisarmPartitionsTask : ExternalTask<ArmDisarmPartitionsCommand>
    {
        public ArmDisarmPartitionsTask(ITaskRemoteCommandData commandData, ITaskModem modem)
            : base(commandData, modem)
        {
        }

        protected override string GetCsdDataLegacy(out bool checksum)
        {
            throw new InternalException();
        }

        protected override byte[] GetCsdDataBinary()
        {
            return MessageHelper.GetArmDisarmPartitions(Command.ArmPartitionNumbers, Command.DisarmPartitionNumbers);
        }

        protected override string GetSmsDataLegacy()
        {
            List<string> info = new List<string>();

            // Partition numbers from the command are resolved against the unit's device before any
            // text is produced, and an empty or null result adds nothing to the message.
            IPartition[] armPartitions = GetArmPartitions();
            if (!MiscUtils.IsArrayNullOrEmpty(armPartitions))
                info.Add(GetSmsDataTextCore(armPartitions, true));

            IPartition[] disarmPartitions = GetDisarmPartitions();
            if (!MiscUtils.IsArrayNullOrEmpty(disarmPartitions))
                info.Add(GetSmsDataTextCore(disarmPartitions, false));

            // Arm entries always come before disarm entries in the final text.
            return StringUtils.ConcatStrings(" ", info);
        }

        protected override byte[] GetSmsDataBinary()
        {
            // SMS and CSD share one binary encoding, so a change to that packet affects both
            // channels.
            return GetCsdDataBinary();
        }

        private IPartition[] GetArmPartitions()
        {
            return this.Unit.Device.GetPartitionsByNumbers(this.Command.ArmPartitionNumbers, false);
        }

        private IPartition[] GetDisarmPartitions()
        {
            return this.Unit.Device.GetPartitionsByNumbers(this.Command.DisarmPartitionNumbers, false);
        }

        /// <summary>
        /// Produces one "&lt;identifier&gt; ARM" or "&lt;identifier&gt; DISARM" entry per
        /// partition, all with the same verb.
        /// </summary>
        private static string GetSmsDataTextCore(IEnumerable<IPartition> partitions, bool arm)
        {
            string command = arm ? "ARM" : "DISARM";

            List<string> result = new List<string>();

            foreach (IPartition partition in partitions)
            {
                // Example: arming partitions with identifiers 1 and 2 yields the entries "1 ARM"
                // and "2 ARM", which are then joined with spaces.
                result.Add(partition.SmsIdentifier + " " + command);
            }

            return StringUtils.ConcatStrings(" ", result);
        }
    }
}
