/*
 * One Visit overload for each of 28 element interfaces, paired with IElement.Visit. The overload
 * is chosen by the argument's compile-time type, and there is none for IUnit, so units are visited
 * as IBuilding or IVehicle. Adding an element interface means adding an overload that every
 * visitor must implement.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IElementVisitor
    {
        void Visit(IBuilding element);
        void Visit(IVehicle element);
        void Visit(IDevice element);
        void Visit(IDeviceState element);
        void Visit(IDeviceInfo element);
        void Visit(IConfigurationInfo element);
        void Visit(IInput element);
        void Visit(IInputState element);
        void Visit(ISensor element);
        void Visit(IOutput element);
        void Visit(IOutputState element);
        void Visit(IPartition element);
        void Visit(IPartitionState element);
        void Visit(IModem element);
        void Visit(IGroup element);
        void Visit(ISquad element);
        void Visit(IResponsible element);
        void Visit(INotification element);
        void Visit(IUser element);
        void Visit(IRecord element);
        void Visit(IPerson element);
        void Visit(IAddress element);
        void Visit(IGeoPoint element);
        void Visit(IAlarm element);
        void Visit(ILicenseData element);
        void Visit(IServerConfigData element);
        void Visit(IModbusNet element);
        void Visit(IDatabaseFlag element);
    }
}
