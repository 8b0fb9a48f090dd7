/*
 * Presents the firmware file the user opened as one IFirmwareInfo record and validates it against
 * the target device for the DevExpress error provider. The display properties read
 * source.ParsedFileInfo on every access, so the record changes without being rebuilt whenever the
 * source swaps or clears its parsed file. Validation uses the separate CheckInfo part of the
 * parsed file. Each comparison check builds a FirmwareComparer from CheckInfo and the device info,
 * and a failed comparison becomes a critical error. GetError runs the checks in a fixed order and
 * stops at the first failure, while GetPropertyError runs only the check that matches one grid
 * row.
 */
using System;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware.Parsing;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware
{
    internal class FileFirmwareInfo : IFirmwareInfo, IDXDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Supplies the parsed file and its name; it is read on every property access and never
        /// cached here.
        /// </summary>
        private readonly IParsedFirmwareInfoSource source;
        /// <summary>
        /// The device's info, passed as is to each FirmwareComparer.
        /// </summary>
        private readonly IDeviceInfo deviceInfo;

        #endregion

        #region Members

        public FileFirmwareInfo(IParsedFirmwareInfoSource source, IDeviceInfo deviceInfo)
        {
            this.source = source;
            this.deviceInfo = deviceInfo;
        }

        #endregion

        #region Properties

        /// <summary>
        /// UserInfo feeds the displayed values and CheckInfo feeds validation; both are null until
        /// a file has been parsed, and the members below test for that.
        /// </summary>
        private ParsedFirmwareInfo UserInfo { get { return source.ParsedFileInfo == null ? null : source.ParsedFileInfo.UserInfo; } }
        private ParsedFirmwareInfo CheckInfo { get { return source.ParsedFileInfo == null ? null : source.ParsedFileInfo.CheckInfo; } }

        #region IFirmwareInfo  Members

        /// <summary>
        /// Before a file is opened, the source row shows a localized not-opened caption instead of
        /// a path, and the other properties fall back to an empty string, which the property
        /// descriptors turn into display text.
        /// </summary>
        public string FirmwareSource { get { return UserInfo == null ? GTLocalizer.GetString(GTStringId.Caption_InfoSourceFileNotOpened) : source.FileName; } }
        public string DeviceType { get { return UserInfo == null ? string.Empty : UserInfo.DeviceType; } }
        public string DeviceModification { get { return UserInfo == null ? string.Empty : UserInfo.DeviceModification; } }
        public string HardwareVersion { get { return UserInfo == null ? string.Empty : UserInfo.HardwareVersion; } }
        public string FirmwareVersion { get { return UserInfo == null ? string.Empty : UserInfo.FirmwareVersion; } }
        public string BootLoaderVersion { get { return UserInfo == null ? string.Empty : UserInfo.BootLoaderVersion; } }
        public string FirmwareBuildDate { get { return UserInfo == null ? string.Empty : UserInfo.FirmwareBuildDate; } }
        public string CountryCode { get { return UserInfo == null ? string.Empty : UserInfo.CountryCode; } }
        public string SerialNumber { get { return UserInfo == null ? string.Empty : UserInfo.SerialNumber; } }

        #endregion

        #endregion

        #region IDXDataErrorInfo Members

        void IDXDataErrorInfo.GetError(ErrorInfo info)
        {
            GetError(info);
        }

        void IDXDataErrorInfo.GetPropertyError(string propertyName, ErrorInfo info)
        {
            // The grid may pass a dotted path; only the last segment picks the check, so
            // "Info.SerialNumber" validates SerialNumber.
            string[] names = propertyName.Split('.');
            string targetPropertyName = names.Length == 0 ? string.Empty : names[names.Length - 1];
            GetPropertyError(targetPropertyName, info);
        }

        #endregion

        #region Error Info

        /// <summary>
        /// A name with no case here, such as FirmwareBuildDate, leaves info untouched, which the
        /// grid treats as no error.
        /// </summary>
        private void GetPropertyError(string propertyName, ErrorInfo info)
        {
            switch(propertyName)
            {
                case "FirmwareSource":
                    ValidateFirmwareSource(info);
                    break;
                case "DeviceType":
                    ValidateDeviceType(info);
                    break;
                case "DeviceModification":
                    ValidateDeviceModification(info);
                    break;
                case "HardwareVersion":
                    ValidateHardwareVersion(info);
                    break;
                case "FirmwareVersion":
                    ValidateFirmwareVersion(info);
                    break;
                case "BootLoaderVersion":
                    ValidateBootLoaderVersion(info);
                    break;
                case "CountryCode":
                    ValidateCountryCode(info);
                    break;
                case "SerialNumber":
                    ValidateSerialNumber(info);
                    break;
            }
        }

        /// <summary>
        /// FirmwareSource is checked first so that a missing file reports the not-opened message
        /// rather than a comparison error. The early returns keep only the first failure's text in
        /// info, and the form's IsSendEnabled reads that error type to decide whether sending is
        /// allowed.
        /// </summary>
        private void GetError(ErrorInfo info)
        {
            if (!ValidateFirmwareSource(info)) return;
            if (!ValidateDeviceType(info)) return;
            if (!ValidateDeviceModification(info)) return;
            if (!ValidateHardwareVersion(info)) return;
            if (!ValidateFirmwareVersion(info)) return;
            if (!ValidateBootLoaderVersion(info)) return;
            if (!ValidateCountryCode(info)) return;
            if (!ValidateSerialNumber(info)) return;
        }

        /// <summary>
        /// This is the one check that fails when no file is parsed; the comparison checks below
        /// pass in that case, so an empty record carries a single error.
        /// </summary>
        private bool ValidateFirmwareSource(ErrorInfo info)
        {
            if (CheckInfo != null) return true;

            info.ErrorType = ErrorType.Critical;
            info.ErrorText = GTLocalizer.GetString(GTStringId.Caption_InfoSourceFileNotOpened);
            return false;
        }

        /// <summary>
        /// Each comparison check has this shape: pass when there is no file, otherwise ask a fresh
        /// comparer and, on a mismatch, copy its error text into info as critical.
        /// </summary>
        private bool ValidateDeviceType(ErrorInfo info)
        {
            if (CheckInfo == null) return true;

            string error;
            if (GetFirmwareComparer().CompareDeviceType(out error)) return true;

            info.ErrorType = ErrorType.Critical;
            info.ErrorText = error;
            return false;
        }

        private bool ValidateDeviceModification(ErrorInfo info)
        {
            if (CheckInfo == null) return true;

            string error;
            if (GetFirmwareComparer().CompareDeviceModification(out error)) return true;

            info.ErrorType = ErrorType.Critical;
            info.ErrorText = error;
            return false;
        }

        private bool ValidateHardwareVersion(ErrorInfo info)
        {
            if (CheckInfo == null) return true;

            string error;
            if (GetFirmwareComparer().CompareHardwareVersion(out error)) return true;

            info.ErrorType = ErrorType.Critical;
            info.ErrorText = error;
            return false;
        }

        private bool ValidateFirmwareVersion(ErrorInfo info)
        {
            if (CheckInfo == null) return true;

            string error;
            if (GetFirmwareComparer().CompareFirmwareVersion(out error)) return true;

            info.ErrorType = ErrorType.Critical;
            info.ErrorText = error;
            return false;
        }

        private bool ValidateBootLoaderVersion(ErrorInfo info)
        {
            if (CheckInfo == null) return true;

            string error;
            if (GetFirmwareComparer().CompareBootLoaderVersion(out error)) return true;

            info.ErrorType = ErrorType.Critical;
            info.ErrorText = error;
            return false;
        }

        private bool ValidateCountryCode(ErrorInfo info)
        {
            if (CheckInfo == null) return true;

            string error;
            if (GetFirmwareComparer().CompareCountryCode(out error)) return true;

            info.ErrorType = ErrorType.Critical;
            info.ErrorText = error;
            return false;
        }

        private bool ValidateSerialNumber(ErrorInfo info)
        {
            if (CheckInfo == null) return true;

            string error;
            if (GetFirmwareComparer().CompareSerialNumber(out error)) return true;

            info.ErrorType = ErrorType.Critical;
            info.ErrorText = error;
            return false;
        }

        /// <summary>
        /// Created anew on each call, so it always compares the CheckInfo the source holds at that
        /// moment.
        /// </summary>
        private FirmwareComparer GetFirmwareComparer()
        {
            return new FirmwareComparer(CheckInfo, deviceInfo);
        }

        #endregion
    }
}
