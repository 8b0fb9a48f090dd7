/*
 * String keys of localized property captions for person and partition fields, each formed as type
 * name, dot and property name. As constants they can appear in attribute arguments; changing a
 * value changes which resource entry is looked up.
 */
namespace RalleLor.GuardTracker.Common.Localization
{
    /// <summary>
    /// Keys of PropertyNamesRes used by [LocalizedDisplayName] on the data classes.
    /// </summary>
    public static class LocalizationKeys
    {
        public const string Person_Surname = "Person.Surname";
        public const string Person_FirstName = "Person.FirstName";
        public const string Person_MiddleName = "Person.MiddleName";
        public const string Person_Mobile = "Person.Mobile";
        public const string Person_Phone = "Person.Phone";
        public const string Person_Address = "Person.Address";
        public const string Partition_Number = "Partition.Number";
        public const string Partition_Name = "Partition.Name";
        public const string Partition_Hidden = "Partition.Hidden";
        public const string Partition_SmsIdentifier = "Partition.SmsIdentifier";
    }
}
