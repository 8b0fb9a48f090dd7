/*
 * Shows an enum value as a two-byte hexadecimal version in property editors. Zero is shown as a
 * localized "not set" caption, and any other conversion is left to EnumConverter.
 */
using System;
using System.Globalization;
using System.Text;
using RalleLor.GuardTracker.Common.Localization;
using System.ComponentModel;

namespace RalleLor.GuardTracker.Common.DataEditort.TypeConverters
{
    public class TwoByteVersionEnumTypeConverter: EnumConverter
    {
        public TwoByteVersionEnumTypeConverter(Type type) : base(type) { }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Enum)
            {
                int ver = (int)value;

                if (ver == 0)
                    return GTLocalizer.GetString(GTStringId.Caption_NotSet);

                // Bits 8–15 give the major part and bits 0–7 the minor part, each printed as two
                // hex digits. For example, 0x0102 becomes "01.02", and a minor of 0xFF, as in
                // 0x01FF, becomes "01.xx".
                int maj = (ver >> 8) & 0xff;
                int min = ver & 0xff;

                return (min == 0xff)
                    ? string.Format("{0:x2}.xx", maj)
                    : string.Format("{0:x2}.{1:x2}", maj, min);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
