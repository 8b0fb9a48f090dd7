using System;
using System.Globalization;
using System.Linq;
using DevExpress.Xpo.Metadata;

namespace RalleLor.GuardTracker.Data.Utils
{
    /// <summary>
    /// Stores an array (T is the array type, e.g. int[]) in one text column as its items joined by
    /// commas: { 1, 2, 3 } is "1,2,3", an empty array "", and null stays NULL.
    /// </summary>
    internal class ArrayValueConverter<T> : ValueConverter
    {
        private static readonly Type itemType = typeof(T).GetElementType();

        public override Type StorageType
        {
            get { return typeof(string); }
        }

        public override object ConvertToStorageType(object value)
        {
            if (value == null)
                return null;
            return string.Join(",", ((Array)value).Cast<object>()
                .Select(item => Convert.ToString(item, CultureInfo.InvariantCulture)));
        }

        public override object ConvertFromStorageType(object value)
        {
            if (value == null)
                return null;
            string text = (string)value;
            string[] parts = text.Length == 0 ? new string[0] : text.Split(',');
            Array result = Array.CreateInstance(itemType, parts.Length);
            for (int i = 0; i < parts.Length; i++)
                result.SetValue(Convert.ChangeType(parts[i], itemType, CultureInfo.InvariantCulture), i);
            return result;
        }
    }
}
