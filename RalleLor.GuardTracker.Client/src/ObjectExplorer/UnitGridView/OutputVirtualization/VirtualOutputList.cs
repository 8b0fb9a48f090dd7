/*
 * Presents a set of outputs to the grid as a virtual list with four columns, and refreshes the
 * whole list whenever the client reports a unit change.
 */
using DevExpress.Skins;
using DevExpress.Utils;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System.Collections.Generic;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization
{
	internal class VirtualOutputList  : VirtualListBase<IOutput>
	{
		/// <summary>
		/// The empty form holds no outputs and subscribes to no events.
		/// </summary>
		public VirtualOutputList():base(new IOutput[0])
		{}

		public VirtualOutputList(IList<IOutput> outputs): base(outputs)
		{
			GTClient.Instance.UnitCallback.UnitChanged += OnUnitChanged;
		}

		/// <summary>
		/// Call this when the list is dropped; otherwise the client's event keeps a reference to
		/// this list and keeps raising refreshes.
		/// </summary>
		public void UnsubscribeEvents()
		{
			GTClient.Instance.UnitCallback.UnitChanged -= OnUnitChanged;
		}

		/// <summary>
		/// Columns are added in this order: number, name, state indicator, state text.
		/// </summary>
		public override void GetItemPropertiesCore(List<System.ComponentModel.PropertyDescriptor> list)
		{
			list.Add(new NumberProperyDescriptor());
			list.Add(new NamePropertyDescription());
			list.Add(new StateIndicatorPropertyDescriptor());
			list.Add(new StatePropertyDescriptor());
		}

		/// <summary>
		/// Any unit change refreshes the whole list, whichever unit the event names.
		/// </summary>
		private void OnUnitChanged(object sender, UnitEventArgs e)
		{
			RaiseListChanged();
		}
	}
}
