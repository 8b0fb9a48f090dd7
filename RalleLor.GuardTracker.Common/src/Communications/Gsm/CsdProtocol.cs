/*
 * CSD protocol choice V110 (0) or V32 (1), shown through LocalizedEnumTypeConverter.
 */
using System.ComponentModel;

using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;

using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.Communications.Gsm
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum CsdProtocol
    {
        V110,
        V32,
        /// <summary>
        /// AT, Default and Unknown all equal V110, so an unset field reads as V110.
        /// </summary>
        AT = V110,
        Default = V110,
        G711 = V32,
        Unknown = V110
    }
}
