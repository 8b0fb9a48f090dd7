/*
 * Supplies the bitmaps for the unit grid view explorer, most loaded once from the
 * Images.UnitGridViewExplorer resource folder and a few taken directly from CommonImages. Most
 * states come as a pair: a bitmap from a file ending in _header.png and a state bitmap from the
 * matching file without that suffix. The static constructor decodes every image on first access to
 * any member, and it reads CommonImages properties, which runs the CommonImages static constructor
 * first if it has not yet run. Every property returns a shared Bitmap, and several properties here
 * return the very same object, so no caller may dispose or change one without affecting the
 * others.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Resources
{
    public static class UnitGridViewExplorerImages
    {
        /// <summary>
        /// The whole set is loaded here in one pass; an exception on any file leaves this class
        /// unusable, so every file named below must exist as an embedded resource in that folder.
        /// </summary>
        static UnitGridViewExplorerImages()
        {
            Building = GetBitmap("building.png");
            // The invalid-license and blocked variants of Building and Vehicle are separate files,
            // not overlays drawn at runtime.
            BuildingInvalidLicense = GetBitmap("building_invalid_license.png");
            BuildingBlocked = GetBitmap("building_blocked.png");
            Vehicle = GetBitmap("vehicle.png");
            VehicleInvalidLicense = GetBitmap("vehicle_invalid_license.png"); 
            VehicleBlocked = GetBitmap("vehicle_blocked.png");
            // ArmHeader, Arm and ArmPartially come from three separate files; the other pairs
            // below follow the same header-plus-state naming.
            ArmHeader = GetBitmap("arm_header.png");
            Arm = GetBitmap("arm.png");
            ArmPartially = GetBitmap("arm_partially.png");
            AutotrackingHeader = GetBitmap("autotracking_header.png");
            AutotrackingEnabled = GetBitmap("autotracking_enabled.png");
            InputAlarmHeader = GetBitmap("input_alarm_header.png");
            InputAlarm = GetBitmap("input_alarm.png");
            RegistratorHeader = GetBitmap("registrator_header.png");
            RegistratorEnabled = GetBitmap("registrator_enabled.png");
            TestVoiceCallFailAlarmHeader = GetBitmap("test_voice_call_fail_alarm_header.png");
            TestVoiceCallFailAlarm = GetBitmap("test_voice_call_fail_alarm.png");
            ExternalPowerAlarmHeader = GetBitmap("external_power_alarm_header.png");
            ExternalPowerAlarm = GetBitmap("external_power_alarm.png");
            BatteryAlarmHeader = GetBitmap("battery_alarm_header.png");
            BatteryAlarm = GetBitmap("battery_alarm.png");
            // The GeoReceiverAlarm properties load the geo_alarm files, so the property names and
            // file names differ.
            GeoReceiverAlarmHeader = GetBitmap("geo_alarm_header.png");
            GeoReceiverAlarm = GetBitmap("geo_alarm.png");
            // CaseOpenAlarm is assigned before its header, unlike the other pairs; the order does
            // not matter because each load is independent.
            CaseOpenAlarm = GetBitmap("case_open_alarm.png");
            CaseOpenAlarmHeader = GetBitmap("case_open_alarm_header.png");            
            // These six properties reuse CommonImages objects instead of loading files:
            // InputStateIndicatorHeader, InputPassive, OutputStateIndicatorHeader and
            // OutputPassive all return the same LedGray instance, while InputActive and
            // OutputActive both return the same LedGreen instance. Disposing or editing any of
            // them changes all the others and the CommonImages property too.
            InputStateIndicatorHeader = CommonImages.LedGray;
            InputActive = CommonImages.LedGreen;
            InputPassive = CommonImages.LedGray;
            OutputStateIndicatorHeader = CommonImages.LedGray;
            OutputActive = CommonImages.LedGreen;
            OutputPassive = CommonImages.LedGray;            
            // From here on, loading from this class's own folder resumes.
            BelongsToMap = GetBitmap("belongs_to_map.png");
            BelongsToMapHeader = GetBitmap("belongs_to_map_header.png");
            Autopoll = GetBitmap("autopoll.png");
            AutopollHeader = GetBitmap("autopoll_header.png");
            // Three connection states share one header image, unlike the one-to-one pairs above.
            ConnectionIn = GetBitmap("connection_in.png");
            ConnectionInRelay = GetBitmap("connection_in_relay.png");
            ConnectionOut = GetBitmap("connection_out.png");
            ConnectionHeader = GetBitmap("connection_header.png");
            // NoData and NotSupported have no header image of their own.
            NoData = GetBitmap("no_data.png");
            NotSupported = GetBitmap("not_supported.png");
            /* Commands */
            RemoteCommandsStateHeader = GetBitmap("commands_header.png");
            // The remote command images follow the same prefix, commands_, with the header
            // assigned above and three state images here.
            RemoteCommandsStateWaiting = GetBitmap("commands_waiting.png");
            RemoteCommandsStateRunning = GetBitmap("commands_running.png");
            RemoteCommandsStateFailed = GetBitmap("commands_failed.png");
        }

        /// <summary>
        /// The properties are declared below the static constructor, but they have no initializers,
        /// so the values set there stay in place.
        /// </summary>
        public static Bitmap Building { get; private set; }
        public static Bitmap BuildingInvalidLicense { get; private set; }
        public static Bitmap BuildingBlocked { get; private set; }

        public static Bitmap Vehicle { get; private set; }
        public static Bitmap VehicleInvalidLicense { get; private set; }
        public static Bitmap VehicleBlocked { get; private set; }

        public static Bitmap ArmHeader { get; private set; }
        public static Bitmap Arm { get; private set; }
        public static Bitmap ArmPartially { get; private set; }

        public static Bitmap AutotrackingHeader { get; private set; }
        public static Bitmap AutotrackingEnabled { get; private set; }

        public static Bitmap RegistratorHeader { get; private set; }
        public static Bitmap RegistratorEnabled { get; private set; }

        public static Bitmap InputAlarmHeader { get; private set; }
        public static Bitmap InputAlarm { get; private set; }

        public static Bitmap TestVoiceCallFailAlarmHeader { get; private set; }
        public static Bitmap TestVoiceCallFailAlarm { get; private set; }

        public static Bitmap ExternalPowerAlarmHeader { get; private set; }
        public static Bitmap ExternalPowerAlarm { get; private set; }

        public static Bitmap BatteryAlarmHeader { get; private set; }
        public static Bitmap BatteryAlarm { get; private set; }

        public static Bitmap GeoReceiverAlarmHeader { get; private set; }
        public static Bitmap GeoReceiverAlarm { get; private set; }

        public static Bitmap CaseOpenAlarmHeader { get; private set; }
        public static Bitmap CaseOpenAlarm { get; private set; }

        /// <summary>
        /// These indicator properties are not loaded from this folder; see the CommonImages
        /// assignments in the static constructor.
        /// </summary>
        public static Bitmap InputStateIndicatorHeader { get; private set; }
        public static Bitmap InputActive { get; private set; }
        public static Bitmap InputPassive { get; private set; }

        public static Bitmap OutputStateIndicatorHeader { get; private set; }
        public static Bitmap OutputActive { get; private set; }
        public static Bitmap OutputPassive { get; private set; }

        public static Bitmap BelongsToMap { get; private set; }
        public static Bitmap BelongsToMapHeader { get; private set; }

        public static Bitmap Autopoll { get; private set; }
        public static Bitmap AutopollHeader { get; private set; }

        public static Bitmap ConnectionIn { get; private set; }
        public static Bitmap ConnectionInRelay { get; private set; }
        public static Bitmap ConnectionOut { get; private set; }
        public static Bitmap ConnectionHeader { get; private set; }

        public static Bitmap NoData { get; private set; }
        public static Bitmap NotSupported { get; private set; }

        public static Bitmap RemoteCommandsStateHeader { get; private set; }
        public static Bitmap RemoteCommandsStateWaiting { get; private set; }
        public static Bitmap RemoteCommandsStateRunning { get; private set; }
        public static Bitmap RemoteCommandsStateFailed { get; private set; }

        private static Bitmap GetBitmap(string imageName)
        {
            return ResourceHelper.GetBitmap("Images.UnitGridViewExplorer", imageName);
        }
    }
}
