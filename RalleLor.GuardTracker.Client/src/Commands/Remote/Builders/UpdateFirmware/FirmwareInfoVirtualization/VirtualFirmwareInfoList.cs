/*
 * Binds a fixed list of IFirmwareInfo records to the firmware grid and describes the fields it
 * shows. GetItemPropertiesCore supplies one descriptor per field, and each descriptor turns the
 * raw string from a record into display text. An empty type, modification, build date or country
 * code becomes a localized not-set caption. Hardware, firmware and boot loader versions and serial
 * numbers are formatted by DeviceInfoHelper.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware.FirmwareInfoVirtualization
{
	internal class VirtualFirmwareInfoList : VirtualListBase<IFirmwareInfo>
	{
		/// <summary>
		/// Creates a list with no records. The designer's binding source names only this type, and
		/// the form builds its populated list with the other constructor.
		/// </summary>
		public VirtualFirmwareInfoList()
			: base(new IFirmwareInfo[0])
		{
		}

		/// <summary>
		/// Each item becomes one record in the grid; the form passes the file record first and the
		/// device record second.
		/// </summary>
		public VirtualFirmwareInfoList(IList<IFirmwareInfo> list)
			: base(list)
		{
		}

		/// <summary>
		/// Adds nine descriptors whose names match the FieldName of the grid rows. A record member
		/// without a descriptor here cannot be bound by a row.
		/// </summary>
		public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
		{
			list.Add(new FirmwareSourcePropertyDescriptor());
			list.Add(new DeviceTypePropertyDescriptor());
			list.Add(new DeviceModificationPropertyDescriptor());
			list.Add(new HardwareVersionPropertyDescriptor());
			list.Add(new FirmwareVersionPropertyDescriptor());
			list.Add(new BootLoaderVersionPropertyDescriptor());
			list.Add(new FirmwareBuildDatePropertyDescriptor());
			list.Add(new CountryCodePropertyDescriptor());
			list.Add(new SerialNumberPropertyDescriptor());
		}
	}


	internal class BootLoaderVersionPropertyDescriptor : FirmwareInfoPropertyDescriptorBase<string>
	{
		public BootLoaderVersionPropertyDescriptor()
			: base("BootLoaderVersion")
		{
		}

		protected override string GetValueCore(IFirmwareInfo item)
		{
			// Uses the same version formatting as the hardware and firmware version fields.
			return RalleLor.GuardTracker.Common.Client.ObjectExplorer.DeviceInfoHelper.GetVersionDisplayText(item.BootLoaderVersion);
		}
	}


	internal class CountryCodePropertyDescriptor : FirmwareInfoPropertyDescriptorBase<string>
	{
		public CountryCodePropertyDescriptor()
			: base("CountryCode")
		{
		}

		protected override string GetValueCore(IFirmwareInfo item)
		{
			// A null or empty code shows the not-set caption. FileFirmwareInfo returns an empty
			// string while no file is open, so this covers that case as well.
			return string.IsNullOrEmpty(item.CountryCode) ? RalleLor.GuardTracker.Common.Localization.GTLocalizer.GetString(RalleLor.GuardTracker.Common.Localization.GTStringId.Caption_NotSet) : item.CountryCode;
		}
	}


	internal class DeviceModificationPropertyDescriptor : FirmwareInfoPropertyDescriptorBase<string>
	{
		public DeviceModificationPropertyDescriptor()
			: base("DeviceModification")
		{
		}

		protected override string GetValueCore(IFirmwareInfo item)
		{
			// Same not-set substitution as the country code, for an empty modification.
			return string.IsNullOrEmpty(item.DeviceModification) ? RalleLor.GuardTracker.Common.Localization.GTLocalizer.GetString(RalleLor.GuardTracker.Common.Localization.GTStringId.Caption_NotSet) : item.DeviceModification;
		}
	}


	internal class DeviceTypePropertyDescriptor : FirmwareInfoPropertyDescriptorBase<string>
	{
		public DeviceTypePropertyDescriptor()
			: base("DeviceType")
		{
		}

		protected override string GetValueCore(IFirmwareInfo item)
		{
			return string.IsNullOrEmpty(item.DeviceType) ? RalleLor.GuardTracker.Common.Localization.GTLocalizer.GetString(RalleLor.GuardTracker.Common.Localization.GTStringId.Caption_NotSet) : item.DeviceType;
		}
	}


	internal class FirmwareBuildDatePropertyDescriptor : FirmwareInfoPropertyDescriptorBase<string>
	{
		public FirmwareBuildDatePropertyDescriptor()
			: base("FirmwareBuildDate")
		{
		}

		protected override string GetValueCore(IFirmwareInfo item)
		{
			return string.IsNullOrEmpty(item.FirmwareBuildDate) ? RalleLor.GuardTracker.Common.Localization.GTLocalizer.GetString(RalleLor.GuardTracker.Common.Localization.GTStringId.Caption_NotSet) : item.FirmwareBuildDate;
		}
	}


	internal class HardwareVersionPropertyDescriptor : FirmwareInfoPropertyDescriptorBase<string>
	{
		public HardwareVersionPropertyDescriptor()
			: base("HardwareVersion")
		{
		}

		protected override string GetValueCore(IFirmwareInfo item)
		{
			return RalleLor.GuardTracker.Common.Client.ObjectExplorer.DeviceInfoHelper.GetVersionDisplayText(item.HardwareVersion);
		}
	}


	internal class SerialNumberPropertyDescriptor : FirmwareInfoPropertyDescriptorBase<string>
	{
		public SerialNumberPropertyDescriptor()
			: base("SerialNumber")
		{
		}

		protected override string GetValueCore(IFirmwareInfo item)
		{
			// Serial numbers have their own DeviceInfoHelper formatter instead of the version
			// formatter.
			return RalleLor.GuardTracker.Common.Client.ObjectExplorer.DeviceInfoHelper.GetSerialNumberDisplayText(item.SerialNumber);
		}
	}

}
