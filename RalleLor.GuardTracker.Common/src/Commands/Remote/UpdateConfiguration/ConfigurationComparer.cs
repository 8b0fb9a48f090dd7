/*
 * Checks whether a configuration version read from a unit's data agrees with the version its
 * firmware supports. Compare gathers the result and the reason text of each check into one flag
 * and one string, in the same way that FirmwareComparer does with more checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration
{
    public class ConfigurationComparer
    {
        private readonly ConfigurationDataInfo infoToCompare;
        private readonly IFirmwareInfo deviceFirmwareInfo;

        public ConfigurationComparer(ConfigurationDataInfo infoToCompare, IFirmwareInfo deviceFirmwareInfo)
        {
            this.infoToCompare = infoToCompare;
            this.deviceFirmwareInfo = deviceFirmwareInfo;
        }

        public bool Compare(out string commonReason)
        {
            bool ok = true;
            var reasons = new List<string>();
            string reason;

            // The &= operator runs each check even after an earlier one fails, and each reason is
            // added, including an empty one when the check passes.
            ok &= CompareConfigurationVersion(out reason); reasons.Add(reason);

            commonReason = StringUtils.ConcatStrings(", ", reasons.ToArray());
            return ok;
        }

        /// <summary>
        /// The two-byte version is turned into text with ArrayToString and compared with the
        /// firmware's supported version. On a mismatch, the reason is the localized
        /// version-mismatch caption.
        /// </summary>
        public bool CompareConfigurationVersion(out string reason)
        {
            reason = string.Empty;
            if (infoToCompare.ConfigurationVersion.ArrayToString().Equals(deviceFirmwareInfo.GetSupportedConfigurationVersion()))
                return true;
            reason = GTLocalizer.GetString(GTStringId.Caption_ConfigurationVersionMismatch);
            return false;
        }
    }
}
