/*
 * Creates the editor's model objects for a requested interface type. Session-bound types such as
 * buildings, vehicles, devices and persons are constructed as editable elements attached to the
 * session. State, info and configuration types come from DtoFactory. The factory also supplies the
 * id and unit number a copied element receives. In clone mode, session elements get a fresh id and
 * units get a fresh number. Otherwise both values are taken from the source.
 */
using System;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel;
using UnitType = RalleLor.GuardTracker.Common.ObjectModel.UnitType;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectFactory
{
    public class DeoFactory : IElementFactory
    {
        private ElementSession session;
        /// <summary>
        /// When true, copies receive new ids and unit numbers instead of reusing those of the
        /// source.
        /// </summary>
        private bool cloneMode;

        public DeoFactory(ElementSession session) : this(session, false)
        {
        }

        public DeoFactory(ElementSession session, bool cloneMode)
        {
            this.session = session;
            this.cloneMode = cloneMode;
        }

        #region IElementFactory Members

        public T GetElement<T>() where T : IElement
        {
            // Routes through the explicit interface method and casts the result to T.
            return (T)((IElementFactory)this).GetElement(typeof(T));
        }

        IElement IElementFactory.GetElement(Type type)
        {
            IElement result;

            // Matching uses exact type equality, so only the listed interfaces are recognised. Any
            // other type, including a concrete class, throws InternalException.
            if (type.Equals(typeof(IBuilding)))
                result = new Building(session);
            else if (type.Equals(typeof(IVehicle)))
                result = new Vehicle(session);
            else if (type.Equals(typeof(IDevice)))
                result = new Device(session);
            else if (type.Equals(typeof(IDeviceState)))
                result = DtoFactory.Instance.CreateObject<IDeviceState>();
            else if (type.Equals(typeof(IDeviceInfo)))
                result = DtoFactory.Instance.CreateObject<IDeviceInfo>();
            else if (type.Equals(typeof(IConfigurationInfo)))
                result = DtoFactory.Instance.CreateObject<IConfigurationInfo>();
            else if (type.Equals(typeof(IInput)))
                result = new Input(session);
            else if (type.Equals(typeof(IInputState)))
                result = DtoFactory.Instance.CreateObject<IInputState>();
            else if (type.Equals(typeof(ISensor)))
                result = new Sensor(session);
            else if (type.Equals(typeof(IOutput)))
                result = new Output(session);
            else if (type.Equals(typeof(IOutputState)))
                result = DtoFactory.Instance.CreateObject<IOutputState>();
            else if (type.Equals(typeof(IPartition)))
                result = new Partition(session);
            else if (type.Equals(typeof(IPartitionState)))
                result = DtoFactory.Instance.CreateObject<IPartitionState>();
            else if (type.Equals(typeof(IAddress)))
                result = new Address(session);
            else if (type.Equals(typeof(ISquad)))
                result = new Squad(session);
            else if (type.Equals(typeof(IPerson)))
                result = new Person(session);
            else if (type.Equals(typeof(IGroup)))
                result = new Group(session);
            else
                throw new RalleLor.GuardTracker.Common.Utils.InternalException();

            return result;
        }

        ObjectId IElementFactory.GetId<T>(T src)
        {
            Type type = src.GetType();
            // Only objects whose runtime type derives from Element get a new session id in clone
            // mode. Plain data objects always keep the source id.
            return cloneMode && typeof(Element).IsAssignableFrom(type)
                       ? session.GetNextId(type)
                       : src.Id;
        }

        int IElementFactory.GetUnitNumber(IUnit src)
        {
            // In clone mode the number is one above the highest existing unit number. For example,
            // with units 1, 4 and 7 the copy becomes 8.
            return cloneMode ? Unit.GetUniqueObjectNumber(session) : src.Number;
        }

        #endregion
    }
}
