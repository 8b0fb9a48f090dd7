/*
 * Supplies BuilderForm with the autotracking-off command type and, for each unit, a
 * DisableAutotrackingCommand. That command carries only the unit id plus the delivery transport
 * and priority taken from the base form.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.Autotracking
{
    /// <summary>
    /// Dialog that switches autotracking off for each selected unit. It has no inputs of its own.
    /// </summary>
    internal class DisableAutotrackingBuilderForm : BuilderForm
    {
        public DisableAutotrackingBuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : base(units, priority)
        {
            Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_DisableAutotracking);
        }

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.DisableAutotracking; }
        }

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            // A null unit is addressed as ObjectId.DontCare instead of reading unit.Id.
            return new DisableAutotrackingCommand(unit == null ? ObjectId.DontCare : unit.Id, DeliveryTransport, Priority);
        }
    }
}
