/*
 * Wires up a loaded object graph by turning stored id lists into object references and setting
 * back-references from child objects to their owners. BindUnits links each unit's device, the
 * device's state and configuration, and its inputs, outputs and partitions back to their owners.
 * The other methods look up ids in the given units or sensors with First, so an id with no match
 * throws InvalidOperationException. Each of them then fills the reverse collection on the units
 * from the forward lists it has just built.
 */
namespace RalleLor.GuardTracker.Common.ObjectFactory
{
    using System;
    using System.Linq;

    using ObjectModel.Interfaces;

    public static class ElementTreeBinder
    {
        public static void BindUnits(
            IUnit[] units)
        {
            foreach (var unit in units)
            {
                unit.Device.Unit = unit;
                unit.Device.State.Device = unit.Device;
                unit.Device.ConfigurationInfo.Device = unit.Device;
                foreach (var input in unit.Device.Inputs)
                {
                    input.Device = unit.Device;
                    input.State.Input = input;
                }
                foreach (var output in unit.Device.Outputs)
                {
                    output.Device = unit.Device;
                    output.State.Output = output;
                }
                foreach (var partition in unit.Device.Partitions)
                {
                    partition.Device = unit.Device;
                    partition.State.Partition = partition;
                }
            }
        }

        public static void BindSensors(
            ISensor[] sensors,
            IUnit[] units)
        {
            foreach (var unit in units)
            {
                foreach (var input in unit.Device.Inputs)
                {
                    // An input whose SensorId is ObjectId.DontCare gets a null sensor, and any
                    // other id must match some sensor's Id.
                    input.Sensor = input.SensorId != ObjectId.DontCare ? sensors.First(sensor => sensor.Id == input.SensorId) : null;
                }
            }
        }

        public static void BindGroups(
            IGroup[] groups,
            IUnit[] units)
        {
            foreach (var group in groups)
            {
                group.Units = group.UnitIds.Select(unitId => units.First(unit => unit.Id == unitId)).ToArray();
            }
            // This pass reads group.Units, so it must run after the loop above, and a unit that
            // belongs to no group gets an empty array.
            foreach (var unit in units)
            {
                unit.Groups = groups.Where(group => group.Units.Contains(unit)).ToArray();
            }
        }

        public static void BindModems(
            IModem[] modems,
            IUnit[] units)
        {
            foreach (var modem in modems)
            {
                modem.Units = modem.UnitIds.Select(unitId => units.First(unit => unit.Id == unitId)).ToArray();
            }
            foreach (var unit in units)
            {
                unit.Modems = modems.Where(modem => modem.Units.Contains(unit)).ToArray();
            }
        }

        public static void BindModbusNets(
            IModbusNet[] modbusNets,
            IUnit[] units)
        {
            foreach (var modbusNet in modbusNets)
            {
                // Device ids are matched against unit.Device.Id, not unit ids, so the net holds
                // devices rather than units.
                modbusNet.Devices = modbusNet.DeviceIds.Select(deviceId => units.First(unit => unit.Device.Id == deviceId).Device).ToArray();
            }
            foreach (var unit in units)
            {
                // FirstOrDefault leaves ModbusNet null for a device on no net, and it picks the
                // first matching net in array order if a device is listed in several.
                unit.Device.ModbusNet = modbusNets.FirstOrDefault(modbusNet => modbusNet.Devices.Contains(unit.Device));
            }
        }

        public static void BindResponsibles(
            IResponsible[] responsibles,
            IUnit[] units)
        {
            foreach (var responsible in responsibles)
            {
                // The person is given a back-reference to the responsible that holds it.
                responsible.Person.Owner = responsible;
                responsible.Units = responsible.UnitIds.Select(unitId => units.First(unit => unit.Id == unitId)).ToArray();
            }
            foreach (var unit in units)
            {
                unit.Responsibles = responsibles.Where(responsible => responsible.Units.Contains(unit)).ToArray();
            }
        }
    }
}
