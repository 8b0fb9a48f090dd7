/*
 * Shows a localized status for a configuration's raw data instead of the bytes: not available when
 * the array is null or empty, verification error when parsing fails, and OK otherwise.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ConfigurationInfoVirtualization
{
    internal class DataPropertyDescriptor : ConfigurationInfoPropertyDescriptorBase<string>
    {
        public DataPropertyDescriptor()
            : base("Data")
        {
        }

        protected override string GetValueCore(IConfigurationInfo item)
        {
            if (MiscUtils.IsArrayNullOrEmpty(item.Data))
                return GTLocalizer.GetString(GTStringId.NotAvailableValue);

            // Parsing uses the block length from the device's features, and only success matters.
            // A null parse result counts as failed verification, and the parsed value itself is
            // discarded.
            if (ConfigurationDataParser.TryParse(item.Data, item.Device.GetFeatures().ConfigurationBlockLength) == null)
                return GTLocalizer.GetString(GTStringId.VerificationErrorValue);

            return GTLocalizer.GetString(GTStringId.OkValue);
        }
    }
}
