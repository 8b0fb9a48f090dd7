/*
 * A named Modbus network on a port, listing its devices as an object array, an id array and an
 * editor list.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IModbusNet : IElement, ICopyable
    {
        string Name { get; set; }
        string PortName { get; set; }
        IDevice[] Devices { get; set; }
        ObjectId[] DeviceIds { get; set; }
        IElementList<IDevice> EditorDevices { get; }
    }
}
