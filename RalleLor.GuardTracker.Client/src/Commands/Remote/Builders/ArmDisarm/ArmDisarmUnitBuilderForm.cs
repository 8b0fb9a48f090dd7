using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.ArmDisarm
{
    /// <summary>
    /// Dialog that arms or disarms each selected unit as a whole. It has no inputs of its own; the
    /// flag given to the constructor picks the command.
    /// </summary>
    internal class ArmDisarmUnitBuilderForm : BuilderForm
    {
        private readonly bool arm;

        public ArmDisarmUnitBuilderForm(IUnit[] units, RemoteCommandPriority priority, bool arm)
            : base(units, priority)
        {
            this.arm = arm;
            Text = GTLocalizer.GetString(arm ? GTStringId.Caption_RemoteCommand_Arm : GTStringId.Caption_RemoteCommand_Disarm);
        }

        internal override RemoteCommandType CommandType
        {
            get { return arm ? RemoteCommandType.ArmUnit : RemoteCommandType.DisarmUnit; }
        }

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            // With no unit, the command is addressed to ObjectId.DontCare.
            ObjectId unitId = unit == null ? ObjectId.DontCare : unit.Id;
            if (arm)
                return new ArmUnitCommand(unitId, DeliveryTransport, Priority);

            return new DisarmUnitCommand(unitId, DeliveryTransport, Priority);
        }
    }
}
