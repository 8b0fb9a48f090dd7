/*
 * Abstract base for the persistent model objects, built on XPO's XPObject. It wraps its XPO
 * session for the IElement interface and supplies cloning through Activator and the abstract
 * Assign. It also acts as its own ICustomTypeDescriptor, so property grids and other
 * TypeDescriptor users see a filtered, ranked property list. Derived classes implement Assign and
 * the two Visit overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using System.Xml.Serialization;
using System.ComponentModel;
using RalleLor.GuardTracker.Common;
using System.Reflection;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
	/// <summary>
	/// NonPersistent keeps this base out of the database schema, so its members map into the
	/// derived classes' tables. DeferredDeletion(false) makes Delete remove rows outright rather
	/// than marking them deleted.
	/// </summary>
	[
		NonPersistent,
		TypeConverter(typeof(ExpandableObjectConverter)),
		DeferredDeletion(false)
	]
	abstract class XPElement : XPObject, ICustomTypeDescriptor, IElement, ICopyable
	{
		public abstract void Visit(IXPElementVisitor visitor);
		public abstract void Assign(XPElement obj);
		public abstract void Visit(IElementVisitor visitor);
		readonly IElementSession session;
		#region Constructors

		public XPElement(Session session)
			: base(session)
		{
			// The cast throws InvalidCastException if the object is created in a Session that is
			// not a UnitOfWork.
			this.session = new XPElementSession((UnitOfWork)session);
		}
		#endregion
		#region ICustomTypeDescriptor Members
		/// <summary>
		/// Names listed here are left out of the property list; overrides add their own names and
		/// must call base to keep Oid hidden.
		/// </summary>
		protected virtual void FillFilteredProperties(List<string> list)
		{
			list.Add("Oid");
		}
		PropertyDescriptorCollection GetFilteredSortedProperties(PropertyDescriptorCollection collection)
		{
			var listFilter = new List<string>();
			FillFilteredProperties(listFilter);

			var listProperty = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor property in collection)
			{
				if (listFilter.Contains(property.Name))
					continue;

				listProperty.Add(property);
			}

			// Properties with a SortOrderAttribute come first, ascending by Rank, and properties
			// without one follow; for example, ranks 2, none and 1 give the order 1, 2, none.
			// List.Sort is not stable, so tied properties may change order.
			listProperty.Sort((pd1, pd2) =>
			{
				var attrSortOrder1 = pd1.Attributes[typeof(SortOrderAttribute)] as SortOrderAttribute;
				var attrSortOrder2 = pd2.Attributes[typeof(SortOrderAttribute)] as SortOrderAttribute;

				if (attrSortOrder1 == null && attrSortOrder2 == null)
					return 0;

				if (attrSortOrder1 != null && attrSortOrder2 == null)
					return -1;

				if (attrSortOrder1 == null && attrSortOrder2 != null)
					return 1;

				return attrSortOrder1.Rank.CompareTo(attrSortOrder2.Rank);
			});

			var result = new PropertyDescriptorCollection(listProperty.ToArray(), true);
			return result;
		}
		#region ICustomTypeDescriptor Explicit Interface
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
			// Properties are fetched by type rather than by instance, and the other members pass
			// true for noCustomTypeDesc, so none of these calls loops back into this descriptor.
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(GetType(), attributes);
			return GetFilteredSortedProperties(props);
		}
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(GetType());
			return GetFilteredSortedProperties(props);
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
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
		#endregion
		#endregion
		object ICopyable.Clone()
		{
			// Each derived type needs a public constructor taking a Session; the copy is created
			// in the same session and then filled by Assign.
			var result = (XPElement)Activator.CreateInstance(GetType(), Session);
			result.Assign(this);
			return result;
		}
		/// <summary>
		/// Hidden from property browsers; it exposes XPO's Oid as an ObjectId, and setting it
		/// throws.
		/// </summary>
		[Browsable(false)]
		public ObjectId Id
		{
			get { return (ObjectId)Oid; }
			set { throw new NotSupportedException(); }
		}
		IElementSession IElement.Session
		{
			get { return session; }
		}
		void IElement.Assign(IElement element)
		{
			// Any IElement that is not an XPElement throws InvalidCastException here.
			Assign((XPElement)element);
		}
		void IElement.Reload()
		{
			Reload();
		}
		void IElement.Delete()
		{
			Delete();
		}
	}
}
