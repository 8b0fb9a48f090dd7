/*
 * Builds DevExpress UI pieces for a unit: an HTML-enabled super tooltip, a popup context menu and
 * a map item. The tooltip starts with invalid-license and blocked warnings, each followed by a
 * separator. Then come type and caption, then geo data. When detailed, it adds address, arm state,
 * balance, comments if present, and alarms. The short overloads fill in defaults: empty geo text
 * with full detail, and a menu with the map part enabled.
 */
using System;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization;
using RalleLor.GuardTracker.Client.Utils;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Client.UnitAlarms;

namespace RalleLor.GuardTracker.Client.Extensions
{
    static class IUnitExtensions
    {
        /// <summary>
        /// The first two rows always appear. The warnings appear only when their flags are set, and
        /// the detailed rows only when detailed is true.
        /// </summary>
        public static SuperToolTip GetSuperTip(this IUnit unit, string geoDataText, bool detailed)
        {
            SuperToolTip superTip = new SuperToolTip();
            superTip.AllowHtmlText = DefaultBoolean.True;

            // Warnings go first, so they sit above the unit's caption.
            if (unit.Device.State.InvalidLicense)
            {
                superTip.AddToolTipItem(null, unit.GetInvalidLicenseText());
                superTip.AddSeparator();
            }
            if (unit.Blocked)
            {
                superTip.AddToolTipItem(null, GTLocalizer.GetString(GTStringId.Caption_ObjectBlocked));
                superTip.AddSeparator();
            }
            // The header comes from GetUnitTypeHeader. That method throws InternalException for
            // any unit type other than Building or Vehicle, so no tooltip is built for such units.
            superTip.AddToolTipItem(unit.GetUnitTypeHeader(), unit.GetCaption());
            superTip.AddToolTipItem(GTLocalizer.GetString(GTStringId.Caption_GeoData), geoDataText);

            if (detailed)
            {
                // Address.
                IAddress address = unit.UnitType == UnitType.Building ? ((IBuilding)unit).Address : null;
                // Only buildings carry an address. Vehicles, and buildings whose address is null,
                // get an empty row instead of a missing one.
                string addressString = (address == null) ? String.Empty : address.GetCaption();
                superTip.AddToolTipItem(GTLocalizer.GetString(GTStringId.Caption_Address), addressString);

                // Arm state.
                superTip.AddToolTipItem(GTLocalizer.GetString(GTStringId.Caption_ArmState), UnitHelper.GetArmToolTipText(unit));

                // Balance state.
                superTip.AddToolTipItem(GTLocalizer.GetString(GTStringId.Caption_Balans), UnitHelper.GetBalanceToolTipText(unit));

                // Comments (unit description).
                if (!String.IsNullOrEmpty(unit.Comments))
                    superTip.AddToolTipItem(GTLocalizer.GetString(GTStringId.Caption_Comments), unit.Comments);

                // Alarms.
                string alarmsText = unit.GetAlarmsToolTipText(alarm => unit.IsAlarmSupported(alarm.AlarmType), String.Empty, (AlarmType[])Enum.GetValues(typeof(AlarmType)));
                // The alarm text covers every AlarmType value, filtered to those this unit
                // supports.
                superTip.AddToolTipItem(GTLocalizer.GetString(GTStringId.Caption_Alarms), alarmsText);
            }

            return superTip;
        }

        public static SuperToolTip GetSuperTip(this IUnit unit)
        {
            // The geo row is shown with empty text, and all detailed rows are included.
            return unit.GetSuperTip(String.Empty, true);
        }

        public static DXPopupMenu GetContextMenu(this IUnit unit)
        {
            // By default the map entries of the menu are enabled.
            return unit.GetContextMenu(true);
        }

        public static DXPopupMenu GetContextMenu(this IUnit unit, bool mapMenuEnabled)
        {
            return new UnitContextMenu(unit) { MapMenuEnabled = mapMenuEnabled };
        }

        public static UnitMapItem GetMapItem(this IUnit unit)
        {
            // Null in gives null out, so callers can pass a possibly missing unit.
            if (unit == null) return null;
            return new UnitMapItem(unit);
        }

        private static string GetInvalidLicenseText(this IUnit unit)
        {
            // Fills the localized format with the IMEI reported in the device state and a fixed
            // support contact.
            return String.Format(GTLocalizer.GetString(GTStringId.DeviceInvalidLicenseMessageFormat), unit.Device.State.InvalidLicenseImei, "support@vendor.example");
        }

        /// <summary>
        /// Gets a header string for ToolTip.
        /// </summary>
        private static string GetUnitTypeHeader(this IUnit unit)
        {
            // Only Building and Vehicle have a header. The default branch throws for any other
            // value.
            string typeText = null;
            switch (unit.UnitType)
            {
                case UnitType.Building: typeText = GTLocalizer.GetString(GTStringId.Caption_StationaryObject); break;
                case UnitType.Vehicle: typeText = GTLocalizer.GetString(GTStringId.Caption_MovableObject); break;
                default: throw new InternalException();
            }
            // The localized caption is passed through AddColon before use as the row header.
            return typeText.AddColon();
        }
    }
}
