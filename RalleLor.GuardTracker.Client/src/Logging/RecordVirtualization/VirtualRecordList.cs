/*
 * Virtual list of records that exposes their fields as bindable properties by supplying record
 * property descriptors to its base class; the parameterless constructor starts from an empty
 * array.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;

namespace RalleLor.GuardTracker.Client.Logging.RecordVirtualization
{
	class VirtualRecordList : VirtualListBase<IRecord>
	{
		public VirtualRecordList()
			: base(new IRecord[0])
		{ }

		public VirtualRecordList(IList<IRecord> records)
			: base(records)
		{ }

		public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
		{
			// Adds eight descriptors, one per record column, in this order: timestamp, unit,
			// message, transport, points count, connection direction, responsible, raw data.
			list.Add(new TimeStampPropertyDescriptor());
			list.Add(new UnitPropertyDescriptor());
			list.Add(new MessagePropertyDescriptor());
			list.Add(new TransportPropertyDescriptor());
			list.Add(new PointsCountPropertyDescriptor());
			list.Add(new ConnectionDirectionPropertyDescriptor());
			list.Add(new ResponsiblePropertyDescriptor());
			list.Add(new RawDataPropertyDescriptor());
		}
	}
}
