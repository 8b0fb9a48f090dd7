/*
 * Builds a single in-memory element session for the data editor from the server's current units,
 * sensors and groups. The constructor fetches the three arrays through the connection manager and
 * binds them to each other. It then recreates every object through the session's factory between
 * BeginLoad and EndLoad, and binds the copies the same way. CreateClientSession hands out that one
 * session.
 */
using System;
using System.Linq;

using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel;



namespace RalleLor.GuardTracker.Client.DataEditor.ObjectFactory
{
    class DataEditorSessionProvider : IClientDataSessionProvider
    {
        readonly ElementSession session = new ElementSession();

        public DataEditorSessionProvider()
        {
            // Fetch current info.
            IUnit[] dtoUnits = GTClient.Instance.ConnectionManager.InvokeCall<IUnit[]>(server => server.UnitService.GetUnits());
            ISensor[] dtoSensors = GTClient.Instance.ConnectionManager.InvokeCall<ISensor[]>(server => server.UnitService.GetSensors());
            IGroup[] dtoGroups = GTClient.Instance.ConnectionManager.InvokeCall<IGroup[]>(server => server.UnitService.GetGroups());

            // Bind sensors to their units and units to their groups.
            ElementTreeBinder.BindUnits(dtoUnits);
            // Sensors are bound to units and groups to units, so units are bound first as their
            // own step.
            ElementTreeBinder.BindSensors(dtoSensors, dtoUnits);
            ElementTreeBinder.BindGroups(dtoGroups, dtoUnits);

            // Not only deserialize, but also bind all object data references.
            session.BeginLoad();
            // The finally block makes sure EndLoad runs even when creating or binding an object
            // throws.
            try
            {
                IUnit[] units = dtoUnits.Select(dtoUnit =>
                {
                    // Only Building units go through the building path. Every other unit type is
                    // cast to IVehicle.
                    if (dtoUnit.UnitType != UnitType.Building)
                        return ElementTreeSerializer<IVehicle>.Create(((IVehicle)dtoUnit), session.DeoFactory) as IUnit;
                    else
                        return ElementTreeSerializer<IBuilding>.Create(((IBuilding)dtoUnit), session.DeoFactory) as IUnit;
                }).ToArray();

                ISensor[] sensors = dtoSensors.Select(dtoSensor => ElementTreeSerializer<ISensor>.Create(dtoSensor, session.DeoFactory)).ToArray();

                IGroup[] groups = dtoGroups.Select(dtoGroup => ElementTreeSerializer<IGroup>.Create(dtoGroup, session.DeoFactory)).ToArray();

                // Same binding order as for the fetched data. This time the links run between the
                // session's own objects.
                ElementTreeBinder.BindUnits(units);
                ElementTreeBinder.BindSensors(sensors, units);
                ElementTreeBinder.BindGroups(groups, units);
            }
            finally
            {
                session.EndLoad();
            }
        }

        /// <summary>
        /// Reading this through the interface always throws NotSupportedException.
        /// </summary>
        string IClientDataSessionProvider.DatabaseName { get { throw new NotSupportedException(); } }

        IElementSession IClientDataSessionProvider.CreateClientSession()
        {
            // Returns the same instance on every call, so all callers share one session and its
            // loaded objects.
            return session;
        }
    }
}
