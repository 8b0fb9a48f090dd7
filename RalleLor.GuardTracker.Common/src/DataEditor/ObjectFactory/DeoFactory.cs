/*
 * Builds editor-side objects for an element session. Given an interface type, it returns either a
 * session-bound editable entity or a plain state or info object from the shared DtoFactory. An
 * interface type not in the chain raises InternalException. GetId and GetUnitNumber supply
 * identity values for objects being built. In clone mode they issue fresh session ids and unit
 * numbers so copies don't collide with their sources; otherwise the source's values are kept.
 */
using System;
using RalleLor.GuardTracker.Common.DataEditor.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.DataEditor.ObjectFactory
{
    public class DeoFactory : IElementFactory
    {
        ElementSession session;

        /// <summary>
        /// When true, GetId and GetUnitNumber issue fresh values instead of copying the source's;
        /// the single-argument constructor leaves it false.
        /// </summary>
        bool cloneMode;

        public DeoFactory(ElementSession session) : this(session, false) { }

        public DeoFactory(ElementSession session, bool cloneMode)
        {
            this.session = session;
            this.cloneMode = cloneMode;
        }

        public T GetElement<T>() where T : IElement
        {
            // Routes through the explicit interface implementation and casts the result; T must be
            // exactly one of the interface types matched there, or the call throws.
            return (T)((IElementFactory)this).GetElement(typeof(T));
        }

        IElement IElementFactory.GetElement(Type type)
        {
            IElement result;

            // Matching uses exact Type equality, so a concrete class or a derived interface is not
            // recognized and falls through to the exception. Editable entities receive the
            // session; state and info types come from DtoFactory without it.
            if (type.Equals(typeof(IBuilding)))
                result = new Building(session);
            else
                if (type.Equals(typeof(IVehicle)))
                result = new Vehicle(session);
            else
                if (type.Equals(typeof(IDevice)))
                result = new Device(session);
            else
                if (type.Equals(typeof(IDeviceState)))
                result = DtoFactory.Instance.CreateObject<IDeviceState>();
            else
                if (type.Equals(typeof(IDeviceInfo)))
                result = DtoFactory.Instance.CreateObject<IDeviceInfo>();
            else
                if (type.Equals(typeof(IConfigurationInfo)))
                result = DtoFactory.Instance.CreateObject<IConfigurationInfo>();
            else
                if (type.Equals(typeof(IInput)))
                result = new Input(session);
            else
                if (type.Equals(typeof(IInputState)))
                result = DtoFactory.Instance.CreateObject<IInputState>();
            else
                if (type.Equals(typeof(ISensor)))
                result = new Sensor(session);
            else
                if (type.Equals(typeof(IOutput)))
                result = new Output(session);
            else
                if (type.Equals(typeof(IOutputState)))
                result = DtoFactory.Instance.CreateObject<IOutputState>();
            else
                if (type.Equals(typeof(IPartition)))
                result = new Partition(session);
            else
                if (type.Equals(typeof(IPartitionState)))
                result = DtoFactory.Instance.CreateObject<IPartitionState>();
            else
                if (type.Equals(typeof(IAddress)))
                result = new Address(session);
            else
                if (type.Equals(typeof(ISquad)))
                result = new Squad(session);
            else
                if (type.Equals(typeof(IPerson)))
                result = new Person(session);
            else
                if (type.Equals(typeof(IGroup)))
                result = new Group(session);
            else

                throw new RalleLor.GuardTracker.Common.Utils.InternalException();
            return result;
        }

        ObjectId IElementFactory.GetId<T>(T src)
        {
            var type = src.GetType();

            // In clone mode only objects whose runtime type derives from Element get a new id,
            // drawn from the session for that runtime type; every other object, and every object
            // outside clone mode, keeps its own Id.
            if (cloneMode && typeof(Element).IsAssignableFrom(type))
                return session.GetNextId(type);
            else
                return src.Id;
        }

        int IElementFactory.GetUnitNumber(IUnit src)
        {
            // In clone mode the number is one above the highest Number among the session's units,
            // so a copied unit never reuses its source's number.
            if (cloneMode)
                return Unit.GetUniqueObjectNumber(session);
            else
                return src.Number;

        }
    }
}
