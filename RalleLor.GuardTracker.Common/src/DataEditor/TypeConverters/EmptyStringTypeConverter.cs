/*
 * Converter that hides a value in property grids. Every ConvertTo call returns an empty string
 * whatever the destination type, and no sub-properties are reported, so the item cannot be
 * expanded.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using RalleLor.GuardTracker.Common.Logging;

namespace RalleLor.GuardTracker.Common.DataEditor.TypeConverters
{
	public class EmptyStringTypeConverter : TypeConverter
	{
		public override PropertyDescriptorCollection GetProperties (ITypeDescriptorContext context, 
			object value, Attribute[] attributes)
		{
			return null;
		}

		public override bool GetPropertiesSupported (ITypeDescriptorContext context)
		{
			return false;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, 
			object value, Type destinationType)
		{
			return string.Empty;
		}
	}
}
