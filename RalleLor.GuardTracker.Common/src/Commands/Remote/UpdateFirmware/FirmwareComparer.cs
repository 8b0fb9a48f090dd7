/*
 * Decides whether a firmware image fits a device by checking the image's firmware info against the
 * device's. Compare runs seven checks in a fixed order. It ANDs their results together and joins
 * each check's reason with ", " to form one message. Most checks are string comparisons in which
 * an empty value on the image side means "any device is accepted". The boot loader check works on
 * two-byte versions and follows rules of its own.
 */
using System;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware
{
    public class FirmwareComparer
    {
        private readonly IFirmwareInfo checkInfo;
        private readonly IFirmwareInfo deviceInfo;

        public FirmwareComparer(IFirmwareInfo checkInfo, IFirmwareInfo deviceInfo)
        {
            this.checkInfo = checkInfo;
            this.deviceInfo = deviceInfo;
        }

        /// <summary>
        /// This returns true only if all seven checks pass. commonReason contains one entry per
        /// check, in the order listed.
        /// </summary>
        public bool Compare(out string commonReason)
        {
            bool ok = true;
            var reasons = new List<string>();
            string reason;

            // The &= operator does not short-circuit, so a failed check never skips the checks
            // that follow it.
            ok &= CompareDeviceType(out reason); reasons.Add(reason);
            ok &= CompareDeviceModification(out reason); reasons.Add(reason);
            ok &= CompareHardwareVersion(out reason); reasons.Add(reason);
            ok &= CompareFirmwareVersion(out reason); reasons.Add(reason);
            ok &= CompareBootLoaderVersion(out reason); reasons.Add(reason);
            ok &= CompareCountryCode(out reason); reasons.Add(reason);
            ok &= CompareSerialNumber(out reason); reasons.Add(reason);

            commonReason = StringUtils.ConcatStrings(", ", reasons.ToArray());
            return ok;
        }

        /// <summary>
        /// A null or empty device type on the image side accepts any device. Otherwise the string
        /// comparison is exact and case-sensitive, so a null device type on the device side fails.
        /// The four string checks below follow the same pattern.
        /// </summary>
        public bool CompareDeviceType(out string reason)
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(checkInfo.DeviceType)) return true;
            if (checkInfo.DeviceType.Equals(deviceInfo.DeviceType)) return true;
            reason = GTLocalizer.GetString(GTStringId.Caption_DeviceTypeMismatch);
            return false;
        }

        public bool CompareDeviceModification(out string reason)
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(checkInfo.DeviceModification)) return true;
            if (checkInfo.DeviceModification.Equals(deviceInfo.DeviceModification)) return true;
            reason = GTLocalizer.GetString(GTStringId.Caption_DeviceModificationMismatch);
            return false;
        }

        public bool CompareHardwareVersion(out string reason)
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(checkInfo.HardwareVersion)) return true;
            if (checkInfo.HardwareVersion.Equals(deviceInfo.HardwareVersion)) return true; 
            reason = GTLocalizer.GetString(GTStringId.Caption_HardwareVersionMismatch);
            return false;
        }

        public bool CompareFirmwareVersion(out string reason)
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(checkInfo.FirmwareVersion)) return true;
            if (checkInfo.FirmwareVersion.Equals(deviceInfo.FirmwareVersion)) return true;
            reason = GTLocalizer.GetString(GTStringId.Caption_FirmwareVersionMismatch);
            return false;
        }

        /// <summary>
        /// The failure reason is set first and cleared only on success, so every early return
        /// reports a boot loader mismatch. Unlike the string checks, a missing value on the image
        /// side fails here.
        /// </summary>
        public bool CompareBootLoaderVersion(out string reason)
        {
            reason = GTLocalizer.GetString(GTStringId.Caption_BootLoaderVersionMismatch);

            // The image's boot loader version must read as exactly two values. Null, empty or any
            // other length fails.
            var value1 = GetVersion(checkInfo.BootLoaderVersion); if (value1 == null) return false;
            // A version for which IsArrayZero holds is not accepted on the image side.
            if (value1.IsArrayZero()) return false;

            var value2 = GetVersion(deviceInfo.BootLoaderVersion); if (value2 == null) return false;
            // If IsArrayZero holds for the device's version, the check passes. Otherwise only the
            // first value has to agree. For example, image {2,5} with device {2,1} passes, while
            // image {2,5} with device {3,5} fails.
            if ((!value2.IsArrayZero()) && (value1[0] != value2[0])) return false;

            reason = string.Empty;
            return true;
        }

        public bool CompareCountryCode(out string reason)
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(checkInfo.CountryCode)) return true;
            if (checkInfo.CountryCode.Equals(deviceInfo.CountryCode)) return true;
            reason = GTLocalizer.GetString(GTStringId.Caption_CountryCodeMismatch);
            return false;
        }

        public bool CompareSerialNumber(out string reason)
        {
            reason = string.Empty;
            if (string.IsNullOrEmpty(checkInfo.SerialNumber)) return true;
            if (checkInfo.SerialNumber.Equals(deviceInfo.SerialNumber)) return true;
            reason = GTLocalizer.GetString(GTStringId.Caption_SerialNumberMismatch);
            return false;
        }

        /// <summary>
        /// Converts a version string with StringToArray and returns null unless the result has
        /// exactly two elements.
        /// </summary>
        private static byte[] GetVersion(string data)
        {
            if (string.IsNullOrEmpty(data)) return null;
            var value = data.StringToArray();
            if ((value == null) || (value.Length != 2)) return null;
            return value;
        }
    }
}
