/*
 * Supplies a nested responsibles list for each unit, built from the unit itself rather than its
 * device and cached by unit id so repeated reads return the same list.
 */
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ResponsibleVirtualization;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System.Collections.Generic;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	internal class ResponsiblesPropertyDescriptor : UnitPropertyDescriptorBase<VirtualResponsibleList>
	{
		/// <summary>
		/// Holds one cached list per unit id; nothing here removes entries.
		/// </summary>
		private readonly Dictionary<ObjectId, VirtualResponsibleList> values = new Dictionary<ObjectId, VirtualResponsibleList>();

		public ResponsiblesPropertyDescriptor() : base("Responsibles")
		{ }

		protected override VirtualResponsibleList GetValueCore(IUnit item)
		{
			VirtualResponsibleList values;
			// Example: reading unit A twice builds the list on the first read and returns that
			// same list on the second.
			if (!this.values.TryGetValue(item.Id, out values))
			{
				values = new VirtualResponsibleList(item);
				this.values.Add(item.Id, values);
			}

			return values;
		}

	}
}
