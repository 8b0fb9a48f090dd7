/*
 * Client-side session that keeps an identity map of elements and of the lists registered for each
 * element type. Elements take ids from it and register themselves, and it relays an element's
 * property changes and deletion to every list associated with that element. A loading flag toggled
 * by BeginLoad and EndLoad is read by Element to skip id assignment and change notifications.
 * Lists for a requested interface type are built from the stored elements of the matching concrete
 * class, optionally sorted by property paths, and each new list registers itself back with the
 * session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ObjectFactory;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
	public class ElementSession : IElementSession, IDisposable
	{
		#region Instance Constructors

		public ElementSession()
		{
			// Field initializers run before this body, so the identity map already exists when the
			// factory receives the session.
			DeoFactory = new DeoFactory(this);
		}

		#endregion Instance Constructors

		public IElementFactory DeoFactory { get; private set; }

		public bool IsLoading { get; private set; }

		/// <summary>
		/// The flag is a plain boolean, not a counter: the first EndLoad ends loading even after
		/// nested BeginLoad calls.
		/// </summary>
		public void BeginLoad()
		{
			IsLoading = true;
		}

		public void EndLoad()
		{
			IsLoading = false;
		}


		public void OnElementPropertyChanged(Element element)
		{
			// Every registered list is cast to INotifiableList, so any list registered here must
			// implement it, as ElementList does.
			var lists = identityMap.GetAssociatedLists(element);
			foreach (var list in lists)
			{
				((INotifiableList)list).OnItemChanged();
			}
		}

		public void OnElementDeleted(Element element)
		{
			var lists = identityMap.GetAssociatedLists(element);
			foreach (var list in lists)
			{
				// The element is removed first, so the list raises ItemDeleted before the Reset
				// from OnItemDeleted.
				list.Remove(element);
				((INotifiableList)list).OnItemDeleted();
			}
		}

		public IEnumerable<T> GetElementStorageCollection<T>() where T : Element
		{
			return identityMap.GetElementCollection<T>();
		}


		public ObjectId GetNextId(Type elementType)
		{
			return identityMap.GetNextId(elementType);
		}

		public void RegisterElement(Element element)
		{
			identityMap.RegisterElement(element);
		}
		
		public void RegisterElementList(Type elementType, IList elementList)
		{
			identityMap.RegisterElementList(elementType, elementList);
		}

		public void RegisterElementList<T>(IList elementList)
			where T : Element
		{
			RegisterElementList(typeof (T), elementList);
		}

		#region Identity Map

		private IdentityMap identityMap = new IdentityMap();

		#endregion

		#region Implementation of IElementSession

		public bool IsClientSession => true;

		public bool IsNestedSupported => false;

		public object InnerSession => throw new NotImplementedException();

		public bool HasChanges => throw new NotImplementedException();

		public IElementSession BeginNestedUnitOfWork()
		{
			throw new NotImplementedException();
		}

		public void CommitChanges()
		{
			throw new NotImplementedException();
		}

		public Task CommitChangesAsync()
		{
			throw new NotImplementedException();
		}

		public T CreateElement<T>() where T : IElement
		{
			throw new NotImplementedException();
		}

		public T CreateElement<T>(ObjectId objectId) where T : IElement
		{
			throw new NotImplementedException();
		}

		public IElement CreateElement(Type objectType)
		{
            // Creation is delegated to the factory built in the constructor with this session.
            return DeoFactory.GetElement(objectType);
        }

		public void Dispose()
		{
		}

		public void DropIdentityMap()
		{
			throw new NotImplementedException();
		}

		public T FindElementInTransaction<T>(ObjectId objectId) where T : IElement
		{
			throw new NotImplementedException();
		}

		public T GetElement<T>(ObjectId objectId) where T : IElement
		{
			throw new NotImplementedException();
		}

		public IElementList<T> GetElementList<T>() where T : IElement
		{
			throw new NotImplementedException();
		}

		public IElementList<T> GetElementList<T>(IElementList<T> baseList) where T : IElement
		{
			throw new NotImplementedException();
		}

		private ElementList<TInt, TExt> GetElementListCore<TInt, TExt>(string[] sortProps)
			where TInt : Element
			where TExt : IElement
		{
			// OrderBy is lazy and stable: the comparer runs when the ElementList constructor
			// enumerates the elements, and elements that compare equal keep their storage order.
			var elements = this.GetElementStorageCollection<TInt>();
			if(!sortProps.IsArrayNullOrEmpty())
				elements = elements.OrderBy(item => item, new ElementComparer(sortProps));
			return new ElementList<TInt, TExt>(elements, this);

		}

		public IElementList<T> GetElementListInTransaction<T>() where T : IElement
		{
			return this.GetElementListInTransactionSortedAsc<T>(null);
		}

		/// <summary>
		/// Maps each supported interface to its concrete class; any other type throws
		/// InternalException. Each call builds a new list that registers itself with the session,
		/// so repeated calls add more lists that receive notifications.
		/// </summary>
		public IElementList<T> GetElementListInTransactionSortedAsc<T>(string[] propertyNames) where T : IElement
		{
			Type elementType = typeof (T);
			object retval;

			if (elementType.Equals(typeof (IBuilding)))
				retval = GetElementListCore<Building, IBuilding>(propertyNames);
			else if (elementType.Equals(typeof (IVehicle)))
				retval = GetElementListCore<Vehicle, IVehicle>(propertyNames);
			else if (elementType.Equals(typeof (IUnit)))
				retval = GetElementListCore<Unit, IUnit>(propertyNames);
			else if (elementType.Equals(typeof (ISensor)))
				retval = GetElementListCore<Sensor, ISensor>(propertyNames);
			else if (elementType.Equals(typeof (ISquad)))
				retval = GetElementListCore<Squad, ISquad>(propertyNames);
			else if (elementType.Equals(typeof (IGroup)))
				retval = GetElementListCore<Group, IGroup>(propertyNames);
			else throw new InternalException();

			// The cast holds because the list built for interface T is an ElementList with T as
			// its exposed type, which implements IElementList<T>.
			return (IElementList<T>) retval;
		}

		public IElementList<T> GetElementListSortedAsc<T>(IElementList<T> baseList, string[] propertyNames) where T : IElement
		{
			throw new NotImplementedException();
		}

		public T[] GetElements<T>() where T : IElement
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns an empty collection, so a caller finds no pending deletions here.
		/// </summary>
		public ICollection GetObjectsToDelete()
		{
			return new object[0];
		}

		public ICollection GetObjectsToSave()
		{
			return new object[0];
		}

		public bool IsObjectMarkedDeleted(IElement element)
		{
			throw new NotImplementedException();
		}

		public void PurgeDeletedObjects()
		{
			throw new NotImplementedException();
		}

		void IElementSession.ExecuteNonQuery(string statement)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
