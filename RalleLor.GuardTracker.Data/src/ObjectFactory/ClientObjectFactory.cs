/*
 * Reads persistent objects through a server session that each call opens for itself, and turns
 * them into detached DTO trees with DtoTreeCreator. Callers get plain interface objects rather
 * than objects bound to a session. Each method opens its session in a using block, builds its
 * result inside it and forces that result into an array or a single object before the session is
 * disposed. The list methods load a whole XPCollection, while the record, geo point and alarm
 * queries build an And group of criteria with an optional time sort and row limit. The per-unit
 * methods look the unit up by id and return null when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ObjectFactory;

using RalleLor.GuardTracker.Data.ObjectModel;

namespace RalleLor.GuardTracker.Data.ObjectFactory
{
    /// <summary>
    /// Has no fields, so calls share no state beyond the sessions the provider hands out. Each
    /// method is an explicit interface implementation and can be reached only through
    /// IClientObjectFactory.
    /// </summary>
    public class ClientObjectFactory : IClientObjectFactory
    {
        /// <summary>
        /// Returns null when no user has the given id. Otherwise it returns the user plus whatever
        /// DtoTreeCreator copies beneath it, built while the session is still open.
        /// </summary>
        IUser IClientObjectFactory.GetDtoUser(IDataSessionProvider dataSessionProvider, ObjectId userId)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                IUser xpUser = xpSession.GetElement<IUser>(userId);
                if (null == xpUser) return null;
                return DtoTreeCreator<IUser>.Create(xpUser);
            }
        }

        IUnit[] IClientObjectFactory.GetDtoUnits(IDataSessionProvider dataSessionProvider)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                // The collection is bound to the underlying XPO Session, so the cast of
                // InnerSession must succeed for the provider's session type. No criteria are set,
                // so every persisted unit is loaded.
                XPCollection<XPUnit> xpUnitCol = new XPCollection<XPUnit>((Session)xpSession.InnerSession);
                // Select is lazy, and the trailing ToArray enumerates and copies every unit before
                // the using block disposes the session that the lazy sequence depends on.
                return xpUnitCol.Select<XPUnit, IUnit>(delegate(XPUnit xpUnit)
                {
                    // The unit type decides which DTO interface the persistent unit is cast to and
                    // copied as: any type other than OnBoard goes through IVehicle, and OnBoard
                    // goes through IBuilding. GetDtoAddress relies on the same split.
                    if (UnitType.OnBoard != xpUnit.UnitType)
                    {
                        IVehicle dtoVehicle = DtoTreeCreator<IVehicle>.Create((IVehicle)xpUnit);
                        return dtoVehicle;
                    }
                    else
                    {
                        IBuilding dtoBuilding = DtoTreeCreator<IBuilding>.Create((IBuilding)xpUnit);
                        return dtoBuilding;
                    }
                }).ToArray();
            }
        }

        /// <summary>
        /// Like the other parameterless list methods below, loads every group with no filter and
        /// returns an empty array, not null, when none exist.
        /// </summary>
        IGroup[] IClientObjectFactory.GetDtoGroups(IDataSessionProvider dataSessionProvider)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                XPCollection<XPGroup> xpGroupCol = new XPCollection<XPGroup>((Session)xpSession.InnerSession);
                return xpGroupCol.Select(delegate(XPGroup xpGroup)
                {
                    IGroup dtoGroup = DtoTreeCreator<IGroup>.Create(xpGroup);
                    return dtoGroup;
                }).ToArray();
            }
        }

        IResponsible[] IClientObjectFactory.GetDtoResponsibles(IDataSessionProvider dataSessionProvider)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                XPCollection<XPResponsible> xpResponsibleCol = new XPCollection<XPResponsible>((Session)xpSession.InnerSession);
                return xpResponsibleCol.Select(delegate(XPResponsible xpResponsible)
                {
                    IResponsible dtoResponsible = DtoTreeCreator<IResponsible>.Create(xpResponsible);
                    return dtoResponsible;
                }).ToArray();
            }
        }

        ISensor[] IClientObjectFactory.GetDtoSensors(IDataSessionProvider dataSessionProvider)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                XPCollection<XPSensor> xpSensorCol = new XPCollection<XPSensor>((Session)xpSession.InnerSession);
                return xpSensorCol.Select(delegate(XPSensor xpSensor)
                {
                    ISensor dtoSensor = DtoTreeCreator<ISensor>.Create(xpSensor);
                    return dtoSensor;
                }).ToArray();
            }
        }

        IModem[] IClientObjectFactory.GetDtoModems(IDataSessionProvider dataSessionProvider)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                XPCollection<XPModem> xpModemCol = new XPCollection<XPModem>((Session)xpSession.InnerSession);
                return xpModemCol.Select(delegate(XPModem xpModem)
                {
                    IModem dtoModem = DtoTreeCreator<IModem>.Create(xpModem);
                    return dtoModem;
                }).ToArray();
            }
        }

        IModbusNet[] IClientObjectFactory.GetDtoModbusNets(IDataSessionProvider dataSessionProvider)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                XPCollection<XPModbusNet> xpModbusNetCol = new XPCollection<XPModbusNet>((Session)xpSession.InnerSession);
                return xpModbusNetCol.Select(delegate(XPModbusNet xpModbusNet)
                {
                    IModbusNet dtoModbusNet = DtoTreeCreator<IModbusNet>.Create(xpModbusNet);
                    return dtoModbusNet;
                }).ToArray();
            }
        }

        /// <summary>
        /// Returns records filtered by time window, unit, responsible and record type. It returns
        /// null instead of an empty array whenever a filter can match nothing.
        /// </summary>
        IRecord[] IClientObjectFactory.GetDtoRecords(IDataSessionProvider dataSessionProvider, FilterConfigInfo filterInfo
            , ObjectId[] unitIds, ObjectId[] responsibleIds, RecordType[] recordTypes, bool ascending)
        {
            // A Count filter asking for zero rows cannot match any record, and neither can a unit,
            // responsible or type list that is present but empty. Both return null before a
            // session is opened.
            if ((FilterKind.Count == filterInfo.FilterKind) && (0 == filterInfo.Count)) return null;
            if ((null != unitIds) && (0 == unitIds.Length)) return null;
            if ((null != responsibleIds) && (0 == responsibleIds.Length)) return null;
            if ((null != recordTypes) && (0 == recordTypes.Length)) return null;

            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                XPCollection<XPRecord> xpRecordCol = new XPCollection<XPRecord>((Session)xpSession.InnerSession);
                {
                    // The newest-first sort is set in every case, so that under a Count filter
                    // TopReturnedObjects keeps the latest N records. For example, Count 3 over
                    // records stamped t1 to t5 fetches t5, t4, t3.
                    xpRecordCol.Sorting.Add(new SortProperty("[TimeStamp]", DevExpress.Xpo.DB.SortingDirection.Descending));
                    // Under other filter kinds no row limit is set, and the window comes only from
                    // CreateTimeStampCriteria.
                    if (FilterKind.Count == filterInfo.FilterKind) xpRecordCol.TopReturnedObjects = filterInfo.Count;

                    List<CriteriaOperator> xpCriteriaCol = new List<CriteriaOperator>();
                    {
                        // Each criterion added here is one term of the And group assigned below,
                        // so a record must satisfy all of them.
                        xpCriteriaCol.Add(FactoryHelper.CreateVisibleRecordCriteria());
                        xpCriteriaCol.Add(FactoryHelper.CreateTimeStampCriteria(filterInfo));
                        // Only null or non-empty lists get past the early returns, so this test
                        // separates an unfiltered unit dimension from a list of wanted units.
                        if (!MiscUtils.IsArrayNullOrEmpty(unitIds))
                        {
                            List<CriteriaOperator> xpCriteriaCol2 = new List<CriteriaOperator>();
                            // Each id becomes one equality term on the Unit reference, compared as
                            // the int value of the ObjectId. The Or group matches a record of any
                            // listed unit, so ids 4 and 9 give [Unit] == 4 Or [Unit] == 9.
                            foreach (ObjectId unitId in unitIds) xpCriteriaCol2.Add(CriteriaOperator.Parse("[Unit] == ?", (int)unitId));
                            xpCriteriaCol.Add(new GroupOperator(GroupOperatorType.Or, xpCriteriaCol2));
                        }
                        if (!MiscUtils.IsArrayNullOrEmpty(responsibleIds))
                        {
                            List<CriteriaOperator> xpCriteriaCol2 = new List<CriteriaOperator>();
                            // Built the same way for responsibles. Because the outer group is And,
                            // a record must match one listed unit and also one listed responsible.
                            foreach (ObjectId responsibleId in responsibleIds) xpCriteriaCol2.Add(CriteriaOperator.Parse("[Responsible] == ?", (int)responsibleId));
                            xpCriteriaCol.Add(new GroupOperator(GroupOperatorType.Or, xpCriteriaCol2));
                        }
                        xpCriteriaCol.Add(FactoryHelper.CreateRecordTypeCriteria(recordTypes));
                    }
                    xpRecordCol.Criteria = new GroupOperator(GroupOperatorType.And, xpCriteriaCol);
                }
                // Conversion runs inside the using block, and ToArray forces it there, so each DTO
                // is copied while its persistent record is still attached to the session.
                IRecord[] dtoRecordCol = xpRecordCol.Select(delegate (XPRecord xpRecord)
                {
                    IRecord dtoRecord = DtoTreeCreator<IRecord>.Create(xpRecord);
                    return dtoRecord;
                }).ToArray();
                // Records are fetched in descending time order, so they have to be reversed for ascending output.
                if (ascending) Array.Reverse(dtoRecordCol);
                // With ascending set, the Count example above comes back as t3, t4, t5: still the
                // latest three, now oldest first.
                return dtoRecordCol;
            }
        }

        /// <summary>
        /// Returns the geo points tied to one object within the time filter. forRecord chooses
        /// whether objectId is matched against the Record reference or the Unit reference.
        /// </summary>
        IGeoPoint[] IClientObjectFactory.GetDtoGeoPoints(IDataSessionProvider dataSessionProvider, FilterConfigInfo filterInfo
            , ObjectId objectId, bool forRecord)
        {
            // Same zero-count shortcut as GetDtoRecords, returning null rather than an empty
            // array.
            if ((FilterKind.Count == filterInfo.FilterKind) && (0 == filterInfo.Count)) return null;

            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                XPCollection<XPGeoPoint> xpGeoPointCol = new XPCollection<XPGeoPoint>((Session)xpSession.InnerSession);
                {
                    // The sort and row limit are added only for Count filters, keeping the newest
                    // Count points. Unlike records, the result is never reversed, so it stays
                    // newest first, and with other filter kinds no sort is requested at all.
                    if (FilterKind.Count == filterInfo.FilterKind)
                    {
                        xpGeoPointCol.Sorting.Add(new SortProperty("[TimeStamp]", DevExpress.Xpo.DB.SortingDirection.Descending));
                        xpGeoPointCol.TopReturnedObjects = filterInfo.Count;
                    }

                    List<CriteriaOperator> xpCriteriaCol = new List<CriteriaOperator>();
                    {
                        xpCriteriaCol.Add(FactoryHelper.CreateTimeStampCriteria(filterInfo));
                        // The criterion string is chosen by forRecord, so forRecord true with id
                        // 12 yields [Record] == 12.
                        xpCriteriaCol.Add(CriteriaOperator.Parse(forRecord ? "[Record] == ?" : "[Unit] == ?", (int)objectId));
                    }
                    xpGeoPointCol.Criteria = new GroupOperator(GroupOperatorType.And, xpCriteriaCol);
                }
                IGeoPoint[] dtoGeoPointCol = xpGeoPointCol.Select(delegate (XPGeoPoint xpGeoPoint)
                {
                    IGeoPoint dtoGeoPoint = DtoTreeCreator<IGeoPoint>.Create(xpGeoPoint);
                    return dtoGeoPoint;
                }).ToArray();
                return dtoGeoPointCol;
            }
        }

        /// <summary>
        /// Returns at most 150 alarms for one unit, newest by ReceiveTime first, with no time
        /// window. It returns an empty array, not null, when nothing matches.
        /// </summary>
        IAlarm[] IClientObjectFactory.GetDtoLastAlarms(IDataSessionProvider dataSessionProvider, ObjectId unitId)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                XPCollection<XPAlarm> xpAlarmCol = new XPCollection<XPAlarm>((Session)xpSession.InnerSession);
                {
                    xpAlarmCol.Sorting.Add(new SortProperty("[ReceiveTime]", DevExpress.Xpo.DB.SortingDirection.Descending));
                    // The limit is applied together with the descending ReceiveTime sort, so the
                    // 150 kept are the most recently received ones.
                    xpAlarmCol.TopReturnedObjects = 150;

                    List<CriteriaOperator> xpCriteriaCol = new List<CriteriaOperator>();
                    {
                        // A single term wrapped in an And group, the same shape the other queries
                        // use.
                        xpCriteriaCol.Add(CriteriaOperator.Parse("[Unit] == ?", (int)unitId));
                    }
                    xpAlarmCol.Criteria = new GroupOperator(GroupOperatorType.And, xpCriteriaCol);
                }
                IAlarm[] dtoAlarmCol = xpAlarmCol.Select(delegate (XPAlarm xpAlarm)
                {
                    IAlarm dtoAlarm = DtoTreeCreator<IAlarm>.Create(xpAlarm);
                    return dtoAlarm;
                }).ToArray();
                return dtoAlarmCol;
            }
        }

        /// <summary>
        /// Unlike the query methods, the per-unit methods load the unit by id, return null when it
        /// does not exist, and walk its Device object graph through the session.
        /// </summary>
        IInputState[] IClientObjectFactory.GetDtoInputsState(IDataSessionProvider dataSessionProvider, ObjectId unitId)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                IUnit xpUnit = xpSession.GetElement<IUnit>(unitId);
                if (null == xpUnit) return null;

                var xpDevice = xpUnit.Device;
                // Produces one state DTO per input, in the order the device's Inputs collection
                // yields them. ToArray completes the copy before the session closes.
                return xpDevice.Inputs.Select(delegate(IInput xpInput)
                {
                    IInputState dtoInputState = DtoTreeCreator<IInputState>.Create(xpInput.State);
                    return dtoInputState;
                }).ToArray();
            }
        }

        /// <summary>
        /// Mirrors GetDtoInputsState for the device's outputs, copying only each output's State.
        /// </summary>
        IOutputState[] IClientObjectFactory.GetDtoOutputsState(IDataSessionProvider dataSessionProvider, ObjectId unitId)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                IUnit xpUnit = xpSession.GetElement<IUnit>(unitId);
                if (null == xpUnit) return null;

                var xpDevice = xpUnit.Device;
                return xpDevice.Outputs.Select(delegate(IOutput xpOutput)
                {
                    IOutputState dtoOutputState = DtoTreeCreator<IOutputState>.Create(xpOutput.State);
                    return dtoOutputState;
                }).ToArray();
            }
        }

        /// <summary>
        /// Same lookup-and-map pattern for partitions: each entry copies only the State of a
        /// partition, not the partition itself.
        /// </summary>
        IPartitionState[] IClientObjectFactory.GetDtoPartitionsState(IDataSessionProvider dataSessionProvider, ObjectId unitId)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                IUnit xpUnit = xpSession.GetElement<IUnit>(unitId);
                if (null == xpUnit) return null;

                var xpDevice = xpUnit.Device;
                return xpDevice.Partitions.Select(delegate (IPartition xpPartition)
                {
                    IPartitionState dtoPartitionState = DtoTreeCreator<IPartitionState>.Create(xpPartition.State);
                    return dtoPartitionState;
                }).ToArray();
            }
        }

        /// <summary>
        /// Returns a single DTO of the device's State rather than an array, and null only when the
        /// unit is missing.
        /// </summary>
        IDeviceState IClientObjectFactory.GetDtoDeviceState(IDataSessionProvider dataSessionProvider, ObjectId unitId)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                IUnit xpUnit = xpSession.GetElement<IUnit>(unitId);
                if (null == xpUnit) return null;

                var xpDevice = xpUnit.Device;
                IDeviceState dtoDeviceState = DtoTreeCreator<IDeviceState>.Create(xpDevice.State);
                return dtoDeviceState;
            }
        }

        /// <summary>
        /// Copies the device's DeviceInfo subtree, with the same null result for an unknown unit
        /// id.
        /// </summary>
        IDeviceInfo IClientObjectFactory.GetDtoDeviceInfo(IDataSessionProvider dataSessionProvider, ObjectId unitId)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                IUnit xpUnit = xpSession.GetElement<IUnit>(unitId);
                if (null == xpUnit) return null;

                var xpDevice = xpUnit.Device;
                IDeviceInfo dtoDeviceInfo = DtoTreeCreator<IDeviceInfo>.Create(xpDevice.DeviceInfo);
                return dtoDeviceInfo;
            }
        }

        /// <summary>
        /// Copies the device's ConfigurationInfo subtree, again returning null when the unit id is
        /// not found.
        /// </summary>
        IConfigurationInfo IClientObjectFactory.GetDtoConfigurationInfo(IDataSessionProvider dataSessionProvider, ObjectId unitId)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                IUnit xpUnit = xpSession.GetElement<IUnit>(unitId);
                if (null == xpUnit) return null;

                var xpDevice = xpUnit.Device;
                IConfigurationInfo dtoConfigurationInfo = DtoTreeCreator<IConfigurationInfo>.Create(xpDevice.ConfigurationInfo);
                return dtoConfigurationInfo;
            }
        }

        /// <summary>
        /// Returns null both for a missing unit and for any unit whose type is not OnBoard, so only
        /// units handled as buildings yield an address.
        /// </summary>
        IAddress IClientObjectFactory.GetDtoAddress(IDataSessionProvider dataSessionProvider, ObjectId unitId)
        {
            using (IElementSession xpSession = dataSessionProvider.CreateServerSession())
            {
                IUnit unit = xpSession.GetElement<IUnit>(unitId);
                if (null == unit) return null;
                if (UnitType.OnBoard != unit.UnitType) return null;

                // The cast follows the same unit-type rule as GetDtoUnits, which copies OnBoard
                // units as IBuilding.
                IBuilding building = (IBuilding)unit;
                IAddress dtoAddress = DtoTreeCreator<IAddress>.Create(building.Address);
                return dtoAddress;
            }
        }
    }
}
