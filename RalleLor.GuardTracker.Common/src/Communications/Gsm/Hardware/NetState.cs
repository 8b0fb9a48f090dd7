/*
 * Network registration states, shown through a localizing type converter. The first six members
 * take the values 0 to 5 in declaration order, and the remaining five are aliases that share those
 * values.
 */
using System.ComponentModel;

using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;

using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.Communications.Gsm.Hardware
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum NetState
    {
        /// <summary>
        /// The order sets the numbers: NotRegisteredNotSearching is 0 and RegisteredRoaming is 5.
        /// Reordering these members changes every value.
        /// </summary>
        NotRegisteredNotSearching, RegisteredHome, NotRegisteredSearching, Denied, Unknown, RegisteredRoaming,
        NotRegistered_Denied = Denied,
        NotRegistered_NoSearch = NotRegisteredNotSearching,
        NotRegistered_Searching = NotRegisteredSearching,
        NotRegistered_Unknown = Unknown,
        RegisteredHomeNetwork = RegisteredHome
    }
}
