/*
 * Base class for domain objects that are edited through property grids and bound lists, each tied
 * to an ElementSession. When the session is not loading, the constructor takes a fresh id from the
 * session, which registers the element, and then calls AfterConstruction; while loading, both
 * steps are skipped and SetPropertyValue stores values silently. Outside loading, a real value
 * change goes through OnChanged, which sets the changed flag, raises PropertyChanged and has the
 * session notify every list holding the element. The ICustomTypeDescriptor part hides properties
 * named by FillFilteredProperties and orders the rest by SortOrderAttribute rank.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraVerticalGrid.Rows;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.UI.DataEditor.ObjectFactory;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
	/// <summary>
	/// Базовый класс доменной модели приложения.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class Element : ICustomTypeDescriptor, INotifyPropertyChanged, IElement, ICopyable
	{
		/// <summary>
		/// Starts as DontCare and can be set exactly once to another value; the Id setter throws on
		/// a second assignment or on DontCare.
		/// </summary>
		private ObjectId id = ObjectId.DontCare;
		/// <summary>
		/// Сессия, в рамках которой экземпляр был получен из хранилища.
		/// </summary>
		private ElementSession session;
		/// <summary>
		/// Set by OnChanged; nothing in this class resets it.
		/// </summary>
		private bool changed = false;
		private bool deleted = false;

		public abstract void Visit(IElementVisitor visitor);

		/// <summary>
		/// The session must be non-null. An element built while the session is loading keeps Id at
		/// DontCare and gets no AfterConstruction call, so whoever loads it must set Id, which is
		/// also what registers it.
		/// </summary>
		public Element(ElementSession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");

			this.session = session;

            if (!IsLoading)
            {
                // The id is assigned before AfterConstruction, so overrides already see a
                // registered element with a valid Id.
                Id = session.GetNextId(GetType());
                AfterConstruction();
            }
        }
        protected bool IsLoading { get { return session.IsLoading; } }
        protected bool IsChanged { get { return changed; } }
        #region Implementation of IElement
        [Browsable(false)]
		public bool IsDeleted { get { return deleted; } }
        [Browsable(false)]
        public ObjectId Id 
		{ 
			get { return id; }
			// Write-once: the DontCare check rejects the placeholder value, and the second check
			// rejects any reassignment, so RegisterElement runs at most once per element.
			set 
			{ 
				if (value == ObjectId.DontCare)
					throw new InternalException("Element Id can't be set to ObjectId.DontCare.");
				if (id != ObjectId.DontCare)
					throw new InternalException("Element Id is already initialized.");
				id = value;
                session.RegisterElement(this);
            }
        }

        [Browsable(false)]
        public ElementSession Session { get => session; }

        IElementSession IElement.Session => session;

        void IElement.Assign(IElement element)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Goes through the virtual OnDeleted so subclasses can extend deletion; there is no guard
		/// against repeats, so a second call notifies the session again.
		/// </summary>
		public void Delete()
		{
            OnDeleted();
        }

		void IElement.Reload()
		{
			throw new NotImplementedException();
		}

        /// <summary>
        /// Loading mode is switched on before the factory and CloneCore run, so elements built
        /// during cloning skip id assignment and change notifications. EndLoad in finally clears
        /// the flag even if CloneCore throws; it sets it to false outright, so a Clone made during
        /// an outer load also ends that load.
        /// </summary>
        object ICopyable.Clone()
        {
            Session.BeginLoad();

            IElement retval;
            var factory = new DeoFactory(Session, true);
            try
            {
                retval = CloneCore(factory);
            }
            finally
            {
                Session.EndLoad();
            }
            return retval;
        }

        /// <summary>
        /// Subclasses that support copying override this; the base version throws
        /// NotSupportedException, which surfaces from Clone after the session has left loading
        /// mode.
        /// </summary>
        protected virtual IElement CloneCore(IElementFactory factory)
        {
            throw new NotSupportedException();
        }

        #endregion

		#region Handlers

		protected virtual void OnDeleted()
		{
			deleted = true;
			session.OnElementDeleted(this);
		}

		/// <summary>
		/// Old and new values are unused here but passed on for overrides. Order: mark changed,
		/// notify bindings of this element, then let the session reset every list that holds it.
		/// </summary>
		protected virtual void OnChanged(string propertyName, object oldValue, object newValue)
		{
			changed = true;
			RaisePropertyChanged(propertyName);
			Session.OnElementPropertyChanged(this);
		}

		protected void OnChanged(string propertyName)
		{
			OnChanged(propertyName, null, null);
		}

		protected void OnChanged()
		{
			// A null property name in PropertyChangedEventArgs tells bindings that all properties
			// may have changed.
			OnChanged(null, null, null);
		}

		#endregion

		#region Misc methods

		/// <summary>
		/// Equals here is the static object.Equals, so nulls compare without throwing: holder 5,
		/// new 5 returns at once; holder null, new "A" stores "A" and calls OnChanged. During
		/// loading the value is stored, but the changed flag and all notifications are skipped.
		/// </summary>
		protected void SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
		{
			if (Equals(propertyValueHolder, newValue))
				return;
			var oldValue = propertyValueHolder;
			propertyValueHolder = newValue;
			if (IsLoading)
				return;
			OnChanged(propertyName, oldValue, newValue);
		}

		protected virtual void AfterConstruction()
		{ }

		/// <summary>
		/// Subclasses add names of properties to hide from the property grid.
		/// </summary>
		protected virtual void FillFilteredProperties(List<string> list)
		{ }

		private PropertyDescriptorCollection GetFilteredSortedProperties(PropertyDescriptorCollection collection)
		{
			var filter = new List<string>();
			FillFilteredProperties(filter);
			var propertyList = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor pd in collection)
			{
				if (filter.Contains(pd.Name))
					continue;
				propertyList.Add(pd);
			}
			// Properties with SortOrderAttribute come first, in ascending Rank; those without it
			// go last. Example: A(Rank 2), B(none), C(Rank 1) sorts to C, A, B. List.Sort is not
			// stable, so properties with equal or no rank may come out in any order.
			propertyList.Sort((pd1, pd2) =>
					  {
						  var s1 = (SortOrderAttribute)pd1.Attributes[typeof(SortOrderAttribute)];
						  var s2 = (SortOrderAttribute)pd2.Attributes[typeof(SortOrderAttribute)];
						  if (s1 == null && s2 == null)
							  return 0;
						  if (s1 != null && s2 == null)
							  return -1;
						  if (s1 == null && s2 != null)
							  return 1;
						  return s1.Rank.CompareTo(s2.Rank);
					  }
			);
			// The returned collection is created read-only.
			var retval = new PropertyDescriptorCollection(propertyList.ToArray(), true);
			return retval;
		}

		#endregion

		#region Implementation of ICustomTypeDescriptor

		/// <summary>
		/// Passing true (noCustomTypeDesc) makes TypeDescriptor read plain type metadata instead of
		/// calling back into this ICustomTypeDescriptor, which would recurse.
		/// </summary>
		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			// Asking by type rather than by this keeps TypeDescriptor from calling this
			// GetProperties again.
			var coll = TypeDescriptor.GetProperties(GetType(), attributes);
			return GetFilteredSortedProperties(coll);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			var coll = TypeDescriptor.GetProperties(GetType());
			return GetFilteredSortedProperties(coll);
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return GetType().Name;
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return GetType().Name;
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// Property descriptors read and write values on the element itself.
		/// </summary>
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
		#endregion

		#region Implementation of INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Handlers run synchronously on the thread that changed the property.
		/// </summary>
		private void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
