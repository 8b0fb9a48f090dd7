using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    /// <summary>
    /// Implements object identity map.
    /// </summary>
    class IdentityMap 
    {
        #region Fields

        /// <summary>
        /// Temporary IDs are negative, so they cannot clash with persisted IDs, which are assumed
        /// to be non-negative.
        /// </summary>
        const Int32 startId = -1;

        readonly Dictionary<Type, SortedList<ObjectId, Element>> elementStorageDict = new Dictionary<Type, SortedList<ObjectId, Element>>();
        /// <summary>
        /// Lists are held only through weak references, so registering a list here never keeps it
        /// alive. Dead entries are swept out lazily while scanning.
        /// </summary>
        readonly Dictionary<Type, List<WeakReference>> elementListStorageDict = new Dictionary<Type, List<WeakReference>>();

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="IdentityMap" /> class.
        /// </summary>
        public IdentityMap()
        {
        }

        #endregion
        #region Private members - static

        static void GuardElementType(Type elementType)
        {
            if(elementType == null)
                throw new ArgumentNullException("elementType");

            // Element storages are keyed by the exact runtime type. Base types are matched later
            // through IsAssignableFrom.
            if (!typeof(Element).IsAssignableFrom(elementType))
                throw new InternalException("The 'Element' type must be assignable from the 'elementType' argument.");

        }

        static void GuardElement(Element element)
        {
            if(element == null)
                throw new ArgumentNullException("element");

            // check that id was assigned
            if(element.Id == ObjectId.DontCare)
                throw new InternalException("The element Id must be initialized.");
        }

        /// <summary>
        /// Removing the dead entry shifts the items after it. Callers walk the list from the end so
        /// that indexes they have not yet visited stay valid.
        /// </summary>
        static IList GetListFromStorage(List<WeakReference> storage, Int32 index)
        {
            WeakReference reference = storage[index];
            IList list = reference.Target as IList;

            // remove dead reference from storage
            if(list == null)
                storage.Remove(reference);

            return list;
        }

        #endregion
        #region Private members - instance

        SortedList<ObjectId, Element> GetElementStorage(Type elementType)
        {
            GuardElementType(elementType);

            SortedList<ObjectId, Element> storage;
            // get/create element storage for a concrete type
            if(!elementStorageDict.TryGetValue(elementType, out storage))
            {
                storage = new SortedList<ObjectId, Element>();
                elementStorageDict.Add(elementType, storage);
            }

            return storage;
        }

        List<WeakReference> GetElementListStorage(Type elementType)
        {
            GuardElementType(elementType);

            List<WeakReference> storage;
            // get/create element list storage for a concrete type
            if(!elementListStorageDict.TryGetValue(elementType, out storage))
            {
                storage = new List<WeakReference>();
                elementListStorageDict.Add(elementType, storage);
            }

            return storage;
        }
        #endregion

        #region Interface

        /// <summary>
        /// Gets all lists associated with an element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The element lists.</returns>
        public IList<IList> GetAssociatedLists(Element element)
        {
            GuardElement(element);
            List<IList> result = new List<IList>();

            // process all list storages
            Type elementType = element.GetType();
            // A list registered for a base type also counts for derived elements. One list can
            // appear once for each compatible key that registered it.
            foreach(KeyValuePair<Type, List<WeakReference>> elementListPair in elementListStorageDict)
            {
                // skip incompatible element types
                if(!elementListPair.Key.IsAssignableFrom(elementType))
                    continue;

                // verify all list references running back
                List<WeakReference> storage = elementListPair.Value;
                // Runs backwards because GetListFromStorage may remove the current entry.
                for(var index = storage.Count - 1; index >= 0; index--)
                {
                    IList list = GetListFromStorage(storage, index);
                    // skip empty lists
                    if(list == null)
                        continue;

                    // check that element is present in list
                    if(list.Contains(element))
                        result.Add(list);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the next id for the specified element type.
        /// </summary>
        /// <param name="elementType">The element type.</param>
        /// <returns>New element id.</returns>
        public ObjectId GetNextId(Type elementType)
        {
            // Keys are sorted, so Keys[0] is the lowest ID. Storage holding -1 and -2 gives -3.
            // Empty storage, or storage holding only non-negative IDs such as 5 and 7, gives -1.
            SortedList<ObjectId, Element> storage = GetElementStorage(elementType);
            // generate new (non-persistent) id
            Int32 generatedId = storage.Count != 0 && (Int32)storage.Keys[0] < 0 ? (Int32)storage.Keys[0] - 1 : startId;
            // Asking for an ID does not reserve it. Two calls made before registering anything
            // both return the same value.
            return (ObjectId)generatedId;
        }

        /// <summary>
        /// Registers an element in this container.
        /// </summary>
        /// <param name="element">The element.</param>
        public void RegisterElement(Element element)
        {
            GuardElement(element);
            Type elementType = element.GetType();
            SortedList<ObjectId, Element> storage = GetElementStorage(elementType);
            // check that this object was not registered yet
            if(storage.ContainsKey(element.Id))
                throw new InternalException("Element is already registered.");

            // The duplicate check is per concrete type only. The same ID under a different type is
            // accepted.
            storage.Add(element.Id, element);
        }

        /// <summary>
        /// Registers an element list in this container.
        /// </summary>
        /// <param name="elementType">The element type contained in the list.</param>
        /// <param name="elementList">The element list.</param>
        public void RegisterElementList(Type elementType, IList elementList)
        {
            GuardElementType(elementType);
            
            if(elementList == null)
                throw new ArgumentNullException("elementList");

            List<WeakReference> storage = GetElementListStorage(elementType);
            // do not register list more than once
            for(var index = storage.Count - 1; index >= 0; index--)
            {
                IList list = GetListFromStorage(storage, index);
                // skip empty lists
                if(list == null)
                    continue;

                // give exception if list is already registered
                if(ReferenceEquals(list, elementList))
                    throw new InternalException("Element list is already registered.");
            }
            storage.Add(new WeakReference(elementList));
        }

        /// <summary>
        /// Gets the live elements collection for the specified element type.
        /// </summary>
        /// <typeparam name="T">The element type.</typeparam>
        /// <returns>Live elements collection of type <typeparamref name="T"/>.</returns>
        public IEnumerable<T> GetElementCollection<T>()
            where T: Element
        {
            Type elementType = typeof(T);
            SortedList<ObjectId, Element> storage = GetElementStorage(elementType);

            IEnumerable<Element> allElements;
            // check if there are no elements registered
            if(storage.Count == 0)
            {
                // create collection on the fly merging all matching storages
                var elements = new List<Element>();
                foreach(KeyValuePair<Type, SortedList<ObjectId, Element>> elementStoragePair in elementStorageDict)
                {
                    // skip incompatible types
                    if(!elementType.IsAssignableFrom(elementStoragePair.Key))
                        continue;

                    // The merged result is a snapshot, while the single-storage branch is live.
                    // Elements registered later show up only in the second case.
                    elements.AddRange(elementStoragePair.Value.Values);
                }
                allElements = elements;
            }
            else
            {
                allElements = storage.Values;
            }

            // filter out deleted elements
            IEnumerable<T> liveElements = allElements.Where(element => !element.IsDeleted).Cast<T>();
            return liveElements;
        }

        #endregion
    }
}
