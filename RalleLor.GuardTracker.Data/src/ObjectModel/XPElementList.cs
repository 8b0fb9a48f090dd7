/*
 * Adapts an XPO XPCollection of persistent objects so that callers see it as an IElementList of
 * interface-typed elements. Every member forwards to the same collection through its generic
 * collection, non-generic IList or IBindingList view. Changes, sorting and list-change events
 * therefore all come from XPO. Typed reads cast each item to TExt, and the session is wrapped the
 * same way XPElement wraps its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
namespace RalleLor.GuardTracker.Data.ObjectModel
{
	/// <summary>
	/// TInt is the persistent class held by the collection and TExt is the interface callers use;
	/// items must also be TExt, or typed reads and enumeration throw.
	/// </summary>
	class XPElementList<TInt, TExt> : IElementList<TExt> where TInt : XPElement
														 where TExt : IElement
	{
		readonly XPCollection<TInt> collection;
		readonly IElementSession session;
		public XPElementList(XPCollection<TInt> collection)
		{
			this.collection = collection;
			// Throws InvalidCastException if the collection's session is not a UnitOfWork.
			this.session = new XPElementSession((UnitOfWork)collection.Session);
		}
		/// <summary>
		/// Gives XPO-specific code direct access to the wrapped collection.
		/// </summary>
		public XPCollection<TInt> XPCollection
		{
			get { return collection; }
		}
		private ICollection<TInt> InnerCollection
		{
			get { return collection; }
		}
		private IList InnerList
		{
			get { return collection; }
		}
		private IBindingList InnerBindingList
		{
			get { return collection; }
		}
		public TExt this[int index]
		{
			// The getter casts to TExt; the setter passes the item as object, leaving any type
			// check to the collection.
			get { return (TExt)InnerList[index]; }
			set { InnerList[index] = value; }
		}
		public int IndexOf(TExt item)
		{
			return InnerList.IndexOf(item);
		}
		public void Insert(int index, TExt item)
		{
			InnerList.Insert(index, item);
		}
		public void RemoveAt(int index)
		{
			InnerList.RemoveAt(index);
		}
		int ICollection<TExt>.Count
		{
			get { return InnerCollection.Count; }
		}
		public bool IsReadOnly
		{
			get { return InnerCollection.IsReadOnly; }
		}
		public void Add(TExt item)
		{
			InnerList.Add(item);
		}
		public void Clear()
		{
			InnerList.Clear();
		}
		public bool Contains(TExt item)
		{
			return InnerList.Contains(item);
		}
		public void CopyTo(TExt[] array, int arrayIndex)
		{
			InnerList.CopyTo(array, arrayIndex);
		}
		public bool Remove(TExt item)
		{
			// IList.Remove returns nothing, so a Contains check first supplies the bool that
			// ICollection<T>.Remove must return. Removing an absent item returns false and leaves
			// the list unchanged.
			bool result = Contains(item);
			if (result)
				InnerList.Remove(item);
			return result;
		}
		public IEnumerator<TExt> GetEnumerator()
		{
			// Cast runs lazily, so an item that is not a TExt throws only when the enumeration
			// reaches it.
			return InnerCollection.Cast<TExt>().GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return InnerList.GetEnumerator();
		}
		/// <summary>
		/// These explicit IList, ICollection and IBindingList members compile only because
		/// IElementList&lt;TExt&gt; includes those interfaces; each one forwards unchanged to the
		/// collection.
		/// </summary>
		bool IList.IsFixedSize
		{
			get { return InnerList.IsFixedSize; }
		}
		bool IList.IsReadOnly
		{
			get { return InnerList.IsReadOnly; }
		}
		object IList.this[int index]
		{
			get { return InnerList[index]; }
			set { InnerList[index] = value; }
		}
		int IList.Add(object value)
		{
			return InnerList.Add(value);
		}
		void IList.Clear()
		{
			InnerList.Clear();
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
			InnerList.Insert(index, value);
		}
		void IList.Remove(object value)
		{
			InnerList.Remove(value);
		}
		void IList.RemoveAt(int index)
		{
			InnerList.RemoveAt(index);
		}
		int ICollection.Count
		{
			get { return InnerCollection.Count; }
		}
		bool ICollection.IsSynchronized
		{
			get { return InnerList.IsSynchronized; }
		}
		object ICollection.SyncRoot
		{
			get { return InnerList.SyncRoot; }
		}
		void ICollection.CopyTo(Array array, int index)
		{
			InnerList.CopyTo(array, index);
		}
		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			InnerBindingList.AddIndex(property);
		}
		object IBindingList.AddNew()
		{
			return InnerBindingList.AddNew();
		}
		bool IBindingList.AllowEdit
		{
			get { return InnerBindingList.AllowEdit; }
		}
		bool IBindingList.AllowNew
		{
			get { return InnerBindingList.AllowNew; }
		}
		bool IBindingList.AllowRemove
		{
			get { return InnerBindingList.AllowRemove; }
		}
		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			InnerBindingList.ApplySort(property, direction);
		}
		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			return InnerBindingList.Find(property, key);
		}
		bool IBindingList.IsSorted
		{
			get { return InnerBindingList.IsSorted; }
		}
		event ListChangedEventHandler IBindingList.ListChanged
		{
			// Handlers are attached to the collection's own event, so they receive its list-change
			// notifications directly.
			add { InnerBindingList.ListChanged += value; }
			remove { InnerBindingList.ListChanged -= value; }
		}
		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			InnerBindingList.RemoveIndex(property);
		}
		void IBindingList.RemoveSort()
		{
			InnerBindingList.RemoveSort();
		}
		ListSortDirection IBindingList.SortDirection
		{
			get { return InnerBindingList.SortDirection; }
		}
		PropertyDescriptor IBindingList.SortProperty
		{
			get { return InnerBindingList.SortProperty; }
		}
		bool IBindingList.SupportsChangeNotification
		{
			get { return InnerBindingList.SupportsChangeNotification; }
		}
		bool IBindingList.SupportsSearching
		{
			get { return InnerBindingList.SupportsSearching; }
		}
		bool IBindingList.SupportsSorting
		{
			get { return InnerBindingList.SupportsSorting; }
		}
		public IElementSession Session
		{
			get { return session; }
		}
		/// <summary>
		/// All three Count members read the same collection count.
		/// </summary>
		public int Count
		{
			get { return InnerCollection.Count; }
		}
		/// <summary>
		/// Delegates to XPO's XPCollection.Reload on the wrapped collection.
		/// </summary>
		public void Reload()
		{
			collection.Reload();
		}
	}
}
