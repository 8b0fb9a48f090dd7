/*
 * Binding-ready list that stores concrete TInt elements and exposes them through the TExt
 * interface type to IElementList, IList and IBindingList consumers. The constructor registers the
 * list with the session under TInt, so the session can later reset it when a member changes and
 * remove members when they are deleted. Adds and removes from callers go through AddCore and
 * RemoveCore, which skip duplicates and missing items and raise the typed
 * ElementAdded/ElementRemoved event followed by ListChanged with the affected index. Changes to
 * the elements themselves arrive through INotifiableList and are reported as a Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
	#region Related Types

	/// <summary>
	/// Типизированные аргументы, передаваемые инициатору событий, возникающих
	/// при изменении списка.
	/// </summary>
	/// <typeparam name="T">Тип элементов списка.</typeparam>
	public class ElementEventArgs<T> : EventArgs where T : Element
	{
		private readonly T element;

		public ElementEventArgs(T element)
		{
			this.element = element;
		}

		public T Element
		{
			get{ return element; }
		}

	}

	#endregion Related Types

	/// <summary>
	/// TInt is the stored concrete type and TExt the interface shown to callers; values cross
	/// between them by casts, so each TExt passed in must really be a TInt.
	/// </summary>
	public class ElementList<TInt, TExt> : INotifiableList, IElementList<TExt>, IList, ICollection, IEnumerable, IBindingList, IList<TExt>, ICollection<TExt>, IEnumerable<TExt>
		where TInt : Element
		where TExt : IElement
	{
		#region Instance Fields

		private readonly ElementSession session;

		/// <summary>
		/// Контейнированный список, внутри которого осуществляются все основные
		/// операции.
		/// </summary>
		private readonly IList<TInt> list = new List<TInt>();

		#endregion

		#region ElementList related

		/// <param name="collection">Начальный контингент списка.</param>
		/// <param name="session"> Сессия, в рамках которой был получен список.</param>
		public ElementList(IEnumerable<TInt> collection, ElementSession session)
		{
			// Registration happens before filling, and the session keeps a reference to this list
			// for later notifications.
			this.session = session;
			session.RegisterElementList<TInt>(this);
			// A null collection gives an empty list.
			if (collection != null) 
			{
				foreach (var item in collection)
				{
					// Initial items are added directly, without the duplicate check or any events.
					list.Add(item);
				}
			}
		}

		private IList InnerList
		{
			// The cast works because the backing List<TInt> also implements non-generic IList; its
			// Add(object) rejects values that are not TInt with an ArgumentException.
			get { return (IList) list; }
		}

		private ICollection<TInt> InnerCollection
		{
			get { return list; }
		}

		#endregion ElementList related

		#region Events

		/// <summary>
		/// Событие добавления в список.
		/// </summary>
		public event EventHandler<ElementEventArgs<TInt>> ElementAdded;

		/// <summary>
		/// Метод инкапуляции кода, отвечающего за уведомление зарегистрированных
		/// слушателей об изменении данных.
		/// </summary>
		private void OnElementAdded(TExt element)
		{
			if (ElementAdded != null)
			{
				// After a successful add the item is a TInt, so the as-cast yields the element
				// itself.
				ElementAdded.Invoke(this, new ElementEventArgs<TInt>(element as TInt));
			}
		}


		/// <summary>
		/// Событие удаления из списка.
		/// </summary>
		public event EventHandler<ElementEventArgs<TInt>> ElementRemoved;

		/// <summary>
		/// Метод инкапуляции кода, отвечающего за уведомление зарегистрированных
		/// слушателей об изменении данных.
		/// </summary>
		private void OnElementRemoved(TExt element)
		{
			if (ElementRemoved != null)
			{
				ElementRemoved.Invoke(this, new ElementEventArgs<TInt>(element as TInt));
			}
		}
		#endregion

		/// <summary>
		/// Логика добавления элемента в список.
		/// </summary>
		/// <param name="item">Добавляемый объект.</param>
		private int AddCore(TExt item)
		{
			item.GuardNotNull("item");
			// Contains uses the element's Equals. A duplicate returns -1 and raises no events.
			var alreadyContains = InnerList.Contains(item);
			if (alreadyContains)
				return -1;
			// The new item goes to the end, so with two items already stored the returned index is
			// 2.
			int result = InnerList.Add(item);
			OnElementAdded(item);
			if (ListChanged != null)
				ListChanged.Invoke(this, new ListChangedEventArgs(ListChangedType.ItemAdded, result));
			return result;
		}

		/// <summary>
		/// Логика удаления элемента из списка.
		/// </summary>
		/// <param name="item">Удаляемый объект.</param>
		private bool RemoveCore(TExt item)
		{
			// The index is captured before Remove so ListChanged reports the position the item
			// had; removing the middle of three items reports index 1. An item not in the list
			// returns false and raises nothing.
			bool retval = InnerList.Contains(item);
			if (retval)
			{
				int index = InnerList.IndexOf(item);
				InnerList.Remove(item);
				OnElementRemoved(item);
				if (ListChanged != null)
					ListChanged.Invoke(this, new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
			}
			return retval;
		}

		#region Implementation of IList

		object IList.this[int index]
		{
			get { return InnerList[index]; }
			set { throw new NotImplementedException(); }
		}

		bool IList.IsReadOnly
		{
			get { throw new NotImplementedException(); }
		}

		bool IList.IsFixedSize
		{
			get { throw new NotImplementedException(); }
		}

		int IList.Add(object value)
		{
			// The cast to TExt throws InvalidCastException for values of another type.
			return AddCore((TExt)value);
		}

		void IList.Clear()
		{
			throw new NotImplementedException();
		}

		bool IList.Contains(object value)
		{
			return InnerList.Contains(value);
		}

		int IList.IndexOf(object value)
		{
			return InnerList.IndexOf(value);
		}

		void IList.Insert(int index, object value)
		{
			throw new NotImplementedException();
		}

		void IList.Remove(object value)
		{
			RemoveCore((TExt)value);
		}

		void IList.RemoveAt(int index)
		{
			throw new NotImplementedException();
		}
		#endregion

		#region Implementation of IList<TExt>

		TExt IList<TExt>.this[int index]
		{
			get
			{
				throw new NotImplementedException();
			}
			set { throw new NotImplementedException(); }
		}

		int IList<TExt>.IndexOf(TExt item)
		{
			throw new NotImplementedException();
		}

		void IList<TExt>.Insert(int index, TExt item)
		{
			throw new NotImplementedException();
		}

		void IList<TExt>.RemoveAt(int index)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region Implementation of IElementList<TExt>

		IElementSession IElementList<TExt>.Session { get => session; }

		int IElementList<TExt>.Count
		{
			get { throw new NotImplementedException(); }
		}

		void IElementList<TExt>.Reload()
		{
			throw new NotImplementedException();
		}
		
		#endregion

		#region Implementation of ICollection

		int ICollection.Count { get => InnerCollection.Count; }

		object ICollection.SyncRoot
		{
			get { throw new NotImplementedException(); }
		}

		bool ICollection.IsSynchronized
		{
			get { throw new NotImplementedException(); }
		}

		void ICollection.CopyTo(Array array, int index)
		{
			throw new NotImplementedException();
		}
		#endregion

		#region Implementation of ICollection<TExt>
		int ICollection<TExt>.Count
		{
			// Counts the backing list, so it matches the non-generic ICollection.Count.
			get { return InnerList.Count; }
		}
		bool ICollection<TExt>.IsReadOnly
		{
			// Reads the backing List's IList.IsReadOnly, which is false.
			get { return InnerList.IsReadOnly; }
		}
		void ICollection<TExt>.Add(TExt item)
		{
			AddCore(item);
		}
		void ICollection<TExt>.Clear()
		{
			throw new NotImplementedException();
		}
		bool ICollection<TExt>.Contains(TExt item)
		{
			return InnerList.Contains(item);
		}
		void ICollection<TExt>.CopyTo(TExt[] array, int arrayIndex)
		{
			throw new NotImplementedException();
		}
		bool ICollection<TExt>.Remove(TExt item)
		{
			return RemoveCore(item);
		}
		#endregion

		#region Implementation of IBindingList

		bool IBindingList.AllowNew
		{
			get { throw new NotImplementedException(); }
		}

		bool IBindingList.AllowEdit
		{
			get { throw new NotImplementedException(); }
		}

		bool IBindingList.AllowRemove
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Tells binding clients to subscribe to ListChanged for updates.
		/// </summary>
		bool IBindingList.SupportsChangeNotification
		{
			get { return true; }
		}

		bool IBindingList.SupportsSearching
		{
			get { throw new NotImplementedException(); }
		}

		bool IBindingList.SupportsSorting
		{
			get { throw new NotImplementedException(); }
		}

		bool IBindingList.IsSorted
		{
			get { throw new NotImplementedException(); }
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get { throw new NotImplementedException(); }
		}

		ListSortDirection IBindingList.SortDirection
		{
			get { throw new NotImplementedException(); }
		}

		public event ListChangedEventHandler ListChanged;

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotImplementedException();
		}

		object IBindingList.AddNew()
		{
			throw new NotImplementedException();
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotImplementedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new NotImplementedException();
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new NotImplementedException();
		}

		void IBindingList.RemoveSort()
		{
			throw new NotImplementedException();
		}
		#endregion

		#region Implementation of IEnumerable<TExt>

		IEnumerator<TExt> IEnumerable<TExt>.GetEnumerator()
		{
			// Cast converts each stored TInt to TExt lazily, while the enumeration runs.
			return InnerList.Cast<TExt>().GetEnumerator();
		}

		#endregion

		#region Implementation of IEnumerable

		IEnumerator IEnumerable.GetEnumerator()
		{
			throw new NotImplementedException();
		}

		#endregion

		#region Implementation of INotifiableList

		/// <summary>
		/// Reports a change to the list as a whole, as a reset with index -1, because the session does not
		/// pass on which element changed.
		/// </summary>
		void INotifiableList.OnItemChanged()
		{
			if(ListChanged != null)
				ListChanged.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		/// <summary>
		/// The session calls this after it has removed the element through IList.Remove, so
		/// subscribers first get ItemDeleted with the old index, then this Reset.
		/// </summary>
		void INotifiableList.OnItemDeleted()
		{
			if (ListChanged != null)
				ListChanged.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
		}
		#endregion
	}
}
