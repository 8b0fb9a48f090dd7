/*
 * Supplies BuilderForm with the registrator-off command type and, for each unit, a
 * DisableRegistratorCommand. That command carries only the unit id plus the delivery transport and
 * priority taken from the base form.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.Registrator
{
    /// <summary>
    /// Dialog that switches the registrator off on each selected unit. It has no inputs of its own.
    /// </summary>
    internal class DisableRegistratorBuilderForm : BuilderForm
    {
        public DisableRegistratorBuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : base(units, priority)
        {
            Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_DisableRegistrator);
        }

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.DisableRegistrator; }
        }

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            // A null unit is addressed as ObjectId.DontCare instead of reading unit.Id.
            return new DisableRegistratorCommand(unit == null ? ObjectId.DontCare : unit.Id, DeliveryTransport, Priority);
        }
    }
}
