using DevExpress.Utils;
using System;
using System.ComponentModel;

namespace RalleLor.GuardTracker.Client.Utils.ObjectVirtualization
{
	/// <summary>
	/// A read-only descriptor for virtual grid columns that can also supply a per-row tooltip.
	/// </summary>
	internal abstract class PropertyDescriptorBase<TProperty, TComponent, TItem> : PropertyDescriptor, IToolTipSource
	{
		protected PropertyDescriptorBase(string propertyName) : base(propertyName, null) { }

		// Methods

		//https://www.devexpress.com/Support/Center/Question/Details/T155258/how-to-create-tooltips-in-a-gridview-cell
		//NOTE - для тултипов нужно получать значения грида, а не прослойку (в подслойках не будет работать тултип)
		// P.S - если в Datasource установлены BindingList + DevExpress инстанс прокси, то
		// получение значения динамически - даст правильный результат, иначе - нет
		protected abstract TProperty GetValueCore(TItem item);

		public override Type ComponentType { get { return typeof(TComponent); } }

		public override bool IsReadOnly { get { return true; } }

		public override Type PropertyType { get { return typeof(TProperty); } }

		public override bool CanResetValue(object component) { return false; }

		public override void ResetValue(object component)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Any value passed is cast to TItem and TProperty, so wrong types throw
		/// InvalidCastException before SetValueCore is even reached.
		/// </summary>
		public override void SetValue(object component, object value)
		{
			SetValueCore((TItem)component, (TProperty)value);
		}

		protected virtual void SetValueCore(TItem item, TProperty value)
		{
			throw new NotSupportedException();
		}

		public override bool ShouldSerializeValue(object component)
		{
			return true;
		}

		/// <summary>
		/// The component must be a TItem; anything else throws InvalidCastException.
		/// </summary>
		public override object GetValue(object component)
		{
			return GetValueCore((TItem)component);
		}

		/// <summary>
		/// Override to supply a tooltip; returning null leaves the cell with no tooltip.
		/// </summary>
		public virtual SuperToolTip GetToolTipCore(TItem item)
		{
			return null;
		}

		public SuperToolTip GetToolTip(object item)
		{
			return GetToolTipCore((TItem)item);
		}

	}
}
