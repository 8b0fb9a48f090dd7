using System;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Server.Extensions
{
    /// <summary>
    /// Finds the unit a device talks for; null when no unit matches or the key is empty.
    /// </summary>
    internal static class UnitArrayExtensions
    {
        public static IUnit GetUnitByMobile(this IUnit[] units, string mobile)
        {
            if (string.IsNullOrEmpty(mobile))
                return null;
            return Array.Find(units, u => u.Device != null && string.Equals(u.Device.MobileNumber, mobile, StringComparison.Ordinal));
        }

        public static IUnit GetUnitByImei(this IUnit[] units, string imei)
        {
            if (string.IsNullOrEmpty(imei))
                return null;
            return Array.Find(units, u => u.Device != null && string.Equals(u.Device.Imei, imei, StringComparison.Ordinal));
        }
    }
}
