/*
 * Column definitions for the virtual record list: each descriptor names one property and reads its
 * value from an IRecord, and the format providers turn typed values into display text. Unit and
 * responsible lookups go through the client's object manager and yield an empty string when the Id
 * is not found.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Properties;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using System;

namespace RalleLor.GuardTracker.Client.Logging.RecordVirtualization
{
	class TransportFormatProvider : FormatProviderBase<Transport?>
	{
		protected override string FormatCore(Transport? value)
		{
			// Formatting of the nullable transport value, including null, is left to
			// ConvertToString.
			return value.ConvertToString();
		}
	}

	class PointsCountFormatProvider : FormatProviderBase<int>
	{
		protected override string FormatCore(int value)
		{
			// Zero or negative counts show as blank, so 0 gives "" and 5 gives "5".
			return value > 0 ? value.ToString() : string.Empty;
		}
	}

	class ConnectionDirectionPropertyDescriptor : RecordPropertyDescriptorBase<Direction?>
	{
		public ConnectionDirectionPropertyDescriptor()
			: base("ConnectionDirection")
		{ }

		protected override Direction? GetValueCore(IRecord item)
		{
			return item.ConnectionDirection;
		}
	}

	class PointsCountPropertyDescriptor : RecordPropertyDescriptorBase<int>
	{
		public PointsCountPropertyDescriptor()
			: base("PointsCount")
		{ }

		protected override int GetValueCore(IRecord item)
		{
			return item.PointsCount;
		}
	}

	/// <summary>
	/// Shared base that fixes the list type to VirtualRecordList and the item type to IRecord, so
	/// each descriptor below supplies only a property name and GetValueCore.
	/// </summary>
	abstract class RecordPropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualRecordList, IRecord>
	{
		protected RecordPropertyDescriptorBase(string propertyName) : base(propertyName)
		{ }
	}

	class RawDataPropertyDescriptor : RecordPropertyDescriptorBase<string>
	{
		public RawDataPropertyDescriptor()
			: base("RawData")
		{ }

		protected override string GetValueCore(IRecord item)
		{
			// Null or empty raw bytes yield an empty string instead of being passed to
			// ArrayToString.
			return MiscUtils.IsArrayNullOrEmpty(item.RawDataBytes) ? string.Empty : MiscUtils.ArrayToString(item.RawDataBytes);
		}
	}

	class ResponsiblePropertyDescriptor : RecordPropertyDescriptorBase<string>
	{
		public ResponsiblePropertyDescriptor()
			: base("Responsible")
		{ }

		protected override string GetValueCore(IRecord item)
		{
			// Each read looks the responsible up again by Id rather than storing the caption.
			IResponsible responsible = GTClient.Instance.ObjectManager.GetResponsibleById(item.ResponsibleId);
			return responsible == null ? string.Empty : responsible.GetCaption();
		}
	}

	class MessagePropertyDescriptor : RecordPropertyDescriptorBase<string>
	{
		public MessagePropertyDescriptor()
			: base("Message")
		{ }

		protected override string GetValueCore(IRecord item)
		{
			return item.Message;
		}
	}

	class TimeStampFormatProvider : FormatProviderBase<DateTime>
	{
		protected override string FormatCore(DateTime value)
		{
			return value.ConvertToString();
		}
	}

	class TimeStampPropertyDescriptor : RecordPropertyDescriptorBase<DateTime>
	{
		public TimeStampPropertyDescriptor() : base("TimeStamp")
		{ }

		protected override DateTime GetValueCore(IRecord item)
		{
			return item.TimeStamp;
		}
	}

	class TransportPropertyDescriptor : RecordPropertyDescriptorBase<Transport?>
	{
		public TransportPropertyDescriptor()
			: base("Transport")
		{ }

		protected override Transport? GetValueCore(IRecord item)
		{
			return item.Transport;
		}
	}

	class UnitPropertyDescriptor : RecordPropertyDescriptorBase<string>
	{
		public UnitPropertyDescriptor() : base("Unit")
		{ }

		protected override string GetValueCore(IRecord item)
		{
			// Uses the same lookup pattern as the responsible column, applied to the record's
			// unit.
			IUnit unitById = GTClient.Instance.ObjectManager.GetUnitById(item.UnitId);
			return unitById == null ? string.Empty : unitById.GetCaption();
		}
	}
}
