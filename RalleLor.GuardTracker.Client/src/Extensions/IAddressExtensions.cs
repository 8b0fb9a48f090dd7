/*
 * Builds one display line from an IAddress: the city and the street each get a localized caption
 * prefix, the building and flat numbers are joined with a hyphen, and then country, city, street
 * and number are joined with commas.
 */
using System.Text;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Client.Extensions
{
    static class IAddressExtensions
    {
        public static string ConvertToString (this IAddress address)
        {
            // A null or empty city becomes an empty string, so the city prefix never shows up
            // alone.
            string city = (string.IsNullOrEmpty(address.City) ? string.Empty : GTLocalizer.GetString(GTStringId.Caption_AddressCityPrefix)
                                           + address.City);

            string street = (string.IsNullOrEmpty(address.Street) ? string.Empty : GTLocalizer.GetString(GTStringId.Caption_AddressStreetPrefix)
                                           + address.Street);
            string streetNo = StringUtils.ConcatStrings("-", address.BuildingNo, address.FlatNo);

            // Country is the only part used as is, with no caption prefix.
            string result = StringUtils.ConcatStrings(", ", address.Country, city, street, streetNo);
            return result;            
        }
        
    }
}
