/*
 * Builds DTO views of stored elements for client code. Every method takes an IDataSessionProvider
 * as its first argument, so the caller chooses the data source. List getters return arrays. The
 * per-unit getters take the unit's ObjectId and return either arrays of input, output and
 * partition states, or single state, info, configuration and address objects.
 */
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.ObjectFactory
{
    public interface IClientObjectFactory
    {
        IUser GetDtoUser(IDataSessionProvider dataSessionProvider, ObjectId userId);
        IUnit[] GetDtoUnits(IDataSessionProvider dataSessionProvider);
        IGroup[] GetDtoGroups(IDataSessionProvider dataSessionProvider);
        IResponsible[] GetDtoResponsibles(IDataSessionProvider dataSessionProvider);
        ISensor[] GetDtoSensors(IDataSessionProvider dataSessionProvider);
        IModem[] GetDtoModems(IDataSessionProvider dataSessionProvider);
        IModbusNet[] GetDtoModbusNets(IDataSessionProvider dataSessionProvider);

        /// <summary>
        /// Filters on several axes at once: the filter config, arrays of unit ids, responsible ids
        /// and record types, and an ascending flag for the order of the result.
        /// </summary>
        IRecord[] GetDtoRecords(IDataSessionProvider dataSessionProvider,
            FilterConfigInfo filterInfo, ObjectId[] unitIds, ObjectId[] responsibleIds, RecordType[] recordTypes, bool ascending);

        /// <summary>
        /// Takes one objectId plus the forRecord flag and the same FilterConfigInfo as
        /// GetDtoRecords; IGeoPoint carries both a UnitId and a RecordId.
        /// </summary>
        IGeoPoint[] GetDtoGeoPoints(IDataSessionProvider dataSessionProvider, FilterConfigInfo filterInfo, 
            ObjectId objectId, bool forRecord);

        IAlarm[] GetDtoLastAlarms(IDataSessionProvider dataSessionProvider, ObjectId unitId);

        IInputState[] GetDtoInputsState(IDataSessionProvider dataSessionProvider, ObjectId unitId);
        IOutputState[] GetDtoOutputsState(IDataSessionProvider dataSessionProvider, ObjectId unitId);
        IPartitionState[] GetDtoPartitionsState(IDataSessionProvider dataSessionProvider, ObjectId unitId);
        IDeviceState GetDtoDeviceState(IDataSessionProvider dataSessionProvider, ObjectId unitId);
        IDeviceInfo GetDtoDeviceInfo(IDataSessionProvider dataSessionProvider, ObjectId unitId);
        IConfigurationInfo GetDtoConfigurationInfo(IDataSessionProvider dataSessionProvider, ObjectId unitId);
        IAddress GetDtoAddress(IDataSessionProvider dataSessionProvider, ObjectId unitId);

    }
}
