/*
 * Defines the base for property descriptors that expose IFirmwareInfo members as bindable fields
 * of VirtualFirmwareInfoList, plus the descriptors for the source and firmware version fields.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Client.ObjectExplorer;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware.FirmwareInfoVirtualization
{
    #region Base

    internal abstract class FirmwareInfoPropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualFirmwareInfoList, IFirmwareInfo>
    {
        /// <summary>
        /// propertyName is the name the grid binds by, and it matches a row FieldName such as
        /// "FirmwareSource".
        /// </summary>
        protected FirmwareInfoPropertyDescriptorBase(string propertyName)
            : base(propertyName)
        {
        }
    }

    #endregion

    #region Source

    internal class FirmwareSourcePropertyDescriptor : FirmwareInfoPropertyDescriptorBase<string>
    {
        public FirmwareSourcePropertyDescriptor()
            : base("FirmwareSource")
        {
        }

        protected override string GetValueCore(IFirmwareInfo item)
        {
            // Passed through unchanged, because FileFirmwareInfo already substitutes a caption
            // when no file is open.
            return item.FirmwareSource;
        }
    }

    #endregion

    #region FirmwareVersion

    internal class FirmwareVersionPropertyDescriptor : FirmwareInfoPropertyDescriptorBase<string>
    {
        public FirmwareVersionPropertyDescriptor()
            : base("FirmwareVersion")
        {
        }

        protected override string GetValueCore(IFirmwareInfo item)
        {
            // The version string is formatted by DeviceInfoHelper rather than shown raw.
            return DeviceInfoHelper.GetVersionDisplayText(item.FirmwareVersion);
        }
    }

    #endregion
}
