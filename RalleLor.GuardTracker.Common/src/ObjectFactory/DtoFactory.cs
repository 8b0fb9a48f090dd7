/*
 * Creates instances of the emitted DTO classes by mapping each element interface to its generated
 * class. The shared instance is built by DtoFactoryProvider when this type is first initialised,
 * and that provider fills the map through Register. CreateObject and the explicit IElementFactory
 * members then look up the class and call its parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.ObjectFactory
{
    public class DtoFactory : IElementFactory
    {
        /// <summary>
        /// Static initialiser: the dynamic assembly is emitted once, the first time DtoFactory is
        /// used.
        /// </summary>
        private static readonly DtoFactory instance = DtoFactoryProvider.GetFactory();
        private readonly Assembly assembly;
        private readonly Dictionary<Type, Type> storage = new Dictionary<Type, Type>();

        public DtoFactory(Assembly assembly)
        {
            this.assembly = assembly;
        }

        public static DtoFactory Instance => instance;

        public void Register(Type refType, Type type)
        {
            // Dictionary.Add throws ArgumentException on a second registration of the same
            // interface.
            storage.Add(refType, type);
        }

        public Type[] GetRefTypes()
        {
            return storage.Keys.ToArray();
        }

        public T CreateObject<T>() where T: IElement
        {
            // Throws KeyNotFoundException for an unregistered interface. In the shared instance
            // this includes IUnit, whose generated class is abstract and is never registered.
            Type type = storage[typeof(T)];
            return (T)Activator.CreateInstance(type);
        }

        public IElement CreateObject(Type refType)
        {
            Type type = storage[refType];
            return (IElement)Activator.CreateInstance(type);
        }

        #region IElementFactory Members

        T IElementFactory.GetElement<T>()
        {
            return CreateObject<T>();
        }

        IElement IElementFactory.GetElement(Type type)
        {
            return CreateObject(type);
        }

        ObjectId IElementFactory.GetId<T>(T src)
        {
            // Reads Id straight from the element; no factory state is involved.
            return src.Id;
        }
        
        int IElementFactory.GetUnitNumber(IUnit src)
        {
            return src.Number;
        }

        #endregion
    }
}
